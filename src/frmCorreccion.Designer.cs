#pragma warning disable CS0414

using System.ComponentModel;
using System.Runtime.CompilerServices;

namespace correccionDigi
{
    [Microsoft.VisualBasic.CompilerServices.DesignerGenerated]
    public partial class frmCorreccion : System.Windows.Forms.Form
    {
        // Form overrides dispose to clean up the component list.
        [System.Diagnostics.DebuggerNonUserCode()]
        protected override void Dispose(bool disposing)
        {
            try
            {
                if (disposing && components != null)
                    components.Dispose();
            }
            finally
            {
                base.Dispose(disposing);
            }
        }

        // Required by the Windows Form Designer
        private System.ComponentModel.IContainer components;

        // Note: The following procedure is required by the Windows Form Designer
        // It can be modified using the Windows Form Designer.  
        // Do not modify it using the code editor.
        [System.Diagnostics.DebuggerStepThrough()]
        private void InitializeComponent()
        {
            var resources = new System.ComponentModel.ComponentResourceManager(typeof(frmCorreccion));
            SplitContainer1 = new System.Windows.Forms.SplitContainer();
            PictureBox2 = new System.Windows.Forms.PictureBox();
            PictureBox1 = new AxImgeditLibCtl.AxImgEdit();
            ListBox1 = new System.Windows.Forms.ListBox();
            GroupBox1 = new System.Windows.Forms.GroupBox();
            Button1 = new System.Windows.Forms.Button();
            pgOperaciones = new System.Windows.Forms.ProgressBar();
            cmdSustituir = new System.Windows.Forms.Button();
            btnEliminar = new System.Windows.Forms.Button();
            bntAnyadir = new System.Windows.Forms.Button();
            GroupBox4 = new System.Windows.Forms.GroupBox();
            btnSig = new System.Windows.Forms.Button();
            btnAnt = new System.Windows.Forms.Button();
            GroupBox2 = new System.Windows.Forms.GroupBox();
            CtrlBotonGrande1 = new LibreriaCadenaProduccion.Controles.Botones.CtrlBotonGrande();
            grdDocumentos = new clsGridDocumentos();
            pnl_registro = new System.Windows.Forms.GroupBox();
            txtDatosPaciente = new System.Windows.Forms.TextBox();
            lblPaciente = new System.Windows.Forms.Label();
            GroupBox3 = new System.Windows.Forms.GroupBox();
            Tipo2 = new System.Windows.Forms.RadioButton();
            Tipo1 = new System.Windows.Forms.RadioButton();
            ProgressBar1 = new System.Windows.Forms.ProgressBar();
            CtrlRecorte = new LibreriaCadenaProduccion.Controles.Botones.ctrlBotonPequenyo();
            CtrlModificar = new LibreriaCadenaProduccion.Controles.Botones.ctrlBotonPequenyo();
            chkSeleccionar_escaner = new System.Windows.Forms.CheckBox();
            CtrlBotonPequenyo2 = new LibreriaCadenaProduccion.Controles.Botones.ctrlBotonPequenyo();
            txtNHC = new System.Windows.Forms.TextBox();
            Label1 = new System.Windows.Forms.Label();
            Label2 = new System.Windows.Forms.Label();
            SplitContainer1.Panel1.SuspendLayout();
            SplitContainer1.Panel2.SuspendLayout();
            SplitContainer1.SuspendLayout();
            (PictureBox2 as System.ComponentModel.ISupportInitialize).BeginInit();
            PictureBox2.SuspendLayout();
            (PictureBox1 as System.ComponentModel.ISupportInitialize).BeginInit();
            GroupBox1.SuspendLayout();
            GroupBox4.SuspendLayout();
            GroupBox2.SuspendLayout();
            (grdDocumentos as System.ComponentModel.ISupportInitialize).BeginInit();
            pnl_registro.SuspendLayout();
            GroupBox3.SuspendLayout();
            SuspendLayout();
            // 
            // SplitContainer1
            // 
            SplitContainer1.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            SplitContainer1.Dock = System.Windows.Forms.DockStyle.Fill;
            SplitContainer1.Location = new System.Drawing.Point(0, 0);
            SplitContainer1.Name = "SplitContainer1";
            // 
            // SplitContainer1.Panel1
            // 
            SplitContainer1.Panel1.Controls.Add(PictureBox2);
            // 
            // SplitContainer1.Panel2
            // 
            SplitContainer1.Panel2.Controls.Add(ListBox1);
            SplitContainer1.Panel2.Controls.Add(GroupBox1);
            SplitContainer1.Panel2.Controls.Add(GroupBox4);
            SplitContainer1.Panel2.Controls.Add(GroupBox2);
            SplitContainer1.Panel2.Controls.Add(grdDocumentos);
            SplitContainer1.Panel2.Controls.Add(pnl_registro);
            SplitContainer1.Size = new System.Drawing.Size(1016, 559);
            SplitContainer1.SplitterDistance = 398;
            SplitContainer1.TabIndex = 109;
            // 
            // PictureBox2
            // 
            PictureBox2.Anchor = System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right;
            PictureBox2.Controls.Add(PictureBox1);
            PictureBox2.Location = new System.Drawing.Point(3, 3);
            PictureBox2.Name = "PictureBox2";
            PictureBox2.Size = new System.Drawing.Size(390, 551);
            PictureBox2.TabIndex = 102;
            PictureBox2.TabStop = false;
            // 
            // PictureBox1
            // 
            PictureBox1.Dock = System.Windows.Forms.DockStyle.Fill;
            PictureBox1.Location = new System.Drawing.Point(0, 0);
            PictureBox1.Name = "PictureBox1";
            PictureBox1.OcxState = (System.Windows.Forms.AxHost.State)resources.GetObject("PictureBox1.OcxState");
            PictureBox1.Size = new System.Drawing.Size(390, 551);
            PictureBox1.TabIndex = 100;
            PictureBox1.TabStop = false;
            PictureBox1.Tag = "100";
            // 
            // ListBox1
            // 
            ListBox1.Anchor = System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left;
            ListBox1.FormattingEnabled = true;
            ListBox1.Items.AddRange(new object[] { "Sin incidencia     Num0    ", "FIP incorrecto    Num1      ", "Fuera de sitio    Num3    ", "Para Borrar        Num4   ", "Docs Desor.       Num6   ", "Mal digi.             Num7", "Solapados          Num9  ", "Girar                   +", "Zoom                 *", "Carat. Camb.    N        ", "Elim. Docum.     Sup.      ", "Añadir Doc.       Ins.", "in caratula         x", "BC. Erroneo      U", "Fmt. no valido   V", "Editar FIP           F", "Programa Scan   S", "Programa Edita   E ", "Copiar Imagen   C", "Fichero Correg. Enter" });
            ListBox1.Location = new System.Drawing.Point(405, 478);
            ListBox1.Name = "ListBox1";
            ListBox1.Size = new System.Drawing.Size(195, 69);
            ListBox1.TabIndex = 112;
            ListBox1.Tag = "9";
            // 
            // GroupBox1
            // 
            GroupBox1.Anchor = System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left;
            GroupBox1.Controls.Add(Button1);
            GroupBox1.Controls.Add(pgOperaciones);
            GroupBox1.Controls.Add(cmdSustituir);
            GroupBox1.Controls.Add(btnEliminar);
            GroupBox1.Controls.Add(bntAnyadir);
            GroupBox1.Location = new System.Drawing.Point(74, 477);
            GroupBox1.Name = "GroupBox1";
            GroupBox1.Size = new System.Drawing.Size(250, 69);
            GroupBox1.TabIndex = 111;
            GroupBox1.TabStop = false;
            GroupBox1.Text = "Documentos";
            // 
            // Button1
            // 
            Button1.Location = new System.Drawing.Point(120, 15);
            Button1.Name = "Button1";
            Button1.Size = new System.Drawing.Size(46, 23);
            Button1.TabIndex = 14;
            Button1.Text = "Mover";
            Button1.UseVisualStyleBackColor = true;
            Button1.Visible = false;
            // 
            // pgOperaciones
            // 
            pgOperaciones.Location = new System.Drawing.Point(7, 43);
            pgOperaciones.Name = "pgOperaciones";
            pgOperaciones.Size = new System.Drawing.Size(237, 19);
            pgOperaciones.TabIndex = 13;
            // 
            // cmdSustituir
            // 
            cmdSustituir.Location = new System.Drawing.Point(181, 15);
            cmdSustituir.Name = "cmdSustituir";
            cmdSustituir.Size = new System.Drawing.Size(63, 23);
            cmdSustituir.TabIndex = 12;
            cmdSustituir.Text = "Sustituir";
            cmdSustituir.UseVisualStyleBackColor = true;
            // 
            // btnEliminar
            // 
            btnEliminar.Location = new System.Drawing.Point(61, 15);
            btnEliminar.Name = "btnEliminar";
            btnEliminar.Size = new System.Drawing.Size(60, 23);
            btnEliminar.TabIndex = 11;
            btnEliminar.Text = "Eliminar";
            btnEliminar.UseVisualStyleBackColor = true;
            // 
            // bntAnyadir
            // 
            bntAnyadir.Location = new System.Drawing.Point(7, 15);
            bntAnyadir.Name = "bntAnyadir";
            bntAnyadir.Size = new System.Drawing.Size(55, 23);
            bntAnyadir.TabIndex = 10;
            bntAnyadir.Text = "Añadir";
            bntAnyadir.UseVisualStyleBackColor = true;
            // 
            // GroupBox4
            // 
            GroupBox4.Anchor = System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left;
            GroupBox4.Controls.Add(btnSig);
            GroupBox4.Controls.Add(btnAnt);
            GroupBox4.Location = new System.Drawing.Point(7, 476);
            GroupBox4.Name = "GroupBox4";
            GroupBox4.Size = new System.Drawing.Size(61, 69);
            GroupBox4.TabIndex = 110;
            GroupBox4.TabStop = false;
            GroupBox4.Text = "Imagen";
            // 
            // btnSig
            // 
            btnSig.Location = new System.Drawing.Point(29, 16);
            btnSig.Name = "btnSig";
            btnSig.Size = new System.Drawing.Size(25, 45);
            btnSig.TabIndex = 14;
            btnSig.Text = ">";
            btnSig.UseVisualStyleBackColor = true;
            // 
            // btnAnt
            // 
            btnAnt.Location = new System.Drawing.Point(5, 16);
            btnAnt.Name = "btnAnt";
            btnAnt.Size = new System.Drawing.Size(25, 45);
            btnAnt.TabIndex = 13;
            btnAnt.Text = "<";
            btnAnt.UseVisualStyleBackColor = true;
            // 
            // GroupBox2
            // 
            GroupBox2.Anchor = System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left;
            GroupBox2.Controls.Add(CtrlBotonGrande1);
            GroupBox2.Location = new System.Drawing.Point(330, 476);
            GroupBox2.Name = "GroupBox2";
            GroupBox2.Size = new System.Drawing.Size(70, 70);
            GroupBox2.TabIndex = 109;
            GroupBox2.TabStop = false;
            GroupBox2.Text = "Lote";
            // 
            // CtrlBotonGrande1
            // 
            CtrlBotonGrande1.BackColor = System.Drawing.Color.Transparent;
            CtrlBotonGrande1.EnabledBoton = true;
            CtrlBotonGrande1.Location = new System.Drawing.Point(5, 19);
            CtrlBotonGrande1.Name = "CtrlBotonGrande1";
            CtrlBotonGrande1.pImagenMouseEnter = (System.Drawing.Image)resources.GetObject("CtrlBotonGrande1.pImagenMouseEnter");
            CtrlBotonGrande1.pImagenMouseLeave = (System.Drawing.Image)resources.GetObject("CtrlBotonGrande1.pImagenMouseLeave");
            CtrlBotonGrande1.pImagenMouseOver = (System.Drawing.Image)resources.GetObject("CtrlBotonGrande1.pImagenMouseOver");
            CtrlBotonGrande1.Size = new System.Drawing.Size(59, 41);
            CtrlBotonGrande1.TabIndex = 50;
            CtrlBotonGrande1.Tag = "50";
            CtrlBotonGrande1.TextoBoton = "Cerrar Lote";
            // 
            // grdDocumentos
            // 
            grdDocumentos.AllowUserToAddRows = false;
            grdDocumentos.AllowUserToDeleteRows = false;
            grdDocumentos.AllowUserToResizeColumns = false;
            grdDocumentos.AllowUserToResizeRows = false;
            grdDocumentos.Anchor = System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right;
            grdDocumentos.Location = new System.Drawing.Point(7, 69);
            grdDocumentos.MultiSelect = false;
            grdDocumentos.Name = "grdDocumentos";
            grdDocumentos.ReadOnly = true;
            grdDocumentos.RowHeadersWidth = 25;
            grdDocumentos.RowTemplate.ReadOnly = true;
            grdDocumentos.RowTemplate.Resizable = System.Windows.Forms.DataGridViewTriState.False;
            grdDocumentos.SelectionMode = System.Windows.Forms.DataGridViewSelectionMode.FullRowSelect;
            grdDocumentos.Size = new System.Drawing.Size(593, 398);
            grdDocumentos.TabIndex = 104;
            grdDocumentos.Tag = "1";
            // 
            // pnl_registro
            // 
            pnl_registro.Anchor = System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right;
            pnl_registro.Controls.Add(txtDatosPaciente);
            pnl_registro.Controls.Add(lblPaciente);
            pnl_registro.Controls.Add(GroupBox3);
            pnl_registro.Controls.Add(ProgressBar1);
            pnl_registro.Controls.Add(CtrlRecorte);
            pnl_registro.Controls.Add(CtrlModificar);
            pnl_registro.Controls.Add(chkSeleccionar_escaner);
            pnl_registro.Controls.Add(CtrlBotonPequenyo2);
            pnl_registro.Controls.Add(txtNHC);
            pnl_registro.Controls.Add(Label1);
            pnl_registro.Controls.Add(Label2);
            pnl_registro.Location = new System.Drawing.Point(7, 3);
            pnl_registro.Name = "pnl_registro";
            pnl_registro.Size = new System.Drawing.Size(593, 63);
            pnl_registro.TabIndex = 103;
            pnl_registro.TabStop = false;
            // 
            // txtDatosPaciente
            // 
            txtDatosPaciente.Anchor = System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right;
            txtDatosPaciente.Font = new System.Drawing.Font("Microsoft Sans Serif", 9.75F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, 0);
            txtDatosPaciente.ForeColor = System.Drawing.Color.FromArgb(0, 64, 0);
            txtDatosPaciente.Location = new System.Drawing.Point(175, 13);
            txtDatosPaciente.Name = "txtDatosPaciente";
            txtDatosPaciente.ReadOnly = true;
            txtDatosPaciente.Size = new System.Drawing.Size(193, 22);
            txtDatosPaciente.TabIndex = 120;
            // 
            // lblPaciente
            // 
            lblPaciente.AutoSize = true;
            lblPaciente.Location = new System.Drawing.Point(117, 16);
            lblPaciente.Name = "lblPaciente";
            lblPaciente.Size = new System.Drawing.Size(52, 13);
            lblPaciente.TabIndex = 119;
            lblPaciente.Text = "Paciente:";
            // 
            // GroupBox3
            // 
            GroupBox3.Anchor = System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right;
            GroupBox3.Controls.Add(Tipo2);
            GroupBox3.Controls.Add(Tipo1);
            GroupBox3.Location = new System.Drawing.Point(374, 2);
            GroupBox3.Name = "GroupBox3";
            GroupBox3.Size = new System.Drawing.Size(75, 61);
            GroupBox3.TabIndex = 109;
            GroupBox3.TabStop = false;
            GroupBox3.Text = "Tipo";
            // 
            // Tipo2
            // 
            Tipo2.AutoSize = true;
            Tipo2.Location = new System.Drawing.Point(7, 37);
            Tipo2.Name = "Tipo2";
            Tipo2.Size = new System.Drawing.Size(52, 17);
            Tipo2.TabIndex = 1;
            Tipo2.TabStop = true;
            Tipo2.Text = "Diario";
            Tipo2.UseVisualStyleBackColor = true;
            // 
            // Tipo1
            // 
            Tipo1.AutoSize = true;
            Tipo1.Location = new System.Drawing.Point(7, 14);
            Tipo1.Name = "Tipo1";
            Tipo1.Size = new System.Drawing.Size(65, 17);
            Tipo1.TabIndex = 0;
            Tipo1.TabStop = true;
            Tipo1.Text = "Historias";
            Tipo1.UseVisualStyleBackColor = true;
            // 
            // ProgressBar1
            // 
            ProgressBar1.Anchor = System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right;
            ProgressBar1.Location = new System.Drawing.Point(543, 39);
            ProgressBar1.Name = "ProgressBar1";
            ProgressBar1.Size = new System.Drawing.Size(34, 20);
            ProgressBar1.TabIndex = 118;
            // 
            // CtrlRecorte
            // 
            CtrlRecorte.Anchor = System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right;
            CtrlRecorte.BackColor = System.Drawing.Color.Transparent;
            CtrlRecorte.EnabledBoton = true;
            CtrlRecorte.Location = new System.Drawing.Point(455, 39);
            CtrlRecorte.Name = "CtrlRecorte";
            CtrlRecorte.pImagenMouseEnter = (System.Drawing.Image)resources.GetObject("CtrlRecorte.pImagenMouseEnter");
            CtrlRecorte.pImagenMouseLeave = (System.Drawing.Image)resources.GetObject("CtrlRecorte.pImagenMouseLeave");
            CtrlRecorte.pImagenMouseOver = (System.Drawing.Image)resources.GetObject("CtrlRecorte.pImagenMouseOver");
            CtrlRecorte.Size = new System.Drawing.Size(63, 20);
            CtrlRecorte.TabIndex = 116;
            CtrlRecorte.TextoBoton = "Recortar";
            // 
            // CtrlModificar
            // 
            CtrlModificar.Anchor = System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right;
            CtrlModificar.BackColor = System.Drawing.Color.Transparent;
            CtrlModificar.EnabledBoton = true;
            CtrlModificar.Location = new System.Drawing.Point(455, 13);
            CtrlModificar.Name = "CtrlModificar";
            CtrlModificar.pImagenMouseEnter = (System.Drawing.Image)resources.GetObject("CtrlModificar.pImagenMouseEnter");
            CtrlModificar.pImagenMouseLeave = (System.Drawing.Image)resources.GetObject("CtrlModificar.pImagenMouseLeave");
            CtrlModificar.pImagenMouseOver = (System.Drawing.Image)resources.GetObject("CtrlModificar.pImagenMouseOver");
            CtrlModificar.Size = new System.Drawing.Size(63, 20);
            CtrlModificar.TabIndex = 115;
            CtrlModificar.TextoBoton = "Modificar";
            // 
            // chkSeleccionar_escaner
            // 
            chkSeleccionar_escaner.AutoSize = true;
            chkSeleccionar_escaner.Location = new System.Drawing.Point(31, 40);
            chkSeleccionar_escaner.Name = "chkSeleccionar_escaner";
            chkSeleccionar_escaner.Size = new System.Drawing.Size(124, 17);
            chkSeleccionar_escaner.TabIndex = 114;
            chkSeleccionar_escaner.Text = "Seleccionar Escaner";
            chkSeleccionar_escaner.UseVisualStyleBackColor = true;
            // 
            // CtrlBotonPequenyo2
            // 
            CtrlBotonPequenyo2.Anchor = System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right;
            CtrlBotonPequenyo2.BackColor = System.Drawing.Color.Transparent;
            CtrlBotonPequenyo2.EnabledBoton = true;
            CtrlBotonPequenyo2.Location = new System.Drawing.Point(524, 13);
            CtrlBotonPequenyo2.Name = "CtrlBotonPequenyo2";
            CtrlBotonPequenyo2.pImagenMouseEnter = (System.Drawing.Image)resources.GetObject("CtrlBotonPequenyo2.pImagenMouseEnter");
            CtrlBotonPequenyo2.pImagenMouseLeave = (System.Drawing.Image)resources.GetObject("CtrlBotonPequenyo2.pImagenMouseLeave");
            CtrlBotonPequenyo2.pImagenMouseOver = (System.Drawing.Image)resources.GetObject("CtrlBotonPequenyo2.pImagenMouseOver");
            CtrlBotonPequenyo2.Size = new System.Drawing.Size(63, 20);
            CtrlBotonPequenyo2.TabIndex = 109;
            CtrlBotonPequenyo2.TextoBoton = "M Rango";
            // 
            // txtNHC
            // 
            txtNHC.Font = new System.Drawing.Font("Microsoft Sans Serif", 9.75F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, 0);
            txtNHC.Location = new System.Drawing.Point(31, 13);
            txtNHC.Name = "txtNHC";
            txtNHC.Size = new System.Drawing.Size(80, 22);
            txtNHC.TabIndex = 3;
            // 
            // Label1
            // 
            Label1.AutoSize = true;
            Label1.Location = new System.Drawing.Point(1, 16);
            Label1.Name = "Label1";
            Label1.Size = new System.Drawing.Size(30, 13);
            Label1.TabIndex = 50;
            Label1.Text = "NHC";
            // 
            // Label2
            // 
            Label2.AutoSize = true;
            Label2.Location = new System.Drawing.Point(42, 17);
            Label2.Name = "Label2";
            Label2.Size = new System.Drawing.Size(25, 13);
            Label2.TabIndex = 2;
            Label2.Text = "ICU";
            Label2.Visible = false;
            // 
            // frmCorreccion
            // 
            AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            ClientSize = new System.Drawing.Size(1016, 559);
            Controls.Add(SplitContainer1);
            Name = "frmCorreccion";
            Text = "Correccion Digi";
            SplitContainer1.Panel1.ResumeLayout(false);
            SplitContainer1.Panel2.ResumeLayout(false);
            SplitContainer1.ResumeLayout(false);
            (PictureBox2 as System.ComponentModel.ISupportInitialize).EndInit();
            PictureBox2.ResumeLayout(false);
            (PictureBox1 as System.ComponentModel.ISupportInitialize).EndInit();
            GroupBox1.ResumeLayout(false);
            GroupBox4.ResumeLayout(false);
            GroupBox2.ResumeLayout(false);
            (grdDocumentos as System.ComponentModel.ISupportInitialize).EndInit();
            pnl_registro.ResumeLayout(false);
            pnl_registro.PerformLayout();
            GroupBox3.ResumeLayout(false);
            GroupBox3.PerformLayout();
            ResumeLayout(false);
        }

