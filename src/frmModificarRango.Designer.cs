namespace correccionDigi
{
    [Microsoft.VisualBasic.CompilerServices.DesignerGenerated]
    public partial class frmModificarRango : System.Windows.Forms.Form
    {
        [System.Diagnostics.DebuggerStepThrough()]
        private void InitializeComponent()
        {
            Label1 = new System.Windows.Forms.Label();
            txtNHC = new System.Windows.Forms.TextBox();
            Label2 = new System.Windows.Forms.Label();
            txtPaginaInicial = new System.Windows.Forms.TextBox();
            lblPaginaMaxima = new System.Windows.Forms.Label();
            btnAceptar = new System.Windows.Forms.Button();
            btnCancelar = new System.Windows.Forms.Button();
            SuspendLayout();
            // 
            // Label1
            // 
            Label1.AutoSize = true;
            Label1.Location = new System.Drawing.Point(12, 15);
            Label1.Name = "Label1";
            Label1.Text = "NHC";
            // 
            // txtNHC
            // 
            txtNHC.Location = new System.Drawing.Point(100, 12);
            txtNHC.Name = "txtNHC";
            txtNHC.Size = new System.Drawing.Size(100, 20);
            txtNHC.TabIndex = 0;
            // 
            // Label2
            // 
            Label2.AutoSize = true;
            Label2.Location = new System.Drawing.Point(12, 41);
            Label2.Name = "Label2";
            Label2.Text = "Desde la página";
            // 
            // txtPaginaInicial
            // 
            txtPaginaInicial.Location = new System.Drawing.Point(100, 38);
            txtPaginaInicial.Name = "txtPaginaInicial";
            txtPaginaInicial.Size = new System.Drawing.Size(50, 20);
            txtPaginaInicial.TabIndex = 1;
            // 
            // lblPaginaMaxima
            // 
            lblPaginaMaxima.AutoSize = true;
            lblPaginaMaxima.Location = new System.Drawing.Point(156, 41);
            lblPaginaMaxima.Name = "lblPaginaMaxima";
            // 
            // btnAceptar
            // 
            btnAceptar.Location = new System.Drawing.Point(86, 70);
            btnAceptar.Name = "btnAceptar";
            btnAceptar.Size = new System.Drawing.Size(75, 23);
            btnAceptar.TabIndex = 2;
            btnAceptar.Text = "Aceptar";
            btnAceptar.Click += btnAceptar_Click;
            // 
            // btnCancelar
            // 
            btnCancelar.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            btnCancelar.Location = new System.Drawing.Point(167, 70);
            btnCancelar.Name = "btnCancelar";
            btnCancelar.Size = new System.Drawing.Size(75, 23);
            btnCancelar.TabIndex = 3;
            btnCancelar.Text = "Cancelar";
            // 
            // frmModificarRango
            // 
            AcceptButton = btnAceptar;
            CancelButton = btnCancelar;
            ClientSize = new System.Drawing.Size(254, 105);
            Controls.Add(Label1);
            Controls.Add(txtNHC);
            Controls.Add(Label2);
            Controls.Add(txtPaginaInicial);
            Controls.Add(lblPaginaMaxima);
            Controls.Add(btnAceptar);
            Controls.Add(btnCancelar);
            FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            Name = "frmModificarRango";
            StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            Text = "Modificar rango";
            ResumeLayout(false);
            PerformLayout();
        }

        internal System.Windows.Forms.Label Label1;
        internal System.Windows.Forms.TextBox txtNHC;
        internal System.Windows.Forms.Label Label2;
        internal System.Windows.Forms.TextBox txtPaginaInicial;
        internal System.Windows.Forms.Label lblPaginaMaxima;
        internal System.Windows.Forms.Button btnAceptar;
        internal System.Windows.Forms.Button btnCancelar;
    }
}
