/*
 * Reads patient case-file and episode data through clsAccesoDatosOracle.EjecutarSqlDirecta. Each
 * SQL statement is built by concatenation, with caller values passed through EscaparLiteral.
 * comprobarEstadoIncialHistorias fills status fields on a collection of ClshistoriaImp items and
 * appends validation text to a caller's string. The two ClsSIP methods copy the first matching row
 * into a ref object, and the three episode methods return a whole DataTable filtered by case
 * number and episode type, newest first. No state is kept between calls, and failures show up as
 * message text, Debug output or a null return rather than as exceptions.
 */
using LibreriaCadenaProduccion.Datos.GeneralOracle;
using Microsoft.VisualBasic;
using Microsoft.VisualBasic.CompilerServices;
using System;
using System.Diagnostics;
using System.Linq;
using System.Data;

namespace correccionDigi {
    /// <summary>
    /// Implements IdatosSIPOracle with no fields, so one instance can serve any number of calls and
    /// no public method depends on another having run first.
    /// </summary>
    public class clsDatosSipOracle : IdatosSIPOracle {
        /// <summary>
        /// Carga en cada clasehistori el estado, la coleccion y si es de carpeta
        /// </summary>
        /// <param name="historias">Colecion de clashistori</param>
        /// <param name="mensajeEror">EstadoGeneralMensaje con eroores posibles</param>
        public void comprobarEstadoIncialHistorias(Collection historias, ref string mensajeEror, string cadenaconexionOracle) {
            DataTable tablaResultadod;
            string sql = "";
            try {
                // The foreach casts each item to ClshistoriaImp; an item of another type throws
                // InvalidCastException, which the outer catch turns into a message, and the loop
                // ends there.
                foreach (ClshistoriaImp itemclashistoria in historias) {
                    // The case number is converted to text, quote-escaped and compared as a string
                    // literal; there is one query per item, so N histories cost N round trips.
                    sql = " Select codigo_archivo_pk,cod_estadoss,codigo_tipo_hc from hc where nhc = '" + EscaparLiteral(Conversions.ToString(itemclashistoria._numhistoria)) + "'";
                    tablaResultadod = clsAccesoDatosOracle.EjecutarSqlDirecta(sql, cadenaconexionOracle);
                    // Only the first row is read; with no match the item's fields keep whatever
                    // values they already had.
                    if (tablaResultadod.Rows.Count > 0) {
                        DataRow fila = tablaResultadod.Rows[0];
                        // Conversions.ToInteger throws on a value it can't convert, such as a
                        // database null, and that ends the whole loop through the outer catch.
                        itemclashistoria._coleccion_historia = Conversions.ToInteger(fila["codigo_archivo_pk"]);
                        itemclashistoria._estado_historia = Conversions.ToInteger(fila["cod_estadoss"]);
                        itemclashistoria._tipo_historia = Conversions.ToInteger(fila["codigo_tipo_hc"]);
                        // The three checks are independent, so one history can add up to three
                        // messages; for example, status 2, type 1 and collection 49 adds all
                        // three.
                        if (itemclashistoria._estado_historia != 1)
                            mensajeEror = mensajeEror + "\r\nError estado historia" + itemclashistoria._numhistoria + " no es disponible\r\n";
                        if (itemclashistoria._tipo_historia != 2)
                            mensajeEror = mensajeEror + "\r\nError estado historia" + itemclashistoria._numhistoria + " no es con carpeta\r\n";
                        // Collections 46, 47, 48 and 50 pass without a message; any other value
                        // adds one naming the history and its collection.
                        switch (itemclashistoria._coleccion_historia) {
                            case 46:
                            case 47:
                            case 48:
                            case 50:
                                break;

                            default:
                                mensajeEror = mensajeEror + "\r\nla historia" + itemclashistoria._numhistoria + " con coleccion " + itemclashistoria._coleccion_historia + " no es coleccion exportable\r\n";
                                break;
                        }
                    } else {
                        // A case number with no row in hc is reported here and the loop goes on to
                        // the next item.
                        mensajeEror = mensajeEror + ("Error no se encuentra estado historia" + itemclashistoria._numhistoria);
                    }

                }
            } catch (Exception excepcion) {
                // Reached on any exception, whether from the query or a conversion; items after
                // the failing one are not checked, and messages already appended stay in
                // mensajeEror.
                mensajeEror = mensajeEror + ("Error no se encuentra estado historia" + excepcion.Message);
            }
        }

