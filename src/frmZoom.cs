using System.Drawing;

namespace correccionDigi
{
    /// <summary>Shows the page image at full size, with scrollbars.</summary>
    public partial class frmZoom
    {
        public frmZoom(ref Image imagen)
        {
            InitializeComponent();
            // A copy: libgdiplus does not paint a TIFF page read from a stream, and paints its copy.
            PictureBox1.Image = new Bitmap(imagen);
        }
    }
}
