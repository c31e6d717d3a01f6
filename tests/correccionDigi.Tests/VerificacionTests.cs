/*
 * Exercises the verification screen through its real controls. Each test builds a lot with
 * NuevoLote, opens it with AbrirVerificacion, drives keys, buttons and clicks, then checks the
 * grid state and database columns. Controls are read through EnUI. Modal dialogs are answered by
 * registering a Dialogos.Al handler before the action that opens them, because the modal would
 * otherwise block. Every message shown is collected in Dialogos.Mensajes for the assertions.
 */
using System;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Security.Cryptography;
using System.Windows.Forms;
using Xunit;
using static correccionDigi.Tests.Entorno;

namespace correccionDigi.Tests
{
    public class VerificacionTests : PruebaUI
    {
        /// <summary>
        /// Gives the lowercase hex MD5 of the file bytes, the form the Hash column is compared
        /// against after a rotation.
        /// </summary>
        static string Md5(string ruta)
        {
            using (var md5 = MD5.Create())
                return BitConverter.ToString(md5.ComputeHash(File.ReadAllBytes(ruta))).Replace("-", "").ToLowerInvariant();
        }

        [Fact]
        public void el_menu_abre_la_pantalla_del_lote_elegido_y_cancelar_no_abre_nada()
        {
            var lote = NuevoLote(1001);
            var frm = AbrirVerificacion(lote);
            Assert.Same(Contenedor, EnUI(() => frm.MdiParent));
            Assert.Equal(FormWindowState.Maximized, EnUI(() => frm.WindowState));
            Assert.StartsWith("F1  Rotar", EnUI(() => Contenedor.lblTeclas.Text));
            // Opening the form also publishes the lot through the static frmContenedorMDI.oLote,
            // which a successful close clears again.
            Assert.Equal(lote.Id.ToString(), frmContenedorMDI.oLote._idlote);

            int abiertas = EnUI(() => Contenedor.MdiChildren.Length);
            EnUI(() =>
            {
                // The handler is queued before the menu click because the selection dialog is
                // modal. Cancelling it must leave the number of MDI children unchanged.
                Dialogos.Al<frmSeleccionProyecto>(f => f.btnCancelar.PerformClick());
                Contenedor.mnuCorreccion.PerformClick();
            });
            Assert.Equal(abiertas, EnUI(() => Contenedor.MdiChildren.Length));
        }

        [Fact]
        public void abrir_un_lote_muestra_sus_paginas_y_marca_verificada_la_actual()
        {
            Ejecutar("insert into fip values (2001, '2024-01-01', 'ANA', 'GARCIA', 'LOPEZ', '1970-01-01', '111H', 'M', '9')");
            var lote = NuevoLote(2001, 2002);
            // In a single UPDATE the right side reads the old values. The page-1 document becomes
            // page 2 with eliminada 0, and the page-2 document becomes page 1 with eliminada 1.
            Ejecutar("update documentos set pagina = 3 - pagina, eliminada = pagina - 1 where idlote = @id", ("@id", lote.Id));
            var frm = AbrirVerificacion(lote);
            EnUI(frm.grdDocumentos.Refresh);
            var filas = EnUI(() => frm.grdDocumentos.Rows.Cast<DataGridViewRow>().Select(r => (r.Cells["pagina"].Value.ToString(), r.Cells["nombre"].Value.ToString(), r.Cells["DNI"].Value.ToString(), r.DefaultCellStyle.BackColor)).ToList());
            // Grid rows follow page order, so row 0 is the second document: deleted, painted dark
            // blue and without patient data. As the current row it is the one marked verified for
            // the current Windows user.
            Assert.Equal(("1", "", "", Color.DarkBlue), filas[0]);
            Assert.Equal(("2", "ANA", "111H", Color.Empty), filas[1]);
            Assert.Equal("p2.tif", Mostrada(frm.PictureBox1));
            Assert.Equal(1L, Valor("select VerificadoDigi from documentos where IdDocumento = @id", ("@id", lote.Ids[1])));
            Assert.Equal(Environment.UserName, Valor("select usuarioVerificadoDigi from documentos where IdDocumento = @id", ("@id", lote.Ids[1])));
        }

