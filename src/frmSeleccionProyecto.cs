/*
 * Lets the user pick a project from the general database and then one of that project's batches,
 * which are read from the project's own database. Loading binds the project list. Each change of
 * project rebuilds the batch list, using a connection string that differs from the settings one
 * only in its catalog. Aceptar checks that both lists have a row, copies the two rows into new
 * clsProyecto and clsLote objects on frmContenedorMDI's static fields, and returns OK.
 */
using System;
using System.Data;
using System.Data.SqlClient;
using System.Windows.Forms;
using LibreriaCadenaProduccion.Datos.GeneralSQL;
using LibreriaCadenaProduccion.Entidades.Produccion;

namespace correccionDigi
{
    /// <summary>
    /// Chooses the project and one of its batches. Aceptar leaves them in
    /// frmContenedorMDI.oProyecto and oLote; Cancelar sets nothing.
    /// </summary>
    public partial class frmSeleccionProyecto
    {
        public frmSeleccionProyecto()
        {
            InitializeComponent();
        }

        private void frmSeleccionProyecto_Load(object sender, EventArgs e)
        {
            cmbProyecto.DisplayMember = "nombreProyecto";
            // The query also brings codigoProyecto and nombreBaseDatos, though only the name is
            // shown, because the selected row is later read back as a DataRowView for the batch
            // query and for Aceptar.
            cmbProyecto.DataSource = clsAccesoDatosSQL.ejecutarSQLDirectaTable("select codigoProyecto, nombreProyecto, nombreBaseDatos from proyectos order by nombreProyecto", My.MySettingsProperty.Settings.cadenaConexion);
        }

        private static string cadenaConexionProyecto(DataRowView proyecto)
        {
            // Server and credentials come from the settings string; only Initial Catalog is
            // replaced, by the row's nombreBaseDatos.
            return new SqlConnectionStringBuilder(My.MySettingsProperty.Settings.cadenaConexion) { InitialCatalog = proyecto["nombreBaseDatos"].ToString() }.ConnectionString;
        }

        private void cmbProyecto_SelectedIndexChanged(object sender, EventArgs e)
        {
            // Returns early when the selection is null or not a row, as can happen while the list
            // is being bound.
            if (!(cmbProyecto.SelectedItem is DataRowView proyecto))
                return;
            var lotes = new DataTable();
            // The code is passed as a parameter rather than spliced into the SQL text.
            using (var adaptador = new SqlDataAdapter("select idlote, nombreCompleto from lotes where codigoProyecto=@codigo order by idlote", cadenaConexionProyecto(proyecto)))
            {
                adaptador.SelectCommand.Parameters.AddWithValue("@codigo", proyecto["codigoProyecto"].ToString());
                adaptador.Fill(lotes);
            }
            cmbLote.DisplayMember = "nombreCompleto";
            // Replacing the DataSource drops the batches of the previously selected project.
            cmbLote.DataSource = lotes;
        }

        private void btnAceptar_Click(object sender, EventArgs e)
        {
            // The dialog stays open with DialogResult unset until both lists have a row.
            if (!(cmbProyecto.SelectedItem is DataRowView proyecto) || !(cmbLote.SelectedItem is DataRowView lote))
            {
                MessageBox.Show("Seleccione un proyecto y un lote");
                return;
            }
            frmContenedorMDI.oProyecto = new clsProyecto
            {
                _CodigoProyecto = proyecto["codigoProyecto"].ToString(),
                _nombreProyecto = proyecto["nombreProyecto"].ToString(),
                _NombreBaseDatos = proyecto["nombreBaseDatos"].ToString(),
                _obtenerCadenaConexionProyecto = cadenaConexionProyecto(proyecto)
            };
            frmContenedorMDI.oLote = new clsLote { _idlote = lote["idlote"].ToString(), _nombreCompleto = lote["nombreCompleto"].ToString() };
            DialogResult = DialogResult.OK;
        }
    }
}
