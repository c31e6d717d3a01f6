/*
 * Exercises the correction form end to end through helpers from Entorno and PruebaUI. Each test
 * creates a batch of pages whose NHCs are the given numbers, optionally marks incidences, and
 * opens frmCorreccion. It then drives the form with keys, clicks and button presses on the UI
 * thread. Results are checked in the documents tables, in the image files, in the grid and in the
 * messages collected by Dialogos. Modal dialogs block the action that opens them, so their
 * responders are always registered with Dialogos.Al before the key or button that shows them.
 */
using System;
using System.Data;
using System.Diagnostics;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using Xunit;
using static correccionDigi.Tests.Entorno;

namespace correccionDigi.Tests
{
    public class CorreccionTests : PruebaUI
    {
        /// <summary>Marks the batch's page with the incidence, as verification leaves it.</summary>
        static void Incidencia(Lote lote, int pagina, int incidencia = 1, int corregida = 0)
        {
            // Ids is zero-based while pages start at 1, so page 2 maps to Ids[1].
            long id = lote.Ids[pagina - 1];
            // The insert lists no columns, so it relies on documentosincidencias holding (document
            // id, incidence id) in that order.
            Ejecutar("insert into documentosincidencias values (@id, @incidencia)", ("@id", id), ("@incidencia", incidencia));
            // With corregida = 1 the page keeps its incidence but counts as already corrected; the
            // navigation test shows such pages are skipped.
            Ejecutar("update documentos set Incidencia = 1, CorregidoDigi = @corregida where IdDocumento = @id", ("@id", id), ("@corregida", corregida));
        }

        /// <summary>
        /// A column name cannot be a SQL parameter, so campo is joined into the text; only the id
        /// is passed as a parameter.
        /// </summary>
        static object Documento(string campo, long id) => Valor("select " + campo + " from documentos where IdDocumento = @id", ("@id", id));

        /// <summary>
        /// Zero-based index of the grid's current row, read on the UI thread.
        /// </summary>
        static int Fila(frmCorreccion frm) => EnUI(() => frm.grdDocumentos.CurrentRow.Index);

        static void Raton(Control control, string evento, MouseButtons boton, int x, int y)
        {
            // Calls Control's protected On* mouse handler through reflection with one click and no
            // wheel delta, so the mouse event reaches the control without real input.
            typeof(Control).GetMethod(evento, BindingFlags.NonPublic | BindingFlags.Instance).Invoke(control, new object[] { new MouseEventArgs(boton, 1, x, y, 0) });
        }

        [Fact]
        public void abrir_un_lote_toma_el_tipo_y_se_situa_en_la_primera_incidencia()
        {
            // With dat = 'Diario' the form must check Tipo2. The first navigable incidence is page
            // 2, i.e. row 1, showing p2.tif and NHC 11002.
            var lote = NuevoLote(11001, 11002, 11003);
            Ejecutar("update lotes set dat = 'Diario' where idlote = @id", ("@id", lote.Id));
            Incidencia(lote, 2);
            Incidencia(lote, 3);
            var frm = AbrirCorreccion(lote);
            Assert.True(EnUI(() => frm.Tipo2.Checked && !frm.Tipo1.Checked));
            Assert.Equal(1, Fila(frm));
            Assert.Equal("p2.tif", Mostrada(frm.PictureBox1));
            Assert.Equal("11002", EnUI(() => frm.txtNHC.Text));
        }

