namespace correccionDigi
{
    [Microsoft.VisualBasic.CompilerServices.DesignerGenerated]
    public partial class frmInsercionDocumento : System.Windows.Forms.Form
    {
        [System.Diagnostics.DebuggerStepThrough()]
        private void InitializeComponent()
        {
            Label1 = new System.Windows.Forms.Label();
            txtArchivo = new System.Windows.Forms.TextBox();
            btnExaminar = new System.Windows.Forms.Button();
            btnAceptar = new System.Windows.Forms.Button();
            btnCancelar = new System.Windows.Forms.Button();
            SuspendLayout();
            // 
            // Label1
            // 
            Label1.AutoSize = true;
            Label1.Location = new System.Drawing.Point(12, 15);
            Label1.Name = "Label1";
            Label1.Text = "Imagen";
            // 
            // txtArchivo
            // 
            txtArchivo.Location = new System.Drawing.Point(60, 12);
            txtArchivo.Name = "txtArchivo";
            txtArchivo.Size = new System.Drawing.Size(300, 20);
            txtArchivo.TabIndex = 0;
            // 
            // btnExaminar
            // 
            btnExaminar.Location = new System.Drawing.Point(366, 10);
            btnExaminar.Name = "btnExaminar";
            btnExaminar.Size = new System.Drawing.Size(75, 23);
            btnExaminar.TabIndex = 1;
            btnExaminar.Text = "Examinar...";
            btnExaminar.Click += btnExaminar_Click;
            // 
            // btnAceptar
            // 
            btnAceptar.Location = new System.Drawing.Point(285, 45);
            btnAceptar.Name = "btnAceptar";
            btnAceptar.Size = new System.Drawing.Size(75, 23);
            btnAceptar.TabIndex = 2;
            btnAceptar.Text = "Aceptar";
            btnAceptar.Click += btnAceptar_Click;
            // 
            // btnCancelar
            // 
            btnCancelar.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            btnCancelar.Location = new System.Drawing.Point(366, 45);
            btnCancelar.Name = "btnCancelar";
            btnCancelar.Size = new System.Drawing.Size(75, 23);
            btnCancelar.TabIndex = 3;
            btnCancelar.Text = "Cancelar";
            // 
            // frmInsercionDocumento
            // 
            AcceptButton = btnAceptar;
            CancelButton = btnCancelar;
            ClientSize = new System.Drawing.Size(454, 80);
            Controls.Add(Label1);
            Controls.Add(txtArchivo);
            Controls.Add(btnExaminar);
            Controls.Add(btnAceptar);
            Controls.Add(btnCancelar);
            FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            Name = "frmInsercionDocumento";
            StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            Text = "Insertar documento";
            ResumeLayout(false);
            PerformLayout();
        }

        internal System.Windows.Forms.Label Label1;
        internal System.Windows.Forms.TextBox txtArchivo;
        internal System.Windows.Forms.Button btnExaminar;
        internal System.Windows.Forms.Button btnAceptar;
        internal System.Windows.Forms.Button btnCancelar;
    }
}