        internal System.Windows.Forms.SplitContainer SplitContainer1;

        internal System.Windows.Forms.PictureBox PictureBox2;
        private AxImgeditLibCtl.AxImgEdit _PictureBox1;

        internal AxImgeditLibCtl.AxImgEdit PictureBox1
        {
            [System.Diagnostics.DebuggerNonUserCode()]
            get
            {
                return _PictureBox1;
            }
            [MethodImpl(MethodImplOptions.Synchronized), System.Diagnostics.DebuggerNonUserCode()]
            set
            {
                AxImgeditLibCtl._DImgEditEvents_MouseUpEventHandler handler = PictureBox1_MouseUpEvent;
                if (_PictureBox1 != null)
                    _PictureBox1.MouseUpEvent -= handler;
                _PictureBox1 = value;
                if (_PictureBox1 != null)
                    _PictureBox1.MouseUpEvent += handler;
            }
        }

        internal System.Windows.Forms.ListBox ListBox1;
        internal System.Windows.Forms.GroupBox GroupBox1;
        private System.Windows.Forms.Button _Button1;

        internal System.Windows.Forms.Button Button1
        {
            [System.Diagnostics.DebuggerNonUserCode()]
            get
            {
                return _Button1;
            }
            [MethodImpl(MethodImplOptions.Synchronized), System.Diagnostics.DebuggerNonUserCode()]
            set
            {
                System.EventHandler handler = Button1_Click;
                if (_Button1 != null)
                    _Button1.Click -= handler;
                _Button1 = value;
                if (_Button1 != null)
                    _Button1.Click += handler;
            }
        }