        [Fact]
        public void la_navegacion_va_por_las_incidencias_sin_corregir_y_el_clic_la_situa()
        {
            // Pages 2, 5 and 6 are open incidences; page 4 is already corrected. Navigation
            // therefore visits rows 1, 4 and 5 only. Down goes 1→4, two more Downs stop at 5, Home
            // gives 1, End then Up gives 4, PageUp gives 1 and PageDown gives 5. Ant goes back to
            // 4 and Sig shows page 6.
            var lote = NuevoLote(12001, 12002, 12003, 12004, 12005, 12006);
            Incidencia(lote, 2);
            Incidencia(lote, 4, corregida: 1);
            Incidencia(lote, 5);
            Incidencia(lote, 6);
            var frm = AbrirCorreccion(lote);
            var grid = frm.grdDocumentos;
            Tecla(grid, Keys.Down);
            Assert.Equal(4, Fila(frm));
            Tecla(grid, Keys.Down, Keys.Down);
            Assert.Equal(5, Fila(frm));
            Tecla(grid, Keys.Home);
            Assert.Equal(1, Fila(frm));
            Tecla(grid, Keys.End, Keys.Up);
            Assert.Equal(4, Fila(frm));
            Tecla(grid, Keys.PageUp);
            Assert.Equal(1, Fila(frm));
            Tecla(grid, Keys.PageDown);
            Assert.Equal(5, Fila(frm));
            Pulsar(frm.btnAnt);
            Assert.Equal(4, Fila(frm));
            Pulsar(frm.btnSig);
            Assert.Equal("p6.tif", Mostrada(frm.PictureBox1));

            // A click may land on a page without an incidence (row 2, page 3) and shows it. Down
            // from a clicked row 1 continues to the next incidence, row 4.
            Clic(grid, 2);
            Assert.Equal("p3.tif", Mostrada(frm.PictureBox1));
            Assert.Equal("12003", EnUI(() => frm.txtNHC.Text));
            Clic(grid, 1);
            Tecla(grid, Keys.Down);
            Assert.Equal(4, Fila(frm));
        }

        [Fact]
        public void tras_un_boton_y_su_dialogo_el_clic_en_una_fila_devuelve_las_teclas_a_la_lista()
        {
            var lote = NuevoLote(12101, 12102, 12103, 12104);
            Incidencia(lote, 2);
            Incidencia(lote, 4);
            var frm = AbrirCorreccion(lote);
            var grid = frm.grdDocumentos;
            bool cancelado = false;
            // Registered before the button press: the responder cancels the insertion dialog and
            // raises the flag, and Esperar then waits until that dialog has also closed.
            EnUI(() => Dialogos.Al<frmInsercionDocumento>(f => { f.btnCancelar.PerformClick(); cancelado = true; }));
            ClicEnX(frm.bntAnyadir);
            Esperar(() => cancelado && !Application.OpenForms.OfType<frmInsercionDocumento>().Any());
            ClicEnX(grid, 1);
            Esperar(() => grid.CurrentRow.Index == 1);
            EnX("key Down");
            Esperar(() => grid.CurrentRow.Index == 3);
        }

        [Fact]
        public void las_teclas_marcan_incidencias_DIGI_y_Num0_las_corrige()
        {
            // NumPad7 stores incidence 7 for the page, and the grid's descripcion cell shows its
            // text. NumPad0 clears the Incidencia flag and removes the incidence row.
            var lote = NuevoLote(13001);
            var frm = AbrirCorreccion(lote);
            Tecla(frm.grdDocumentos, Keys.NumPad7);
            Assert.Equal(7L, Valor("select IdIncidencia from documentosincidencias where IdDocumento = @id", ("@id", lote.Ids[0])));
            Assert.Equal("Mal digitalizado", EnUI(() => frm.grdDocumentos.Rows[0].Cells["descripcion"].Value));
            Tecla(frm.grdDocumentos, Keys.NumPad0);
            Assert.Equal(0L, Documento("Incidencia", lote.Ids[0]));
            Assert.Null(Valor("select IdIncidencia from documentosincidencias where IdDocumento = @id", ("@id", lote.Ids[0])));
        }

