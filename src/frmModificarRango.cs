/*
 * Assigns one NHC to a run of pages in a batch. The last page of the run, paginaMaxima, and the
 * batch id are fixed by the caller. The user gives the NHC and the first page. Both are checked as
 * numbers, and the first page may not be past the last. A single update then writes the NHC over
 * the whole inclusive range.
 */
using System;
using System.Data.SqlClient;
using System.Windows.Forms;

namespace correccionDigi
{
    /// <summary>Writes one NHC to the batch's pages from the first page given up to paginaMaxima.</summary>
    public partial class frmModificarRango
    {
        private readonly int paginaMaxima;
        private readonly int idlote;

        public frmModificarRango(int paginaMaxima, int idlote)
        {
            InitializeComponent();
            this.paginaMaxima = paginaMaxima;
            this.idlote = idlote;
            lblPaginaMaxima.Text = "hasta la página " + paginaMaxima;
        }

        private void btnAceptar_Click(object sender, EventArgs e)
        {
            // The NHC must parse as a whole number; text such as "12A" is rejected before any
            // update.
            if (!long.TryParse(txtNHC.Text, out long nhc))
            {
                MessageBox.Show("El NHC debe ser numérico");
                return;
            }
            // Only pages after paginaMaxima are refused; zero or negative first pages pass, and a
            // first page equal to paginaMaxima changes a single page.
            if (!int.TryParse(txtPaginaInicial.Text, out int paginaInicial) || paginaInicial > paginaMaxima)
            {
                MessageBox.Show("La página inicial debe ser un número no mayor que " + paginaMaxima);
                return;
            }
            // between is inclusive, so with first page 3 and paginaMaxima 7 the five pages 3 to 7
            // receive the NHC.
            frmCorreccion.ejecutarSentencia("update documentos set numhistoria = @nhc where idlote = @idlote and pagina between @desde and @hasta", frmContenedorMDI.oProyecto._obtenerCadenaConexionProyecto,
                new SqlParameter("@nhc", nhc), new SqlParameter("@idlote", idlote), new SqlParameter("@desde", paginaInicial), new SqlParameter("@hasta", paginaMaxima));
            DialogResult = DialogResult.OK;
        }
    }
}