        internal System.Windows.Forms.ProgressBar pgOperaciones;
        private System.Windows.Forms.Button _cmdSustituir;

        internal System.Windows.Forms.Button cmdSustituir
        {
            [System.Diagnostics.DebuggerNonUserCode()]
            get
            {
                return _cmdSustituir;
            }
            [MethodImpl(MethodImplOptions.Synchronized), System.Diagnostics.DebuggerNonUserCode()]
            set
            {
                System.EventHandler handler = cmdSustituir_Click;
                if (_cmdSustituir != null)
                    _cmdSustituir.Click -= handler;
                _cmdSustituir = value;
                if (_cmdSustituir != null)
                    _cmdSustituir.Click += handler;
            }
        }

        private System.Windows.Forms.Button _btnEliminar;

        internal System.Windows.Forms.Button btnEliminar
        {
            [System.Diagnostics.DebuggerNonUserCode()]
            get
            {
                return _btnEliminar;
            }
            [MethodImpl(MethodImplOptions.Synchronized), System.Diagnostics.DebuggerNonUserCode()]
            set
            {
                System.EventHandler handler = cmbEliminar_Click;
                if (_btnEliminar != null)
                    _btnEliminar.Click -= handler;
                _btnEliminar = value;
                if (_btnEliminar != null)
                    _btnEliminar.Click += handler;
            }
        }