        [Fact]
        public void Enter_alterna_corregida_y_la_pagina_sale_de_la_navegacion()
        {
            // Pages 1 and 3 have incidences. Enter on row 0 marks it corrected, so Home now lands
            // on row 2. Two Enters there set CorregidoDigi to 1 and then back to 0.
            var lote = NuevoLote(14001, 14002, 14003);
            Incidencia(lote, 1);
            Incidencia(lote, 3);
            var frm = AbrirCorreccion(lote);
            Tecla(frm.grdDocumentos, Keys.Enter);
            Assert.Equal(1L, Documento("CorregidoDigi", lote.Ids[0]));
            Tecla(frm.grdDocumentos, Keys.Home);
            Assert.Equal(2, Fila(frm));
            Tecla(frm.grdDocumentos, Keys.Enter);
            Assert.Equal(1L, Documento("CorregidoDigi", lote.Ids[2]));
            Tecla(frm.grdDocumentos, Keys.Enter);
            Assert.Equal(0L, Documento("CorregidoDigi", lote.Ids[2]));
        }

        [Fact]
        public void Suprimir_Num4_y_Eliminar_marcan_la_pagina_borrada()
        {
            // Each page is deleted by a different route: Delete on row 0, NumPad4 on row 1,
            // btnEliminar on row 2. All three only set eliminada = 1, and the documents stay in
            // the table.
            var lote = NuevoLote(15001, 15002, 15003);
            var frm = AbrirCorreccion(lote);
            Tecla(frm.grdDocumentos, Keys.Delete);
            Clic(frm.grdDocumentos, 1);
            Tecla(frm.grdDocumentos, Keys.NumPad4);
            Clic(frm.grdDocumentos, 2);
            Pulsar(frm.btnEliminar);
            Assert.All(lote.Ids, id => Assert.Equal(1L, Documento("eliminada", id)));
        }

        [Fact]
        public void fnc_registro_eliminar_quita_la_pagina_y_renumera_las_siguientes()
        {
            // Unlike the keys, fnc_registro_eliminar removes the document row and its image file.
            // The next page is renumbered from 3 to 2, and the grid drops to two rows.
            var lote = NuevoLote(15101, 15102, 15103);
            var frm = AbrirCorreccion(lote);
            Clic(frm.grdDocumentos, 1);
            EnUI(frm.fnc_registro_eliminar);
            Assert.Null(Documento("pagina", lote.Ids[1]));
            Assert.False(File.Exists(lote.Imagen(2)));
            Assert.Equal(2L, Documento("pagina", lote.Ids[2]));
            Assert.Equal(2, EnUI(() => frm.grdDocumentos.RowCount));
        }

        [Fact]
        public void insertar_anade_una_pagina_detras_de_la_actual_y_Anadir_comprueba_las_imagenes()
        {
            var lote = NuevoLote(16001, 16002);
            var nueva = Path.Combine(Carpeta, "nueva16.tif");
            Pagina(nueva);
            var frm = AbrirCorreccion(lote);
            // The responder types the new file's path and accepts. Insert on row 0 puts the page
            // after page 1, so the old page 2 becomes 3. The new page 2 carries the current row's
            // NHC 16001 and a byte copy of the file in the batch folder.
            EnUI(() => Dialogos.Al<frmInsercionDocumento>(f => { f.txtArchivo.Text = nueva; f.btnAceptar.PerformClick(); }));
            Tecla(frm.grdDocumentos, Keys.Insert);
            Assert.Equal(3L, Documento("pagina", lote.Ids[1]));
            var insertada = (string)Valor("select NomArchivoTIF from documentos where idlote = @id and pagina = 2 and NumHistoria = 16001", ("@id", lote.Id));
            Assert.Equal(File.ReadAllBytes(nueva), File.ReadAllBytes(Path.Combine(lote.Ruta, insertada)));
            Assert.Equal(3, EnUI(() => frm.grdDocumentos.RowCount));

            // With page 2's image deleted, Añadir reports the missing images, and the message ends
            // with the page number 2.
            File.Delete(lote.Imagen(2));
            Clic(frm.grdDocumentos, 0);
            Pulsar(frm.bntAnyadir);
            Assert.Contains("Hay documentos sin imagenes asociadas.2", Dialogos.Mensajes);
        }

