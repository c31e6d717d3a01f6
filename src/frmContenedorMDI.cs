/*
 * Runs the main window and keeps the session state that every screen reads through static fields.
 * Each menu item first calls seleccionarLote. That method clears oLote and shows
 * frmSeleccionProyecto, which is expected to fill oProyecto and oLote. The chosen screen opens
 * only when both are set. The screen is then titled with the project and user, maximized inside
 * this container, and subscribed so that the text it raises appears in the status bar.
 */
using System;
using System.Windows.Forms;
using LibreriaCadenaProduccion.Entidades.Produccion;

namespace correccionDigi
{
    /// <summary>
    /// The program's main window: an MDI container that keeps the open project, batch and user
    /// for the screens, and opens Verificación or Corrección on the batch chosen in
    /// frmSeleccionProyecto.
    /// </summary>
    public partial class frmContenedorMDI
    {
        public enum Accion
        {
            nulo,
            CONTROL_CALIDAD
        }

        /// <summary>
        /// Shared by all forms through the class name, so changing the project or batch here
        /// changes it for every open screen.
        /// </summary>
        public static clsProyecto oProyecto;
        public static clsLote oLote;
        /// <summary>
        /// The user is taken from the Windows account name; _login and _nombre hold the same value.
        /// </summary>
        public static clsUsuario oUsuario = new clsUsuario { _login = Environment.UserName, _nombre = Environment.UserName };
        public static clsDocumento oDocumento;
        public static Accion oFuncionAplicacion;
        public static int numeroHojaMaxima;

        public frmContenedorMDI()
        {
            InitializeComponent();
        }

        private void mnuVerificacion_Click(object sender, EventArgs e)
        {
            if (seleccionarLote())
            {
                var frm = new frmVerificacion();
                frm.e_cambia_texto += mostrarTexto;
                mostrarHijo(frm);
            }
        }

        private void mnuCorreccion_Click(object sender, EventArgs e)
        {
            if (seleccionarLote())
            {
                var frm = new frmCorreccion();
                frm.e_cambia_texto += mostrarTexto;
                mostrarHijo(frm);
            }
        }

        private bool seleccionarLote()
        {
            // Clearing oLote first means a cancelled dialog yields false instead of reusing the
            // previously chosen batch; oProyecto is not cleared, but the check still requires
            // both.
            oLote = null;
            new frmSeleccionProyecto().ShowDialog();
            return oLote is not null && oProyecto is not null;
        }

        private void mostrarHijo(Form frm)
        {
            // The title is built from the project code, the project name and the user, for example
            // "P01 :: Archivo Usuario: jdoe".
            frm.Text = oProyecto._CodigoProyecto + " :: " + oProyecto._nombreProyecto + " Usuario: " + oUsuario._nombre;
            frm.MdiParent = this;
            frm.WindowState = FormWindowState.Maximized;
            frm.Show();
        }

        private void mostrarTexto(string texto)
        {
            // Child screens raise e_cambia_texto to put text in the status bar label.
            lblTeclas.Text = texto;
        }
    }
}
