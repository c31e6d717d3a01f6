namespace correccionDigi
{
    [Microsoft.VisualBasic.CompilerServices.DesignerGenerated]
    public partial class frmEdicionFip : System.Windows.Forms.Form
    {
        [System.Diagnostics.DebuggerStepThrough()]
        private void InitializeComponent()
        {
            grdFip = new System.Windows.Forms.DataGridView();
            btnGuardar = new System.Windows.Forms.Button();
            btnCancelar = new System.Windows.Forms.Button();
            ((System.ComponentModel.ISupportInitialize)grdFip).BeginInit();
            SuspendLayout();
            // 
            // grdFip
            // 
            grdFip.AllowUserToAddRows = false;
            grdFip.AllowUserToDeleteRows = false;
            grdFip.Location = new System.Drawing.Point(12, 12);
            grdFip.Name = "grdFip";
            grdFip.Size = new System.Drawing.Size(760, 60);
            grdFip.TabIndex = 0;
            // 
            // btnGuardar
            // 
            btnGuardar.Location = new System.Drawing.Point(616, 80);
            btnGuardar.Name = "btnGuardar";
            btnGuardar.Size = new System.Drawing.Size(75, 23);
            btnGuardar.TabIndex = 1;
            btnGuardar.Text = "Guardar";
            btnGuardar.Click += btnGuardar_Click;
            // 
            // btnCancelar
            // 
            btnCancelar.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            btnCancelar.Location = new System.Drawing.Point(697, 80);
            btnCancelar.Name = "btnCancelar";
            btnCancelar.Size = new System.Drawing.Size(75, 23);
            btnCancelar.TabIndex = 2;
            btnCancelar.Text = "Cancelar";
            // 
            // frmEdicionFip
            // 
            CancelButton = btnCancelar;
            ClientSize = new System.Drawing.Size(784, 115);
            Controls.Add(grdFip);
            Controls.Add(btnGuardar);
            Controls.Add(btnCancelar);
            FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            Name = "frmEdicionFip";
            StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            ((System.ComponentModel.ISupportInitialize)grdFip).EndInit();
            ResumeLayout(false);
        }

        internal System.Windows.Forms.DataGridView grdFip;
        internal System.Windows.Forms.Button btnGuardar;
        internal System.Windows.Forms.Button btnCancelar;
    }
}