        [Fact]
        public void Modificar_escribe_el_NHC_y_exige_que_sea_numerico()
        {
            // A non-numeric NHC and an empty one both give the same error and leave NumHistoria
            // unchanged. A numeric value is written.
            var lote = NuevoLote(17001);
            var frm = AbrirCorreccion(lote);
            EnUI(() => frm.txtNHC.Text = "17abc");
            Pulsar(frm.CtrlModificar);
            EnUI(() => frm.txtNHC.Text = "");
            Pulsar(frm.CtrlModificar);
            Assert.Equal(new[] { "Error debe rellenar el dato NHC : ", "Error debe rellenar el dato NHC : " }, Dialogos.Mensajes);
            Assert.Equal(17001L, Documento("NumHistoria", lote.Ids[0]));

            EnUI(() => frm.txtNHC.Text = "17777");
            Pulsar(frm.CtrlModificar);
            Assert.Equal(17777L, Documento("NumHistoria", lote.Ids[0]));
        }

        [Fact]
        public void F_edita_los_datos_FIP_del_paciente()
        {
            var lote = NuevoLote(18001);
            var frm = AbrirCorreccion(lote);
            string titulo = null;
            // F opens the FIP dialog; the responder records its title, edits NOMBRE and DNI on the
            // first row and saves. The change must reach both the fip table and the grid's nombre
            // column.
            EnUI(() => Dialogos.Al<frmEdicionFip>(f =>
            {
                titulo = f.Text;
                var fila = (DataRowView)f.grdFip.Rows[0].DataBoundItem;
                fila["NOMBRE"] = "EVA";
                fila["DNI"] = "181H";
                f.btnGuardar.PerformClick();
            }));
            Tecla(frm.grdDocumentos, Keys.F);
            Assert.Contains("Hospital General", titulo);
            Assert.Equal("EVA", Valor("select NOMBRE from fip where numhistoria = 18001"));
            Assert.Equal("EVA", EnUI(() => frm.grdDocumentos.Rows[0].Cells["nombre"].Value));

            // A second save changing only NOMBRE must leave a fip row that still holds the DNI
            // from the first save.
            EnUI(() => Dialogos.Al<frmEdicionFip>(f => { ((DataRowView)f.grdFip.Rows[0].DataBoundItem)["NOMBRE"] = "EVA MARIA"; f.btnGuardar.PerformClick(); }));
            Tecla(frm.grdDocumentos, Keys.F);
            Assert.Equal(1, Convert.ToInt32(Valor("select count(*) from fip where numhistoria = 18001 and NOMBRE = 'EVA MARIA' and DNI = '181H'")));
        }

        [Fact]
        public void mas_gira_en_el_visor_y_R_con_la_herramienta()
        {
            // Pages are 200x300, as the zoom test shows. '+' rotates page 1 in the viewer and
            // marks it both girado and CorregidoDigi. R rotates page 2 with the other tool, which
            // swaps its size to 300x200.
            var lote = NuevoLote(19001, 19002);
            var frm = AbrirCorreccion(lote);
            Tecla(frm.grdDocumentos, Keys.Add);
            Assert.True(Negro(lote.Imagen(1), 260, 40));
            Assert.Equal(1L, Documento("girado", lote.Ids[0]));
            Assert.Equal(1L, Documento("CorregidoDigi", lote.Ids[0]));

            Clic(frm.grdDocumentos, 1);
            Tecla(frm.grdDocumentos, Keys.R);
            Assert.Equal(new Size(300, 200), Tamano(lote.Imagen(2)));
            Assert.True(Negro(lote.Imagen(2), 260, 40));
        }