        private System.Windows.Forms.Button _bntAnyadir;

        internal System.Windows.Forms.Button bntAnyadir
        {
            [System.Diagnostics.DebuggerNonUserCode()]
            get
            {
                return _bntAnyadir;
            }
            [MethodImpl(MethodImplOptions.Synchronized), System.Diagnostics.DebuggerNonUserCode()]
            set
            {
                System.EventHandler handler = cmdAnyadir_Click;
                if (_bntAnyadir != null)
                    _bntAnyadir.Click -= handler;
                _bntAnyadir = value;
                if (_bntAnyadir != null)
                    _bntAnyadir.Click += handler;
            }
        }

        internal System.Windows.Forms.GroupBox GroupBox4;
        private System.Windows.Forms.Button _btnSig;

        internal System.Windows.Forms.Button btnSig
        {
            [System.Diagnostics.DebuggerNonUserCode()]
            get
            {
                return _btnSig;
            }
            [MethodImpl(MethodImplOptions.Synchronized), System.Diagnostics.DebuggerNonUserCode()]
            set
            {
                System.EventHandler handler = btnSig_Click;
                if (_btnSig != null)
                    _btnSig.Click -= handler;
                _btnSig = value;
                if (_btnSig != null)
                    _btnSig.Click += handler;
            }
        }