        [Fact]
        public void navegar_sigue_con_imagen_y_paciente_y_busca_el_NHC_que_falta()
        {
            // 3002 exists only in Solvotra_DatosDemograficos, not in fip. Visiting that page
            // copies the patient into fip, as the NOMBRE check below shows.
            Ejecutar("insert into Solvotra_DatosDemograficos values (3002, '2024-02-02', 'LUIS', 'PEREZ', 'SANZ', '1980-01-01', '222J', 'H', '8')");
            var lote = NuevoLote(3001, 3002, 3003);
            var frm = AbrirVerificacion(lote);
            var grid = frm.grdDocumentos;

            Tecla(grid, Keys.End);
            Assert.Equal(2, EnUI(() => grid.CurrentRow.Index));
            // 3003 has patient data nowhere, so landing on it shows the NHC warning.
            Assert.Contains("El NHC introducido no es CORRECTO!", Dialogos.Mensajes);
            Tecla(grid, Keys.Up);
            Assert.Equal("3002", EnUI(() => frm.txtNHC.Text));
            Assert.StartsWith("PEREZ,SANZ;LUIS", EnUI(() => frm.txtDatosPaciente.Text));
            Assert.Equal("LUIS", Valor("select NOMBRE from fip where numhistoria = 3002"));
            Assert.Equal("p2.tif", Mostrada(frm.PictureBox1));

            Tecla(grid, Keys.Home);
            Assert.Equal(0, EnUI(() => grid.CurrentRow.Index));
            // With three rows, Next (page down) clamps at the last row and Prior clamps at the
            // first, after which Down moves to row 1.
            Tecla(grid, Keys.Next);
            Assert.Equal(2, EnUI(() => grid.CurrentRow.Index));
            Tecla(grid, Keys.Prior, Keys.Down);
            Assert.Equal(1, EnUI(() => grid.CurrentRow.Index));
            Pulsar(frm.btnAnt);
            Assert.Equal(0, EnUI(() => grid.CurrentRow.Index));
            Pulsar(frm.btnSig);
            Assert.Equal(1, EnUI(() => grid.CurrentRow.Index));
            Clic(grid, 2);
            Assert.Equal("p3.tif", Mostrada(frm.PictureBox1));
            // Every page reached by key, button or click is marked verified, so none is left at 0.
            Assert.Equal(0, Convert.ToInt32(Valor("select count(*) from documentos where idlote = @id and VerificadoDigi = 0", ("@id", lote.Id))));
        }

        [Fact]
        public void tras_el_aviso_del_NHC_las_teclas_siguen_llegando_a_la_lista()
        {
            Ejecutar("insert into fip values (3101, '2024-01-10', 'ANA', 'GARCIA', 'LOPEZ', '1970-05-02', '111H', 'M', '1')");
            // Two pages share 3101, which has fip data. 3102 has none and triggers the warning on
            // End.
            var lote = NuevoLote(3101, 3101, 3102);
            var grid = AbrirVerificacion(lote).grdDocumentos;
            // Here input goes through EnX as real key events rather than through Tecla. The test
            // therefore waits until the warning is recorded and no modal form remains before
            // sending Up, which proves the keys reach the grid again.
            ClicEnX(grid, 0);
            EnX("key End");
            Esperar(() => Dialogos.Mensajes.Contains("El NHC introducido no es CORRECTO!") && !Application.OpenForms.OfType<Form>().Any(f => f.Modal));
            EnX("key Up");
            Esperar(() => grid.CurrentRow.Index == 1);
            Assert.Equal(1L, Valor("select VerificadoDigi from documentos where IdDocumento = @id", ("@id", lote.Ids[1])));
        }

        [Fact]
        public void una_tecla_de_incidencia_la_marca_y_Num0_la_quita()
        {
            var lote = NuevoLote(4001, 4002);
            var frm = AbrirVerificacion(lote);
            // NumPad1 records incidence 1 in documentosincidencias, paints the row red and shows
            // the incidence description.
            Tecla(frm.grdDocumentos, Keys.NumPad1);
            Assert.Equal(1L, Valor("select IdIncidencia from documentosincidencias where IdDocumento = @id", ("@id", lote.Ids[0])));
            EnUI(frm.grdDocumentos.Refresh);
            Assert.Equal(Color.Red, EnUI(() => frm.grdDocumentos.Rows[0].DefaultCellStyle.BackColor));
            Assert.Equal("FIP incorrecto", EnUI(() => frm.grdDocumentos.Rows[0].Cells["descripcion"].Value));

            // NumPad0 deletes the incidence record and writes 0 to Incidencia.
            Tecla(frm.grdDocumentos, Keys.NumPad0);
            Assert.Null(Valor("select IdIncidencia from documentosincidencias where IdDocumento = @id", ("@id", lote.Ids[0])));
            Assert.Equal(0L, Valor("select Incidencia from documentos where IdDocumento = @id", ("@id", lote.Ids[0])));
        }

        [Fact]
        public void una_tecla_que_no_es_de_incidencia_no_marca_nada()
        {
            var lote = NuevoLote(4101);
            var frm = AbrirVerificacion(lote);
            Tecla(frm.grdDocumentos, Keys.Q);
            Assert.Null(Valor("select IdIncidencia from documentosincidencias where IdDocumento = @id", ("@id", lote.Ids[0])));
            // A key with no incidence mapped writes nothing, so Incidencia stays NULL rather than
            // becoming 0.
            Assert.Equal(DBNull.Value, Valor("select Incidencia from documentos where IdDocumento = @id", ("@id", lote.Ids[0])));
        }