        /// <summary>
        /// Doubles each single quote so the value stays inside the surrounding quoted literal, e.g.
        /// O'Neil becomes O''Neil; null becomes an empty string.
        /// </summary>
        private static string EscaparLiteral(string valor) {
            return valor == null ? "" : valor.Replace("'", "''");
        }

        /// <summary>
        /// Looks up the active case file (activa_sn = 1) of the client whose codigo2 equals sip and
        /// copies the case number and names into DatosSip. With no ORDER BY, row 0 is whichever row
        /// the database returns first. When nothing matches or the query throws, DatosSip is left
        /// unchanged and the caller gets no signal beyond Debug output.
        /// </summary>
        public void obtenerdatosFip(ref ClsSIP DatosSip, string sip, string cadenaConexionOracle) {
            DataTable Rs;
            string STRSQL;
            try {
                STRSQL = "select  hc.nhc,clientes.nombre,clientes.apellido1,  clientes.apellido2 from hc, clientes  where clientes.codigo2 = '" + EscaparLiteral(sip) + "'" + "  and hc.codigo_Cliente = clientes.codigo_cliente " + " and hc.activa_sn= 1";
                // Debug.Print writes the full statement, sip value included, only in builds where
                // DEBUG is defined.
                Debug.Print(STRSQL);
                Rs = clsAccesoDatosOracle.EjecutarSqlDirecta(STRSQL, cadenaConexionOracle);

                if (Rs.Rows.Count > 0) {
                    DataRow fila = Rs.Rows[0];
                    // Nulls map to defaults before conversion: 0 for the case number and the
                    // number 0 for nombre, which ToString turns into the text "0"; surnames
                    // default to an empty string.
                    DatosSip._numhistoria = Conversions.ToInteger((Interaction.IIf(Information.IsDBNull(fila["nhc"]), 0, (fila["nhc"]))));
                    DatosSip._nombre = Conversions.ToString((Interaction.IIf(Information.IsDBNull(fila["nombre"]), 0, (fila["nombre"]))));
                    DatosSip._apellido1 = Conversions.ToString((Interaction.IIf(Information.IsDBNull(fila["apellido1"]), "", fila["apellido1"])));
                    DatosSip._apellido2 = Conversions.ToString((Interaction.IIf(Information.IsDBNull(fila["apellido2"]), "", fila["apellido2"])));
                }
            } catch (Exception excepcion) {
                Debug.Print(excepcion.Message);
            }
        }
        /// <summary>
        /// Like obtenerdatosFip, but also requires at least one type-2 episode linked through cex
        /// to a service, and fills episode, date and service fields as well; a client with an
        /// active case file but no such episode leaves DatosSip unchanged.
        /// </summary>
        public void obtenerdatosSip(ref ClsSIP DatosSip, string sip, string cadenaConexionOracle) {
            DataTable Rs;
            string STRSQL;
            try {
                // Sorting by opening date descending makes row 0 the most recently opened matching
                // episode, which is the only one copied.
                STRSQL = "select  hc.nhc,episodios.codigo_cliente,clientes.nombre,clientes.apellido1, clientes.apellido2,episodios.epis_pk,episodios.referencia_id,  episodios.epis_apertura_fech,episodios.epis_apertura_hora, episodios.epis_cierre_fecha,episodios.epis_cierre_hora, episodios.tipo_episodio_pk, tipo_episodio.tipo_episodio_desc, servicios.codigo_servicio, servicios.servicio, servicios.codigo_area " + " from hc, clientes, episodios, tipo_episodio, cex, servicios " + " where" + "  clientes.codigo2 = '" + EscaparLiteral(sip) + "'" + "  and episodios.referencia_id= cex.cex_pk" + "  and cex.codigo_servicio1 = servicios.codigo_servicio" + "  and hc.codigo_Cliente = clientes.codigo_cliente" + "  and episodios.codigo_cliente = clientes.codigo_cliente" + "  and tipo_episodio.tipo_episodio_pk = episodios.tipo_episodio_pk" + "  and tipo_episodio.tipo_episodio_pk = 2" + "  and hc.activa_sn= 1" + "  order by epis_apertura_fech desc ";
                Debug.Print(STRSQL);
                Rs = clsAccesoDatosOracle.EjecutarSqlDirecta(STRSQL, cadenaConexionOracle);
                if (Rs.Rows.Count > 0) {
                    DataRow fila = Rs.Rows[0];
                    DatosSip._numhistoria = Conversions.ToInteger((Interaction.IIf(Information.IsDBNull(fila["nhc"]), 0, (fila["nhc"]))));
                    DatosSip._nombre = Conversions.ToString((Interaction.IIf(Information.IsDBNull(fila["nombre"]), 0, (fila["nombre"]))));
                    DatosSip._apellido1 = Conversions.ToString((Interaction.IIf(Information.IsDBNull(fila["apellido1"]), "", (fila["apellido1"]))));
                    DatosSip._apellido2 = Conversions.ToString((Interaction.IIf(Information.IsDBNull(fila["apellido2"]), "", (fila["apellido2"]))));
                    // A null episode key becomes the text "0", and null dates below become the
                    // text 01/01/1900, so each of these string fields gets a value after a match.
                    DatosSip._Episodio = Conversions.ToString((Interaction.IIf(Information.IsDBNull(fila["epis_pk"]), 0, (fila["epis_pk"]))));
                    DatosSip._fecdocu = Conversions.ToString((Interaction.IIf(Information.IsDBNull(fila["epis_apertura_fech"]), "01/01/1900", (fila["epis_apertura_fech"]))));
                    DatosSip._fechatermino = Conversions.ToString((Interaction.IIf(Information.IsDBNull(fila["epis_cierre_fecha"]), "01/01/1900", fila["epis_cierre_fecha"])));
                    DatosSip._desc_servicio = Conversions.ToString((Interaction.IIf(Information.IsDBNull(fila["servicio"]), 0, (fila["servicio"]))));
                    // A null service code becomes 0, and a null service description becomes the
                    // text "0".
                    DatosSip._codigo_servicio = Conversions.ToInteger((Interaction.IIf(Information.IsDBNull(fila["codigo_servicio"]), 0, (fila["codigo_servicio"]))));
                }
            } catch (Exception excepcion) {
                Debug.Print(excepcion.Message);
            }
        }


