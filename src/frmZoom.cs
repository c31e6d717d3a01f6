using System.Drawing;

namespace correccionDigi
{
    /// <summary>Shows the page image at full size, with scrollbars.</summary>
    public partial class frmZoom
    {
        public frmZoom(ref Image imagen)
        {
            InitializeComponent();
            PictureBox1.Image = imagen;
        }
    }
}