        [Fact]
        public void Num4_marca_la_pagina_para_borrar()
        {
            var lote = NuevoLote(5001, 5002);
            var frm = AbrirVerificacion(lote);
            // Down comes first so the mark lands on the second page. Eliminada 1 is what the grid
            // paints dark blue.
            Tecla(frm.grdDocumentos, Keys.Down, Keys.NumPad4);
            Assert.Equal(1L, Valor("select eliminada from documentos where IdDocumento = @id", ("@id", lote.Ids[1])));
            EnUI(frm.grdDocumentos.Refresh);
            Assert.Equal(Color.DarkBlue, EnUI(() => frm.grdDocumentos.Rows[1].DefaultCellStyle.BackColor));
        }

        [Fact]
        public void girar_guarda_el_fichero_el_contador_y_los_hash()
        {
            var lote = NuevoLote(6001, 6002);
            // A known previous hash shows that a rotation moves Hash into Hash_2 before storing
            // the MD5 of the new file.
            Ejecutar("update documentos set Hash = 'anterior' where IdDocumento = @id", ("@id", lote.Ids[0]));
            var frm = AbrirVerificacion(lote);
            // Unrotated pages are 200×300, as the zoom test shows, so a quarter turn saves the
            // file as 300×200. The black pixel checks the direction of the turn.
            ConOtraConexionGeneral(() => Tecla(frm.grdDocumentos, Keys.Add));
            Assert.Equal(new Size(300, 200), Tamano(lote.Imagen(1)));
            Assert.True(Negro(lote.Imagen(1), 260, 40));
            Assert.Equal(1L, Valor("select girado from documentos where IdDocumento = @id", ("@id", lote.Ids[0])));
            Assert.Equal("anterior", Valor("select Hash_2 from documentos where IdDocumento = @id", ("@id", lote.Ids[0])));
            Assert.Equal(Md5(lote.Imagen(1)), Valor("select Hash from documentos where IdDocumento = @id", ("@id", lote.Ids[0])));

            // Leaving the rotated row raises girado of the first page to 2.
            Tecla(frm.grdDocumentos, Keys.Down);
            Assert.Equal(2L, Valor("select girado from documentos where IdDocumento = @id", ("@id", lote.Ids[0])));

            // Subtract turns the second page the other way, so its black pixel lands elsewhere.
            // Its girado reads 1 after moving back up.
            Tecla(frm.grdDocumentos, Keys.Subtract, Keys.Up);
            Assert.True(Negro(lote.Imagen(2), 40, 160));
            Assert.Equal(1L, Valor("select girado from documentos where IdDocumento = @id", ("@id", lote.Ids[1])));
        }

        [Fact]
        public void asterisco_abre_el_zoom_con_la_imagen()
        {
            var lote = NuevoLote(7001);
            var frm = AbrirVerificacion(lote);
            // An unrotated page opens in the zoom at its stored 200×300 size.
            Assert.Equal((new Size(200, 300), true), Zoom(frm.grdDocumentos));
        }

        [Fact]
        public void M_Rango_asigna_el_NHC_hasta_la_pagina_actual()
        {
            var lote = NuevoLote(8001, 8002, 8003);
            var frm = AbrirVerificacion(lote);
            // The current row is page 2, the upper bound of the range. The dialog answer is queued
            // before CtrlBotonPequenyo2 opens it.
            Tecla(frm.grdDocumentos, Keys.Down);
            EnUI(() => Dialogos.Al<frmModificarRango>(f => { f.txtNHC.Text = "8888"; f.txtPaginaInicial.Text = "1"; f.btnAceptar.PerformClick(); }));
            Pulsar(frm.CtrlBotonPequenyo2);
            // Pages 1 and 2 take 8888 while page 3 keeps 8003. The grid row shows the new NHC
            // without reopening the lot.
            Assert.Equal(new[] { 8888L, 8888L, 8003L }, lote.Ids.Select(id => (long)Valor("select NumHistoria from documentos where IdDocumento = @id", ("@id", id))));
            Assert.Equal("8888", EnUI(() => frm.grdDocumentos.Rows[1].Cells["NHC"].Value.ToString()));
        }