        private System.Windows.Forms.Button _btnAnt;

        internal System.Windows.Forms.Button btnAnt
        {
            [System.Diagnostics.DebuggerNonUserCode()]
            get
            {
                return _btnAnt;
            }
            [MethodImpl(MethodImplOptions.Synchronized), System.Diagnostics.DebuggerNonUserCode()]
            set
            {
                System.EventHandler handler = btnAnt_Click;
                if (_btnAnt != null)
                    _btnAnt.Click -= handler;
                _btnAnt = value;
                if (_btnAnt != null)
                    _btnAnt.Click += handler;
            }
        }

        internal System.Windows.Forms.GroupBox GroupBox2;
        private LibreriaCadenaProduccion.Controles.Botones.CtrlBotonGrande _CtrlBotonGrande1;

        internal LibreriaCadenaProduccion.Controles.Botones.CtrlBotonGrande CtrlBotonGrande1
        {
            [System.Diagnostics.DebuggerNonUserCode()]
            get
            {
                return _CtrlBotonGrande1;
            }
            [MethodImpl(MethodImplOptions.Synchronized), System.Diagnostics.DebuggerNonUserCode()]
            set
            {
                System.EventHandler handler = CtrlCerrarlote_eClick;
                if (_CtrlBotonGrande1 != null)
                    _CtrlBotonGrande1.eClick -= handler;
                _CtrlBotonGrande1 = value;
                if (_CtrlBotonGrande1 != null)
                    _CtrlBotonGrande1.eClick += handler;
            }
        }

