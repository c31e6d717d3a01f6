using System.Data;

namespace correccionDigi
{
    /// <summary>
    /// Tells why a Historias batch was not closed: the documents whose NHC is not in loteado and
    /// the loteado NHCs that have no document, with the batch's image folder.
    /// </summary>
    public partial class frmAviso
    {
        public frmAviso(DataTable documentosSinLoteado, DataTable nhcSinDocumento, string ruta)
        {
            InitializeComponent();
            grdDocumentosSinLoteado.DataSource = documentosSinLoteado;
            grdNhcSinDocumento.DataSource = nhcSinDocumento;
            lblRuta.Text = "Imágenes del lote: " + ruta;
        }
    }
}
