// Stands in for the maker's shared library LibreriaCadenaProduccion (not available here):
// the data-access members the program calls, doing their work through System.Data.SqlClient
// (SQL Server, or its stand-in in stubs/sqlserver) and, for the hospital's Oracle system, on a
// SQLite file through Mono.Data.Sqlite.
using System;
using System.Data;
using System.Data.Common;
using System.Data.SqlClient;
using System.IO;
using System.Windows.Forms;
using Mono.Data.Sqlite;
using LibreriaCadenaProduccion.Datos.GeneralSQL;

namespace LibreriaCadenaProduccion.Datos.GeneralSQL
{
    public static class clsAccesoDatosSQL
    {
        public static DataSet ejecutarSQLDirecta(string sql, string cadenaConexion)
        {
            var datos = new DataSet();
            using (var adaptador = new SqlDataAdapter(sql, cadenaConexion))
                adaptador.Fill(datos);
            return datos;
        }

        public static DataTable ejecutarSQLDirectaTable(string sql, string cadenaConexion)
        {
            return ejecutarSQLDirecta(sql, cadenaConexion).Tables[0];
        }

        /// <summary>
        /// Runs an INSERT, UPDATE or DELETE. Returns false on a database error, shown to the
        /// operator only when mostrarError is set; filas gets the affected rows.
        /// </summary>
        public static bool ejecutaSQLEjecucion(string sql, string cadenaConexion, ref int filas, bool mostrarError = false)
        {
            try
            {
                filas = ejecutar(sql, cadenaConexion);
                return true;
            }
            catch (SqlException ex)
            {
                if (mostrarError)
                    MessageBox.Show(ex.Message);
                return false;
            }
        }

        internal static int ejecutar(string sql, string cadenaConexion, params SqlParameter[] parametros)
        {
            using (var conexion = new SqlConnection(cadenaConexion))
            using (var cmd = new SqlCommand(sql, conexion))
            {
                cmd.Parameters.AddRange(parametros);
                conexion.Open();
                return cmd.ExecuteNonQuery();
            }
        }

        internal static DataTable consultar(string sql, string cadenaConexion, params SqlParameter[] parametros)
        {
            var tabla = new DataTable();
            using (var adaptador = new SqlDataAdapter(sql, cadenaConexion))
            {
                adaptador.SelectCommand.Parameters.AddRange(parametros);
                adaptador.Fill(tabla);
            }
            return tabla;
        }
    }
}

namespace LibreriaCadenaProduccion.Datos.GeneralOracle
{
    /// <summary>
    /// The hospital's Oracle system stands in as a SQLite file: the connection string's Data
    /// Source names it (schema in his_schema.sql beside this file).
    /// </summary>
    public static class clsAccesoDatosOracle
    {
        public static DataTable EjecutarSqlDirecta(string sql, string cadenaConexion)
        {
            var cadena = new DbConnectionStringBuilder { ConnectionString = cadenaConexion };
            var tabla = new DataTable();
            using (var conexion = new SqliteConnection("Data Source=" + cadena["Data Source"]))
            using (var adaptador = new SqliteDataAdapter(sql, conexion))
                adaptador.Fill(tabla);
            return tabla;
        }
    }
}

namespace LibreriaCadenaProduccion.Datos.Produccion
{
    public static class clsAccesoDatosProduccion
    {
        /// <summary>The batch's image folder: the project's image folder and the batch's name.</summary>
        public static string ObtenerRutaImagenes(string codigoProyecto, string idlote, string cadenaConexion)
        {
            DataRow proyecto = clsAccesoDatosSQL.consultar("select rutaImagenes, nombreBaseDatos from proyectos where codigoProyecto=@codigo", cadenaConexion, new SqlParameter("@codigo", codigoProyecto)).Rows[0];
            DataRow lote = clsAccesoDatosSQL.consultar("select nombreCompleto from " + proyecto["nombreBaseDatos"] + ".dbo.lotes where idlote=@idlote", cadenaConexion, new SqlParameter("@idlote", idlote)).Rows[0];
            return Path.Combine(proyecto["rutaImagenes"].ToString(), lote["nombreCompleto"].ToString());
        }
    }
}

