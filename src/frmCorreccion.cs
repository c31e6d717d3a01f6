/*
 * Runs the correction screen for one scanned lot. It loads the lot's documents into a grid and
 * shows the selected page's TIFF in the image control. From there the operator can mark
 * incidences, change patient numbers, rotate, crop, delete or replace pages, and send an image to
 * external scan or retouch programs. fnc_actualizaGrid is the hub: most changes write to the
 * database and then reload dt_documentos, rebind the grid, rebuild the open incidence list in
 * documentos_incidencia and reselect a row by index. Project, lot and user are read from static
 * members of frmContenedorMDI, and closing the lot clears them. While an external program runs the
 * form is disabled, and the process Exited handlers enable it again and redisplay the image.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.SqlClient;
using System.IO;
using System.Linq;
using System.Runtime.CompilerServices;
using System.Windows.Forms;
using System.Diagnostics;
using Microsoft.VisualBasic;
using Microsoft.VisualBasic.CompilerServices;
using LibreriaCadenaProduccion.Datos.GeneralSQL;
using LibreriaCadenaProduccion.Entidades;
using LibreriaCadenaProduccion.Entidades.Operaciones;
using LibreriaCadenaProduccion.INI;
using LibreriaCadenaProduccion.Datos.Produccion;
using LibreriaCadenaProduccion.Datos.Produccion.cadenaproduccion;
using AxImgeditLibCtl;
using _DImgEditEvents_MouseUpEvent = AxImgeditLibCtl._DImgEditEvents_MouseUpEvent;
using _DImgEditEvents_MouseUpEventHandler = AxImgeditLibCtl._DImgEditEvents_MouseUpEventHandler;

namespace correccionDigi
{
    public partial class frmCorreccion
    {
        /// <summary>
        /// Raised once, from inicializarDatos during Load, with a one-line key help text, so only
        /// subscribers attached before the form loads receive it.
        /// </summary>
        public event e_cambia_textoEventHandler e_cambia_texto;
        public delegate void e_cambia_textoEventHandler(string texto);
        /// <summary>
        /// Folder of the lot's image files, set in inicializarDatos. Every image path in this form
        /// is this folder, a backslash and the row's NomArchivo value.
        /// </summary>
        public string imagenes_ruta;
        private string imagen_visualizada_ruta;
        int documento_id;
        bool documento_cambio;
        /// <summary>
        /// Incidence key table (Codigo, codigoAscii, descripcion) for the DIGI type. It is loaded
        /// once in inicializarDatos and passed to MarcarIndidenciaDocumento by the default branch
        /// of grdDocumentos_KeyDown.
        /// </summary>
        DataTable teclas_marcarIncidencias;
        /// <summary>
        /// Incidence type filter, fixed to "DIGI" in the constructor. It is used in the key-table
        /// query and when an incidence is marked.
        /// </summary>
        string incidencias_tipo;

        /// <summary>
        /// Replaced by a new table on every fnc_actualizaGrid call. Sorting is disabled on every
        /// grid column and users cannot add rows, so row i of this table is grid row i. The
        /// handlers rely on this when they read dt_documentos.Rows[grdDocumentos.CurrentRow.Index].
        /// </summary>
        public DataTable dt_documentos;
        /// <summary>
        /// Rows with Incidencia "1" that are not yet corrected. The list is rebuilt by reincio on
        /// each grid reload and walked by moverRegistro.
        /// </summary>
        clsRegistrosRojos documentos_incidencia;
        private string imagen_ruta_actual;
        /// <summary>
        /// Blank placeholder TIFF shown in the image control before any document is loaded; the
        /// constructor creates it when it is missing.
        /// </summary>
        string tmpTemporal;
        private Process _aplicacion_diseno;

        /// <summary>
        /// Retouch program process. The setter moves the Exited subscription from the old object to
        /// the new one, so writing the same object back after proceso_arrancar leaves exactly one
        /// handler attached.
        /// </summary>
        private Process aplicacion_diseno
        {
            [System.Diagnostics.DebuggerNonUserCode()]
            get
            {
                return _aplicacion_diseno;
            }
            [MethodImpl(MethodImplOptions.Synchronized), System.Diagnostics.DebuggerNonUserCode()]
            set
            {
                System.EventHandler handler = aplicacion_diseno_Exited;
                if (_aplicacion_diseno != null)
                    _aplicacion_diseno.Exited -= handler;
                _aplicacion_diseno = value;
                if (_aplicacion_diseno != null)
                    _aplicacion_diseno.Exited += handler;
            }
        }

        private Process _aplicacion_scan;

        /// <summary>
        /// Scan program process, wired the same way as aplicacion_diseno. inicializarDatos creates
        /// it with EnableRaisingEvents set so that Exited fires.
        /// </summary>
        private Process aplicacion_scan
        {
            [System.Diagnostics.DebuggerNonUserCode()]
            get
            {
                return _aplicacion_scan;
            }
            [MethodImpl(MethodImplOptions.Synchronized), System.Diagnostics.DebuggerNonUserCode()]
            set
            {
                System.EventHandler handler = aplicacion_scan_Exited;
                if (_aplicacion_scan != null)
                    _aplicacion_scan.Exited -= handler;
                _aplicacion_scan = value;
                if (_aplicacion_scan != null)
                    _aplicacion_scan.Exited += handler;
            }
        }

        /// <summary>
        /// Handler for the Exited event of both external programs. It re-enables the form and
        /// reloads the current image, which may have been edited on disk. Exited is raised on the
        /// UI thread: inicializarDatos makes the form the processes' SynchronizingObject.
        /// </summary>
        public void cerrado()
        {
            // Enables the controls again that the S and E key handlers disabled before launching.
            bloquearTodo(true);
            // Redisplays the file from disk, because the external program may have rewritten it
            // under the same name.
            imagen_muestra(imagenes_ruta + @"\" + grdDocumentos.CurrentRow.Cells["NomArchivo"].Value);
        }

        public frmCorreccion()
        {
            Load += Form_Load;

            // INICIO CODIGO PROPIO PARA MARCAR INCIDENCIAS EN DIGI
            incidencias_tipo = "DIGI";
            // The placeholder path is fixed. Bitmap.Save needs the C:\temp folder to exist;
            // otherwise the constructor throws before InitializeComponent builds the controls.
            tmpTemporal = @"C:\temp\tmp.tif";
            if (!File.Exists(tmpTemporal))
            {
                // Builds a 200 by 300 white bitmap and saves it as TIFF, then disposes the
                // graphics and the bitmap.
                var tmpNew = new System.Drawing.Bitmap(200, 300);
                System.Drawing.Graphics g = System.Drawing.Graphics.FromImage(tmpNew);
                g.Clear(System.Drawing.Color.White);
                tmpNew.Save(tmpTemporal, System.Drawing.Imaging.ImageFormat.Tiff);
                g.Dispose();
                tmpNew.Dispose();
            }

            // FIN

            // Llamada necesaria para el Diseñador de Windows Forms.
            InitializeComponent();
        }

        /// <summary>
        /// Initialises the grid and image from the current lot, then sets the lot-type radio
        /// buttons from the lot's DAT column and restores the splitter position.
        /// </summary>
        private void Form_Load(object sender, System.EventArgs e)
        {
            var conexion = new SqlConnection(My.MySettingsProperty.Settings.cadenaConexion);
            var cmd = new SqlCommand();
            CheckForIllegalCrossThreadCalls = false;
            ProgressBar1.Value = 0;
            // A maximum of 3 caps the crop counter used by CtrlRecorte_click, so the crop mode
            // text it sends never goes above "3".
            ProgressBar1.Maximum = 3;
            inicializarDatos();
            // The database name is concatenated into the statement, while the lot id goes in as a
            // parameter.
            cmd.CommandText = "select dat from " + frmContenedorMDI.oProyecto._NombreBaseDatos + ".dbo.lotes WHERE idlote=@idlote";
            cmd.Parameters.AddWithValue("@idlote", frmContenedorMDI.oLote._idlote);
            cmd.CommandType = CommandType.Text;
            cmd.Connection = conexion;
            conexion.Open();
            // Convert.ToString turns a missing row (null) or a NULL DAT (DBNull) into an empty
            // string, which falls to the else branch below.
            string tipo = Convert.ToString(cmd.ExecuteScalar());
            conexion.Close();
            // Only the exact text "Diario" selects Tipo2. Anything else, including an empty value,
            // selects Tipo1 (Historias).
            if (tipo == "Diario")
            {
                Tipo2.Checked = true;
                Tipo1.Checked = false;
            }
            else
            {
                Tipo1.Checked = true;
                Tipo2.Checked = false;
            }

            // The splitter position comes from settings; Conversions.ToInteger throws if the
            // stored value is not numeric.
            SplitContainer1.SplitterDistance = Conversions.ToInteger(My.MySettingsProperty.Settings.PosicionSplitter_VerifCorr);
        }

        /// <summary>
        /// Sets the form up for the current lot in a fixed order: placeholder image, key table,
        /// image folder, grid load, process objects, and then a jump to the first open incidence.
        /// Any exception skips the remaining steps and is shown in a message box.
        /// </summary>
        private void inicializarDatos()
        {
            // Shows the placeholder so the control holds an image before any document is selected.
            PictureBox1.Image = tmpTemporal;

            documentos_incidencia = new clsRegistrosRojos();
            try
            {

                // INICIO CODIGO PROPIO PARA MARCAR INCIDENCIAS EN DIGI
                Text = Text + "- Lote " + frmContenedorMDI.oLote._nombreCompleto;
                // The tipo filter is concatenated from incidencias_tipo, and only rows with a
                // non-null codigoAscii become keys.
                teclas_marcarIncidencias = clsAccesoDatosSQL.ejecutarSQLDirecta("select idincidencia Codigo, codigoAscii,descripcion from tiposincidencias where codigoAscii is not null and tipo = '" + incidencias_tipo + "'", frmContenedorMDI.oProyecto._obtenerCadenaConexionProyecto).Tables[0];
                string teclas = "F1  Rotar Imágen; F2 y \"+/-\" Zoom; F5 y \"+/-\" Brillo;F6 y \"+/-\" Contraste; Esc para salir todos los modos";
                // Copying the event to a local before the null check keeps an unsubscribe between
                // the test and the call from causing a null call.
                var handler = e_cambia_texto;
                if (handler != null)
                    handler(teclas);
                // FIN

                imagenes_ruta = clsAccesoDatosProduccion.ObtenerRutaImagenes(frmContenedorMDI.oProyecto._CodigoProyecto, frmContenedorMDI.oLote._idlote, My.MySettingsProperty.Settings.cadenaConexion);
                // The beige alternate colour applies only to rows that RowPrePaint leaves
                // uncoloured.
                grdDocumentos.AlternatingRowsDefaultCellStyle.BackColor = System.Drawing.Color.Beige;
                // Must run after imagenes_ruta is set, because fnc_actualizaGrid displays the
                // current row's image from that folder.
                fnc_actualizaGrid();

                // INICIO CODIGO PROPIO PARA MARCAR INCIDENCIAS EN DIGI
                aplicacion_diseno = new Process();
                aplicacion_scan = new Process();
                // Without EnableRaisingEvents the Exited handlers never run, so cerrado would
                // never enable the form again.
                aplicacion_diseno.EnableRaisingEvents = true;
                aplicacion_scan.EnableRaisingEvents = true;
                aplicacion_diseno.SynchronizingObject = this;
                aplicacion_scan.SynchronizingObject = this;
                // When open incidences exist, the index is set to the first entry and the grid
                // cursor moves to the row with the same ID, so the operator starts on the first
                // red row.
                if (documentos_incidencia.RowCount() > 0)
                {
                    {
                        documentos_incidencia.indice_situa(0);
                        List<DataGridViewRow> lista = grdDocumentos.Rows.Cast<DataGridViewRow>().Where(grid => grid.Cells["ID"].Value.ToString() == documentos_incidencia.indice_campo("ID")).ToList();

                        // posiciona el foco sobre la fila correspondiente al indice
                        if (lista.Count > 0)
                            grdDocumentos.CurrentCell = lista[0].Cells[0];

                        // -1 is the click code: moverRegistro aligns the index with the selected
                        // row and fills the image and patient panels.
                        moverRegistro(-1);
                    }
                }

                // FIN
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message);
            }
        }

        /// <summary>
        /// Reloads every document of the lot and reselects grid row registroId, or row 0 when
        /// registroId is past the end. For example, with 10 rows a registroId of 12 selects row 0.
        /// Errors are shown in a message box.
        /// </summary>
        public void fnc_actualizaGrid(int registroId = 0)
        {
            try
            {
                // Name, surnames, sex and DNI each come from one fip row chosen by TOP 1 for the
                // document's NHC. NULLs are mapped: Incidencia to '-1', girado and CorregidoDigi
                // to '0', BarcodeDet to 0. Because of the left joins, a document with several
                // DOCUMENTOSINCIDENCIAS rows gives one grid row per incidence row, and incidence
                // types other than DIGI leave descripcion empty.
                string sSQL;

                // INICIO CODIGO PROPIO DIGI CONSULTA MODIFICADA
                sSQL = @"SELECT dc.idlote as id_lote,dc.pagina,dc.NumHistoria as NHC,dc.eliminada,ti.descripcion, (select TOP 1 NOMBRE from fip where numhistoria=dc.numhistoria) as nombre,
 (select TOP 1 APELLIDO1 from fip where numhistoria=dc.numhistoria) as APELLIDO1,(select TOP 1 APELLIDO2 from fip where numhistoria=dc.numhistoria) as APELLIDO2,dc.NomArchivoTIF as NomArchivo, isnull(dc.girado,'0') girado,dc.VerificadoDigi,isnull(dc.Incidencia ,'-1') Incidencia,isnull(dc.CorregidoDigi ,'0') Corregida,dc.iddocumento as ID,isnull(dc.BarcodeDet,0) BarcodeDet,
 isnull(dc.CorregidoDigi ,'0') CorregidoDigi, ti.idincidencia as codigo,Isnull(ti.idincidencia,'0') as ID_incidencia,
 (select TOP 1 SEXO from fip where numhistoria=dc.numhistoria) as SEXO, (select TOP 1 DNI from fip where numhistoria=dc.numhistoria) as DNI
 from DOCUMENTOS dc LEFT OUTER JOIN DOCUMENTOSINCIDENCIAS di ON dc.IdDocumento = di.IdDocumento LEFT OUTER JOIN
 TIPOSINCIDENCIAS ti ON di.IdIncidencia = ti.IdIncidencia AND ti.tipo = 'DIGI' WHERE     (dc.idlote = @idlote) ORDER BY dc.pagina asc ";
                // FIN

                dt_documentos = new DataTable();
                // The connection and adapter are disposed after Fill; the filled table stays
                // usable as the grid's data source.
                using (var conexion = new SqlConnection(frmContenedorMDI.oProyecto._obtenerCadenaConexionProyecto))
                using (var adaptador = new SqlDataAdapter(sSQL, conexion))
                {
                    adaptador.SelectCommand.Parameters.AddWithValue("@idlote", frmContenedorMDI.oLote._idlote);
                    adaptador.Fill(dt_documentos);
                }
                // The column visibility and width settings below are applied again after every
                // rebind.
                grdDocumentos.DataSource = dt_documentos;
                // The title becomes the MDI container's title, the lot name and the row count; for
                // 25 rows it ends in "Número Documentos 25".
                Text = My.MyProject.Forms.frmContenedorMDI.Text + (frmContenedorMDI.oLote._nombreCompleto + " Número Documentos " + dt_documentos.Rows.Count);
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

                // INICIO CODIGO PROPIO DIGI. APARECE EL NOMBRE DEL PACIENTE
                grdDocumentos.Columns["nombre"].Visible = true;
                grdDocumentos.Columns["nombre"].Width = 100;

                grdDocumentos.Columns["APELLIDO1"].Visible = true;
                grdDocumentos.Columns["APELLIDO1"].Width = 100;

                grdDocumentos.Columns["APELLIDO2"].Visible = true;
                grdDocumentos.Columns["APELLIDO2"].Width = 100;
                // FIN

                grdDocumentos.Columns["girado"].Visible = true;
                grdDocumentos.Columns["girado"].Width = 60;
                // ID stays hidden, but the navigation, deletion and update handlers read it.
                grdDocumentos.Columns["ID"].Visible = false;
                grdDocumentos.Columns["ID"].Width = 20;

                // INICIO CODIGO PROPIO PARA MARCAR INCIDENCIAS EN DIGI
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

                // FIN

                grdDocumentos.Columns["SEXO"].Visible = false;
                grdDocumentos.Columns["DNI"].Visible = false;
                // Sorting is turned off on every column so that grid row order keeps matching
                // dt_documentos row order.
                for (int i = 0; i < grdDocumentos.Columns.Count; i++)
                    grdDocumentos.Columns[i].SortMode = DataGridViewColumnSortMode.NotSortable;
                if (grdDocumentos.RowCount > 0)
                {
                    {
                        // Open incidences are rows with Incidencia "1" whose CorregidoDigi is not
                        // "1". The name here differs in case from the column alias, and DataTable
                        // column lookup ignores case.
                        List<DataRow> rows = dt_documentos.Rows.Cast<DataRow>().Where(elemento => elemento["Incidencia"].ToString() == "1" && elemento["corregidoDigi"].ToString() != "1" ).ToList();
                        documentos_incidencia.reincio(ref rows);

                        // posiciona el foco sobre la celda correspondiente al indice
                        if (registroId <= grdDocumentos.RowCount - 1)
                            grdDocumentos.CurrentCell = grdDocumentos[0, registroId];
                        else
                            grdDocumentos.CurrentCell = grdDocumentos[0, 0];
                    }

                    // The image is shown only when rows exist; for an empty lot the else branch
                    // clears the viewer instead.
                    imagen_muestra(imagenes_ruta + @"\" + grdDocumentos.CurrentRow.Cells["NomArchivo"].Value);
                    btnEliminar.Enabled = true;
                }
                else
                {
                    // With no rows, the Eliminar button is disabled and the viewer is cleared.
                    btnEliminar.Enabled = false;
                    PictureBox1.ClearDisplay();
                    grdDocumentos.Focus();
                }
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message);
            }
        }

        // Dibuja en rojo aquellas filas con el campo Incidencia igual a 1
        private void DataGridView1_RowPrePaint(object sender, DataGridViewRowPrePaintEventArgs e)
        {
            try
            {
                // Skips paint calls whose row index is past the last row.
                if (e.RowIndex < ((DataGridView)sender).Rows.Count)
                {
                    DataGridViewRow row = grdDocumentos.Rows[e.RowIndex];
                    if (row != null)
                    {
                        // The colour rules are tested in order and the first match wins:
                        // Incidencia "1" red, BarcodeDet "1" light green, BarcodeDet "3" lime
                        // green, eliminada "1" dark blue, Incidencia "0" light blue. For example,
                        // a row with Incidencia "-1" and BarcodeDet 3 turns lime green, and a row
                        // matching none keeps its current style. Grid cell names are looked up
                        // ignoring case, so barcodedet and BarcodeDet reach the same column.
                        if (row.Cells["Incidencia"].Value.ToString() == "1")
                            row.DefaultCellStyle.BackColor = System.Drawing.Color.Red;
                        else if (row.Cells["barcodedet"].Value.ToString() == "1")
                            row.DefaultCellStyle.BackColor = System.Drawing.Color.LightGreen;
                        else if (row.Cells["BarcodeDet"].Value.ToString() == "3")
                            row.DefaultCellStyle.BackColor = System.Drawing.Color.LimeGreen;
                        else if (row.Cells["eliminada"].Value.ToString() == "1")
                            row.DefaultCellStyle.BackColor = System.Drawing.Color.DarkBlue;
                        else if (Operators.ConditionalCompareObjectEqual(row.Cells["Incidencia"].Value, "0", false))
                            row.DefaultCellStyle.BackColor = System.Drawing.Color.LightBlue;
                    }
                }
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message);
            }
        }

        /// <summary>
        /// Runs one parameterised non-query on its own connection, opened and disposed on each
        /// call. A SqlParameter can belong to only one command, so every caller builds new
        /// parameter objects for each call.
        /// </summary>
        internal static void ejecutarSentencia(string sentencia, string cadenaConexion, params SqlParameter[] parametros)
        {
            using (var conexion = new SqlConnection(cadenaConexion))
            using (var cmd = new SqlCommand(sentencia, conexion))
            {
                cmd.Parameters.AddRange(parametros);
                conexion.Open();
                cmd.ExecuteNonQuery();
            }
        }

        // Lanza la aplicacion
        public object proceso_arrancar(ref Process proceso, bool arrancado, string rutaEjecutable, string argumentos = "")
        {
            {
                // When arrancado is true the program is started. When it is false the running
                // program is only asked to close its main window; the method returns true, or
                // false if that call throws.
                if (arrancado)
                {
                    // The executable must exist. If it does not, the operator is told and the form
                    // is enabled here, since no Exited event will come to do it.
                    var f = new FileInfo(rutaEjecutable);
                    bool arrancar_proceso = false;
                    if (f.Exists)
                    {
                        try
                        {
                            // HasExited throws on a Process object that was never started, and the
                            // catch below treats that as "start it"; this is the path of the first
                            // launch.
                            if (!proceso.HasExited)
                            {
                                // If the program is still running, Yes closes its main window and
                                // starts a new instance; No keeps the running one and starts
                                // nothing.
                                if (Interaction.MsgBox("Se ha detectado la aplicacion abierta, desea cerrarla?", MsgBoxStyle.YesNo | MsgBoxStyle.Critical | MsgBoxStyle.Question, "Atención") == MsgBoxResult.Yes)
                                {
                                    try
                                    {
                                        // Errors from closing the window are ignored so the
                                        // restart goes ahead.
                                        proceso.CloseMainWindow();
                                    }
                                    catch (Exception pex)
                                    {
                                    }

                                    arrancar_proceso = true;
                                }
                                else
                                    proceso.StartInfo.WindowStyle = System.Diagnostics.ProcessWindowStyle.Maximized;
                            }
                            else
                                arrancar_proceso = true;
                        }
                        catch (Exception ex)
                        {
                            arrancar_proceso = true;
                        }

                        if (arrancar_proceso)
                        {
                            // An empty argument string keeps the Arguments from an earlier call,
                            // because StartInfo belongs to the reused Process object.
                            if (!string.IsNullOrEmpty(argumentos))
                                proceso.StartInfo.Arguments = argumentos;
                            proceso.StartInfo.WorkingDirectory = f.Directory.FullName;
                            proceso.StartInfo.FileName = rutaEjecutable;
                            proceso.Start();
                            // WaitForExit blocks the UI thread until the program ends. The
                            // caller's next lines, such as the file-size check after a scan,
                            // therefore see the finished file.
                            proceso.WaitForExit();
                        }
                    }
                    else
                    {
                        Interaction.MsgBox("Se ha eliminado de la ruta el programa, seleccione otro en el menu de configuracion de aplicacion", MsgBoxStyle.Critical, "Incidencia de aplicación");
                        bloquearTodo(true);
                    }

                    // Returns a boxed bool: true when a start was attempted, false when the
                    // operator kept the running instance or the executable was missing.
                    return arrancar_proceso;
                }
                else
                {
                    try
                    {
                        proceso.CloseMainWindow();
                        return true;
                    }
                    catch (Exception ex)
                    {
                        return false;
                    }
                }
            }
        }

      
        /// <summary>
        /// Keyboard command dispatcher for the grid. Each command acts on the current row, and most
        /// reload the grid at the same index afterwards. Keys without their own case fall to the
        /// default branch, where they are offered as incidence keys.
        /// </summary>
        private void grdDocumentos_KeyDown(object sender, KeyEventArgs e)
        {
            // Every key is marked handled first, so the grid's own key processing is skipped and
            // row movement happens only through moverRegistro.
            e.Handled = true;
            switch (e.KeyCode)
            {
                // Direction codes passed to moverRegistro: 0 up, 1 down, 2 page up, 3 page down, 4
                // home, 5 end; indice_mover interprets them.
                case Keys.Up:
                    {
                        moverRegistro(0);
                        break;
                    }

                case Keys.Down:
                    {
                        moverRegistro(1);
                        break;
                    }

                case Keys.Home:
                    {
                        moverRegistro(4);
                        break;
                    }

                case Keys.End:
                    {
                        moverRegistro(5);
                        break;
                    }

                case Keys.PageUp:
                    {
                        moverRegistro(2);
                        break;
                    }

                case Keys.PageDown:
                    {
                        moverRegistro(3);
                        break;
                    }

                // M asks for a target page through fnc_registro_mover.
                case Keys.M:
                    {
                        fnc_registro_mover();
                        break;
                    }

                case Keys.C:
                    {
                        // C copies the current image into the configured download folder, asking
                        // before it replaces a file of the same name. Copy errors are shown, not
                        // thrown.
                        if (!Directory.Exists(My.MySettingsProperty.Settings.RutaDescargaImagenes))
                            Interaction.MsgBox("No existe la ruta seleccionada, por favor reconfigurela en la  configuración", MsgBoxStyle.Critical, "Incidencia de aplicación");
                        else
                        {
                            string origen = imagenes_ruta + @"\" + grdDocumentos.CurrentRow.Cells["NomArchivo"].Value;
                            string destino = My.MySettingsProperty.Settings.RutaDescargaImagenes + @"\" + grdDocumentos.CurrentRow.Cells["NomArchivo"].Value;
                            if (!File.Exists(origen))
                                Interaction.MsgBox("No existe la imagen en la ruta seleccionada", MsgBoxStyle.Critical, "Incidencia de aplicación");
                            else
                            {
                                try
                                {
                                    if (File.Exists(destino))
                                    {
                                        if (Interaction.MsgBox("El fichero ya existe en la ruta destino, desea sobreescribirlo?", MsgBoxStyle.YesNo | MsgBoxStyle.Critical | MsgBoxStyle.Question, "Atención") == MsgBoxResult.Yes)
                                        {
                                            File.Delete(destino);
                                            File.Copy(origen, destino);
                                        }
                                    }
                                    else
                                        File.Copy(origen, destino);
                                }
                                catch (Exception ex)
                                {
                                    Interaction.MsgBox("Incidencia copiando imagen localmente: " + ex.Message, MsgBoxStyle.Critical, "Incidencia de aplicacion");
                                }
                            }
                        }

                        break;
                    }

                case Keys.F5:
                    {
                        // F5 reloads from the database and keeps the selection on the same row
                        // index.
                        if (grdDocumentos.CurrentRow is object)
                            fnc_actualizaGrid(grdDocumentos.CurrentRow.Index);
                        else
                            fnc_actualizaGrid();
                        break;
                    }

                case Keys.Insert:
                    {
                        // Insert opens the insertion dialog for a new document, like the Añadir
                        // button but without its missing-image check.
                        fnc_registro_anadir(frmInsercionDocumento.tipoInsercion.Documento);
                        break;
                    }

                case Keys.Delete:
                    {
                        // Delete removes the document by lot id and page without asking for
                        // confirmation, then reloads at the same index.
                        clsAccesoDatosDocumento.EliminarDocumento(frmContenedorMDI.oProyecto._obtenerCadenaConexionProyecto, dt_documentos.Rows[grdDocumentos.CurrentRow.Index]["id_lote"].ToString(), dt_documentos.Rows[grdDocumentos.CurrentRow.Index]["pagina"].ToString());
                        fnc_actualizaGrid(grdDocumentos.CurrentRow.Index);
                        break;
                    }

                case Keys.S:
                    {
                        // S - editar en el programa de escaneo
                        bloquearTodo(false);
                        // S backs up the image, rescans it in the scan program and updates the
                        // stored hashes. The form is disabled first and enabled again by cerrado
                        // when the program exits.
                        string origenCorta = imagenes_ruta + @"\" + grdDocumentos.CurrentRow.Cells["NomArchivo"].Value;
                        // The backup name is the image name plus ".ori". If that exists ".ori2" is
                        // used, and the operator is asked before replacing only when ".ori2" also
                        // exists. For example, 0001.tif is backed up to 0001.tif.ori, or to
                        // 0001.tif.ori2 on a second rescan.
                        string destino = imagenes_ruta + @"\" + grdDocumentos.CurrentRow.Cells["NomArchivo"].Value + ".ori";
                        if (!File.Exists(origenCorta))
                            Interaction.MsgBox("No existe la imagen en la ruta seleccionada", MsgBoxStyle.Critical, "Incidencia de aplicación");
                        else
                        {
                            try
                            {
                                if (File.Exists(destino))
                                {
                                    destino = imagenes_ruta + @"\" + grdDocumentos.CurrentRow.Cells["NomArchivo"].Value + ".ori2";
                                    if (File.Exists(destino))
                                    {
                                        if (Interaction.MsgBox("El fichero ya existe en la ruta destino, ¿desea sobreescribirlo?", MsgBoxStyle.YesNo | MsgBoxStyle.Critical | MsgBoxStyle.Question, "Atención") == MsgBoxResult.Yes)
                                        {
                                            File.Delete(destino);
                                            File.Copy(origenCorta, destino);
                                        }
                                    }
                                    else
                                        File.Copy(origenCorta, destino);
                                }
                                else
                                    File.Copy(origenCorta, destino);
                            }
                            catch (Exception ex)
                            {
                                Interaction.MsgBox("Incidencia copiando imagen localmente: " + ex.Message, MsgBoxStyle.Critical, "Incidencia de aplicacion");
                            }
                        }

                        var ini = new clsIniArray();
                        // Save Compression is set to 1 in the scanner's INI file before the run
                        // and reset to 4 after it. Both writes must stay paired around the
                        // launch, or later scans keep the wrong setting.
                        ini.IniWrite(My.MySettingsProperty.Settings.pathArchivoConfigEscaner, "TIFF", "Save Compression", "1");
                        Process proceso = aplicacion_scan;
                        // The argument string carries the current image path, and proceso_arrancar
                        // returns only after the scan program exits.
                        proceso_arrancar(ref proceso, true, My.MySettingsProperty.Settings.rutaAplicacionEscaner, "/one /scan /convert=\"" + imagenes_ruta + @"\" + grdDocumentos.CurrentRow.Cells["NomArchivo"].Value + "\"");
                        // Writing the local back through the property keeps a single Exited
                        // subscription.
                        aplicacion_scan = proceso;
                        // obtenemos el tamaño de la imagen que tenemos
                        var fInfo = new FileInfo(origenCorta);
                        // A zero-length file after the run is treated as unmodified, and the
                        // backup is copied back. Cutting destino at its last dot restores the
                        // name: 0001.tif.ori and 0001.tif.ori2 both give 0001.tif.
                        long tam = fInfo.Length;
                        if (tam == 0L)
                        {
                            Interaction.MsgBox("No se ha modificado el fichero. Volvemos al original.", MsgBoxStyle.OkOnly);
                            File.Delete(origenCorta);
                            origenCorta = destino.Substring(0, destino.LastIndexOf('.'));
                            File.Copy(destino, origenCorta);
                            File.Delete(destino);
                            fnc_actualizaGrid(grdDocumentos.CurrentRow.Index);
                        }

                        ini.IniWrite(My.MySettingsProperty.Settings.pathArchivoConfigEscaner, "TIFF", "Save Compression", "4");
                        // Hash_2 takes the previous Hash before Hash is overwritten with the value
                        // Calcular_HASH_MD5 returns for the file now on disk. The two updates must
                        // run in this order, or the old value is lost.
                        ejecutarSentencia("UPDATE Documentos SET Hash_2 = Hash WHERE IdDocumento=@id", frmContenedorMDI.oProyecto._obtenerCadenaConexionProyecto, new SqlParameter("@id", dt_documentos.Rows[grdDocumentos.CurrentRow.Index]["ID"].ToString()));
                        ejecutarSentencia("UPDATE Documentos SET Hash = @hash WHERE IdDocumento=@id", frmContenedorMDI.oProyecto._obtenerCadenaConexionProyecto, new SqlParameter("@hash", clsHASH_MD5.Calcular_HASH_MD5(Application.StartupPath, "md5.exe", " " + origenCorta)), new SqlParameter("@id", dt_documentos.Rows[grdDocumentos.CurrentRow.Index]["ID"].ToString()));

                        grdDocumentos.Focus();
                        break;
                    }

                case Keys.Enter:
                    {
                        if (grdDocumentos.CurrentRow is object)
                        {
                            // Enter toggles the corrected flag: NULL or 0 becomes 1, and 1 becomes
                            // 0. A corrected row drops out of the open incidence list on the
                            // reload that follows.
                            string ssql = "UPDATE documentos SET corregidoDigi=case isnull(corregidoDigi,0) WHEN 1 THEN 0 ELSE 1 END where IDdocumento=@id";
                            ejecutarSentencia(ssql, frmContenedorMDI.oProyecto._obtenerCadenaConexionProyecto, new SqlParameter("@id", Conversions.ToString(grdDocumentos.CurrentRow.Cells["ID"].Value)));
                            fnc_actualizaGrid(grdDocumentos.CurrentRow.Index);
                        }

                        break;
                    }

                case Keys.E:
                    {
                        // E - editar en retocador
                        bloquearTodo(false);
                        // E opens the image in the retouch program and blocks until it closes;
                        // cerrado then enables the form again and reloads the edited file.
                        Process proceso = aplicacion_diseno;
                        proceso_arrancar(ref proceso, true, My.MySettingsProperty.Settings.RutaEjecutableRetoque, "\"" + imagenes_ruta + @"\" + grdDocumentos.CurrentRow.Cells["NomArchivo"].Value + "\"");
                        aplicacion_diseno = proceso;
                        break;
                    }

                case Keys.R:
                    {
                        // R - rotar con la herramienta externa

                        var rotar = new Process();
                        // R runs rotar.exe from the application folder on the current image,
                        // hidden and synchronously; the grid and viewer are not reloaded here.
                        rotar.StartInfo.CreateNoWindow = true;
                        rotar.StartInfo.UseShellExecute = false;
                        rotar.StartInfo.RedirectStandardOutput = true;
                        rotar.StartInfo.WorkingDirectory = Application.StartupPath;
                        rotar.StartInfo.FileName = Application.StartupPath + @"\rotar.exe";
                        rotar.StartInfo.Arguments = " \"" + imagenes_ruta + @"\" + grdDocumentos.CurrentRow.Cells["NomArchivo"].Value + "\"";
                        rotar.Start();
                        rotar.WaitForExit();
                        rotar.Dispose();
                        break;
                    }

                // NumPad0 clears the row's incidence through CorregirIncidencia, using the main
                // connection string and the project's database name, then reloads.
                case Keys.NumPad0:
                    {
                        // Num0 - sin incidencia
                        clsAccesoDatosDocumento.CorregirIncidencia(dt_documentos.Rows[grdDocumentos.CurrentRow.Index]["ID"].ToString(), My.MySettingsProperty.Settings.cadenaConexion, frmContenedorMDI.oProyecto._NombreBaseDatos);
                        fnc_actualizaGrid(grdDocumentos.CurrentRow.Index);
                        break;
                    }

                case Keys.Multiply:
                    {
                        // The path is built before the row check. With no current row it ends in a
                        // backslash, and no file is opened.
                        string ruta = imagenes_ruta + @"\" + grdDocumentos.CurrentRow?.Cells["NomArchivo"].Value;
                        if (grdDocumentos.CurrentRow is object)
                        {
                            if (File.Exists(ruta))
                            {
                                // Reading the bytes into a MemoryStream means the Image holds no
                                // lock on the file while the zoom window is open.
                                System.Drawing.Image img = System.Drawing.Image.FromStream(new MemoryStream(File.ReadAllBytes(ruta)));
                                var frmZoom = new frmZoom(ref img);
                                frmZoom.ShowDialog();
                                frmZoom.Dispose();
                                img.Dispose();
                            }
                        }

                        break;
                    }

                // NumPad4 deletes the current document in the same way as the Delete key.
                case Keys.NumPad4:
                    {
                        // PARA BORRAR
                        clsAccesoDatosDocumento.EliminarDocumento(frmContenedorMDI.oProyecto._obtenerCadenaConexionProyecto, dt_documentos.Rows[grdDocumentos.CurrentRow.Index]["id_lote"].ToString(), dt_documentos.Rows[grdDocumentos.CurrentRow.Index]["pagina"].ToString());
                        fnc_actualizaGrid(grdDocumentos.CurrentRow.Index);
                        break;
                    }

                case Keys.Add:
                    {
                        // Plus rotates the displayed image and saves it to its file through
                        // imagen_rota.
                        if (grdDocumentos.CurrentRow is object)
                            imagen_rota();
                        break;
                    }

                case Keys.F:
                    {
                        // F - edicion FIP
                        if (grdDocumentos.CurrentRow is object)
                        {
                            // F edits the FIP record for the row's NHC in a modal dialog, then
                            // reloads to show the new patient data.
                            var frmEdicionFip = new frmEdicionFip(frmContenedorMDI.oProyecto._nombreProyecto, Conversions.ToString(grdDocumentos.CurrentRow.Cells["NHC"].Value));
                            frmEdicionFip.ShowDialog();
                            fnc_actualizaGrid(grdDocumentos.CurrentRow.Index);
                        }

                        break;
                    }

                default:
                    {
                        // Any other key is passed on as its Keys code together with the incidence
                        // key table; the matching and the write happen inside
                        // MarcarIndidenciaDocumento. The reload afterwards recolours the row and
                        // rebuilds the open incidence list.
                        if (grdDocumentos.CurrentRow is object)
                        {
                            clsAccesoDatosDocumento.MarcarIndidenciaDocumento((int)e.KeyCode, dt_documentos.Rows[grdDocumentos.CurrentRow.Index]["ID"].ToString(), teclas_marcarIncidencias, My.MySettingsProperty.Settings.cadenaConexion, incidencias_tipo, frmContenedorMDI.oProyecto._NombreBaseDatos);
                            fnc_actualizaGrid(grdDocumentos.CurrentRow.Index);
                        }

                        break;
                    }
            }
        }

        /// <summary>
        /// Moves the selection through the open incidence list and refreshes the image, the NHC box
        /// and the patient line. Codes 0 to 5 come from the keyboard and the arrow buttons; -1
        /// comes from a mouse click or from initialisation. Nothing happens without a current row.
        /// </summary>
        public void moverRegistro(int direccion)
        {
            {
                // Resets the crop counter, so the first Recortar on each newly shown row starts at
                // mode "1".
                ProgressBar1.Value = 0;
                if (grdDocumentos.CurrentRow is object)
                {
                    {
                        // The grid or index is moved only when indice_mover returns true.
                        if (documentos_incidencia.indice_mover(direccion))
                        {
                            // For a click the grid already shows the wanted row. The incidence
                            // index is moved to it only when that row is itself an open incidence,
                            // found first by ID and then by row.
                            if (direccion == -1)
                            {
                                if (grdDocumentos.CurrentRow.Cells["Incidencia"].Value.ToString() == "1")
                                {
                                    var temporal = (List<DataRow>)documentos_incidencia.registro_buscaID(grdDocumentos.CurrentRow.Cells["ID"].Value.ToString());
                                    if (temporal.Count > 0)
                                    {
                                        DataRow fila = temporal[0];
                                        // indice_busca takes the row by reference and may replace
                                        // it, so the result is written back into the list. A
                                        // negative index leaves the position unchanged.
                                        int indice = documentos_incidencia.indice_busca(ref fila);
                                        temporal[0] = fila;
                                        if (indice >= 0)
                                            documentos_incidencia.indice_situa(indice);
                                    }
                                }
                            }
                            else
                            {
                                // Selects the first grid row whose ID equals the index's current
                                // ID, skipping rows with ID_incidencia "2". If none matches, the
                                // selection stays where it is.
                                List<DataGridViewRow> lista = grdDocumentos.Rows.Cast<DataGridViewRow>().Where(grid =>grid.Cells["ID_incidencia"].Value.ToString() != "2" & grid.Cells["ID"].Value.ToString() == documentos_incidencia.indice_campo("ID")).ToList();

                                // posiciona el foco sobre la fila correspondiente al indice
                                if (lista.Count > 0)
                                    grdDocumentos.CurrentCell = lista[0].Cells[0];
                            }
                        }
                    }

                    // These updates run on every call that has a current row, even when
                    // indice_mover returned false.
                    imagen_muestra(imagenes_ruta + @"\" + grdDocumentos.CurrentRow.Cells["NomArchivo"].Value);
                    fnc_rellenaPanelDatosCodigoBarras();
                    // Patient line format: "APELLIDO1,APELLIDO2;NOMBRE      SEXO: x      DNI: y".
                    // NULL values appear as empty text.
                    txtDatosPaciente.Text = grdDocumentos.CurrentRow.Cells["apellido1"].Value + "," + grdDocumentos.CurrentRow.Cells["apellido2"].Value + ";" + grdDocumentos.CurrentRow.Cells["nombre"].Value  + "      SEXO: " + grdDocumentos.CurrentRow.Cells["SEXO"].Value  + "      DNI: " + grdDocumentos.CurrentRow.Cells["DNI"].Value ;
                }
            }
        }

        /// <summary>
        /// A click aligns the incidence index and the panels with the row the grid has selected.
        /// </summary>
        private void grdDocumentos_MouseClick(object sender, MouseEventArgs e)
        {
            moverRegistro(-1);
        }

        // Muestra la imagen almacenada en 'ruta' en el control imagen1
        public void imagen_muestra(string ruta)
        {
            try
            {
                // A missing file is reported and the display cleared. Errors from the image
                // control are shown in a message box, not thrown.
                if (File.Exists(ruta))
                {
                    PictureBox1.ClearDisplay();
                    // Setting Image to an empty string first makes the assignment of ruta a change
                    // even when the same path is shown again, such as after an external edit.
                    PictureBox1.Image = "";
                    PictureBox1.Image = ruta;
                    // FitTo(0) is applied before Display, so each page opens with the same fit
                    // setting.
                    PictureBox1.FitTo(0);
                    PictureBox1.Display();
                    PictureBox1.Refresh();
                }
                else
                {
                    MessageBox.Show("No se ha encontrado la imagen en la ruta solicitada ");
                    PictureBox1.ClearDisplay();
                }
            }
            catch (Exception ex)
            {
                Interaction.MsgBox(ex.Message, MsgBoxStyle.Critical, "Incidencia de aplicacion");
            }
        }

        // Rota una imagen 90 grados y actualiza la base de datos
        public bool imagen_rota()
        {
            try
            {
                PictureBox1.RotateRight();
                // Save writes the rotated image back to its file, so the rotation is on disk
                // before the database is updated.
                PictureBox1.Save();
                PictureBox1.FitTo(0);


                // Actualiza el estado de girado en la base de datos
                if (clsAccesoDatosDocumento.AtualizarEstadoDocumentoGirado(Conversions.ToInteger(dt_documentos.Rows[grdDocumentos.CurrentRow.Index]["ID"].ToString()), frmContenedorMDI.oUsuario._login, My.MySettingsProperty.Settings.cadenaConexion, frmContenedorMDI.oProyecto._NombreBaseDatos))
                {
                    // On success only the in-memory row is updated (girado and Corregida set to
                    // "1"); no reload is done.
                    dt_documentos.Rows[grdDocumentos.CurrentRow.Index]["girado"] = "1";
                    dt_documentos.Rows[grdDocumentos.CurrentRow.Index]["Corregida"] = "1";
                }
            }
            catch (Exception ex)
            {
                Interaction.MsgBox(ex.Message, MsgBoxStyle.Critical, "Incidencia de aplicacion");
            }

            return false;
        }


        /// <summary>
        /// Enables the data panel only when a row is selected and copies the row's NHC into txtNHC
        /// so it can be changed with Modificar.
        /// </summary>
        public void fnc_rellenaPanelDatosCodigoBarras()
        {
            if (grdDocumentos.RowCount > 0)
            {
                if (grdDocumentos.CurrentRow != null)
                    pnl_registro.Enabled = true;
                else
                    pnl_registro.Enabled = false;
                try
                {
                    // A DBNull NHC gives an empty box. An exception here, such as from a missing
                    // current row, shows a message instead.
                    txtNHC.Text =  grdDocumentos.CurrentRow.Cells["NHC"].Value.ToString() ;
                }
                catch (Exception ex)
                {
                    MessageBox.Show("Falta alguno de los campos de indización.");
                }
            }
            else
                pnl_registro.Enabled = false;
        }

        private void CtrlModificarPanelClick(object sender, System.EventArgs e)
        {
        }

        /// <summary>
        /// Switches to another lot. It clears the current lot, lets the operator pick a project and
        /// lot, and opens a new maximised correction form in the MDI container before closing this
        /// one.
        /// </summary>
        private void cmdCerrarlote_click(object sender, System.EventArgs e)
        {
            try
            {
                frmContenedorMDI.oLote = null;
                var frmSeleccionProyecto = new frmSeleccionProyecto();
                frmSeleccionProyecto.ShowDialog();
                // If the dialog leaves either the lot or the project unset, the UI thread's
                // message loop is ended and no new form opens.
                if (frmContenedorMDI.oLote is null | frmContenedorMDI.oProyecto is null)
                {
                    Application.ExitThread();
                    return;
                }

                var frm = new frmCorreccion();
                frm.Text = frmContenedorMDI.oProyecto._CodigoProyecto + " :: " + frmContenedorMDI.oProyecto._nombreProyecto + " Usuario: " + frmContenedorMDI.oUsuario._nombre;
                frm.MdiParent = My.MyProject.Forms.frmContenedorMDI;
                frm.WindowState = FormWindowState.Maximized;
                frm.Show();
                Close();
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message);
            }
        }

        /// <summary>
        /// Opens the insertion dialog with a reference to this form, then reloads at the current
        /// row, or at row 0 when no row is selected.
        /// </summary>
        public void fnc_registro_anadir(frmInsercionDocumento.tipoInsercion tipo)
        {
            // The form is copied to a local because a ref argument needs a variable, and this
            // cannot be passed by reference.
            frmCorreccion actual = this;
            var frm = new frmInsercionDocumento(ref actual, tipo);
            frm.ShowDialog();
            if (grdDocumentos.CurrentRow is object)
                fnc_actualizaGrid(grdDocumentos.CurrentRow.Index);
            else
                fnc_actualizaGrid(0);
        }

        /// <summary>
        /// Scans from row index pagina (a row index, not a page number) to the end and stops at the
        /// first row whose file is missing, selecting and displaying it. It returns that index, -1
        /// when every file from pagina on exists, or -2 when pagina is outside 0 to rows-1. For
        /// example, with 5 rows, pagina 2 and row 3's file missing, it returns 3; pagina 5 returns
        /// -2. The table parameter hides the field of the same name.
        /// </summary>
        public int fnc_imagenes_comprueba(ref DataTable dt_documentos, string imagenes_ruta, int pagina = 0)
        {
            if (pagina < 0 | pagina > dt_documentos.Rows.Count - 1)
                return -2;

            {
                for (int i = pagina; i < dt_documentos.Rows.Count; i++)
                {
                    if (!File.Exists(imagenes_ruta + @"\" + dt_documentos.Rows[i]["NomArchivo"].ToString()))
                    {
                        grdDocumentos.CurrentCell = grdDocumentos[0, i];
                        imagen_muestra(imagenes_ruta + @"\" + grdDocumentos.CurrentRow.Cells["NomArchivo"].Value);
                        return i;
                    }
                }

                return -1;
            }
        }

        // Eventos de botones

        // Muestra el cuadro de dialogo para añadir un nuevo documento
        private void cmdAnyadir_Click(object sender, System.EventArgs e)
        {
            // A document can be added only when no row from the current one onwards lacks its
            // image file. Otherwise the first such row index is appended to the alert, as in
            // "...asociadas.3".
            if (grdDocumentos.CurrentRow is object)
            {
                int index = fnc_imagenes_comprueba(ref dt_documentos, imagenes_ruta, grdDocumentos.CurrentRow.Index);
                if (index == -1)
                    fnc_registro_anadir(frmInsercionDocumento.tipoInsercion.Documento);
                else
                    MessageBox.Show("Hay documentos sin imagenes asociadas." + index, "Alerta");
            }
        }

        public void fnc_registro_mover()
        {
            // An empty answer, including Cancel, shows the cancel notice; any other text is echoed
            // back in a message box.
            string respuesta = Interaction.InputBox("Seleccione la página donde desea mover el documento seleccionado", "Mover documento", "", -1, -1);
            if (respuesta == "")
            {
                Interaction.MsgBox("Selecciono cancelar", MsgBoxStyle.OkOnly);
            }
            else
            {
                Interaction.MsgBox(respuesta, MsgBoxStyle.OkOnly);
            }
        }

        /// <summary>
        /// Deletes after confirmation through ClsOperacionesDigitalizacion, which receives the rows
        /// with a higher page, in ascending page order, by reference, and pgOperaciones for
        /// progress.
        /// </summary>
        public void fnc_registro_eliminar()
        {
            if (Interaction.MsgBox("Desea realmente eliminar el documento?", MsgBoxStyle.YesNo | MsgBoxStyle.Critical | MsgBoxStyle.Question, "Atención") == MsgBoxResult.Yes)
            {
                if (grdDocumentos.CurrentRow is object)
                {
                    // Each page is compared as an int against the current cell read as a double.
                    // With a current page of 4, pages 5, 6 and so on are selected, in ascending
                    // order.
                    List<DataRow> dr = dt_documentos.AsEnumerable().Where(documento => Conversions.ToInteger(documento["pagina"]) > Conversions.ToDouble(grdDocumentos.CurrentRow.Cells["pagina"].Value)).OrderBy(documento => Conversions.ToInteger(documento["pagina"])).ToList();

                    // modificamos en base a lo seleccionado
                    ClsOperacionesDigitalizacion.documento_eliminacion(frmContenedorMDI.oProyecto._obtenerCadenaConexionProyecto, frmContenedorMDI.oProyecto._NombreBaseDatos, ref pgOperaciones, frmContenedorMDI.oProyecto._CodigoProyecto, frmContenedorMDI.oLote._idlote, grdDocumentos.CurrentRow.Cells["pagina"].Value.ToString(), imagenes_ruta, ref dr);
                    // The reload stays on the same index unless the deleted row was the last one,
                    // in which case row 0 is selected.
                    if (grdDocumentos.CurrentRow.Index < grdDocumentos.RowCount - 1)
                        fnc_actualizaGrid(grdDocumentos.CurrentRow.Index);
                    else
                        fnc_actualizaGrid();
                }
            }
        }

        public void fnc_registro_sustituir()
        {
            // Replaces the current row's image file through documento_sustitucion, using the main
            // connection string and the lot's full name.
            ClsOperacionesDigitalizacion.documento_sustitucion(My.MySettingsProperty.Settings.cadenaConexion, frmContenedorMDI.oProyecto._CodigoProyecto, frmContenedorMDI.oLote._nombreCompleto, grdDocumentos.CurrentRow.Cells["NomArchivo"].Value.ToString(), imagenes_ruta);
        }

        public void fnc_registro_sustituirEnLoteGris()
        {
            // Makes the same documento_sustitucion call as fnc_registro_sustituir.
            ClsOperacionesDigitalizacion.documento_sustitucion(My.MySettingsProperty.Settings.cadenaConexion, frmContenedorMDI.oProyecto._CodigoProyecto, frmContenedorMDI.oLote._nombreCompleto, grdDocumentos.CurrentRow.Cells["NomArchivo"].Value.ToString(), imagenes_ruta);
        }

        /// <summary>
        /// Enables or disables the grid, data panel, button groups and image area together. It is
        /// called with false while an external program runs, and with true from cerrado or when the
        /// executable is missing.
        /// </summary>
        public void bloquearTodo(bool aceptar)
        {
            grdDocumentos.Enabled = aceptar;
            pnl_registro.Enabled = aceptar;
            GroupBox1.Enabled = aceptar;
            GroupBox2.Enabled = aceptar;
            GroupBox4.Enabled = aceptar;
            PictureBox2.Enabled = aceptar;
        }

        /// <summary>
        /// The Eliminar button makes the same deletion by lot and page as the Delete key, without
        /// confirmation.
        /// </summary>
        private void cmbEliminar_Click(object sender, System.EventArgs e)
        {
            clsAccesoDatosDocumento.EliminarDocumento(frmContenedorMDI.oProyecto._obtenerCadenaConexionProyecto, dt_documentos.Rows[grdDocumentos.CurrentRow.Index]["id_lote"].ToString(), dt_documentos.Rows[grdDocumentos.CurrentRow.Index]["pagina"].ToString());
            fnc_actualizaGrid(grdDocumentos.CurrentRow.Index);
        }


        /// <summary>
        /// The Sustituir button replaces the file, then redisplays it from disk.
        /// </summary>
        private void cmdSustituir_Click(object sender, System.EventArgs e)
        {
            fnc_registro_sustituir();
            imagen_muestra(imagenes_ruta + @"\" + grdDocumentos.CurrentRow.Cells["NomArchivo"].Value);
        }

        /// <summary>
        /// The next and previous image buttons use the down and up direction codes of
        /// moverRegistro.
        /// </summary>
        private void btnSig_Click(object sender, System.EventArgs e)
        {
            moverRegistro(1);
        }

        private void btnAnt_Click(object sender, System.EventArgs e)
        {
            moverRegistro(0);
        }

        /// <summary>
        /// Closes the lot. It stores the selected lot type, asks the data layer to close the lot
        /// for this user and, on success, clears the shared project, lot and document state and
        /// closes the form.
        /// </summary>
        private void CtrlCerrarlote_eClick(object sender, System.EventArgs e)
        {
            string ssql;
            try
            {
                // With both type buttons unchecked the method stops here, before any database
                // write.
                if (Tipo1.Checked == false)
                {
                    if (Tipo2.Checked == false)
                    {
                        MessageBox.Show("Has de establecer el tipo de lote");
                        return;
                    }
                }

                // DAT is written before the close call, so the chosen type is saved even when
                // closing returns 0. The database name is concatenated into the statement, and the
                // lot id is a parameter.
                if (Tipo1.Checked == true)
                {
                    ssql = "UPDATE " + frmContenedorMDI.oProyecto._NombreBaseDatos + ".dbo.lotes SET DAT='Historias' where idlote=@idlote";
                    ejecutarSentencia(ssql, My.MySettingsProperty.Settings.cadenaConexion, new SqlParameter("@idlote", frmContenedorMDI.oLote._idlote));
                }
                else if (Tipo2.Checked == true)
                {
                    ssql = "UPDATE " + frmContenedorMDI.oProyecto._NombreBaseDatos + ".dbo.lotes SET DAT='Diario' where idlote=@idlote";
                    ejecutarSentencia(ssql, My.MySettingsProperty.Settings.cadenaConexion, new SqlParameter("@idlote", frmContenedorMDI.oLote._idlote));
                }
                else
                {
                    Interaction.MsgBox("Has de indicar que tipo de lote es antes de poder cerrarlo.", MsgBoxStyle.OkOnly);
                    return;
                }

                // A return of 0 keeps the form open with no message; any other value counts as
                // closed.
                if (clsAccesoDatosLote.CerrarLoteCorreccionDIGI(frmContenedorMDI.oUsuario._login, frmContenedorMDI.oLote._idlote, frmContenedorMDI.oProyecto._obtenerCadenaConexionProyecto) == 0)
                {
                    return;
                }
                else
                {
                    MessageBox.Show("El lote se ha cerrado correctamente");
                }

                // The shared state on frmContenedorMDI is reset so that the next screen starts
                // without a project, lot or document. The application function is set to
                // CONTROL_CALIDAD only if it was already set.
                if (!Information.IsNothing(frmContenedorMDI.oDocumento))
                    frmContenedorMDI.oDocumento = null;
                if (!Information.IsNothing(frmContenedorMDI.oFuncionAplicacion))
                    frmContenedorMDI.oFuncionAplicacion = frmContenedorMDI.Accion.CONTROL_CALIDAD;
                if (!Information.IsNothing(frmContenedorMDI.oLote))
                    frmContenedorMDI.oLote = null;
                if (!Information.IsNothing(frmContenedorMDI.oProyecto))
                    frmContenedorMDI.oProyecto = null;
                frmContenedorMDI.numeroHojaMaxima = 0;
                Close();
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message);
            }
        }

        /// <summary>
        /// On mouse-up over the viewer, button value 1 zooms to the drawn selection and then clears
        /// the selection rectangle.
        /// </summary>
        private void PictureBox1_MouseUpEvent(object sender, _DImgEditEvents_MouseUpEvent e)
        {
            if (e.button == 1)
            {
                PictureBox1.ZoomToSelection();
                PictureBox1.DrawSelectionRect(0, 0, 0, 0);
            }
            // Si se pulsa el boton derecho de raton, desplegamos la imagen completa sin zoom
            else if (e.button == 2)
            {
                PictureBox1.FitTo(0);
                PictureBox1.Display();
            }
        }



        private void Button1_Click(object sender, System.EventArgs e)
        {
            // The hidden Mover button asks for a new page number and rejects an empty or
            // non-numeric entry with a message.
            string respuesta = Interaction.InputBox("Reasigne el nuevo numero de pagina al documento seleccionado", "Mover documento seleccionado", "", -1, -1);
            if (respuesta == "")
            {
                Interaction.MsgBox("Debe de escribir un nuevo numero de página para el documento", MsgBoxStyle.Critical, "Incidencia de aplicación");
            }
            else if (!Information.IsNumeric(respuesta))
            {
                Interaction.MsgBox("El valor introducido no es un valor numerico correcto", MsgBoxStyle.Critical, "Incidencia de aplicación");
            }
        }
        // Boton recoger modificacion de rango

        private void CtrlModificarRango_click(object sender, System.EventArgs e)
        {
            // The current row's page and lot id are passed to the modal range dialog, and the grid
            // reloads after it closes.
            int _NPaginaMaxima = Conversions.ToInteger(dt_documentos.Rows[grdDocumentos.CurrentRow.Index]["pagina"]);
            int _Idlote = Conversions.ToInteger(dt_documentos.Rows[grdDocumentos.CurrentRow.Index]["id_lote"]);
            var frmModificarRango = new frmModificarRango(_NPaginaMaxima, _Idlote);
            frmModificarRango.ShowDialog();
            if (grdDocumentos.CurrentRow is object)
                fnc_actualizaGrid(grdDocumentos.CurrentRow.Index);
            else
                fnc_actualizaGrid();
        }

        private void pnl_registro_Enter(object sender, System.EventArgs e)
        {
        }

        private void CtrlBotonPequenyo2_Load(object sender, System.EventArgs e)
        {
        }


        /// <summary>
        /// Saves the NHC typed in txtNHC to the current document. The text must be non-empty and
        /// parse as a long: "00123" is stored as 123, while "12a" is refused.
        /// </summary>
        private void CtrlModificar_click(object sender, System.EventArgs e)
        {
            bool ok;
            int resp = 0;
            string log = "";
            ok = true;

      
                // comprobamos que tenemos todos los valores
                if (txtNHC.Text == "")
                    ok = false;
                else if (!long.TryParse(txtNHC.Text, out long nhc))
                    ok = false;

            if (ok == false)
                MessageBox.Show("Error debe rellenar el dato NHC : " + log);
            else
            {
                // Reads the id column of the row at the grid's index; DataTable lookup ignores
                // case, so "id" reaches the ID column.
                string id_documento = Conversions.ToString(dt_documentos.Rows[grdDocumentos.CurrentRow.Index]["id"]);
                var ssql = "update documentos set numhistoria = @nhc where iddocumento = @id";
                ejecutarSentencia(ssql, frmContenedorMDI.oProyecto._obtenerCadenaConexionProyecto, new SqlParameter("@nhc", long.Parse(txtNHC.Text)), new SqlParameter("@id", id_documento));


                fnc_actualizaGrid(grdDocumentos.CurrentRow.Index);
            }
        }

        // rutinas no archivo de rutinas
        public static void SentenciaRecortarImagen(string nomarchivo, string @params)
        {
            // Runs nconvert.exe from the application folder to crop the file in place. @params "0"
            // to "3" choose between four argument sets. Any other value leaves FileName empty, so
            // Start throws and the general catch shows a message.
            var proceso = new Process();
            if (@params == "0")
            {
                proceso.StartInfo.CreateNoWindow = true;
                proceso.StartInfo.UseShellExecute = false;
                proceso.StartInfo.RedirectStandardOutput = true;
                proceso.StartInfo.WorkingDirectory = Application.StartupPath;
                proceso.StartInfo.FileName = Application.StartupPath + @"\nconvert.exe";
                proceso.StartInfo.Arguments = " -overwrite -out tiff -autocrop 40 0 0 0 \"" + nomarchivo + "\"";
            }
            else if (@params == "1")
            {
                proceso.StartInfo.CreateNoWindow = true;
                proceso.StartInfo.UseShellExecute = false;
                proceso.StartInfo.RedirectStandardOutput = true;
                proceso.StartInfo.WorkingDirectory = Application.StartupPath;
                proceso.StartInfo.FileName = Application.StartupPath + @"\nconvert.exe";
                proceso.StartInfo.Arguments = " -overwrite -out tiff -autocrop 100 0 0 0 \"" + nomarchivo + "\"";
            }
            else if (@params == "2")
            {
                proceso.StartInfo.CreateNoWindow = true;
                proceso.StartInfo.UseShellExecute = false;
                proceso.StartInfo.RedirectStandardOutput = true;
                proceso.StartInfo.WorkingDirectory = Application.StartupPath;
                proceso.StartInfo.FileName = Application.StartupPath + @"\nconvert.exe";
                proceso.StartInfo.Arguments = " -overwrite -out tiff -canvas 99%% 99%% center -autocrop 100 0 0 0 -canvas 101%% 101%% center \"" + nomarchivo + "\"";
            }
            else if (@params == "3")
            {
                proceso.StartInfo.CreateNoWindow = true;
                proceso.StartInfo.UseShellExecute = false;
                proceso.StartInfo.RedirectStandardOutput = true;
                proceso.StartInfo.WorkingDirectory = Application.StartupPath;
                proceso.StartInfo.FileName = Application.StartupPath + @"\nconvert.exe";
                proceso.StartInfo.Arguments = " -overwrite -out tiff -canvas 99%% 99%% center -autocrop 100 255 255 255 -autocrop 100 0 0 0 \"" + nomarchivo + "\"";
            }

            try
            {
                proceso.Start();
                // Waits at most 50000 ms (50 s); after that the method returns even if nconvert is
                // still running.
                proceso.WaitForExit(50000);
            }
            catch (System.ExecutionEngineException ex)
            {
                // ExecutionEngineException is caught first and only written to the debug output;
                // other errors are shown to the operator.
                System.Diagnostics.Debug.Print("Error, no se ha podido reconocer el fichero en el destino." + Constants.vbCr + ex.Message);
            }
            catch (Exception ex)
            {
                MessageBox.Show("Error, no se ha podido reconocer el fichero en el destino." + Constants.vbCr + ex.Message);
            }
        }

        /// <summary>
        /// Each press on the same row raises the counter by one, up to ProgressBar1.Maximum (3),
        /// before cropping, so the modes go "1", "2", "3", "3" and so on. moverRegistro resets the
        /// counter to 0 when the row changes.
        /// </summary>
        private void CtrlRecorte_click(object sender, System.EventArgs e)
        {
            if (ProgressBar1.Value < ProgressBar1.Maximum)
                ProgressBar1.Increment(1);
            SentenciaRecortarImagen(imagenes_ruta + @"\" + grdDocumentos.CurrentRow.Cells["NomArchivo"].Value, ProgressBar1.Value.ToString());
            // The cropped file is redisplayed without assigning Image again.
            PictureBox1.ClearDisplay();
            PictureBox1.FitTo(0);
            PictureBox1.Display();
            PictureBox1.Refresh();
        }

        private void aplicacion_diseno_Exited(object sender, EventArgs e)
        {
            cerrado();
        }

        private void aplicacion_scan_Exited(object sender, EventArgs e)
        {
            cerrado();
        }
    }
}