        private System.Windows.Forms.DataGridView _grdDocumentos;

        internal System.Windows.Forms.DataGridView grdDocumentos
        {
            [System.Diagnostics.DebuggerNonUserCode()]
            get
            {
                return _grdDocumentos;
            }
            [MethodImpl(MethodImplOptions.Synchronized), System.Diagnostics.DebuggerNonUserCode()]
            set
            {
                System.Windows.Forms.DataGridViewRowPrePaintEventHandler handler = DataGridView1_RowPrePaint;
                System.Windows.Forms.MouseEventHandler handler1 = grdDocumentos_MouseClick;
                System.Windows.Forms.KeyEventHandler handler2 = grdDocumentos_KeyDown;
                if (_grdDocumentos != null)
                {
                    _grdDocumentos.RowPrePaint -= handler;
                    _grdDocumentos.MouseClick -= handler1;
                    _grdDocumentos.KeyDown -= handler2;
                }

                _grdDocumentos = value;
                if (_grdDocumentos != null)
                {
                    _grdDocumentos.RowPrePaint += handler;
                    _grdDocumentos.MouseClick += handler1;
                    _grdDocumentos.KeyDown += handler2;
                }
            }
        }

        private System.Windows.Forms.GroupBox _pnl_registro;

        internal System.Windows.Forms.GroupBox pnl_registro
        {
            [System.Diagnostics.DebuggerNonUserCode()]
            get
            {
                return _pnl_registro;
            }
            [MethodImpl(MethodImplOptions.Synchronized), System.Diagnostics.DebuggerNonUserCode()]
            set
            {
                System.EventHandler handler = pnl_registro_Enter;
                if (_pnl_registro != null)
                    _pnl_registro.Enter -= handler;
                _pnl_registro = value;
                if (_pnl_registro != null)
                    _pnl_registro.Enter += handler;
            }
        }