        /// <summary>
        /// Returns every type-3 episode of the active case file nhc, joined to its admission in
        /// ingresos and that admission's service, newest first. An empty table means no match and
        /// null means the query threw, so callers must check for both.
        /// </summary>
        public DataTable obtenerdatosEpisodiosHospitalizacion(string nhc, string cadenaConexionOracle) {
            try {
                DataTable Rs;
                string STRSQL = " select  hc.nhc,episodios.codigo_cliente,ingresos.codigo_cliente,clientes.nombre,clientes.apellido1,  clientes.apellido2,episodios.epis_pk,episodios.referencia_id,  episodios.epis_apertura_fech,episodios.epis_apertura_hora, episodios.epis_cierre_fecha,episodios.epis_cierre_hora, " +
                                "  episodios.tipo_episodio_pk, tipo_episodio.tipo_episodio_desc, servicios.codigo_servicio, servicios.servicio, servicios.codigo_area " +
                                 " from hc, clientes, episodios, tipo_episodio, ingresos, servicios " +
                                 " where hc.nhc = '" + EscaparLiteral(nhc) + "'" +
                                 "  and episodios.referencia_id= ingresos.cod_ingreso_pk  and ingresos.codigo_servicio = servicios.codigo_servicio  " +
                                 "  and hc.codigo_Cliente = clientes.codigo_cliente and episodios.codigo_cliente = clientes.codigo_cliente " +
                                 "and tipo_episodio.tipo_episodio_pk = episodios.tipo_episodio_pk and hc.activa_sn= 1 " +
                                 "and tipo_episodio.tipo_episodio_pk = 3 " +
                                 " order by epis_apertura_fech desc ";
                Debug.Print(STRSQL);
                Rs = clsAccesoDatosOracle.EjecutarSqlDirecta(STRSQL, cadenaConexionOracle);
                return Rs;
            } catch (Exception excepcion) {
                Debug.Print(excepcion.Message);
                return null;
            }
        }
        /// <summary>
        /// Returns outpatient episodes (type 2) for one active case file, newest first, joined to
        /// the visit's service. It returns null if the query throws.
        /// </summary>
        public DataTable obtenerdatosEpisodiosConsultas(string nhc, string cadenaConexionOracle) {
            // The joins through cex and servicios drop any type-2 episode whose visit has no
            // matching service row, so the table can list fewer episodes than the client has.
            try {
                DataTable Rs;
                string STRSQL = "select  hc.nhc,episodios.codigo_cliente,clientes.nombre,clientes.apellido1, clientes.apellido2,episodios.epis_pk,episodios.referencia_id,  episodios.epis_apertura_fech,episodios.epis_apertura_hora, episodios.epis_cierre_fecha,episodios.epis_cierre_hora, episodios.tipo_episodio_pk, tipo_episodio.tipo_episodio_desc, servicios.codigo_servicio, servicios.servicio, servicios.codigo_area "
                              + " from hc, clientes, episodios, tipo_episodio, cex, servicios "
                              + " where hc.nhc = '" + EscaparLiteral(nhc) + "'"
                              + "  and episodios.referencia_id= cex.cex_pk "
                              + "  and cex.codigo_servicio1 = servicios.codigo_servicio "
                              + "  and hc.codigo_Cliente = clientes.codigo_cliente"
                              + "  and episodios.codigo_cliente = clientes.codigo_cliente"
                              + "  and tipo_episodio.tipo_episodio_pk = episodios.tipo_episodio_pk "
                              + "  and tipo_episodio.tipo_episodio_pk = 2 "
                              + "  and hc.activa_sn= 1 "
                              + "  order by epis_apertura_fech desc ";
                Debug.Print(STRSQL);
                Rs = clsAccesoDatosOracle.EjecutarSqlDirecta(STRSQL, cadenaConexionOracle);
                return Rs;
            } catch (Exception excepcion) {
                Debug.Print(excepcion.Message);
                return null;
            }
        }
        /// <summary>
        /// Returns type-1 episodes of the active case file nhc, newest first; unlike the other two
        /// episode queries it returns no service columns, and null again signals an exception.
        /// </summary>
        public DataTable obtenerdatosEpisodiosUrgencias(string nhc, string cadenaConexionOracle) {
            try {
                DataTable Rs;
                // DISTINCT returns each combination of the selected columns only once, so repeated
                // identical rows from the joins appear as one row per episode record.
                string STRSQL = " select distinct hc.nhc,episodios.codigo_cliente,clientes.nombre,clientes.apellido1,  clientes.apellido2,episodios.epis_pk,episodios.referencia_id, " +
                                " episodios.epis_apertura_fech,episodios.epis_apertura_hora,  episodios.epis_cierre_fecha,episodios.epis_cierre_hora,  episodios.tipo_episodio_pk, tipo_episodio.tipo_episodio_desc  " +
                                " from hc, clientes, episodios, tipo_episodio,servicios " +
                                 " where hc.nhc = '" + EscaparLiteral(nhc) + "'" +
                                "  And hc.codigo_Cliente = clientes.codigo_cliente and episodios.codigo_cliente = clientes.codigo_cliente " +
                                "and tipo_episodio.tipo_episodio_pk = episodios.tipo_episodio_pk and hc.activa_sn = 1 and tipo_episodio.tipo_episodio_pk = 1 order by epis_apertura_fech desc ";

                Debug.Print(STRSQL);
                Rs = clsAccesoDatosOracle.EjecutarSqlDirecta(STRSQL, cadenaConexionOracle);
                return Rs;
            } catch (Exception excepcion) {
                Debug.Print(excepcion.Message);
                return null;
            }
        }
    }
}
