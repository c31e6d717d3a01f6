/*
 * Adds a new page to the batch right after the page selected in frmCorreccion. The dialog needs
 * the correction screen for three things: its selected grid row, its documents table and its image
 * folder. On accept, the image is copied into that folder under a fresh unique name. The pages
 * after the current one are then renumbered up by one. Finally, a documents row is inserted at the
 * freed page number with the current page's NHC. Both statements run through
 * frmCorreccion.ejecutarSentencia against the project database.
 */
using System;
using System.Data;
using System.Data.SqlClient;
using System.IO;
using System.Windows.Forms;

namespace correccionDigi
{
    /// <summary>
    /// Inserts a page after the current one of frmCorreccion: the chosen image is copied into the
    /// batch's image folder under a new name, the later pages move one page up, and the new page
    /// takes the current page's NHC.
    /// </summary>
    public partial class frmInsercionDocumento
    {
        public enum tipoInsercion
        {
            Documento
        }

        private readonly frmCorreccion correccion;

        public frmInsercionDocumento(ref frmCorreccion correccion, tipoInsercion tipo)
        {
            InitializeComponent();
            this.correccion = correccion;
        }

        private void btnExaminar_Click(object sender, EventArgs e)
        {
            // The filter offers TIFF images first but lets any file be chosen.
            using (var dialogo = new OpenFileDialog { Filter = "Imágenes TIFF|*.tif;*.tiff|Todos los ficheros|*.*" })
            {
                if (dialogo.ShowDialog() == DialogResult.OK)
                    txtArchivo.Text = dialogo.FileName;
            }
        }

        private void btnAceptar_Click(object sender, EventArgs e)
        {
            // An empty or mistyped path fails this check too, so nothing is copied or written.
            if (!File.Exists(txtArchivo.Text))
            {
                MessageBox.Show("Seleccione la imagen del documento");
                return;
            }
            // The grid's current row index is used directly as the table row index, so the grid's
            // row order must match dt_documentos.
            DataRow actual = correccion.dt_documentos.Rows[correccion.grdDocumentos.CurrentRow.Index];
            // A GUID in "N" format is 32 hex digits, so a copied "scan.tif" becomes something like
            // 32 hex characters plus ".tif", unlikely to collide with files already in the folder.
            string nombre = Guid.NewGuid().ToString("N") + Path.GetExtension(txtArchivo.Text);
            File.Copy(txtArchivo.Text, Path.Combine(correccion.imagenes_ruta, nombre));
            string cadena = frmContenedorMDI.oProyecto._obtenerCadenaConexionProyecto;
            // The shift must run before the insert; with current page 5, pages 6 and 7 become 7
            // and 8, and then the new row takes page 6. In the other order the new page would be
            // shifted to 7 as well.
            frmCorreccion.ejecutarSentencia("update documentos set pagina = pagina + 1 where idlote = @idlote and pagina > @pagina", cadena,
                new SqlParameter("@idlote", actual["id_lote"]), new SqlParameter("@pagina", actual["pagina"]));
            // The new page inherits the NHC of the page it follows.
            frmCorreccion.ejecutarSentencia("insert into documentos (idlote, pagina, NumHistoria, NomArchivoTIF) values (@idlote, @pagina + 1, @nhc, @nombre)", cadena,
                new SqlParameter("@idlote", actual["id_lote"]), new SqlParameter("@pagina", actual["pagina"]), new SqlParameter("@nhc", actual["NHC"]), new SqlParameter("@nombre", nombre));
            DialogResult = DialogResult.OK;
        }
    }
}