namespace LibreriaCadenaProduccion.Datos.Produccion.cadenaproduccion
{
    public static class clsAccesoDatosDocumento
    {
        public static void EliminarDocumento(string cadenaConexion, string idlote, string pagina)
        {
            clsAccesoDatosSQL.ejecutar("UPDATE documentos SET eliminada=1 WHERE idlote=@idlote AND pagina=@pagina", cadenaConexion, new SqlParameter("@idlote", idlote), new SqlParameter("@pagina", pagina));
        }

        /// <summary>
        /// Records the incidence whose codigoAscii in teclas is the pressed key; a key that is
        /// not in teclas records nothing.
        /// </summary>
        public static void MarcarIndidenciaDocumento(int tecla, string id, DataTable teclas, string cadenaConexion, string tipo, string nombreBD)
        {
            foreach (DataRow fila in teclas.Rows)
            {
                if (fila["codigoAscii"] is DBNull || Convert.ToInt32(fila["codigoAscii"]) != tecla)
                    continue;
                var incidencia = new SqlParameter("@incidencia", Convert.ToInt32(fila["Codigo"]));
                clsAccesoDatosSQL.ejecutar("INSERT INTO " + nombreBD + ".dbo.documentosincidencias (IdDocumento, IdIncidencia) SELECT @id, @incidencia WHERE NOT EXISTS (SELECT 1 FROM " + nombreBD + ".dbo.documentosincidencias WHERE IdDocumento=@id AND IdIncidencia=@incidencia)", cadenaConexion, new SqlParameter("@id", id), incidencia);
                clsAccesoDatosSQL.ejecutar("UPDATE " + nombreBD + ".dbo.documentos SET Incidencia=1 WHERE IdDocumento=@id", cadenaConexion, new SqlParameter("@id", id));
                return;
            }
        }

        public static void DesmarcarInicidencia(string id, string cadenaConexion, string nombreBD)
        {
            clsAccesoDatosSQL.ejecutar("DELETE FROM " + nombreBD + ".dbo.documentosincidencias WHERE IdDocumento=@id", cadenaConexion, new SqlParameter("@id", id));
            clsAccesoDatosSQL.ejecutar("UPDATE " + nombreBD + ".dbo.documentos SET Incidencia=0 WHERE IdDocumento=@id", cadenaConexion, new SqlParameter("@id", id));
        }

        public static void CorregirIncidencia(string id, string cadenaConexion, string nombreBD)
        {
            DesmarcarInicidencia(id, cadenaConexion, nombreBD);
        }

        /// <summary>Records a rotation made while correcting: the page is turned and corrected.</summary>
        public static bool AtualizarEstadoDocumentoGirado(int id, string login, string cadenaConexion, string nombreBD)
        {
            return clsAccesoDatosSQL.ejecutar("UPDATE " + nombreBD + ".dbo.documentos SET girado=1, CorregidoDigi=1, fechaCorregidoDigi=getdate(), usuarioCorregidoDigi=@login WHERE IdDocumento=@id", cadenaConexion, new SqlParameter("@login", login), new SqlParameter("@id", id)) > 0;
        }
    }

    public static class clsAccesoDatosLote
    {
        public static bool CerrarLoteVerificacion(string login, string idlote, string cadenaConexion)
        {
            return clsAccesoDatosSQL.ejecutar("UPDATE lotes SET VerificadoDigi=1, fechaVerificadoDigi=getdate(), usuarioVerificadoDigi=@login WHERE idlote=@idlote", cadenaConexion, new SqlParameter("@login", login), new SqlParameter("@idlote", idlote)) > 0;
        }

        /// <summary>Returns the batches closed: 0 when the batch was not closed.</summary>
        public static int CerrarLoteCorreccionDIGI(string login, string idlote, string cadenaConexion)
        {
            return clsAccesoDatosSQL.ejecutar("UPDATE lotes SET CorregidoDigi=1, fechaCorregidoDigi=getdate(), usuarioCorregidoDigi=@login WHERE idlote=@idlote", cadenaConexion, new SqlParameter("@login", login), new SqlParameter("@idlote", idlote));
        }
    }
}
