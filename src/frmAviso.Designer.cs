namespace correccionDigi
{
    [Microsoft.VisualBasic.CompilerServices.DesignerGenerated]
    public partial class frmAviso : System.Windows.Forms.Form
    {
        [System.Diagnostics.DebuggerStepThrough()]
        private void InitializeComponent()
        {
            Label1 = new System.Windows.Forms.Label();
            grdDocumentosSinLoteado = new System.Windows.Forms.DataGridView();
            Label2 = new System.Windows.Forms.Label();
            grdNhcSinDocumento = new System.Windows.Forms.DataGridView();
            lblRuta = new System.Windows.Forms.Label();
            btnAceptar = new System.Windows.Forms.Button();
            ((System.ComponentModel.ISupportInitialize)grdDocumentosSinLoteado).BeginInit();
            ((System.ComponentModel.ISupportInitialize)grdNhcSinDocumento).BeginInit();
            SuspendLayout();
            // 
            // Label1
            // 
            Label1.AutoSize = true;
            Label1.Location = new System.Drawing.Point(12, 9);
            Label1.Name = "Label1";
            Label1.Text = "Documentos con NHC que no está en el loteado";
            // 
            // grdDocumentosSinLoteado
            // 
            grdDocumentosSinLoteado.AllowUserToAddRows = false;
            grdDocumentosSinLoteado.Location = new System.Drawing.Point(12, 28);
            grdDocumentosSinLoteado.Name = "grdDocumentosSinLoteado";
            grdDocumentosSinLoteado.ReadOnly = true;
            grdDocumentosSinLoteado.Size = new System.Drawing.Size(260, 220);
            // 
            // Label2
            // 
            Label2.AutoSize = true;
            Label2.Location = new System.Drawing.Point(290, 9);
            Label2.Name = "Label2";
            Label2.Text = "NHC del loteado sin documentos";
            // 
            // grdNhcSinDocumento
            // 
            grdNhcSinDocumento.AllowUserToAddRows = false;
            grdNhcSinDocumento.Location = new System.Drawing.Point(290, 28);
            grdNhcSinDocumento.Name = "grdNhcSinDocumento";
            grdNhcSinDocumento.ReadOnly = true;
            grdNhcSinDocumento.Size = new System.Drawing.Size(260, 220);
            // 
            // lblRuta
            // 
            lblRuta.AutoSize = true;
            lblRuta.Location = new System.Drawing.Point(12, 258);
            lblRuta.Name = "lblRuta";
            // 
            // btnAceptar
            // 
            btnAceptar.DialogResult = System.Windows.Forms.DialogResult.OK;
            btnAceptar.Location = new System.Drawing.Point(475, 280);
            btnAceptar.Name = "btnAceptar";
            btnAceptar.Size = new System.Drawing.Size(75, 23);
            btnAceptar.Text = "Aceptar";
            // 
            // frmAviso
            // 
            AcceptButton = btnAceptar;
            ClientSize = new System.Drawing.Size(564, 315);
            Controls.Add(Label1);
            Controls.Add(grdDocumentosSinLoteado);
            Controls.Add(Label2);
            Controls.Add(grdNhcSinDocumento);
            Controls.Add(lblRuta);
            Controls.Add(btnAceptar);
            FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            Name = "frmAviso";
            StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            Text = "El lote no se ha cerrado";
            ((System.ComponentModel.ISupportInitialize)grdDocumentosSinLoteado).EndInit();
            ((System.ComponentModel.ISupportInitialize)grdNhcSinDocumento).EndInit();
            ResumeLayout(false);
            PerformLayout();
        }

        internal System.Windows.Forms.Label Label1;
        internal System.Windows.Forms.DataGridView grdDocumentosSinLoteado;
        internal System.Windows.Forms.Label Label2;
        internal System.Windows.Forms.DataGridView grdNhcSinDocumento;
        internal System.Windows.Forms.Label lblRuta;
        internal System.Windows.Forms.Button btnAceptar;
    }
}