        internal System.Windows.Forms.GroupBox GroupBox3;
        private System.Windows.Forms.RadioButton _Tipo2;

        internal System.Windows.Forms.RadioButton Tipo2
        {
            [System.Diagnostics.DebuggerNonUserCode()]
            get
            {
                return _Tipo2;
            }
            [MethodImpl(MethodImplOptions.Synchronized), System.Diagnostics.DebuggerNonUserCode()]
            set
            {
                _Tipo2 = value;
            }
        }

        private System.Windows.Forms.RadioButton _Tipo1;

        internal System.Windows.Forms.RadioButton Tipo1
        {
            [System.Diagnostics.DebuggerNonUserCode()]
            get
            {
                return _Tipo1;
            }
            [MethodImpl(MethodImplOptions.Synchronized), System.Diagnostics.DebuggerNonUserCode()]
            set
            {
                _Tipo1 = value;
            }
        }

        internal System.Windows.Forms.ProgressBar ProgressBar1;
        private LibreriaCadenaProduccion.Controles.Botones.ctrlBotonPequenyo _CtrlRecorte;

        internal LibreriaCadenaProduccion.Controles.Botones.ctrlBotonPequenyo CtrlRecorte
        {
            [System.Diagnostics.DebuggerNonUserCode()]
            get
            {
                return _CtrlRecorte;
            }
            [MethodImpl(MethodImplOptions.Synchronized), System.Diagnostics.DebuggerNonUserCode()]
            set
            {
                System.EventHandler handler = CtrlRecorte_click;
                if (_CtrlRecorte != null)
                    _CtrlRecorte.eClick -= handler;
                _CtrlRecorte = value;
                if (_CtrlRecorte != null)
                    _CtrlRecorte.eClick += handler;
            }
        }

