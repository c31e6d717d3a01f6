/*
 * A WinForms screen for checking a batch ("lote") of scanned documents. Form_Load fills a grid
 * from the project database and shows each row's TIFF in an image-edit control. Keyboard handlers
 * move between rows, rotate images and update the girado flag and hashes, and set or clear
 * incidences. Choosing a row marks the document as verified and fills in any missing patient data
 * from a demographic table. Two close buttons set the batch type, call CerrarLoteVerificacion,
 * clear the shared oLote/oProyecto/oDocumento state and close the form. Code reads dt_documentos
 * by the grid's current row index, so grid order must match table order.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Drawing;
using System.Diagnostics;
using System.Windows.Forms;
using System.Drawing.Drawing2D;
using System.Drawing.Imaging;
using System.IO;
using System.Runtime.CompilerServices;
using System.Data.SqlClient;
using System.Linq;
using Microsoft.VisualBasic;
using Microsoft.VisualBasic.CompilerServices;
using LibreriaCadenaProduccion.Datos.Produccion.cadenaproduccion;
using LibreriaCadenaProduccion.Datos.Produccion;
using LibreriaCadenaProduccion.Datos.GeneralSQL;
using LibreriaCadenaProduccion.Entidades.Operaciones;
using LibreriaCadenaProduccion.Entidades.Produccion;
using static correccionDigi.frmContenedorMDI;

namespace correccionDigi
{
/// <summary>
/// Designer-style form whose control properties wire their own event handlers in their setters, so
/// controls are created in InitializeComponent and then used through those properties.
/// </summary>
[Microsoft.VisualBasic.CompilerServices.DesignerGenerated()]
public class frmVerificacion : System.Windows.Forms.Form
{
#region Designer

    /// <summary>
    /// Container for designer components; Dispose releases it along with the form.
    /// </summary>
    private System.ComponentModel.IContainer components;

    /// <summary>
    /// Disposes the designer components only on explicit disposal, and always calls the base
    /// Dispose, even if the component disposal throws.
    /// </summary>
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

    /// <summary>
    /// Builds the layout: the left split panel holds the image-edit control PictureBox1, whose
    /// state comes from the form resources, over PictureBox2; the right panel holds the patient
    /// bar, the document grid, the key legend ListBox, the image arrows, the close button and the
    /// Historias/Diario type choice. Layout is suspended during setup and resumed at the end so
    /// positions are applied once.
    /// </summary>
    [System.Diagnostics.DebuggerStepThrough()]
    private void InitializeComponent()
    {
        System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(frmVerificacion));
        SplitContainer1 = new System.Windows.Forms.SplitContainer();
        PictureBox1 = new AxImgeditLibCtl.AxImgEdit();
        PictureBox2 = new System.Windows.Forms.PictureBox();
        GroupBox1 = new System.Windows.Forms.GroupBox();
        Tipo2 = new System.Windows.Forms.RadioButton();
        Tipo1 = new System.Windows.Forms.RadioButton();
        pnl_registro = new System.Windows.Forms.GroupBox();
        txtDatosPaciente = new System.Windows.Forms.TextBox();
        lblPaciente = new System.Windows.Forms.Label();
        CtrlBotonPequenyo1 = new LibreriaCadenaProduccion.Controles.Botones.ctrlBotonPequenyo();
        CtrlBotonPequenyo2 = new LibreriaCadenaProduccion.Controles.Botones.ctrlBotonPequenyo();
        txtNHC = new System.Windows.Forms.TextBox();
        Label1 = new System.Windows.Forms.Label();
        Label2 = new System.Windows.Forms.Label();
        ListBox1 = new System.Windows.Forms.ListBox();
        grdDocumentos = new clsGridDocumentos();
        GroupBox4 = new System.Windows.Forms.GroupBox();
        btnSig = new System.Windows.Forms.Button();
        btnAnt = new System.Windows.Forms.Button();
        GroupBox2 = new System.Windows.Forms.GroupBox();
        CtrlBotonGrande1 = new LibreriaCadenaProduccion.Controles.Botones.CtrlBotonGrande();
        SplitContainer1.Panel1.SuspendLayout();
        SplitContainer1.Panel2.SuspendLayout();
        SplitContainer1.SuspendLayout();
        ((System.ComponentModel.ISupportInitialize)PictureBox1).BeginInit();
        ((System.ComponentModel.ISupportInitialize)PictureBox2).BeginInit();
        GroupBox1.SuspendLayout();
        pnl_registro.SuspendLayout();
        ((System.ComponentModel.ISupportInitialize)grdDocumentos).BeginInit();
        GroupBox4.SuspendLayout();
        GroupBox2.SuspendLayout();
        SuspendLayout();
        //
        // SplitContainer1
        //
        SplitContainer1.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
        SplitContainer1.Dock = System.Windows.Forms.DockStyle.Fill;
        SplitContainer1.Location = new System.Drawing.Point(0, 0);
        SplitContainer1.Name = "SplitContainer1";
        SplitContainer1.Panel1.Controls.Add(PictureBox1);
        SplitContainer1.Panel1.Controls.Add(PictureBox2);
        SplitContainer1.Panel2.Controls.Add(GroupBox1);
        SplitContainer1.Panel2.Controls.Add(pnl_registro);
        SplitContainer1.Panel2.Controls.Add(ListBox1);
        SplitContainer1.Panel2.Controls.Add(grdDocumentos);
        SplitContainer1.Panel2.Controls.Add(GroupBox4);
        SplitContainer1.Panel2.Controls.Add(GroupBox2);
        SplitContainer1.Size = new System.Drawing.Size(1016, 559);
        SplitContainer1.SplitterDistance = 404;
        SplitContainer1.TabIndex = 113;
        //
        // PictureBox1
        //
        PictureBox1.Dock = System.Windows.Forms.DockStyle.Fill;
        PictureBox1.Location = new System.Drawing.Point(0, 0);
        PictureBox1.Name = "PictureBox1";
        PictureBox1.OcxState = (System.Windows.Forms.AxHost.State)resources.GetObject("PictureBox1.OcxState");
        PictureBox1.Size = new System.Drawing.Size(402, 557);
        PictureBox1.TabIndex = 114;
        PictureBox1.TabStop = false;
        PictureBox1.Tag = "100";
        //
        // PictureBox2
        //
        PictureBox2.Anchor = System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right;
        PictureBox2.Location = new System.Drawing.Point(3, 4);
        PictureBox2.Name = "PictureBox2";
        PictureBox2.Size = new System.Drawing.Size(396, 550);
        PictureBox2.TabIndex = 113;
        PictureBox2.TabStop = false;
        //
        // GroupBox1
        //
        GroupBox1.Anchor = System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left;
        GroupBox1.Controls.Add(Tipo2);
        GroupBox1.Controls.Add(Tipo1);
        GroupBox1.Location = new System.Drawing.Point(133, 485);
        GroupBox1.Name = "GroupBox1";
        GroupBox1.Size = new System.Drawing.Size(75, 69);
        GroupBox1.TabIndex = 112;
        GroupBox1.TabStop = false;
        GroupBox1.Text = "Tipo";
        //
        // Tipo2
        //
        Tipo2.AutoSize = true;
        Tipo2.Location = new System.Drawing.Point(7, 37);
        Tipo2.Name = "Tipo2";
        Tipo2.Size = new System.Drawing.Size(52, 17);
        Tipo2.TabIndex = 1;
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
        Tipo1.Text = "Historias";
        Tipo1.UseVisualStyleBackColor = true;
        //
        // pnl_registro
        //
        pnl_registro.Anchor = System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right;
        pnl_registro.Controls.Add(txtDatosPaciente);
        pnl_registro.Controls.Add(lblPaciente);
        pnl_registro.Controls.Add(CtrlBotonPequenyo1);
        pnl_registro.Controls.Add(CtrlBotonPequenyo2);
        pnl_registro.Controls.Add(txtNHC);
        pnl_registro.Controls.Add(Label1);
        pnl_registro.Controls.Add(Label2);
        pnl_registro.Location = new System.Drawing.Point(6, 4);
        pnl_registro.Name = "pnl_registro";
        pnl_registro.Size = new System.Drawing.Size(588, 43);
        pnl_registro.TabIndex = 111;
        pnl_registro.TabStop = false;
        //
        // txtDatosPaciente
        //
        txtDatosPaciente.Anchor = System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right;
        txtDatosPaciente.Font = new System.Drawing.Font("Microsoft Sans Serif", 9.75F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
        txtDatosPaciente.ForeColor = System.Drawing.Color.FromArgb(0, 64, 0);
        txtDatosPaciente.Location = new System.Drawing.Point(179, 13);
        txtDatosPaciente.Name = "txtDatosPaciente";
        txtDatosPaciente.ReadOnly = true;
        txtDatosPaciente.Size = new System.Drawing.Size(237, 22);
        txtDatosPaciente.TabIndex = 112;
        //
        // lblPaciente
        //
        lblPaciente.AutoSize = true;
        lblPaciente.Location = new System.Drawing.Point(121, 16);
        lblPaciente.Name = "lblPaciente";
        lblPaciente.Size = new System.Drawing.Size(52, 13);
        lblPaciente.TabIndex = 111;
        lblPaciente.Text = "Paciente:";
        //
        // CtrlBotonPequenyo1
        //
        CtrlBotonPequenyo1.Anchor = System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right;
        CtrlBotonPequenyo1.BackColor = System.Drawing.Color.Transparent;
        CtrlBotonPequenyo1.EnabledBoton = true;
        CtrlBotonPequenyo1.Location = new System.Drawing.Point(422, 16);
        CtrlBotonPequenyo1.Name = "CtrlBotonPequenyo1";
        CtrlBotonPequenyo1.pImagenMouseEnter = (System.Drawing.Image)resources.GetObject("CtrlBotonPequenyo1.pImagenMouseEnter");
        CtrlBotonPequenyo1.pImagenMouseLeave = (System.Drawing.Image)resources.GetObject("CtrlBotonPequenyo1.pImagenMouseLeave");
        CtrlBotonPequenyo1.pImagenMouseOver = (System.Drawing.Image)resources.GetObject("CtrlBotonPequenyo1.pImagenMouseOver");
        CtrlBotonPequenyo1.Size = new System.Drawing.Size(91, 20);
        CtrlBotonPequenyo1.TabIndex = 110;
        CtrlBotonPequenyo1.TextoBoton = "Forzar Cierre";
        //
        // CtrlBotonPequenyo2
        //
        CtrlBotonPequenyo2.Anchor = System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right;
        CtrlBotonPequenyo2.BackColor = System.Drawing.Color.Transparent;
        CtrlBotonPequenyo2.EnabledBoton = true;
        CtrlBotonPequenyo2.Location = new System.Drawing.Point(519, 16);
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
        txtNHC.Font = new System.Drawing.Font("Microsoft Sans Serif", 9.75F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
        txtNHC.Location = new System.Drawing.Point(31, 13);
        txtNHC.Name = "txtNHC";
        txtNHC.Size = new System.Drawing.Size(84, 22);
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
        // ListBox1
        //
        ListBox1.Anchor = System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left;
        ListBox1.FormattingEnabled = true;
        ListBox1.Items.AddRange(new object[] {
            "Sin incidencia     Num0    Mal digi.            Num7    Girar             +",
            "FIP incorrecto    Num1   Solapados      \tNum9   Sin caratula    x            ",
            "Fuera de sitio    Num3    Carat. Camb.    N         Zoom              *",
            "Para Borrar        Num4    BC. Erroneo      U        ",
            "Docs Desor.       Num6    Fmt. no valido   V",
            "   "});
        ListBox1.Location = new System.Drawing.Point(214, 485);
        ListBox1.Name = "ListBox1";
        ListBox1.Size = new System.Drawing.Size(330, 69);
        ListBox1.TabIndex = 110;
        ListBox1.Tag = "9";
        //
        // grdDocumentos
        //
        grdDocumentos.AllowUserToAddRows = false;
        grdDocumentos.AllowUserToDeleteRows = false;
        grdDocumentos.AllowUserToResizeRows = false;
        grdDocumentos.Anchor = System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right;
        grdDocumentos.Location = new System.Drawing.Point(6, 53);
        grdDocumentos.Name = "grdDocumentos";
        grdDocumentos.ReadOnly = true;
        grdDocumentos.RowHeadersWidth = 25;
        grdDocumentos.RowTemplate.ReadOnly = true;
        grdDocumentos.RowTemplate.Resizable = System.Windows.Forms.DataGridViewTriState.False;
        grdDocumentos.SelectionMode = System.Windows.Forms.DataGridViewSelectionMode.FullRowSelect;
        grdDocumentos.Size = new System.Drawing.Size(588, 423);
        grdDocumentos.TabIndex = 107;
        grdDocumentos.Tag = "1";
        //
        // GroupBox4
        //
        GroupBox4.Anchor = System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left;
        GroupBox4.Controls.Add(btnSig);
        GroupBox4.Controls.Add(btnAnt);
        GroupBox4.Location = new System.Drawing.Point(6, 482);
        GroupBox4.Name = "GroupBox4";
        GroupBox4.Size = new System.Drawing.Size(49, 69);
        GroupBox4.TabIndex = 109;
        GroupBox4.TabStop = false;
        GroupBox4.Text = "Imagen";
        //
        // btnSig
        //
        btnSig.Location = new System.Drawing.Point(22, 15);
        btnSig.Name = "btnSig";
        btnSig.Size = new System.Drawing.Size(20, 45);
        btnSig.TabIndex = 14;
        btnSig.Tag = "14";
        btnSig.Text = ">";
        btnSig.UseVisualStyleBackColor = true;
        //
        // btnAnt
        //
        btnAnt.Location = new System.Drawing.Point(5, 15);
        btnAnt.Name = "btnAnt";
        btnAnt.Size = new System.Drawing.Size(18, 45);
        btnAnt.TabIndex = 13;
        btnAnt.Tag = "13";
        btnAnt.Text = "<";
        btnAnt.UseVisualStyleBackColor = true;
        //
        // GroupBox2
        //
        GroupBox2.Anchor = System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left;
        GroupBox2.Controls.Add(CtrlBotonGrande1);
        GroupBox2.Location = new System.Drawing.Point(61, 482);
        GroupBox2.Name = "GroupBox2";
        GroupBox2.Size = new System.Drawing.Size(66, 69);
        GroupBox2.TabIndex = 108;
        GroupBox2.TabStop = false;
        GroupBox2.Text = "Lote";
        //
        // CtrlBotonGrande1
        //
        CtrlBotonGrande1.BackColor = System.Drawing.Color.Transparent;
        CtrlBotonGrande1.EnabledBoton = true;
        CtrlBotonGrande1.Location = new System.Drawing.Point(3, 19);
        CtrlBotonGrande1.Name = "CtrlBotonGrande1";
        CtrlBotonGrande1.pImagenMouseEnter = (System.Drawing.Image)resources.GetObject("CtrlBotonGrande1.pImagenMouseEnter");
        CtrlBotonGrande1.pImagenMouseLeave = (System.Drawing.Image)resources.GetObject("CtrlBotonGrande1.pImagenMouseLeave");
        CtrlBotonGrande1.pImagenMouseOver = (System.Drawing.Image)resources.GetObject("CtrlBotonGrande1.pImagenMouseOver");
        CtrlBotonGrande1.Size = new System.Drawing.Size(59, 41);
        CtrlBotonGrande1.TabIndex = 50;
        CtrlBotonGrande1.Tag = "50";
        CtrlBotonGrande1.TextoBoton = "Cerrar Lote";
        //
        // frmVerificacion
        //
        AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
        AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
        ClientSize = new System.Drawing.Size(1016, 559);
        Controls.Add(SplitContainer1);
        Name = "frmVerificacion";
        Text = "Verificacion Digi";
        SplitContainer1.Panel1.ResumeLayout(false);
        SplitContainer1.Panel2.ResumeLayout(false);
        SplitContainer1.ResumeLayout(false);
        ((System.ComponentModel.ISupportInitialize)PictureBox1).EndInit();
        ((System.ComponentModel.ISupportInitialize)PictureBox2).EndInit();
        GroupBox1.ResumeLayout(false);
        GroupBox1.PerformLayout();
        pnl_registro.ResumeLayout(false);
        pnl_registro.PerformLayout();
        ((System.ComponentModel.ISupportInitialize)grdDocumentos).EndInit();
        GroupBox4.ResumeLayout(false);
        GroupBox2.ResumeLayout(false);
        ResumeLayout(false);
    }

    internal virtual System.Windows.Forms.SplitContainer SplitContainer1 { get; set; }

    internal virtual AxImgeditLibCtl.AxImgEdit PictureBox1 { get; set; }

    internal virtual System.Windows.Forms.PictureBox PictureBox2 { get; set; }

    internal virtual System.Windows.Forms.GroupBox GroupBox1 { get; set; }

    internal virtual System.Windows.Forms.RadioButton Tipo2 { get; set; }

    internal virtual System.Windows.Forms.RadioButton Tipo1 { get; set; }

    internal virtual System.Windows.Forms.GroupBox pnl_registro { get; set; }

    /// <summary>
    /// Each event-wired property setter detaches the handler from the previous control before
    /// storing the new one and attaching it. Replacing a control therefore never leaves the handler
    /// on both, and a null value just detaches. Here the button's eClick runs
    /// CtrlBotonPequenyo1_Click, the forced close.
    /// </summary>
    internal virtual LibreriaCadenaProduccion.Controles.Botones.ctrlBotonPequenyo CtrlBotonPequenyo1
    {
        get {
            return withEventsField_CtrlBotonPequenyo1;
        }

        set {
            System.EventHandler CtrlBotonPequenyo1_Click__delegate = CtrlBotonPequenyo1_Click;
            if (withEventsField_CtrlBotonPequenyo1 != null)
            {
                withEventsField_CtrlBotonPequenyo1.eClick -= CtrlBotonPequenyo1_Click__delegate;
            }

            withEventsField_CtrlBotonPequenyo1 = value;
            if (withEventsField_CtrlBotonPequenyo1 != null)
            {
                withEventsField_CtrlBotonPequenyo1.eClick += CtrlBotonPequenyo1_Click__delegate;
            }
        }
    }

    private LibreriaCadenaProduccion.Controles.Botones.ctrlBotonPequenyo withEventsField_CtrlBotonPequenyo1;

    /// <summary>
    /// eClick on this button opens the range-edit dialog through CtrlModificarRango_click.
    /// </summary>
    internal virtual LibreriaCadenaProduccion.Controles.Botones.ctrlBotonPequenyo CtrlBotonPequenyo2
    {
        get {
            return withEventsField_CtrlBotonPequenyo2;
        }

        set {
            System.EventHandler CtrlModificarRango_click_delegate = CtrlModificarRango_click;
            if (withEventsField_CtrlBotonPequenyo2 != null)
            {
                withEventsField_CtrlBotonPequenyo2.eClick -= CtrlModificarRango_click_delegate;
            }

            withEventsField_CtrlBotonPequenyo2 = value;
            if (withEventsField_CtrlBotonPequenyo2 != null)
            {
                withEventsField_CtrlBotonPequenyo2.eClick += CtrlModificarRango_click_delegate;
            }
        }
    }

    private LibreriaCadenaProduccion.Controles.Botones.ctrlBotonPequenyo withEventsField_CtrlBotonPequenyo2;

    internal virtual System.Windows.Forms.TextBox txtNHC { get; set; }

    internal virtual System.Windows.Forms.Label Label1 { get; set; }

    internal virtual System.Windows.Forms.Label Label2 { get; set; }

    internal virtual System.Windows.Forms.ListBox ListBox1 { get; set; }

    /// <summary>
    /// The grid setter moves three handlers together: row colouring on RowPrePaint, re-selection on
    /// MouseClick and all keyboard actions on KeyDown.
    /// </summary>
    internal virtual System.Windows.Forms.DataGridView grdDocumentos
    {
        get {
            return withEventsField_grdDocumentos;
        }

        set {
            System.Windows.Forms.DataGridViewRowPrePaintEventHandler DataGridView1_RowPrePaint_delegate = DataGridView1_RowPrePaint;
            System.Windows.Forms.MouseEventHandler grdDocumentos_MouseClick_delegate = grdDocumentos_MouseClick;
            System.Windows.Forms.KeyEventHandler grdDocumentos_KeyDown_delegate = grdDocumentos_KeyDown;
            if (withEventsField_grdDocumentos != null)
            {
                withEventsField_grdDocumentos.RowPrePaint -= DataGridView1_RowPrePaint_delegate;
                withEventsField_grdDocumentos.MouseClick -= grdDocumentos_MouseClick_delegate;
                withEventsField_grdDocumentos.KeyDown -= grdDocumentos_KeyDown_delegate;
            }

            withEventsField_grdDocumentos = value;
            if (withEventsField_grdDocumentos != null)
            {
                withEventsField_grdDocumentos.RowPrePaint += DataGridView1_RowPrePaint_delegate;
                withEventsField_grdDocumentos.MouseClick += grdDocumentos_MouseClick_delegate;
                withEventsField_grdDocumentos.KeyDown += grdDocumentos_KeyDown_delegate;
            }
        }
    }

    private System.Windows.Forms.DataGridView withEventsField_grdDocumentos;

    internal virtual System.Windows.Forms.GroupBox GroupBox4 { get; set; }

    /// <summary>
    /// Next-image button, wired to btnSig_Click.
    /// </summary>
    internal virtual System.Windows.Forms.Button btnSig
    {
        get {
            return withEventsField_btnSig;
        }

        set {
            System.EventHandler btnSig_Click_delegate = btnSig_Click;
            if (withEventsField_btnSig != null)
            {
                withEventsField_btnSig.Click -= btnSig_Click_delegate;
            }

            withEventsField_btnSig = value;
            if (withEventsField_btnSig != null)
            {
                withEventsField_btnSig.Click += btnSig_Click_delegate;
            }
        }
    }

    private System.Windows.Forms.Button withEventsField_btnSig;

    /// <summary>
    /// Previous-image button, wired to btnAnt_Click.
    /// </summary>
    internal virtual System.Windows.Forms.Button btnAnt
    {
        get {
            return withEventsField_btnAnt;
        }

        set {
            System.EventHandler btnAnt_Click_delegate = btnAnt_Click;
            if (withEventsField_btnAnt != null)
            {
                withEventsField_btnAnt.Click -= btnAnt_Click_delegate;
            }

            withEventsField_btnAnt = value;
            if (withEventsField_btnAnt != null)
            {
                withEventsField_btnAnt.Click += btnAnt_Click_delegate;
            }
        }
    }

    private System.Windows.Forms.Button withEventsField_btnAnt;

    internal virtual System.Windows.Forms.GroupBox GroupBox2 { get; set; }

    /// <summary>
    /// Large "Cerrar Lote" button, wired to cmdCerrarlote_click, the checked close.
    /// </summary>
    internal virtual LibreriaCadenaProduccion.Controles.Botones.CtrlBotonGrande CtrlBotonGrande1
    {
        get {
            return withEventsField_CtrlBotonGrande1;
        }

        set {
            System.EventHandler cmdCerrarlote_click_delegate = cmdCerrarlote_click;
            if (withEventsField_CtrlBotonGrande1 != null)
            {
                withEventsField_CtrlBotonGrande1.eClick -= cmdCerrarlote_click_delegate;
            }

            withEventsField_CtrlBotonGrande1 = value;
            if (withEventsField_CtrlBotonGrande1 != null)
            {
                withEventsField_CtrlBotonGrande1.eClick += cmdCerrarlote_click_delegate;
            }
        }
    }

    private LibreriaCadenaProduccion.Controles.Botones.CtrlBotonGrande withEventsField_CtrlBotonGrande1;

    internal virtual System.Windows.Forms.TextBox txtDatosPaciente { get; set; }

    internal virtual System.Windows.Forms.Label lblPaciente { get; set; }

    /// <summary>
    /// Raised by fnc_hiloFuncion with the loaded image passed by reference, so a handler can
    /// replace or release it.
    /// </summary>
    public event cargadoImagenEventHandler cargadoImagen;

    public delegate void cargadoImagenEventHandler(ref System.Drawing.Image imagen);

    /// <summary>
    /// Loads the file at imagen_visualizada_ruta and hands it to any cargadoImagen subscriber;
    /// nothing is raised when there are no subscribers.
    /// </summary>
    public void fnc_hiloFuncion()
    {
        System.Drawing.Image imagen = System.Drawing.Image.FromFile(imagen_visualizada_ruta);
        if (cargadoImagen != null)
            cargadoImagen(ref imagen);
    }

    /// <summary>
    /// Draws the image into a new bitmap of the same size, then disposes the source and nulls the
    /// caller's reference. The returned copy no longer depends on the file that Image.FromFile
    /// keeps open, so that file is released.
    /// </summary>
    public System.Drawing.Image fnc_imagenLibera(ref System.Drawing.Image imagen)
    {
        Graphics g;
        Image result = new Bitmap(imagen.Width, imagen.Height);
        g = Graphics.FromImage(result);
        g.CompositingQuality = CompositingQuality.HighQuality;
        var destRect = new Rectangle(0, 0, imagen.Width, imagen.Height);
        g.DrawImage(imagen, destRect);
        g.Dispose();
        imagen.Dispose();
        imagen = null;
        return result;
    }

    /// <summary>
    /// Setting documento_cambio makes the next visit to the same document count as a change.
    /// </summary>
    public void fnc_releaseTeclado()
    {
        documento_cambio = true;       //para forzar que lanze al hilo cuando se vuelva sobre el mismo documento.
    }

    /// <summary>
    /// The modo argument is not read; the call only returns keyboard focus to the grid so its
    /// KeyDown shortcuts apply.
    /// </summary>
    public void cambioModo(int modo)
    {
        grdDocumentos.Focus();
    }

    /// <summary>
    /// Raised with the shortcut help text in inicializarDatos so a host can show it.
    /// </summary>
    public event e_cambia_textoEventHandler e_cambia_texto;

    public delegate void e_cambia_textoEventHandler(string texto);

    #endregion
    /// <summary>
    /// The Load handler is attached before the controls are built. The constructor also makes sure
    /// a blank 200x300 white TIFF exists at tmpTemporal, because inicializarDatos gives that path
    /// to the image control as its first image.
    /// </summary>
    public frmVerificacion()
    {
        Load += Form_Load;

        tmpTemporal = "C:\\temp\\tmp.tif";
        incidencias_tipo = "DIGI";
        if (!File.Exists(tmpTemporal))
        {
            var bmp = new Bitmap(200, 300);
            var g = Graphics.FromImage(bmp);
            g.Clear(Color.White);
            bmp.Save(tmpTemporal, ImageFormat.Tiff);
            // The Graphics is released before the bitmap it draws on.
            g.Dispose();
            bmp.Dispose();
        }

        InitializeComponent();
    }

    private System.Threading.Thread _imagen_hilo;

    /// <summary>
    /// The setter is synchronized, so assignments lock on the form instance.
    /// </summary>
    private System.Threading.Thread imagen_hilo
    {
        [System.Diagnostics.DebuggerNonUserCode()]
        get {
            return _imagen_hilo;
        }

        [System.Diagnostics.DebuggerNonUserCode(), MethodImpl(MethodImplOptions.Synchronized)]
        set {
            _imagen_hilo = value;
        }
    }

    private string imagenes_ruta;  //ruta donde guarda las imagenes el digitalizador
    private string imagen_visualizada_ruta;  //ruta de la imagen que se esta visualizando en ese momento
    private string imagenes_ruta_servidor;
    private int documento_id;   //documento que se visualiza
    private bool documento_cambio;     //para controlar el paso de la carga correcta de la imagen
    private DataTable teclas_marcarIncidencias;   //datatable con las claves para marcar las incidencias
    private bool imagen_rotada = false;     //marcar si ha habido alguna rotacion que guardar
    private DataTable dt_documentos;
    private string imagen_ruta_actual;
    private string tmpTemporal;
    private string incidencias_tipo;

    /// <summary>
    /// Order: inicializarDatos loads the grid first; the batch's dat value is then read with a
    /// parameter (a null idlote is sent as ""), and the splitter is restored from the saved
    /// PosicionSplitter_VerifCorr setting.
    /// </summary>
    private void Form_Load(System.Object sender, System.EventArgs e)
    {
        var cmd = new SqlCommand();
        var cn = new SqlConnection(My.MySettingsProperty.Settings.cadenaConexion);
        inicializarDatos();
        cmd.CommandText = "select dat from " + oProyecto._NombreBaseDatos + ".dbo.lotes WHERE idlote=@idlote";
        cmd.Parameters.AddWithValue("@idlote", oLote._idlote ?? "");
        cmd.CommandType = CommandType.Text;
        cmd.Connection = cn;
        cn.Open();
        var valor = cmd.ExecuteScalar();
        cn.Close();
        SplitContainer1.SplitterDistance = Convert.ToInt32(My.MySettingsProperty.Settings.PosicionSplitter_VerifCorr);
    }

    /// <summary>
    /// Shows the placeholder image, appends the batch id to the title and publishes the shortcut
    /// help. It then resolves the folder for this batch's images and loads the
    /// shortcut-to-incidence table. That table holds only incidences with a shortcut letter of type
    /// digi, plus incidence 0. Any failure is shown in a message box, and the rest of the setup is
    /// skipped.
    /// </summary>
    private void inicializarDatos()
    {
        PictureBox1.Image = tmpTemporal;
        string texto;
        try
        {
            Text = Text + "- Lote " + oLote._idlote;
            texto = "F1  Rotar Imágen; F2 y \"+/-\" Zoom; F5 y \"+/-\" Brillo;F6 y \"+/-\" Contraste; Esc para salir todos los modos";
            if (e_cambia_texto != null)
                e_cambia_texto(texto);
            imagenes_ruta = clsAccesoDatosProduccion.ObtenerRutaImagenes(oProyecto._CodigoProyecto, oLote._idlote, correccionDigi.My.MySettingsProperty.Settings.cadenaConexion);
            grdDocumentos.AlternatingRowsDefaultCellStyle.BackColor = Color.Beige;
            teclas_marcarIncidencias = clsAccesoDatosSQL.ejecutarSQLDirecta("select idincidencia as Codigo, codigoAscii from tiposincidencias where letraaccesorapido is not null and (tipo = 'digi' or idincidencia=0)", oProyecto._obtenerCadenaConexionProyecto).Tables[0];
            // fnc_actualizaGrid later replaces the title set above with the container title, batch
            // name and document count.
            fnc_actualizaGrid();
        }
        catch (Exception ex)
        {
            MessageBox.Show(ex.Message);
        }
    }

    /// <summary>
    /// Reloads every document of the batch, ordered by page, into dt_documentos and binds it to the
    /// grid, then selects row registroId. An index past the end falls back to row 0: with 10 rows,
    /// registroId 12 selects row 0. Errors are shown in a message box and leave the previous
    /// binding.
    /// </summary>
    public void fnc_actualizaGrid(int registroId = 0)
    {
        string textoSelect;
        try
        {
            // LEFT joins keep documents that have no incidence, with descripcion null and
            // ID_incidencia 0. The DIGI filter sits in the join, so incidences of another type
            // blank the description instead of dropping the document. A document with several
            // incidence rows appears once per row. Patient fields come from the first matching fip
            // row for each NHC.
            textoSelect = "SELECT " +
"dc.idlote as id_lote," +
"dc.pagina," +
"dc.NumHistoria as NHC," +
"dc.eliminada," +
"ti.descripcion, " +
"(select TOP 1 NOMBRE from fip where numhistoria=dc.numhistoria) as nombre," +
"(select TOP 1 APELLIDO1 from fip where numhistoria=dc.numhistoria) as APELLIDO1," +
"(select TOP 1 APELLIDO2 from fip where numhistoria=dc.numhistoria) as APELLIDO2, " +
"dc.NomArchivoTIF as NomArchivo, " +
"isnull(dc.girado,'0') girado," +
"dc.VerificadoDigi," +
"isnull(dc.Incidencia ,'0') Incidencia," +
"isnull(dc.CorregidoDigi ,'0') Corregida," +
"dc.iddocumento as ID," +
"isnull(dc.BarcodeDet,0) BarcodeDet, " +
"isnull(dc.CorregidoDigi ,'0') CorregidoDigi, " +
"ti.idincidencia as codigo," +
"Isnull(ti.idincidencia,'0') as ID_incidencia, " +
"(select TOP 1 SEXO from fip where numhistoria=dc.numhistoria) as SEXO, " +
"(select TOP 1 DNI from fip where numhistoria=dc.numhistoria) as DNI " +
"from DOCUMENTOS dc " +
"LEFT OUTER JOIN DOCUMENTOSINCIDENCIAS di ON dc.IdDocumento = di.IdDocumento " +
"LEFT OUTER JOIN TIPOSINCIDENCIAS ti ON di.IdIncidencia = ti.IdIncidencia AND ti.tipo = 'DIGI' " +
"WHERE     (dc.idlote = '" + textoSQL(oLote._idlote) + "') ORDER BY dc.pagina asc ";
            dt_documentos = clsAccesoDatosSQL.ejecutarSQLDirecta(textoSelect, oProyecto._obtenerCadenaConexionProyecto).Tables[0];
            grdDocumentos.DataSource = dt_documentos;
            Text = correccionDigi.My.MyProject.Forms.frmContenedorMDI.Text + oLote._nombreCompleto + " Número Documentos " + dt_documentos.Rows.Count;
            grdDocumentos.Columns["id_lote"].Visible = true;
            grdDocumentos.Columns["id_lote"].Width = 40;
            grdDocumentos.Columns["pagina"].Visible = true;
            grdDocumentos.Columns["pagina"].Width = 40;
            grdDocumentos.Columns["eliminada"].Visible = true;
            grdDocumentos.Columns["eliminada"].Width = 60;
            grdDocumentos.Columns["NomArchivo"].Visible = true;
            grdDocumentos.Columns["NomArchivo"].Width = 83;
            grdDocumentos.Columns["NHC"].Visible = true;
            grdDocumentos.Columns["NHC"].Width = 80;
            grdDocumentos.Columns["nombre"].Visible = true;
            grdDocumentos.Columns["nombre"].Width = 100;
            grdDocumentos.Columns["APELLIDO1"].Visible = true;
            grdDocumentos.Columns["APELLIDO1"].Width = 100;
            grdDocumentos.Columns["APELLIDO2"].Visible = true;
            grdDocumentos.Columns["APELLIDO2"].Width = 100;
            grdDocumentos.Columns["girado"].Visible = true;
            grdDocumentos.Columns["girado"].Width = 60;
            grdDocumentos.Columns["ID"].Visible = false;
            grdDocumentos.Columns["ID"].Width = 20;
            grdDocumentos.Columns["Incidencia"].Visible = false;
            grdDocumentos.Columns["descripcion"].Visible = true;
            grdDocumentos.Columns["descripcion"].Width = 150;
            grdDocumentos.Columns["VerificadoDigi"].Visible = false;
            grdDocumentos.Columns["VerificadoDigi"].Width = 60;
            grdDocumentos.Columns["CorregidoDigi"].Visible = false;
            grdDocumentos.Columns["CorregidoDigi"].Width = 60;
            grdDocumentos.Columns["ID_incidencia"].Visible = true;
            grdDocumentos.Columns["ID_incidencia"].Width = 60;
            grdDocumentos.Columns["BarcodeDet"].Visible = false;
            grdDocumentos.Columns["Corregida"].Visible = false;
            grdDocumentos.Columns["codigo"].Visible = false;
            grdDocumentos.Columns["SEXO"].Visible = false;
            grdDocumentos.Columns["DNI"].Visible = false;
            // Sorting is turned off on every column so grid row N always stays dt_documentos row
            // N; the handlers index the table by CurrentRow.Index.
            if (grdDocumentos.Columns.Count - 1 > 0)
            {
                for (int i = 0; i < grdDocumentos.Columns.Count; i++)
                    grdDocumentos.Columns[i].SortMode = DataGridViewColumnSortMode.NotSortable;
            }

            // Selecting a row triggers image loading and the verified mark through
            // fnc_seleccionRegistro; an empty batch selects nothing.
            if (grdDocumentos.RowCount > 0)
            {
                if (registroId <= grdDocumentos.RowCount - 1)
                    grdDocumentos.CurrentCell = grdDocumentos[0, registroId];
                else
                    grdDocumentos.CurrentCell = grdDocumentos[0, 0];
                fnc_seleccionRegistro();
                grdDocumentos.Focus();
            }
        }
        catch (Exception ex)
        {
            MessageBox.Show(ex.Message);
        }
    }

    /// <summary>
    /// Shows the current row's image. The first time a document is viewed, its verificadoDigi flag
    /// is set in the database with the user and server time, then copied into the local table so
    /// later visits skip the UPDATE.
    /// </summary>
    public void fnc_seleccionRegistro()
    {   
        if (grdDocumentos.RowCount > 0)
        {
            fnc_cargaImagen();
//la marca como verificada
            if (dt_documentos.Rows[grdDocumentos.CurrentRow.Index]["verificadoDigi"].ToString() == "0")
            {
                string sql = "UPDATE " + oProyecto._NombreBaseDatos + ".dbo.documentos  SET verificadoDigi='1',fechaVerificadoDigi=getdate(),usuarioVerificadoDigi='" + textoSQL(oUsuario._login) + "' WHERE ID='" + textoSQL(dt_documentos.Rows[grdDocumentos.CurrentRow.Index]["ID"].ToString()) + "'";
                var filas = -1;
                // The local flag changes only if the UPDATE reports success, so a failed write is
                // tried again on the next visit.
                if (clsAccesoDatosSQL.ejecutaSQLEjecucion(sql, My.MySettingsProperty.Settings.cadenaConexion, ref filas))
                    dt_documentos.Rows[grdDocumentos.CurrentRow.Index]["verificadoDigi"] = "1";
            }
        }
    }

    /// <summary>
    /// Clears the control's image path.
    /// </summary>
    public void imagen_libera()
    {
        PictureBox1.Image = null;
    }

    /// <summary>
    /// imagen_rotada is reset for the newly loaded image. The file name comes from the row's
    /// NomArchivo under imagenes_ruta, and a missing file just clears the display. Errors are shown
    /// as a critical message box.
    /// </summary>
    public void fnc_cargaImagen()     //carga la imagen del registro actual
    {
        try
        {
            if (grdDocumentos.CurrentRow.Cells != null)
            {
                imagen_rotada = false;
                if (File.Exists(imagenes_ruta + "\\" + grdDocumentos.CurrentRow.Cells["NomArchivo"].Value.ToString()))
                    imagen_muestra(imagenes_ruta + "\\" + grdDocumentos.CurrentRow.Cells["NomArchivo"].Value.ToString());
                else
                    PictureBox1.ClearDisplay();
            }
        }
        catch (Exception ex)
        {
            Interaction.MsgBox(ex.Message, MsgBoxStyle.Critical, "Incidencia de aplicacion");
        }
    }

    /// <summary>
    /// Colours one row before it paints; the first matching rule wins. Incidencia "1" gives red
    /// with the description in bold (an existing cell font is kept). Otherwise BarcodeDet "1" gives
    /// light green and "3" lime green, else eliminada "1" gives dark blue. Other rows keep their
    /// current style.
    /// </summary>
    private void DataGridView1_RowPrePaint(System.Object sender, System.Windows.Forms.DataGridViewRowPrePaintEventArgs e)
    {
        DataGridViewRow _fila;
        Font fuente;
        try
        {
            if (e.RowIndex < ((DataGridView)sender).Rows.Count)
            {
                _fila = grdDocumentos.Rows[e.RowIndex];
                if (_fila != null)
                {
                    if (_fila.Cells["Incidencia"].Value.ToString() == "1")
                    {
                        _fila.DefaultCellStyle.BackColor = Color.Red;
                        fuente = _fila.Cells["Descripcion"].Style.Font ?? new Font("Microsoft Sans Serif", 8, FontStyle.Bold);
                        _fila.Cells["Descripcion"].Style.Font = fuente;
                    }
                    else if (_fila.Cells["BarcodeDet"].Value.ToString() == "1")
                        _fila.DefaultCellStyle.BackColor = Color.LightGreen;
                    else if (_fila.Cells["BarcodeDet"].Value.ToString() == "3")
                        _fila.DefaultCellStyle.BackColor = Color.LimeGreen;
                    else if (_fila.Cells["eliminada"].Value.ToString() == "1")
                        _fila.DefaultCellStyle.BackColor = Color.DarkBlue;
                }
            }
        }
        catch (Exception ex)
        {
            MessageBox.Show(ex.Message);
        }
    }

    /// <summary>
    /// Clears the control, loads the file at ruta, fits it with FitTo(0) and redraws.
    /// </summary>
    public void imagen_muestra(string ruta)
    {
        PictureBox1.ClearDisplay();
        PictureBox1.Image = "";
        PictureBox1.Image = ruta;
        PictureBox1.FitTo(0);
        PictureBox1.Display();
        PictureBox1.Refresh();
    }

    /// <summary>
    /// Rotates the displayed image right and saves it to its file. imagen_rotada is set so the next
    /// non-Add key records the turn in GuardarImagenRotada. A failure clears the flag and shows the
    /// error. It returns false in every path.
    /// </summary>
    public bool imagen_rota()
    {
        imagen_rotada = true;

        try
        {
            PictureBox1.RotateRight();
            PictureBox1.Save();
            PictureBox1.FitTo(0);
        }
        catch (Exception ex)
        {
            Interaction.MsgBox(ex.Message, MsgBoxStyle.Critical, "Incidencia de aplicacion");
            imagen_rotada = false;
        }

        return false;
    }

    /// <summary>
    /// Same as imagen_rota but rotates left; grdDocumentos_KeyDown records nothing in the database
    /// for this direction, so the turn reaches girado only through GuardarImagenRotada.
    /// </summary>
    public bool imagen_contrarota()
    {
        imagen_rotada = true;

        try
        {
            PictureBox1.RotateLeft();
            PictureBox1.Save();
            PictureBox1.FitTo(0);
        }
        catch (Exception ex)
        {
            Interaction.MsgBox(ex.Message, MsgBoxStyle.Critical, "Incidencia de aplicacion");
            imagen_rotada = false;
        }

        return false;
    }

    /// <summary>
    /// Marking the key as handled stops the grid's own navigation, so every move goes through
    /// moverRegistro and its image and patient loading. A pending rotation is saved before the
    /// selection changes, while the current row is still the rotated one. Add skips that because
    /// its own branch records girado directly.
    /// </summary>
    private void grdDocumentos_KeyDown(object sender, System.Windows.Forms.KeyEventArgs e)
    {
        e.Handled = true;
        string imagen_completa;
        Image imagen;
        frmZoom zoom;
        string sql;
        if (e.KeyCode != Keys.Add)
            GuardarImagenRotada();
        Keys tecla = e.KeyCode;
        // Key map for moverRegistro: Up 0, Down 1, PageUp 2, PageDown 3, Home 4, End 5.
        if (tecla == Keys.Up)
        moverRegistro(0);
        else
        if (tecla == Keys.Down)
        moverRegistro(1);
        else
        if (tecla == Keys.Home)
        moverRegistro(4);
        else
        if (tecla == Keys.End)
        moverRegistro(5);
        else
        if (tecla == Keys.Prior)
        moverRegistro(2);
        else
        if (tecla == Keys.Next)
        moverRegistro(3);
        else
        if (tecla == Keys.NumPad0)
        {
            // NumPad0 clears the document's incidence, then reloads the grid and stays on the same
            // row index.
            clsAccesoDatosDocumento.DesmarcarInicidencia(dt_documentos.Rows[grdDocumentos.CurrentRow.Index]["ID"].ToString(), My.MySettingsProperty.Settings.cadenaConexion, oProyecto._NombreBaseDatos);
            fnc_actualizaGrid(grdDocumentos.CurrentRow.Index);
        }
        else if (tecla == Keys.NumPad4)
        {
            // NumPad4 deletes the document identified by batch id and page, then reloads at the
            // same index, which now shows the next document or falls back to row 0 if past the
            // end.
            clsAccesoDatosDocumento.EliminarDocumento(oProyecto._obtenerCadenaConexionProyecto, dt_documentos.Rows[grdDocumentos.CurrentRow.Index]["id_lote"].ToString(), dt_documentos.Rows[grdDocumentos.CurrentRow.Index]["pagina"].ToString());
            fnc_actualizaGrid(grdDocumentos.CurrentRow.Index);
        }
        else if (tecla == Keys.Multiply)
        {
            imagen_completa = imagenes_ruta + "\\" + grdDocumentos.CurrentRow.Cells["NomArchivo"].Value.ToString();
            if (grdDocumentos.CurrentRow is not null)
            {
                if (File.Exists(imagen_completa))
                {
                    // Multiply opens a modal zoom. The image is decoded from an in-memory copy of
                    // the file bytes, so the file stays unlocked while the zoom is open; both the
                    // form and image are disposed afterwards.
                    imagen = Image.FromStream(new MemoryStream(File.ReadAllBytes(imagen_completa)));
                    zoom = new frmZoom(ref imagen);
                    zoom.ShowDialog();
                    zoom.Dispose();
                    imagen.Dispose();
                }
            }
        }
        else if (tecla == Keys.Add)
        {
            // Add rotates right and saves the file, sets girado to '1' in the database and the
            // local table, and refreshes the stored hashes.
            if (grdDocumentos.CurrentRow is null)
                return;
            imagen_rota();
            string ruta = imagenes_ruta + "\\" + grdDocumentos.CurrentRow.Cells["NomArchivo"].Value.ToString();
            sql = "UPDATE documentos SET girado='1' where IdDocumento='" + textoSQL(dt_documentos.Rows[grdDocumentos.CurrentRow.Index]["ID"].ToString()) + "'";
            var filas = -1;
            if (clsAccesoDatosSQL.ejecutaSQLEjecucion(sql, oProyecto._obtenerCadenaConexionProyecto, ref filas))
            {
                dt_documentos.Rows[grdDocumentos.CurrentRow.Index]["girado"] = "1";
                Application.DoEvents();
            }

            // The previous Hash is copied to Hash_2 before Hash is overwritten, so the value from
            // before the rotation is kept.
            sql = "UPDATE Documentos SET Hash_2 = Hash WHERE IdDocumento='" + textoSQL(dt_documentos.Rows[grdDocumentos.CurrentRow.Index]["ID"].ToString()) + "'";
            filas = -1;
            clsAccesoDatosSQL.ejecutaSQLEjecucion(sql, oProyecto._obtenerCadenaConexionProyecto, ref filas);

            // The new Hash is whatever clsHASH_MD5.Calcular_HASH_MD5 returns for the rotated file,
            // using md5.exe from the application folder.
            sql = "UPDATE Documentos SET Hash = '" + textoSQL(clsHASH_MD5.Calcular_HASH_MD5(Application.StartupPath, "md5.exe", " " + ruta)) + "' WHERE IdDocumento='" + textoSQL(dt_documentos.Rows[grdDocumentos.CurrentRow.Index]["ID"].ToString()) + "'";
            filas = -1;
            clsAccesoDatosSQL.ejecutaSQLEjecucion(sql, oProyecto._obtenerCadenaConexionProyecto, ref filas);
        }
        else if (tecla == Keys.Subtract)
        {
            if (grdDocumentos.CurrentRow is not null)
            {
                imagen_contrarota();
            }
        }
        else
        {
            // Any other key is passed as its numeric KeyCode with the shortcut table to
            // MarcarIndidenciaDocumento, then the grid reloads at the same index to show the new
            // colour and description.
            clsAccesoDatosDocumento.MarcarIndidenciaDocumento((int)e.KeyCode, dt_documentos.Rows[grdDocumentos.CurrentRow.Index]["ID"].ToString(), teclas_marcarIncidencias, My.MySettingsProperty.Settings.cadenaConexion, "PAED", oProyecto._NombreBaseDatos);
            fnc_actualizaGrid(grdDocumentos.CurrentRow.Index);
        }
    }

    /// <summary>
/// si ha habido alguna rotacion la guarda en la BBDD
/// </summary>
/// <remarks></remarks>
private void GuardarImagenRotada()
    {
        // Needs a selected row, because girado is read from SelectedRows[0] while the id comes
        // from the current row. A value of "0" is written as '1' and anything else is incremented.
        // The local column becomes "1" only if the UPDATE succeeds.
        if (imagen_rotada)
        {
            string sql;
            if (Operators.ConditionalCompareObjectEqual(grdDocumentos.SelectedRows[0].Cells["girado"].Value, "0", false))
                sql = "UPDATE " + oProyecto._NombreBaseDatos + ".dbo.documentos SET girado='1' where iddocumento='" + textoSQL(dt_documentos.Rows[grdDocumentos.CurrentRow.Index]["ID"].ToString()) + "'";
            else
                sql = "UPDATE " + oProyecto._NombreBaseDatos + ".dbo.documentos SET girado=girado + 1 where iddocumento='" + textoSQL(dt_documentos.Rows[grdDocumentos.CurrentRow.Index]["ID"].ToString()) + "'";
            var filas = -1;
            if (clsAccesoDatosSQL.ejecutaSQLEjecucion(sql, My.MySettingsProperty.Settings.cadenaConexion, ref filas))
                dt_documentos.Rows[grdDocumentos.CurrentRow.Index]["girado"] = "1";
        }
    }

    /// <summary>
    /// Moves the current cell by direccion: -1 re-selects the current row, 0/1 one up or down
    /// (staying put at the ends), 2/3 twenty up or down, 4/5 first or last. Page up from index 25
    /// goes to 5, from 15 to row 0. Page down with 50 rows from index 28 goes to 48, and from 29 to
    /// 49. Any other value moves nothing. It then reloads the image and patient data; nothing
    /// happens without a current row.
    /// </summary>
    public void moverRegistro(int direccion)
    {
        string apellido1;
        string apellido2;
        string nombre;
        if (grdDocumentos.CurrentRow is not null)
        {
            if (grdDocumentos.RowCount > 0)
            {
                switch (direccion)
                {
                    case -1:
                        {
                            grdDocumentos.CurrentCell = grdDocumentos[0, grdDocumentos.CurrentRow.Index];
                            break;
                        }

                    case 0:
                        {
                            if (grdDocumentos.CurrentRow.Index > 0)
                                grdDocumentos.CurrentCell = grdDocumentos[0, grdDocumentos.CurrentRow.Index - 1];
                            break;
                        }

                    case 1:
                        {
                            if (grdDocumentos.CurrentRow.Index < grdDocumentos.RowCount - 1)
                                grdDocumentos.CurrentCell = grdDocumentos[0, grdDocumentos.CurrentRow.Index + 1];
                            break;
                        }

                    case 2:
                        {
                            if (grdDocumentos.CurrentRow.Index > 20)
                                grdDocumentos.CurrentCell = grdDocumentos[0, grdDocumentos.CurrentRow.Index - 20];
                            else
                                grdDocumentos.CurrentCell = grdDocumentos[0, 0];
                            break;
                        }

                    case 3:
                        {
                            if (grdDocumentos.CurrentRow.Index < grdDocumentos.RowCount - 1 - 20)
                                grdDocumentos.CurrentCell = grdDocumentos[0, grdDocumentos.CurrentRow.Index + 20];
                            else
                                grdDocumentos.CurrentCell = grdDocumentos[0, grdDocumentos.RowCount - 1];
                            break;
                        }

                    case 4:
                        {
                            grdDocumentos.CurrentCell = grdDocumentos[0, 0];
                            break;
                        }

                    case 5:
                        {
                            grdDocumentos.CurrentCell = grdDocumentos[0, grdDocumentos.RowCount - 1];
                            break;
                        }
                }

                fnc_seleccionRegistro();
                txtNHC.Text = grdDocumentos.CurrentRow.Cells["NHC"].Value.ToString();
                apellido1 = grdDocumentos.CurrentRow.Cells["apellido1"].Value.ToString();
                apellido2 = grdDocumentos.CurrentRow.Cells["apellido2"].Value.ToString();
                nombre = grdDocumentos.CurrentRow.Cells["nombre"].Value.ToString();
                // The lookup runs only when all three name fields are empty. A numeric NHC is
                // looked up in the demographic table. A non-numeric NHC skips the query, so it
                // reaches the same "NHC not correct" message as a missing patient.
                if (apellido1 == "" & apellido2 == "" & nombre == "")
                {
                    try
                    {
                        if (txtNHC.Text != "")
                        {
                            long numeroNHC;
                            System.Data.DataTable datostabla = null;
                            if (long.TryParse(txtNHC.Text, out numeroNHC))
                            {
                                var tabla = "select NHC as numhistoria, Expr1 as fechaEntrada, nombre1 as NOMBRE, apellido1 as APELLIDO1, apellido2 as APELLIDO2, fechanac as FECNAC, dni as DNI, sexo as SEXO, sip as SIP from Solvotra_DatosDemograficos where NHC = " + numeroNHC;
                                datostabla = clsAccesoDatosSQL.ejecutarSQLDirectaTable(tabla, oProyecto._obtenerCadenaConexionProyecto);
                            }

                            if (datostabla != null && datostabla.Rows.Count > 0)
                            {
                                // The found patient is inserted into FIP, so later grid reloads
                                // get the name from the fip subqueries. The same values are
                                // written into the current grid cells right away.
                                var insercion = "INSERT INTO FIP VALUES(" + textoSQL(datostabla.Rows[0]["numhistoria"]) + ",'" + textoSQL(datostabla.Rows[0]["fechaEntrada"]) + "','" + textoSQL(datostabla.Rows[0]["NOMBRE"]) + "','" + textoSQL(datostabla.Rows[0]["APELLIDO1"]) + "','" + textoSQL(datostabla.Rows[0]["APELLIDO2"]) + "','" + textoSQL(datostabla.Rows[0]["FECNAC"]) + "','" + textoSQL(datostabla.Rows[0]["DNI"]) + "','" + textoSQL(datostabla.Rows[0]["SEXO"]) + "','" + textoSQL(datostabla.Rows[0]["SIP"]) + "')";
                                var filas = -1;
                                clsAccesoDatosSQL.ejecutaSQLEjecucion(insercion, oProyecto._obtenerCadenaConexionProyecto, ref filas);

                                grdDocumentos.CurrentRow.Cells["apellido1"].Value = datostabla.Rows[0]["Apellido1"];
                                grdDocumentos.CurrentRow.Cells["apellido2"].Value = datostabla.Rows[0]["Apellido2"];
                                grdDocumentos.CurrentRow.Cells["nombre"].Value = datostabla.Rows[0]["nombre"];
                                grdDocumentos.CurrentRow.Cells["sexo"].Value = datostabla.Rows[0]["sexo"];
                                grdDocumentos.CurrentRow.Cells["DNI"].Value = datostabla.Rows[0]["DNI"];
                            }
                            else
                            {
                                MessageBox.Show("El NHC introducido no es CORRECTO!");
                            }
                        }
                    }
                    catch (Exception ex)
                    {
                        MessageBox.Show(ex.Message);
                    }
                }

                // Shown as "apellido1,apellido2;nombre      SEXO: x      DNI: y", using cell
                // values whether or not the lookup ran.
                txtDatosPaciente.Text = grdDocumentos.CurrentRow.Cells["apellido1"].Value + "," + grdDocumentos.CurrentRow.Cells["apellido2"].Value + ";" + grdDocumentos.CurrentRow.Cells["nombre"].Value + "      SEXO: " + grdDocumentos.CurrentRow.Cells["SEXO"].Value + "      DNI: " + grdDocumentos.CurrentRow.Cells["DNI"].Value;
            }
        }
    }

    /// <summary>
    /// Turns any value into text (null becomes "") and doubles single quotes so it can sit inside a
    /// quoted SQL literal: O'Neil becomes O''Neil.
    /// </summary>
    private static string textoSQL(object valor)
    {
        return Conversions.ToString(Operators.ConcatenateObject("", valor)).Replace("'", "''");
    }

    /// <summary>
    /// Returns the first cell of the first row whose ID column text equals nombre, or null if none
    /// matches.
    /// </summary>
    public DataGridViewCell seleccionaRegistro(string nombre)
    {
        var grids = from DataGridViewRow grid in grdDocumentos.Rows
            where grid.Cells["ID"].Value.ToString() == nombre
            select grid;
        var filas = grids.ToList();
        if (filas.Count > 0)
            return filas[0].Cells[0];
        else
            return null;
    }

    /// <summary>
    /// A click has already moved the current cell, so direction -1 just runs the load, verify and
    /// patient lookup for the clicked row.
    /// </summary>
    private void grdDocumentos_MouseClick(System.Object sender, System.Windows.Forms.MouseEventArgs e)
    {
        moverRegistro(-1);
    }

    private void btnSig_Click(System.Object sender, System.EventArgs e)
    {
        // moverRegistro already selects the record. This second call reloads the image, and it
        // does not repeat the verified UPDATE because the local flag is already "1".
        moverRegistro(1);
        fnc_seleccionRegistro();
    }

    private void btnAnt_Click(System.Object sender, System.EventArgs e)
    {
        // Same as btnSig_Click, one row up.
        moverRegistro(0);
        fnc_seleccionRegistro();
    }

    /// <summary>
/// Cierra el lote para verificación de digitalización
/// </summary>
/// <param name="sender"></param>
/// <param name="e"></param>
/// <remarks></remarks>
private void cmdCerrarlote_click(object sender, System.EventArgs e)
    {
        frmAviso frmAviso;
        string sql;
        DataTable dt_nhc; 
        DataTable dt_docDisp;
        string ruta;
        string sqlNHC;
        string sqlDocDisp;
            try
        {
            // A batch type must be chosen first. Historias is checked before Diario, so with both
            // checked Historias wins.
            if(!(Tipo1.Checked || Tipo2.Checked))
            {
                MessageBox.Show("Has de establecer el tipo de lote");
                return;
            }

            if (Tipo1.Checked)
            {
                // The DAT value is written before the consistency checks, so it stays saved even
                // when the close stops below.
                sql = "UPDATE " + oProyecto._NombreBaseDatos + ".dbo.lotes SET DAT='Historias' where idlote='" + textoSQL(oLote._idlote) + "'";
                var filas = -1;
                clsAccesoDatosSQL.ejecutaSQLEjecucion(sql, My.MySettingsProperty.Settings.cadenaConexion, ref filas);
                dt_nhc = null;
                dt_docDisp = null;
                //-- Validemos si todos los NHC traen asociada una imagen
                sqlNHC = "SELECT nhc,numlote FROM loteado l ";
                sqlNHC += "WHERE numlote = '" + textoSQL(oLote._idlote) + "' and NOT EXISTS  ( ";
                sqlNHC += " SELECT d.numhistoria FROM documentos d ";
                sqlNHC += "WHERE d.numhistoria = l.nhc AND d.idlote = l.numlote)";
                // Two cross-checks: sqlNHC finds histories planned for this batch in loteado with
                // no document, and sqlDocDisp finds document histories in the batch that are not
                // in loteado.
                sqlDocDisp = " Select distinct NumHistoria  FROM DOCUMENTOS d " + "where idlote = '" + textoSQL(oLote._idlote) + "' and NOT EXISTS " + " (SELECT l.nhc FROM loteado l " + " WHERE d.numhistoria = l.nhc AND d.idlote = l.numlote)";
                dt_nhc = clsAccesoDatosSQL.ejecutarSQLDirectaTable(sqlNHC, oProyecto._obtenerCadenaConexionProyecto);
                dt_docDisp = clsAccesoDatosSQL.ejecutarSQLDirectaTable(sqlDocDisp, oProyecto._obtenerCadenaConexionProyecto);
                ruta = imagenes_ruta;
                // Any mismatch opens frmAviso with both lists and the image folder, and the batch
                // stays open.
                if (dt_nhc.Rows.Count > 0 || dt_docDisp.Rows.Count > 0)
                {
                    frmAviso = new frmAviso(dt_docDisp, dt_nhc, ruta);
                    frmAviso.ShowDialog();
                    return;
                }
            }
            else if (Tipo2.Checked)
            {
                sql = "UPDATE " + oProyecto._NombreBaseDatos + ".dbo.lotes SET DAT='Diario' where idlote='" + textoSQL(oLote._idlote) + "'";
                var filas = -1;
                clsAccesoDatosSQL.ejecutaSQLEjecucion(sql, My.MySettingsProperty.Settings.cadenaConexion, ref filas);
            }

            // A false result from CerrarLoteVerificacion ends the handler with no message and the
            // form still open.
            if (clsAccesoDatosLote.CerrarLoteVerificacion(oUsuario._login, oLote._idlote, oProyecto._obtenerCadenaConexionProyecto) == false)
            {
                return;
            }

            MessageBox.Show("El lote se ha cerrado correctamente");
            // After a close, the shared selection state of the container is cleared: the document,
            // the current action (set to Accion.nulo), the batch and the project. numeroHojaMaxima
            // is reset and the form closes. oLote and oProyecto must not be used after this point.
            if (oDocumento is not null)
            {
                oDocumento = null;
            }

            if (!Information.IsNothing(oFuncionAplicacion))
            {
                oFuncionAplicacion = Accion.nulo;
            }

            if (oLote is not null)
            {
                oLote = null;
            }

            if (oProyecto is not null)
            {
                oProyecto = null;
            }
             frmContenedorMDI.numeroHojaMaxima = 0;
            Close();
        }
        catch (Exception ex)
        {
            MessageBox.Show(ex.Message);
        }
    }

public static void SentenciaRecortarImagen(string nomarchivo, string @params)
    {
        Process _procesoexe = new Process();

        _procesoexe.StartInfo.CreateNoWindow = true;
        _procesoexe.StartInfo.UseShellExecute = false;
        _procesoexe.StartInfo.RedirectStandardOutput = true;
        _procesoexe.StartInfo.WorkingDirectory = "C:\\Archivos de programa\\ImageMagick-6.8.7-Q8\\";
        _procesoexe.StartInfo.FileName = "C:\\Archivos de programa\\ImageMagick-6.8.7-Q8\\mogrify";
        _procesoexe.StartInfo.Arguments = " -background black -bordercolor black -border 40x40 -fuzz 25% -trim \"" + nomarchivo + "\"";
        try
        {
            _procesoexe.Start();
            _procesoexe.WaitForExit(50000);
        }
        catch (ExecutionEngineException ex)
        {
            Debug.Print("Error,no se ha podido reconocer el fichero en el destino.\r" + ex.Message);
        }
        catch (Exception ex)
        {
            Debug.Print("Error, no se ha podido reconocer el fichero en el destino.\r" + ex.Message);
        }
    }

    /// <summary>
    /// Opens the range editor modally for the current row's page and batch id, both converted to
    /// integers, then reloads the grid and keeps the row index when there is a current row.
    /// </summary>
    private void CtrlModificarRango_click(object sender, EventArgs e)
    {
        var _formModificarRango = new frmModificarRango(Conversions.ToInteger(dt_documentos.Rows[grdDocumentos.CurrentRow.Index]["pagina"]), Conversions.ToInteger(dt_documentos.Rows[grdDocumentos.CurrentRow.Index]["id_lote"]));
        _formModificarRango.ShowDialog();
        if (grdDocumentos.CurrentRow is not null)
            fnc_actualizaGrid(grdDocumentos.CurrentRow.Index);
        else
            fnc_actualizaGrid();
    }

/// <summary>
/// Forced close: same as cmdCerrarlote_click but without the loteado cross-checks.
/// </summary>
private void CtrlBotonPequenyo1_Click(object sender, EventArgs e)
    {
        string sql;
        try
        {
                if (!(Tipo1.Checked || Tipo2.Checked))
            {
                MessageBox.Show("Has de establecer el tipo de lote");
                return;
            }

            if (Tipo1.Checked)
            {
                sql = "UPDATE " + oProyecto._NombreBaseDatos + ".dbo.lotes SET DAT='Historias' where idlote='" + textoSQL(oLote._idlote) + "'";
                var filas = -1;
                clsAccesoDatosSQL.ejecutaSQLEjecucion(sql, My.MySettingsProperty.Settings.cadenaConexion, ref filas);
                // For Historias, a line with the user and local time is appended to CierreLote.txt
                // in the batch image folder; the file is created if missing.
                var path = imagenes_ruta + "\\" + "CierreLote.txt";
                File.AppendAllText(path, "El usuario " + oUsuario._login + " ha forzado el cierre del lote el " + Conversions.ToString(DateTime.Now) + " \r\n");
            }
            else if (Tipo2.Checked)
            {
                sql = "UPDATE " + oProyecto._NombreBaseDatos + ".dbo.lotes SET DAT='Diario' where idlote='" + textoSQL(oLote._idlote) + "'";
                var filas = -1;
                clsAccesoDatosSQL.ejecutaSQLEjecucion(sql, My.MySettingsProperty.Settings.cadenaConexion, ref filas);
            }

            if (clsAccesoDatosLote.CerrarLoteVerificacion(oUsuario._login, oLote._idlote, oProyecto._obtenerCadenaConexionProyecto) == false)
            {
                return;
            }

            MessageBox.Show("El lote se ha cerrado correctamente");
            if (oDocumento is not null)
            {
                oDocumento = null;
            }

            if (!Information.IsNothing(oFuncionAplicacion))
            {
                oFuncionAplicacion = Accion.nulo;
            }

            if (oLote is not null)
            {
                oLote = null;
            }

            if (oProyecto is not null)
            {
                oProyecto = null;
            }

            numeroHojaMaxima = 0;
            Close();
        }
        catch (Exception ex)
        {
            MessageBox.Show(ex.Message);
        }
    }
}
}