        [Fact]
        public void Recortar_recorta_mas_en_cada_pulsacion()
        {
            // Each press of CtrlRecorte adds one to ProgressBar1 and trims the image further. The
            // first press takes 200x300 to 170x270, and after three presses the width is below
            // 100.
            var lote = NuevoLote(20001);
            var frm = AbrirCorreccion(lote);
            Pulsar(frm.CtrlRecorte);
            Assert.Equal(1, EnUI(() => frm.ProgressBar1.Value));
            Assert.Equal(new Size(170, 270), Tamano(lote.Imagen(1)));
            Pulsar(frm.CtrlRecorte);
            Pulsar(frm.CtrlRecorte);
            Assert.Equal(3, EnUI(() => frm.ProgressBar1.Value));
            Assert.True(Tamano(lote.Imagen(1)).Width < 100);
        }

        [Fact]
        public void S_reescanea_con_copia_de_seguridad_y_actualiza_los_hash()
        {
            // The scan replaces the image with a 1700x2200 one and keeps the original bytes in a
            // .ori copy. It writes Save Compression=4 into escaner.ini. The old Hash ('antes')
            // moves to Hash_2, and Hash is replaced by a 32-character value.
            var lote = NuevoLote(21001);
            Ejecutar("update documentos set Hash = 'antes' where IdDocumento = @id", ("@id", lote.Ids[0]));
            var original = File.ReadAllBytes(lote.Imagen(1));
            var frm = AbrirCorreccion(lote);
            ConOtraConexionGeneral(() => Tecla(frm.grdDocumentos, Keys.S));
            // The grid is disabled while the scan runs, so the test waits for it to be enabled
            // again before checking.
            Esperar(() => frm.grdDocumentos.Enabled);
            Assert.Equal(original, File.ReadAllBytes(lote.Imagen(1) + ".ori"));
            Assert.Equal(new Size(1700, 2200), Tamano(lote.Imagen(1)));
            Assert.Contains("Save Compression=4", File.ReadAllText(Path.Combine(Carpeta, "escaner.ini")));
            Assert.Equal("antes", Documento("Hash_2", lote.Ids[0]));
            Assert.Equal(32, ((string)Documento("Hash", lote.Ids[0])).Length);
        }

        [Fact]
        public void un_escaneo_vacio_vuelve_a_la_imagen_original()
        {
            var lote = NuevoLote(21101);
            var original = File.ReadAllBytes(lote.Imagen(1));
            var vacio = Path.Combine(Carpeta, "escaner-vacio.exe");
            // The script strips /convert= from its third argument, turns backslashes into slashes,
            // and truncates that file to zero bytes, producing an empty scan.
            File.WriteAllText(vacio, "#!/bin/bash\nf=${3#/convert=}\n: > \"${f//\\\\//}\"\n");
            Process.Start("chmod", "+x " + vacio).WaitForExit();
            var ajustes = My.MySettingsProperty.Settings;
            ajustes["rutaAplicacionEscaner"] = vacio;
            try
            {
                var frm = AbrirCorreccion(lote);
                Tecla(frm.grdDocumentos, Keys.S);
                Esperar(() => frm.grdDocumentos.Enabled);
            }
            finally
            {
                // Restored in finally so later tests use the normal scanner even when this one
                // fails.
                ajustes["rutaAplicacionEscaner"] = Path.Combine(Programa, "escaner.exe");
            }
            // An empty scan result must bring back the original bytes and leave no .ori file
            // behind.
            Assert.Contains("No se ha modificado el fichero. Volvemos al original.", Dialogos.Mensajes);
            Assert.Equal(original, File.ReadAllBytes(lote.Imagen(1)));
            Assert.False(File.Exists(lote.Imagen(1) + ".ori"));
        }

        [Fact]
        public void E_abre_el_retocador_bloquea_la_pantalla_y_recarga_al_salir()
        {
            // E disables the grid and pnl_registro while the editor runs. After it exits, the
            // image on disk has changed and the picture box shows the page again.
            var lote = NuevoLote(22001);
            var frm = AbrirCorreccion(lote);
            Tecla(frm.grdDocumentos, Keys.E);
            Esperar(() => frm.grdDocumentos.Enabled && frm.pnl_registro.Enabled);
            Assert.True(Negro(lote.Imagen(1), 260, 40));
            Assert.Equal("p1.tif", Mostrada(frm.PictureBox1));
        }

