/*
 * Edits the FIP row of one NHC in the project database through a one-row grid. The constructor
 * loads the columns listed in campos. If no row exists, it adds a blank one and records in existe
 * that the save must insert. On save, the same list builds either an update or an insert with one
 * parameter per column. The statement runs through frmCorreccion.ejecutarSentencia.
 */
using System;
using System.Data;
using System.Data.SqlClient;
using System.Linq;
using System.Windows.Forms;

namespace correccionDigi
{
    /// <summary>Edits the patient (FIP) data of an NHC; the row is inserted when the NHC has none.</summary>
    public partial class frmEdicionFip
    {
        /// <summary>
        /// One list drives the select, the update and the insert, so a column added here must also
        /// exist in fip; each name also becomes a parameter name.
        /// </summary>
        private static readonly string[] campos = { "NOMBRE", "APELLIDO1", "APELLIDO2", "FECNAC", "DNI", "SEXO", "SIP" };
        private readonly string nhc;
        private readonly DataTable fip = new DataTable();
        private readonly bool existe;

        public frmEdicionFip(string hospital, string nhc)
        {
            InitializeComponent();
            this.nhc = nhc;
            Text = "Datos FIP del NHC " + nhc + " - " + hospital;
            using (var adaptador = new SqlDataAdapter("select " + string.Join(", ", campos) + " from fip where numhistoria = @nhc", frmContenedorMDI.oProyecto._obtenerCadenaConexionProyecto))
            {
                adaptador.SelectCommand.Parameters.AddWithValue("@nhc", nhc);
                adaptador.Fill(fip);
            }
            // existe is fixed at load time, so the save always chooses between update and insert
            // by what was found when the form opened.
            existe = fip.Rows.Count > 0;
            if (!existe)
                fip.Rows.Add(fip.NewRow());
            grdFip.DataSource = fip;
        }

        private void btnGuardar_Click(object sender, EventArgs e)
        {
            // Commits a cell still being edited to the DataTable before its values are read.
            grdFip.EndEdit();
            DataRow fila = fip.Rows[0];
            // For campos this gives "update fip set NOMBRE = @NOMBRE, ..., SIP = @SIP where
            // numhistoria = @nhc" or "insert into fip (numhistoria, fechaEntrada, NOMBRE, ...)
            // values (@nhc, getdate(), @NOMBRE, ...)"; the update's where clause matches every fip
            // row of the NHC, and all of them get the values of row 0.
            string sql = existe
                ? "update fip set " + string.Join(", ", campos.Select(c => c + " = @" + c)) + " where numhistoria = @nhc"
                : "insert into fip (numhistoria, fechaEntrada, " + string.Join(", ", campos) + ") values (@nhc, getdate(), @" + string.Join(", @", campos) + ")";
            var parametros = campos.Select(c => new SqlParameter("@" + c, fila[c])).Append(new SqlParameter("@nhc", nhc)).ToArray();
            frmCorreccion.ejecutarSentencia(sql, frmContenedorMDI.oProyecto._obtenerCadenaConexionProyecto, parametros);
            // Setting DialogResult closes the modal dialog and reports success to the caller.
            DialogResult = DialogResult.OK;
        }
    }
}
