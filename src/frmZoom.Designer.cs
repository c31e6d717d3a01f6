namespace correccionDigi
{
    [Microsoft.VisualBasic.CompilerServices.DesignerGenerated]
    public partial class frmZoom : System.Windows.Forms.Form
    {
        [System.Diagnostics.DebuggerStepThrough()]
        private void InitializeComponent()
        {
            PictureBox1 = new System.Windows.Forms.PictureBox();
            SuspendLayout();
            // 
            // PictureBox1
            // 
            PictureBox1.Location = new System.Drawing.Point(0, 0);
            PictureBox1.Name = "PictureBox1";
            PictureBox1.SizeMode = System.Windows.Forms.PictureBoxSizeMode.AutoSize;
            // 
            // frmZoom
            // 
            AutoScroll = true;
            ClientSize = new System.Drawing.Size(800, 600);
            Controls.Add(PictureBox1);
            Name = "frmZoom";
            StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            Text = "Zoom";
            WindowState = System.Windows.Forms.FormWindowState.Maximized;
            ResumeLayout(false);
        }

        internal System.Windows.Forms.PictureBox PictureBox1;
    }
}
