/*
 * Starts the program: turns on visual styles, then runs the message loop until the MDI container
 * window closes.
 */
using System;
using System.Windows.Forms;

namespace correccionDigi
{
    static class Program
    {
        [STAThread]
        static void Main()
        {
            Application.EnableVisualStyles();
            Application.SetCompatibleTextRenderingDefault(false);
            Application.Run(My.MyProject.Forms.frmContenedorMDI);
        }
    }
}