        private LibreriaCadenaProduccion.Controles.Botones.ctrlBotonPequenyo _CtrlModificar;

        internal LibreriaCadenaProduccion.Controles.Botones.ctrlBotonPequenyo CtrlModificar
        {
            [System.Diagnostics.DebuggerNonUserCode()]
            get
            {
                return _CtrlModificar;
            }
            [MethodImpl(MethodImplOptions.Synchronized), System.Diagnostics.DebuggerNonUserCode()]
            set
            {
                System.EventHandler handler = CtrlModificar_click;
                if (_CtrlModificar != null)
                    _CtrlModificar.eClick -= handler;
                _CtrlModificar = value;
                if (_CtrlModificar != null)
                    _CtrlModificar.eClick += handler;
            }
        }

        internal System.Windows.Forms.CheckBox chkSeleccionar_escaner;
        private LibreriaCadenaProduccion.Controles.Botones.ctrlBotonPequenyo _CtrlBotonPequenyo2;

        internal LibreriaCadenaProduccion.Controles.Botones.ctrlBotonPequenyo CtrlBotonPequenyo2
        {
            [System.Diagnostics.DebuggerNonUserCode()]
            get
            {
                return _CtrlBotonPequenyo2;
            }
            [MethodImpl(MethodImplOptions.Synchronized), System.Diagnostics.DebuggerNonUserCode()]
            set
            {
                System.EventHandler handler = CtrlBotonPequenyo2_Load;
                System.EventHandler handler1 = CtrlModificarRango_click;
                if (_CtrlBotonPequenyo2 != null)
                {
                    _CtrlBotonPequenyo2.Load -= handler;
                    _CtrlBotonPequenyo2.eClick -= handler1;
                }

                _CtrlBotonPequenyo2 = value;
                if (_CtrlBotonPequenyo2 != null)
                {
                    _CtrlBotonPequenyo2.Load += handler;
                    _CtrlBotonPequenyo2.eClick += handler1;
                }
            }
        }

        internal System.Windows.Forms.TextBox txtNHC;
        internal System.Windows.Forms.Label Label1;
        internal System.Windows.Forms.Label Label2;
        private System.Windows.Forms.TextBox _txtDatosPaciente;

        internal System.Windows.Forms.TextBox txtDatosPaciente
        {
            [System.Diagnostics.DebuggerNonUserCode()]
            get
            {
                return _txtDatosPaciente;
            }
            [MethodImpl(MethodImplOptions.Synchronized), System.Diagnostics.DebuggerNonUserCode()]
            set
            {
                _txtDatosPaciente = value;
            }
        }

        private System.Windows.Forms.Label _lblPaciente;

        internal System.Windows.Forms.Label lblPaciente
        {
            [System.Diagnostics.DebuggerNonUserCode()]
            get
            {
                return _lblPaciente;
            }
            [MethodImpl(MethodImplOptions.Synchronized), System.Diagnostics.DebuggerNonUserCode()]
            set
            {
                _lblPaciente = value;
            }
        }
    }
}

#pragma warning restore CS0414
