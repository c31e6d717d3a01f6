namespace correccionDigi
{
    [Microsoft.VisualBasic.CompilerServices.DesignerGenerated]
    public partial class frmSeleccionProyecto : System.Windows.Forms.Form
    {
        [System.Diagnostics.DebuggerStepThrough()]
        private void InitializeComponent()
        {
            Label1 = new System.Windows.Forms.Label();
            cmbProyecto = new System.Windows.Forms.ComboBox();
            Label2 = new System.Windows.Forms.Label();
            cmbLote = new System.Windows.Forms.ComboBox();
            btnAceptar = new System.Windows.Forms.Button();
            btnCancelar = new System.Windows.Forms.Button();
            SuspendLayout();
            // 
            // Label1
            // 
            Label1.AutoSize = true;
            Label1.Location = new System.Drawing.Point(12, 15);
            Label1.Name = "Label1";
            Label1.Text = "Proyecto";
            // 
            // cmbProyecto
            // 
            cmbProyecto.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            cmbProyecto.Location = new System.Drawing.Point(70, 12);
            cmbProyecto.Name = "cmbProyecto";
            cmbProyecto.Size = new System.Drawing.Size(250, 21);
            cmbProyecto.TabIndex = 0;
            cmbProyecto.SelectedIndexChanged += cmbProyecto_SelectedIndexChanged;
            // 
            // Label2
            // 
            Label2.AutoSize = true;
            Label2.Location = new System.Drawing.Point(12, 45);
            Label2.Name = "Label2";
            Label2.Text = "Lote";
            // 
            // cmbLote
            // 
            cmbLote.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            cmbLote.Location = new System.Drawing.Point(70, 42);
            cmbLote.Name = "cmbLote";
            cmbLote.Size = new System.Drawing.Size(250, 21);
            cmbLote.TabIndex = 1;
            // 
            // btnAceptar
            // 
            btnAceptar.Location = new System.Drawing.Point(164, 76);
            btnAceptar.Name = "btnAceptar";
            btnAceptar.Size = new System.Drawing.Size(75, 23);
            btnAceptar.TabIndex = 2;
            btnAceptar.Text = "Aceptar";
            btnAceptar.Click += btnAceptar_Click;
            // 
            // btnCancelar
            // 
            btnCancelar.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            btnCancelar.Location = new System.Drawing.Point(245, 76);
            btnCancelar.Name = "btnCancelar";
            btnCancelar.Size = new System.Drawing.Size(75, 23);
            btnCancelar.TabIndex = 3;
            btnCancelar.Text = "Cancelar";
            // 
            // frmSeleccionProyecto
            // 
            AcceptButton = btnAceptar;
            CancelButton = btnCancelar;
            ClientSize = new System.Drawing.Size(334, 111);
            Controls.Add(Label1);
            Controls.Add(cmbProyecto);
            Controls.Add(Label2);
            Controls.Add(cmbLote);
            Controls.Add(btnAceptar);
            Controls.Add(btnCancelar);
            FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            MaximizeBox = false;
            MinimizeBox = false;
            Name = "frmSeleccionProyecto";
            StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            Text = "Seleccione proyecto y lote";
            Load += frmSeleccionProyecto_Load;
            ResumeLayout(false);
            PerformLayout();
        }

        internal System.Windows.Forms.Label Label1;
        internal System.Windows.Forms.ComboBox cmbProyecto;
        internal System.Windows.Forms.Label Label2;
        internal System.Windows.Forms.ComboBox cmbLote;
        internal System.Windows.Forms.Button btnAceptar;
        internal System.Windows.Forms.Button btnCancelar;
    }
}