        [Fact]
        public void C_copia_la_imagen_a_la_carpeta_de_descarga()
        {
            // C is pressed four times. The first fails because the download folder is missing, and
            // that message is the only one. The next copies p1.tif, then one asks about
            // overwriting, and the last reports the missing source. The folder is deleted at the
            // end.
            var lote = NuevoLote(23001);
            var descargas = Path.Combine(Carpeta, "descargas");
            var frm = AbrirCorreccion(lote);
            Tecla(frm.grdDocumentos, Keys.C);
            Assert.Equal("No existe la ruta seleccionada, por favor reconfigurela en la  configuración", Dialogos.Mensajes.Single());
            Directory.CreateDirectory(descargas);
            Tecla(frm.grdDocumentos, Keys.C);
            Assert.Equal(File.ReadAllBytes(lote.Imagen(1)), File.ReadAllBytes(Path.Combine(descargas, "p1.tif")));
            Tecla(frm.grdDocumentos, Keys.C);
            Assert.Equal("El fichero ya existe en la ruta destino, desea sobreescribirlo?", Dialogos.Mensajes.Last());
            File.Delete(lote.Imagen(1));
            Tecla(frm.grdDocumentos, Keys.C);
            Assert.Equal("No existe la imagen en la ruta seleccionada", Dialogos.Mensajes.Last());
            Directory.Delete(descargas, true);
        }

        [Fact]
        public void zoom_y_raton_sobre_la_imagen()
        {
            var lote = NuevoLote(24001);
            var frm = AbrirCorreccion(lote);
            Assert.Equal((new Size(200, 300), true), Zoom(frm.grdDocumentos));

            // AxImgEdit's private view field is read by reflection. A left-button drag must set a
            // non-empty view rectangle, and a right-button release must reset it to empty.
            var vista = typeof(AxImgeditLibCtl.AxImgEdit).GetField("view", BindingFlags.NonPublic | BindingFlags.Instance);
            EnUI(() =>
            {
                Raton(frm.PictureBox1, "OnMouseDown", MouseButtons.Left, 10, 10);
                Raton(frm.PictureBox1, "OnMouseMove", MouseButtons.Left, 80, 80);
                Raton(frm.PictureBox1, "OnMouseUp", MouseButtons.Left, 80, 80);
            });
            Assert.NotEqual(RectangleF.Empty, EnUI(() => vista.GetValue(frm.PictureBox1)));
            EnUI(() => Raton(frm.PictureBox1, "OnMouseUp", MouseButtons.Right, 10, 10));
            Assert.Equal(RectangleF.Empty, EnUI(() => vista.GetValue(frm.PictureBox1)));
        }

        [Fact]
        public void Sustituir_cambia_la_imagen_por_la_elegida()
        {
            var lote = NuevoLote(25001);
            var nueva = Path.Combine(Carpeta, "nueva25.tif");
            using (var imagen = new Bitmap(120, 80))
                imagen.Save(nueva, System.Drawing.Imaging.ImageFormat.Tiff);
            var frm = AbrirCorreccion(lote);
            // The open-file dialog is answered with the new TIFF. Sustituir must then overwrite
            // page 1 with exactly those bytes.
            EnUI(() => Dialogos.AlAbrir(nueva));
            Pulsar(frm.cmdSustituir);
            Assert.Equal(File.ReadAllBytes(nueva), File.ReadAllBytes(lote.Imagen(1)));
        }

