// Stands in for the maker's shared library LibreriaCadenaProduccion (not available here):
// the entities the program keeps for the open project, batch and user, and the page operations
// it calls, doing the real work on the database and the image files.
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.SqlClient;
using System.IO;
using System.Security.Cryptography;
using System.Windows.Forms;
using LibreriaCadenaProduccion.Datos.GeneralSQL;

namespace LibreriaCadenaProduccion.Entidades.Produccion
{
    public class clsProyecto
    {
        public string _CodigoProyecto;
        public string _nombreProyecto;
        public string _NombreBaseDatos;
        /// <summary>Connection string of the project's own database.</summary>
        public string _obtenerCadenaConexionProyecto;
    }

    public class clsLote
    {
        public string _idlote;
        public string _nombreCompleto;
    }

    public class clsUsuario
    {
        public string _login;
        public string _nombre;
    }

    public class clsDocumento
    {
    }
}

namespace LibreriaCadenaProduccion.Entidades.Operaciones
{
    public static class clsHASH_MD5
    {
        /// <summary>
        /// MD5 of the file the arguments name, as hex text. The original ran the md5 program in
        /// the given folder; computing it here does the same work.
        /// </summary>
        public static string Calcular_HASH_MD5(string rutaPrograma, string programa, string argumentos)
        {
            using (var md5 = MD5.Create())
            using (var fichero = File.OpenRead(argumentos.Trim().Trim('"')))
                return BitConverter.ToString(md5.ComputeHash(fichero)).Replace("-", "").ToLowerInvariant();
        }
    }

    public static class ClsOperacionesDigitalizacion
    {
        /// <summary>
        /// Deletes the page's row and image file, then moves each later page one page down,
        /// stepping the progress bar.
        /// </summary>
        public static void documento_eliminacion(string cadenaConexion, string nombreBD, ref ProgressBar progreso, string codigoProyecto, string idlote, string pagina, string rutaImagenes, ref List<DataRow> siguientes)
        {
            string tablas = nombreBD + ".dbo.";
            foreach (DataRow documento in clsAccesoDatosSQL.consultar("SELECT IdDocumento, NomArchivoTIF FROM " + tablas + "documentos WHERE idlote=@idlote AND pagina=@pagina", cadenaConexion, new SqlParameter("@idlote", idlote), new SqlParameter("@pagina", pagina)).Rows)
            {
                clsAccesoDatosSQL.ejecutar("DELETE FROM " + tablas + "documentosincidencias WHERE IdDocumento=@id", cadenaConexion, new SqlParameter("@id", documento["IdDocumento"]));
                clsAccesoDatosSQL.ejecutar("DELETE FROM " + tablas + "documentos WHERE IdDocumento=@id", cadenaConexion, new SqlParameter("@id", documento["IdDocumento"]));
                File.Delete(Path.Combine(rutaImagenes, documento["NomArchivoTIF"].ToString()));
            }

            progreso.Value = 0;
            progreso.Maximum = siguientes.Count;
            foreach (DataRow siguiente in siguientes)
            {
                clsAccesoDatosSQL.ejecutar("UPDATE " + tablas + "documentos SET pagina=pagina - 1 WHERE IdDocumento=@id", cadenaConexion, new SqlParameter("@id", siguiente["ID"]));
                progreso.Increment(1);
            }
        }

        /// <summary>Replaces the page's image file with one the operator picks.</summary>
        public static void documento_sustitucion(string cadenaConexion, string codigoProyecto, string nombreCompletoLote, string nomArchivo, string rutaImagenes)
        {
            using (var dialogo = new OpenFileDialog { Title = "Sustituir " + nomArchivo + " (" + nombreCompletoLote + ")", Filter = "Imágenes TIFF|*.tif;*.tiff|Todos los ficheros|*.*" })
            {
                if (dialogo.ShowDialog() == DialogResult.OK)
                    File.Copy(dialogo.FileName, Path.Combine(rutaImagenes, nomArchivo), true);
            }
        }
    }
}
