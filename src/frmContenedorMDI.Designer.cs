namespace correccionDigi
{
    [Microsoft.VisualBasic.CompilerServices.DesignerGenerated]
    public partial class frmContenedorMDI : System.Windows.Forms.Form
    {
        [System.Diagnostics.DebuggerStepThrough()]
        private void InitializeComponent()
        {
            MenuStrip1 = new System.Windows.Forms.MenuStrip();
            mnuVerificacion = new System.Windows.Forms.ToolStripMenuItem();
            mnuCorreccion = new System.Windows.Forms.ToolStripMenuItem();
            StatusStrip1 = new System.Windows.Forms.StatusStrip();
            lblTeclas = new System.Windows.Forms.ToolStripStatusLabel();
            MenuStrip1.SuspendLayout();
            StatusStrip1.SuspendLayout();
            SuspendLayout();
            // 
            // MenuStrip1
            // 
            MenuStrip1.Items.AddRange(new System.Windows.Forms.ToolStripItem[] { mnuVerificacion, mnuCorreccion });
            MenuStrip1.Location = new System.Drawing.Point(0, 0);
            MenuStrip1.Name = "MenuStrip1";
            MenuStrip1.Size = new System.Drawing.Size(1016, 24);
            MenuStrip1.TabIndex = 0;
            // 
            // mnuVerificacion
            // 
            mnuVerificacion.Name = "mnuVerificacion";
            mnuVerificacion.Text = "Verificación";
            mnuVerificacion.Click += mnuVerificacion_Click;
            // 
            // mnuCorreccion
            // 
            mnuCorreccion.Name = "mnuCorreccion";
            mnuCorreccion.Text = "Corrección";
            mnuCorreccion.Click += mnuCorreccion_Click;
            // 
            // StatusStrip1
            // 
            StatusStrip1.Items.AddRange(new System.Windows.Forms.ToolStripItem[] { lblTeclas });
            StatusStrip1.Location = new System.Drawing.Point(0, 637);
            StatusStrip1.Name = "StatusStrip1";
            StatusStrip1.Size = new System.Drawing.Size(1016, 22);
            StatusStrip1.TabIndex = 1;
            // 
            // lblTeclas
            // 
            lblTeclas.Name = "lblTeclas";
            lblTeclas.Size = new System.Drawing.Size(0, 17);
            // 
            // frmContenedorMDI
            // 
            AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            ClientSize = new System.Drawing.Size(1016, 659);
            Controls.Add(StatusStrip1);
            Controls.Add(MenuStrip1);
            IsMdiContainer = true;
            MainMenuStrip = MenuStrip1;
            Name = "frmContenedorMDI";
            Text = "Corrección Digi - ";
            WindowState = System.Windows.Forms.FormWindowState.Maximized;
            MenuStrip1.ResumeLayout(false);
            MenuStrip1.PerformLayout();
            StatusStrip1.ResumeLayout(false);
            StatusStrip1.PerformLayout();
            ResumeLayout(false);
            PerformLayout();
        }

        internal System.Windows.Forms.MenuStrip MenuStrip1;
        internal System.Windows.Forms.ToolStripMenuItem mnuVerificacion;
        internal System.Windows.Forms.ToolStripMenuItem mnuCorreccion;
        internal System.Windows.Forms.StatusStrip StatusStrip1;
        internal System.Windows.Forms.ToolStripStatusLabel lblTeclas;
    }
}