        [Fact]
        public void M_Rango_rechaza_un_NHC_no_numerico_y_una_pagina_pasada_la_actual()
        {
            var lote = NuevoLote(8101, 8102);
            var frm = AbrirVerificacion(lote);
            // One dialog session tries both invalid inputs. Each Aceptar is rejected with a
            // message and the dialog stays open, which is why Cancelar can still be pressed.
            EnUI(() => Dialogos.Al<frmModificarRango>(f =>
            {
                f.txtNHC.Text = "abc";
                f.txtPaginaInicial.Text = "1";
                f.btnAceptar.PerformClick();
                f.txtNHC.Text = "8100";
                // The current row is page 1, so page 2 lies past it.
                f.txtPaginaInicial.Text = "2";
                f.btnAceptar.PerformClick();
                f.btnCancelar.PerformClick();
            }));
            Pulsar(frm.CtrlBotonPequenyo2);
            // Exactly these two messages appear, in this order, and the NHC stays unchanged.
            Assert.Equal(new[] { "El NHC debe ser numérico", "La página inicial debe ser un número no mayor que 1" }, Dialogos.Mensajes);
            Assert.Equal(8101L, Valor("select NumHistoria from documentos where IdDocumento = @id", ("@id", lote.Ids[0])));
        }

        [Fact]
        public void cerrar_lote_Historias_con_loteado_distinto_avisa_y_no_cierra_y_cuadrado_cierra()
        {
            var lote = NuevoLote(9001, 9002);
            // Loteado lists 9001 and 9003 while the documents are 9001 and 9002, so each side
            // holds one NHC the other lacks.
            Ejecutar("insert into loteado values (9001, @id), (9003, @id)", ("@id", lote.Id));
            var frm = AbrirVerificacion(lote);
            // Tipo1 is the type saved as dat = 'Historias' when the lot closes.
            EnUI(() => frm.Tipo1.Checked = true);
            string[] sinLoteado = null, sinDocumento = null;
            // The warning lists documents without a loteado entry and loteado NHCs without a
            // document. Accepting it leaves the lot open and the form alive.
            EnUI(() => Dialogos.Al<frmAviso>(a =>
            {
                sinLoteado = a.grdDocumentosSinLoteado.Rows.Cast<DataGridViewRow>().Select(r => r.Cells[0].Value.ToString()).ToArray();
                sinDocumento = a.grdNhcSinDocumento.Rows.Cast<DataGridViewRow>().Select(r => r.Cells[0].Value.ToString()).ToArray();
                a.btnAceptar.PerformClick();
            }));
            Pulsar(frm.CtrlBotonGrande1);
            Assert.Equal(new[] { "9002" }, sinLoteado);
            Assert.Equal(new[] { "9003" }, sinDocumento);
            Assert.Equal(0L, Valor("select VerificadoDigi from lotes where idlote = @id", ("@id", lote.Id)));
            Assert.False(EnUI(() => frm.IsDisposed));

            // Once both sets match, the close stores the type and marks the lot verified. It then
            // clears frmContenedorMDI.oLote and disposes the form.
            Ejecutar("update loteado set nhc = 9002 where nhc = 9003");
            Pulsar(frm.CtrlBotonGrande1);
            Assert.Equal("Historias", Valor("select dat from lotes where idlote = @id", ("@id", lote.Id)));
            Assert.Equal(1L, Valor("select VerificadoDigi from lotes where idlote = @id", ("@id", lote.Id)));
            Assert.Contains("El lote se ha cerrado correctamente", Dialogos.Mensajes);
            Assert.Null(frmContenedorMDI.oLote);
            Assert.True(EnUI(() => frm.IsDisposed));
        }

        [Fact]
        public void cerrar_sin_tipo_de_lote_lo_pide_y_no_cierra()
        {
            var lote = NuevoLote(9101);
            var frm = AbrirVerificacion(lote);
            // The normal close (CtrlBotonGrande1) and the forced close (CtrlBotonPequenyo1) both
            // refuse without a lot type, and each shows the same message.
            Pulsar(frm.CtrlBotonGrande1);
            Pulsar(frm.CtrlBotonPequenyo1);
            Assert.Equal(new[] { "Has de establecer el tipo de lote", "Has de establecer el tipo de lote" }, Dialogos.Mensajes);
            Assert.Equal(0L, Valor("select VerificadoDigi from lotes where idlote = @id", ("@id", lote.Id)));
        }

        [Fact]
        public void forzar_cierre_cierra_sin_comprobar_y_lo_apunta()
        {
            var lote = NuevoLote(10001);
            // Loteado 10002 does not match document 10001. The forced close skips that comparison,
            // closes the lot and writes a note to CierreLote.txt in the lot folder.
            Ejecutar("insert into loteado values (10002, @id)", ("@id", lote.Id));
            var frm = AbrirVerificacion(lote);
            EnUI(() => frm.Tipo1.Checked = true);
            Pulsar(frm.CtrlBotonPequenyo1);
            Assert.Equal(1L, Valor("select VerificadoDigi from lotes where idlote = @id", ("@id", lote.Id)));
            Assert.Contains("ha forzado el cierre del lote", File.ReadAllText(Path.Combine(lote.Ruta, "CierreLote.txt")));
            Assert.True(EnUI(() => frm.IsDisposed));
        }
    }
}
