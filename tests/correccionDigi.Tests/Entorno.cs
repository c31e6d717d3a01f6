using System;
using System.Collections.Generic;
using System.Data;
using System.Data.SqlClient;
using System.Diagnostics;
using System.Drawing;
using System.Drawing.Imaging;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Reflection;
using System.Threading;
using System.Windows.Forms;
using LibreriaCadenaProduccion.Controles.Botones;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace correccionDigi.Tests
{
    /// <summary>
    /// What every test shares: a fresh database behind the SQL Server stand-in, a folder of
    /// batches with their TIFF pages, the program's settings pointed at them, and one UI thread
    /// that runs the program's container window and answers the dialogs the program opens.
    /// </summary>
    static class Entorno
    {
        public static readonly string Carpeta = Path.Combine(Path.GetTempPath(), "correccionDigi-pruebas-" + Process.GetCurrentProcess().Id);
        public static readonly string Programa = AppDomain.CurrentDomain.BaseDirectory;
        public static readonly string Cadena;
        /// <summary>The checkout's top folder.</summary>
        public static readonly string Raiz;
        public static frmContenedorMDI Contenedor;
        /// <summary>What the program's windows threw outside a test's own calls.</summary>
        public static readonly List<Exception> Errores = new List<Exception>();
        static readonly Process servidor;
        static Control invocador;
        static int ultimoLote;

        static Entorno()
        {
            Directory.CreateDirectory(Carpeta);
            Raiz = Programa;
            while (!File.Exists(Path.Combine(Raiz, "db", "schema.sql")))
                Raiz = Path.GetDirectoryName(Raiz.TrimEnd('/'));
            var escucha = new TcpListener(IPAddress.Loopback, 0);
            escucha.Start();
            int puerto = ((IPEndPoint)escucha.LocalEndpoint).Port;
            escucha.Stop();
            servidor = Process.Start(new ProcessStartInfo("/bin/sh", $"-c 'exec python3 \"{Raiz}/stubs/sqlserver/tds_server.py\" --port {puerto} \"{Carpeta}/produccion.db\" > \"{Carpeta}/servidor.log\" 2>&1'") { UseShellExecute = false });
            AppDomain.CurrentDomain.ProcessExit += (s, e) =>
            {
                servidor.Kill();
                servidor.WaitForExit();
                Directory.Delete(Carpeta, true);
            };
            Cadena = $"Data Source=localhost,{puerto};Initial Catalog=Produccion;User ID=pruebas;Password=pruebas";
            for (int i = 0; ; i++)
                try { new TcpClient("127.0.0.1", puerto).Close(); break; }
                catch (SocketException) when (i < 100) { Thread.Sleep(100); }

            var ajustes = My.MySettingsProperty.Settings;
            ajustes["cadenaConexion"] = Cadena;
            ajustes["PosicionSplitter_VerifCorr"] = "400";
            ajustes["RutaDescargaImagenes"] = Path.Combine(Carpeta, "descargas");
            ajustes["pathArchivoConfigEscaner"] = Path.Combine(Carpeta, "escaner.ini");
            ajustes["rutaAplicacionEscaner"] = Path.Combine(Programa, "escaner.exe");
            ajustes["RutaEjecutableRetoque"] = Path.Combine(Programa, "rotar.exe");
            Ejecutar("insert into proyectos values ('HGU', 'Hospital General', 'HISTORIAS', @ruta)", ("@ruta", Carpeta));
            Ejecutar("insert into tiposincidencias values (0, 'Sin incidencia', 'DIGI', 96, '0'), (1, 'FIP incorrecto', 'DIGI', 97, '1'), (7, 'Mal digitalizado', 'DIGI', 103, '7'), (20, 'Sin tecla', 'PAED', null, null)");

            // The UI thread touches no static field here: this class is still being initialised.
            var listo = new ManualResetEventSlim();
            Control inv = null;
            frmContenedorMDI contenedor = null;
            var hilo = new Thread(() =>
            {
                Application.SetUnhandledExceptionMode(UnhandledExceptionMode.CatchException);
                Application.ThreadException += (s, e) => Errores.Add(e.Exception);
                inv = new Control();
                inv.CreateControl();
                contenedor = My.MyProject.Forms.frmContenedorMDI;
                contenedor.Show();
                var reloj = new System.Windows.Forms.Timer { Interval = 50 };
                reloj.Tick += (s, e) => Dialogos.Revisar();
                reloj.Start();
                listo.Set();
                Application.Run();
            }) { IsBackground = true };
            hilo.SetApartmentState(ApartmentState.STA);
            hilo.Start();
            listo.Wait();
            invocador = inv;
            Contenedor = contenedor;
        }

        /// <summary>Runs the action on the UI thread, where the program's windows live.</summary>
        public static void EnUI(Action accion)
        {
            Exception error = null;
            invocador.Invoke((MethodInvoker)(() =>
            {
                try { accion(); }
                catch (Exception ex) { error = ex is TargetInvocationException t ? t.InnerException : ex; }
            }));
            if (error != null)
                throw new Exception("En la interfaz: " + error.Message, error);
        }

        public static T EnUI<T>(Func<T> funcion)
        {
            T resultado = default;
            EnUI(() => { resultado = funcion(); });
            return resultado;
        }

        public static void Esperar(Func<bool> condicion)
        {
            for (int i = 0; i < 200 && !EnUI(condicion); i++)
            {
                Thread.Sleep(100);
                EnUI(Application.DoEvents);
            }
            Assert.True(EnUI(condicion));
        }

        static SqlCommand Comando(SqlConnection conexion, string sql, (string, object)[] parametros)
        {
            var cmd = new SqlCommand(sql, conexion);
            foreach (var (nombre, valor) in parametros)
                cmd.Parameters.AddWithValue(nombre, valor ?? DBNull.Value);
            return cmd;
        }

        public static void Ejecutar(string sql, params (string, object)[] parametros)
        {
            using (var conexion = new SqlConnection(Cadena))
            {
                conexion.Open();
                Comando(conexion, sql, parametros).ExecuteNonQuery();
            }
        }

        public static object Valor(string sql, params (string, object)[] parametros)
        {
            using (var conexion = new SqlConnection(Cadena))
            {
                conexion.Open();
                return Comando(conexion, sql, parametros).ExecuteScalar();
            }
        }

        /// <summary>Runs the action with the general connection on another server than the project's database.</summary>
        public static void ConOtraConexionGeneral(Action accion)
        {
            My.MySettingsProperty.Settings["cadenaConexion"] = "Data Source=localhost,1;Connect Timeout=1";
            try { accion(); }
            finally { My.MySettingsProperty.Settings["cadenaConexion"] = Cadena; }
        }

        /// <summary>A white 200x300 TIFF page with a black frame and a black mark near its top left corner.</summary>
        public static void Pagina(string ruta)
        {
            using (var imagen = new Bitmap(200, 300, PixelFormat.Format24bppRgb))
            {
                using (var g = Graphics.FromImage(imagen))
                {
                    g.Clear(Color.Black);
                    g.FillRectangle(Brushes.White, 15, 15, 170, 270);
                    g.FillRectangle(Brushes.Black, 20, 20, 40, 40);
                }
                imagen.Save(ruta, ImageFormat.Tiff);
            }
        }

        public static Size Tamano(string ruta)
        {
            using (var imagen = Image.FromStream(new MemoryStream(File.ReadAllBytes(ruta))))
                return imagen.Size;
        }

        public static bool Negro(string ruta, int x, int y)
        {
            using (var imagen = new Bitmap(new MemoryStream(File.ReadAllBytes(ruta))))
                return imagen.GetPixel(x, y).R < 128;
        }

        /// <summary>The name of the image file the viewer shows.</summary>
        public static string Mostrada(AxImgeditLibCtl.AxImgEdit visor) => EnUI(() => Path.GetFileName(visor.Image.Replace('\\', '/')));

        /// <summary>A new batch of the project, one page for each NHC given, with its images.</summary>
        public static Lote NuevoLote(params long[] nhcs)
        {
            var lote = new Lote { Id = ++ultimoLote };
            lote.Nombre = "LOTE" + lote.Id;
            lote.Ruta = Path.Combine(Carpeta, lote.Nombre);
            Directory.CreateDirectory(lote.Ruta);
            Ejecutar("insert into lotes (idlote, codigoProyecto, nombreCompleto) values (@id, 'HGU', @nombre)", ("@id", lote.Id), ("@nombre", lote.Nombre));
            for (int i = 0; i < nhcs.Length; i++)
            {
                Pagina(lote.Imagen(i + 1));
                Ejecutar("insert into documentos (idlote, pagina, NumHistoria, NomArchivoTIF) values (@lote, @pagina, @nhc, @archivo)", ("@lote", lote.Id), ("@pagina", i + 1), ("@nhc", nhcs[i]), ("@archivo", "p" + (i + 1) + ".tif"));
                lote.Ids.Add(Convert.ToInt64(Valor("select max(IdDocumento) from documentos")));
            }
            return lote;
        }

        public static frmVerificacion AbrirVerificacion(Lote lote) => Abrir<frmVerificacion>(Contenedor.mnuVerificacion, lote);

        public static frmCorreccion AbrirCorreccion(Lote lote) => Abrir<frmCorreccion>(Contenedor.mnuCorreccion, lote);

        /// <summary>Opens the screen from the container's menu, choosing the batch as an operator does.</summary>
        static T Abrir<T>(ToolStripMenuItem menu, Lote lote) where T : Form
        {
            return EnUI(() =>
            {
                Dialogos.Al<frmSeleccionProyecto>(f =>
                {
                    f.cmbLote.SelectedIndex = f.cmbLote.Items.Cast<DataRowView>().ToList().FindIndex(l => l["nombreCompleto"].ToString() == lote.Nombre);
                    f.btnAceptar.PerformClick();
                });
                menu.PerformClick();
                Application.DoEvents();
                return Contenedor.MdiChildren.OfType<T>().Last();
            });
        }

        public static void CerrarVentanas()
        {
            EnUI(() =>
            {
                foreach (Form hijo in Contenedor.MdiChildren)
                    hijo.Close();
            });
        }

        static readonly MethodInfo alPulsarTecla = typeof(Control).GetMethod("OnKeyDown", BindingFlags.NonPublic | BindingFlags.Instance);
        static readonly MethodInfo alHacerClic = typeof(Control).GetMethod("OnMouseClick", BindingFlags.NonPublic | BindingFlags.Instance);

        /// <summary>Presses the keys in the grid, one after another.</summary>
        public static void Tecla(DataGridView grid, params Keys[] teclas)
        {
            EnUI(() =>
            {
                foreach (Keys tecla in teclas)
                    alPulsarTecla.Invoke(grid, new object[] { new KeyEventArgs(tecla) });
            });
        }

        /// <summary>
        /// Real input through the X server (xdotool), which Mono hands to the control it holds
        /// focused, as it does an operator's keys. SendKeys cannot stand in for it here: it sends to
        /// Mono's active window, which stays unset without a window manager.
        /// </summary>
        public static void EnX(string argumentos)
        {
            using (var xdotool = Process.Start(new ProcessStartInfo("xdotool", argumentos) { UseShellExecute = false }))
                xdotool.WaitForExit();
        }

        /// <summary>Clicks the control in its middle with the mouse, through the X server.</summary>
        public static void ClicEnX(Control control) => ClicEnX(control, EnUI(() => control.ClientRectangle));

        /// <summary>Clicks the grid's row with the mouse, through the X server.</summary>
        public static void ClicEnX(DataGridView grid, int fila) => ClicEnX(grid, EnUI(() => grid.GetCellDisplayRectangle(2, fila, false)));

        static void ClicEnX(Control control, Rectangle zona)
        {
            var punto = EnUI(() => control.PointToScreen(new Point(zona.X + zona.Width / 2, zona.Y + zona.Height / 2)));
            EnX($"mousemove {punto.X} {punto.Y} click 1");
        }

        /// <summary>Clicks the grid on that row.</summary>
        public static void Clic(DataGridView grid, int fila)
        {
            EnUI(() =>
            {
                grid.CurrentCell = grid[0, fila];
                alHacerClic.Invoke(grid, new object[] { new MouseEventArgs(MouseButtons.Left, 1, 5, 5, 0) });
            });
        }

        /// <summary>
        /// Presses * in the grid and gives the size of the image the zoom window shows and whether
        /// the screen shows the page in it, once painted (waited for up to 5 s): its black mark
        /// black and its white beside it not.
        /// </summary>
        public static (Size, bool)? Zoom(DataGridView grid)
        {
            (Size, bool)? mostrada = null;
            EnUI(() => Dialogos.Al<frmZoom>(z =>
            {
                bool pagina = false;
                for (int i = 0; i < 50 && !pagina; i++)
                {
                    z.Refresh();
                    Application.DoEvents();
                    Thread.Sleep(100);
                    pagina = NegroEnPantalla(z.PictureBox1.PointToScreen(new Point(40, 40))) && !NegroEnPantalla(z.PictureBox1.PointToScreen(new Point(100, 100)));
                }
                mostrada = (z.PictureBox1.Image.Size, pagina);
                z.Close();
            }));
            Tecla(grid, Keys.Multiply);
            return mostrada;
        }

        static bool NegroEnPantalla(Point punto)
        {
            using (var pixel = new Bitmap(1, 1))
            {
                using (var g = Graphics.FromImage(pixel))
                    g.CopyFromScreen(punto, Point.Empty, pixel.Size);
                return pixel.GetPixel(0, 0).R < 128;
            }
        }

        public static void Pulsar(ctrlBotonPequenyo boton) => EnUI(() => ((Button)boton.Controls[0]).PerformClick());

        public static void Pulsar(Button boton) => EnUI(boton.PerformClick);
    }

    class Lote
    {
        public int Id;
        public string Nombre;
        public string Ruta;
        public readonly List<long> Ids = new List<long>();

        public string Imagen(int pagina) => Path.Combine(Ruta, "p" + pagina + ".tif");
    }

    /// <summary>
    /// Answers the modal windows the program opens: a window a test waits for gets the test's
    /// action; a message box is written down and answered with Respuesta.
    /// </summary>
    static class Dialogos
    {
        public static readonly List<string> Mensajes = new List<string>();
        public static DialogResult Respuesta = DialogResult.Yes;
        static readonly List<(Func<Form, bool> es, Action<Form> accion)> pendientes = new List<(Func<Form, bool>, Action<Form>)>();

        public static void Al<T>(Action<T> accion) where T : Form => Al(f => f.GetType() == typeof(T), f => accion((T)f));

        public static void Al(Func<Form, bool> es, Action<Form> accion) => pendientes.Add((es, accion));

        /// <summary>The file dialog, once its list is filled: types the path and opens it.</summary>
        public static void AlAbrir(string ruta) => Al(f => f.GetType().Name == "DialogForm" && ListaLlena(f), f =>
        {
            Controles(f).OfType<ComboBox>().First(c => c.DropDownStyle == ComboBoxStyle.DropDown).Text = ruta;
            Controles(f).OfType<Button>().First(b => b.Text == "Open").PerformClick();
        });

        static ListView listaLlena;

        /// <summary>
        /// Whether the file dialog has finished filling its list, as a person waits for it to.
        /// Mono's makes the thumbnails of the folder's images on a thread that, holding a lock,
        /// waits for the UI thread to draw each one, and Open takes that lock on the UI thread:
        /// Open while that thread runs blocks both. Filled is every image's thumbnail made and the
        /// lock free at two checks in a row (the thread takes the lock right after a thumbnail).
        /// </summary>
        static bool ListaLlena(Form dialogo)
        {
            const BindingFlags miembros = BindingFlags.NonPublic | BindingFlags.Public | BindingFlags.Instance;
            var lista = Controles(dialogo).OfType<ListView>().Single();
            object creador = lista.GetType().GetField("thumbCreator", miembros).GetValue(lista);
            object cerrojo = creador?.GetType().GetField("lockobject", miembros).GetValue(creador);
            bool libre = cerrojo == null || Monitor.TryEnter(cerrojo);
            if (libre && cerrojo != null)
                Monitor.Exit(cerrojo);
            bool hechas = lista.Items.Cast<ListViewItem>()
                .Select(i => i.GetType().GetProperty("FSEntry", miembros).GetValue(i))
                .All(e => !(bool)e.GetType().GetMethod("IsImageFile", miembros).Invoke(e, null) || e.GetType().GetProperty("Image", miembros).GetValue(e) != null);
            bool antes = listaLlena == lista;
            listaLlena = libre && hechas ? lista : null;
            return antes && listaLlena == lista;
        }

        public static IEnumerable<Control> Controles(Control padre) => padre.Controls.Cast<Control>().SelectMany(c => new[] { c }.Concat(Controles(c)));

        public static void Revisar()
        {
            foreach (Form f in Application.OpenForms.Cast<Form>().Where(f => f.Modal && f.Visible).ToList())
            {
                int i = pendientes.FindIndex(p => p.es(f));
                if (i >= 0)
                {
                    var accion = pendientes[i].accion;
                    pendientes.RemoveAt(i);
                    // Posted, not run here: a timer does not tick again while its handler runs,
                    // and the action may open a dialog of its own.
                    f.BeginInvoke((MethodInvoker)(() => accion(f)));
                }
                else if (f.GetType().Name == "MessageBoxForm")
                {
                    Mensajes.Add((string)f.GetType().GetField("msgbox_text", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(f));
                    f.DialogResult = Respuesta;
                }
            }
        }

        public static void Limpiar()
        {
            Mensajes.Clear();
            pendientes.Clear();
            Respuesta = DialogResult.Yes;
        }
    }

    /// <summary>Base of the tests that use the program's windows: each starts clean and closes what it opened.</summary>
    public abstract class PruebaUI : IDisposable
    {
        protected PruebaUI()
        {
            Entorno.EnUI(Dialogos.Limpiar);
        }

        public void Dispose()
        {
            Entorno.CerrarVentanas();
            var errores = Entorno.EnUI(() => Entorno.Errores.ToArray());
            Entorno.EnUI(Entorno.Errores.Clear);
            Assert.Empty(errores);
        }
    }
}