        [Fact]
        public void F5_recarga_y_mover_pide_una_pagina_valida()
        {
            var lote = NuevoLote(26001);
            var frm = AbrirCorreccion(lote);
            Ejecutar("update documentos set NumHistoria = 26002 where IdDocumento = @id", ("@id", lote.Ids[0]));
            // The NHC is changed directly in the database; F5 must reload the grid to show 26002.
            Tecla(frm.grdDocumentos, Keys.F5);
            Assert.Equal("26002", EnUI(() => frm.grdDocumentos.Rows[0].Cells["NHC"].Value.ToString()));

            // Fills the single TextBox of the input form and closes it with OK. entrada matches
            // only forms whose exact type is Form, not derived forms.
            Func<string, Action<Form>> responder = texto => f =>
            {
                Dialogos.Controles(f).OfType<TextBox>().Single().Text = texto;
                f.DialogResult = DialogResult.OK;
            };
            Func<Form, bool> entrada = f => f.GetType() == typeof(Form);
            EnUI(() => Dialogos.Al(entrada, responder("3")));
            Tecla(frm.grdDocumentos, Keys.M);
            var alHacerClic = typeof(Control).GetMethod("OnClick", BindingFlags.NonPublic | BindingFlags.Instance);
            EnUI(() => Dialogos.Al(entrada, responder("tres")));
            EnUI(() => alHacerClic.Invoke(frm.Button1, new object[] { EventArgs.Empty }));
            EnUI(() => Dialogos.Al(entrada, responder("")));
            EnUI(() => alHacerClic.Invoke(frm.Button1, new object[] { EventArgs.Empty }));
            // Answering "3", then "tres", then an empty string must produce these three messages
            // in order.
            Assert.Equal(new[] { "3", "El valor introducido no es un valor numerico correcto", "Debe de escribir un nuevo numero de página para el documento" }, Dialogos.Mensajes);
        }

        [Fact]
        public void M_Rango_en_correccion()
        {
            var lote = NuevoLote(27001, 27002);
            var frm = AbrirCorreccion(lote);
            Clic(frm.grdDocumentos, 1);
            // The responder asks for NHC 27777 from page 2 on. Only the second document changes,
            // in the database and in the grid.
            EnUI(() => Dialogos.Al<frmModificarRango>(f => { f.txtNHC.Text = "27777"; f.txtPaginaInicial.Text = "2"; f.btnAceptar.PerformClick(); }));
            Pulsar(frm.CtrlBotonPequenyo2);
            Assert.Equal(27001L, Documento("NumHistoria", lote.Ids[0]));
            Assert.Equal(27777L, Documento("NumHistoria", lote.Ids[1]));
            Assert.Equal("27777", EnUI(() => frm.grdDocumentos.Rows[1].Cells["NHC"].Value.ToString()));
        }

        [Fact]
        public void cerrar_lote_lo_cierra_para_correccion_y_limpia_el_estado()
        {
            // Closing with neither type checked shows an error and leaves the batch's
            // CorregidoDigi at 0. With Tipo2 checked, closing stores dat 'Diario' and sets
            // CorregidoDigi. It then clears both frmContenedorMDI statics and disposes the form.
            var lote = NuevoLote(28001);
            var frm = AbrirCorreccion(lote);
            EnUI(() => frm.Tipo1.Checked = frm.Tipo2.Checked = false);
            Pulsar(frm.CtrlBotonGrande1);
            Assert.Equal("Has de establecer el tipo de lote", Dialogos.Mensajes.Single());
            Assert.Equal(0L, Valor("select CorregidoDigi from lotes where idlote = @id", ("@id", lote.Id)));

            EnUI(() => frm.Tipo2.Checked = true);
            Pulsar(frm.CtrlBotonGrande1);
            Assert.Equal("Diario", Valor("select dat from lotes where idlote = @id", ("@id", lote.Id)));
            Assert.Equal(1L, Valor("select CorregidoDigi from lotes where idlote = @id", ("@id", lote.Id)));
            Assert.Equal("El lote se ha cerrado correctamente", Dialogos.Mensajes.Last());
            Assert.Null(frmContenedorMDI.oLote);
            Assert.Null(frmContenedorMDI.oProyecto);
            Assert.True(EnUI(() => frm.IsDisposed));
        }
    }
}
