/*
 * Writes patient and episode data for a production lot into the project's SQL Server tables and
 * reads it back, building each statement as text from ClsSIP fields or DataTable rows. Text values
 * pass through Escapar and numeric values through Numero before they are concatenated, and all
 * execution goes through clsAccesoDatosSQL, except obtenerEpisodiosArea, which fills a
 * SqlDataAdapter itself. The update methods let errors reach the caller after printing them to
 * Debug, while obtenerHistoriasLote and actualizarEpisodiosProduccion catch them and write a
 * message to the RichTextBox log. Episodes are inserted per lot and history and later queried by
 * date, history and lot.
 */
using System;
using System.Data;
using System.Data.SqlClient;
using System.Diagnostics;
using System.Globalization;
using Microsoft.VisualBasic;
using LibreriaCadenaProduccion.Datos.GeneralSQL;
using System.Windows.Forms;

namespace correccionDigi
{   
    /// <summary>
    /// Has no fields, so every call depends only on its arguments and the connection string passed
    /// in.
    /// </summary>
    public class ClsDAtosSipSQL :IdatosSIPSQL
    {
        /// <summary>
        /// Doubles each single quote so the value can sit inside a quoted SQL literal, e.g. O'Neil
        /// becomes O''Neil; null stays null, and C# concatenation then inserts nothing between the
        /// quotes.
        /// </summary>
        private static string Escapar(string valor)
        {
            return valor == null ? null : valor.Replace("'", "''");
        }

        /// <summary>
        /// Formats any numeric value with the invariant culture so the SQL always gets a dot
        /// decimal separator, e.g. 12,5 held as decimal gives "12.5"; a value that is not numeric
        /// throws.
        /// </summary>
        private static string Numero(object valor)
        {
            return Convert.ToDecimal(valor, CultureInfo.InvariantCulture).ToString(CultureInfo.InvariantCulture);
        }

        public void actualizarDatosSipProduccion(int idlote, ClsSIP sip, string cadenaconexion )
        {

            try 
        	{	        
                string ssql;
                // Every documents row of the lot whose sip matches is updated, so two rows with
                // the same sip in one lot both receive these values.
                ssql = "update documentos set  numhistoria = " + Numero(sip._numhistoria) + ", nombre = '" + Escapar(sip._nombre) + "', apellido1 = '" + Escapar(sip._apellido1) + "', apellido2 = '" + Escapar(sip._apellido2) +
                    "', numicu = " + Numero(sip._Episodio) +
                    ", fechainicio = '" + Escapar(sip._fecdocu) + "', fechatermino = '" + Escapar(sip._fechatermino) + "', CodServicioPAED = " + Numero(sip._codigo_servicio) + ", servicio = '" + Escapar(sip._desc_servicio) + "'" +
                    "  where idlote = " + idlote + " and sip =" + Numero(sip._sip);

                int filas = -1;
                clsAccesoDatosSQL.ejecutaSQLEjecucion(ssql, cadenaconexion, ref filas, true);
        	}
        	catch (Exception ex)
        	{
		        // The message only goes to the debug output; throw rethrows with the original
		        // stack, so the caller decides how to handle the failure.
		        System.Diagnostics.Debug.Print (ex.Message);
		        throw;
        	}
        }

        public void actualizarDatosFIPProduccion(int idlote, ClsSIP sip, string cadenaconexion)
        {

            try
            {
                string ssql;
                // Sets only the history number and name fields, leaving episode, dates and service
                // as they were.
                ssql = "update documentos set  numhistoria = " + Numero(sip._numhistoria) + ", nombre = '" + Escapar(sip._nombre) + "', apellido1 = '" + Escapar(sip._apellido1) + "', apellido2 = '" + Escapar(sip._apellido2) + "' where idlote = " + idlote + " and sip =" + Numero(sip._sip);

                int filas = -1;
                clsAccesoDatosSQL.ejecutaSQLEjecucion(ssql, cadenaconexion, ref filas, true);
            }
            catch (Exception ex)
            {
                System.Diagnostics.Debug.Print(ex.Message);
                throw;
            }
        }


        void IdatosSIPSQL.obtenerHistoriasLote(ref Microsoft.VisualBasic.Collection historiaslote, int idlote, string cadenaconexionproyecto, System.Windows.Forms.RichTextBox pizarra)
        {
            string ssql;
            ClshistoriaImp cs;
            try
            {
                // DISTINCT gives one entry per history number in the lot, sorted, whatever the
                // number of documents each history has.
                ssql = "SELECT distinct NumHistoria  FROM [DOCUMENTOS] where idlote = " + idlote + "order by numhistoria";

                foreach (DataRow dr in clsAccesoDatosSQL.ejecutarSQLDirectaTable(ssql, cadenaconexionproyecto).Rows)
                {

                    // The number is passed on as a string, so a history read as 123 becomes "123".
                    cs = new ClshistoriaImp(idlote,Convert.ToString(dr["numhistoria"]));
                    historiaslote.Add(cs);
                }
            }
            catch (Exception ex)
            {
                // The error is logged and not rethrown; histories added before the failure remain
                // in the collection.
                LibreriaCadenaProduccion.TXT.clsFormato.escribir(ref pizarra, "Error al leer los datos de la historias del lote "+ idlote+" probalblemente faltaen datos para cumplimentar.");
            }
        }
         
        public void actualizarEpisodiosProduccion(int idlote, System.Data.DataTable episodios, string tipoEpisodio, string cadenaconexionproyecto, ref System.Windows.Forms.RichTextBox pizarra, ref System.Windows.Forms.ProgressBar progreso)
        {
            try
            {
                string sSQL;

                progreso.Value = 0;
                // The maximum is one more than the row count, so with 10 episodes the bar stops at
                // 10 of 11.
                progreso.Maximum = episodios.Rows.Count + 1;

                if (episodios.Rows.Count > 0)
                {

                    foreach (DataRow evento in episodios.Rows)
                    {

                        sSQL = "insert into EPISODIOS (numhistoria,area,episodio,servicio,fechainicio,fechafin,codigo_Servicio,idlote)   values  (";

                        switch (tipoEpisodio)
                        {
                            case "CEX":
                                // IIf evaluates both branches and returns object; a DBNull history
                                // number becomes 0 before Numero formats it.
                                sSQL = sSQL + Numero(Interaction.IIf(Information.IsDBNull(evento["nhc"]), 0, evento["nhc"]));
                                sSQL += ",'CEX' ";
                                sSQL = sSQL + "," + Numero(Interaction.IIf(Information.IsDBNull(evento["epis_pk"]), 0, evento["epis_pk"]));
                                // A missing service becomes the text 0 inside quotes, because the
                                // 0 from IIf is turned into a string.
                                sSQL = sSQL + ",'" + Escapar(Interaction.IIf(Information.IsDBNull(evento["servicio"]), 0, evento["servicio"]).ToString()) + "'";
                                // Missing opening or closing dates are stored as the literal
                                // 01/01/1900, so date searches by day treat such episodes as open
                                // only on that day or as already closed.
                                sSQL = sSQL + ",'" + Escapar(Interaction.IIf(Information.IsDBNull(evento["epis_apertura_fech"]), "01/01/1900", evento["epis_apertura_fech"]).ToString()) + "'";
                                sSQL = sSQL + ",'" + Escapar(Interaction.IIf(Information.IsDBNull(evento["epis_cierre_fecha"]), "01/01/1900", evento["epis_cierre_fecha"]).ToString()) + "'";
                                sSQL = sSQL + "," + Numero(Interaction.IIf(Information.IsDBNull(evento["codigo_servicio"]), 0, evento["codigo_servicio"])) + "," + idlote + ")";
                                break;

                            case "HOSP":
                                sSQL = sSQL + Numero(Interaction.IIf(Information.IsDBNull(evento["nhc"]), 0, evento["nhc"]));
                                sSQL = sSQL + ",'HOSP' ";
                                sSQL = sSQL + "," + Numero(Interaction.IIf(Information.IsDBNull(evento["epis_pk"]), 0, evento["epis_pk"]));
                                sSQL = sSQL + ",'" + Escapar(Interaction.IIf(Information.IsDBNull(evento["servicio"]), 0, evento["servicio"]).ToString()) + "'";
                                sSQL = sSQL + ",'" + Escapar(Interaction.IIf(Information.IsDBNull(evento["epis_apertura_fech"]), "01/01/1900", evento["epis_apertura_fech"]).ToString()) + "'";
                                sSQL = sSQL + ",'" + Escapar(Interaction.IIf(Information.IsDBNull(evento["epis_cierre_fecha"]), "01/01/1900", evento["epis_cierre_fecha"]).ToString()) + "'";
                                sSQL = sSQL + "," + Numero(Interaction.IIf(Information.IsDBNull(evento["codigo_servicio"]), 0, evento["codigo_servicio"])) + "," + idlote + ")";
                                break;

                            case "URG":
                                sSQL = sSQL + Numero(Interaction.IIf(Information.IsDBNull(evento["nhc"]), 0, evento["nhc"]));
                                sSQL = sSQL + ",'URG' ";
                                sSQL = sSQL + "," + Numero(Interaction.IIf(Information.IsDBNull(evento["epis_pk"]), 0, evento["epis_pk"]));
                                // Urgency episodes ignore the row's servicio and codigo_servicio
                                // columns and always store URG and 47.
                                sSQL = sSQL + ",'URG'";
                                sSQL = sSQL + ",'" + Escapar(Interaction.IIf(Information.IsDBNull(evento["epis_apertura_fech"]), "01/01/1900", evento["epis_apertura_fech"]).ToString()) + "'";
                                sSQL = sSQL + ",'" + Escapar(Interaction.IIf(Information.IsDBNull(evento["epis_cierre_fecha"]), "01/01/1900", evento["epis_cierre_fecha"]).ToString()) + "'";
                                sSQL = sSQL + ",47 ," + idlote + ")";
                                break;

                        } //del switch selecct

                        Debug.Print(sSQL);
                        int filas = -1;
                        // Each row is inserted on its own statement, so rows written before a
                        // failure are kept.
                        clsAccesoDatosSQL.ejecutaSQLEjecucion(sSQL, cadenaconexionproyecto, ref filas, false);
                        progreso.Increment(1);
                        // Lets the form repaint and update the progress bar during a long loop.
                        Application.DoEvents();

                    } //for each


                } //si tiene datos
            }
            catch (Exception ex)
            {
                // The first failing row ends the loop; remaining rows are not inserted and the
                // exception is not rethrown.
                LibreriaCadenaProduccion.TXT.clsFormato.escribir(ref pizarra, "Error al isertar los datos del episodio" + ex.ToString());
            }
        }

        public System.Data.DataTable obtenerEpisodiosHosp(int idlote, int numhistoria, string fecha, string cadenaConexionProyecto)
        {
            DataTable circuito = new DataTable();

            string ssql;
            try
            {
                // Returns episodes whose range contains fecha, most recent start first; the
                // comparison runs on whatever format the string fecha has against the stored
                // columns.
                ssql = " Select [numhistoria] ,[area] ,[episodio] ,[servicio]  ,[fechaInicio]"
                + "  ,[fechaFin]  ,[codigo_servicio]  FROM EPISODIOS "
                + " where  fechainicio <= '" + Escapar(fecha) + "'  and fechafin >= '" + Escapar(fecha) + "' and numhistoria = " + numhistoria + " and idlote =" + idlote + " order by fechainicio desc ";

                // The table created above is replaced by the returned one, so the initial
                // DataTable only matters if this call throws.
                circuito = clsAccesoDatosSQL.ejecutarSQLDirectaTable(ssql, cadenaConexionProyecto);
                return circuito;
            }
            catch (Exception ex)
            {
                Debug.Print("error al leer los datos de los episodios");
                throw;
            }
        }
        /// <summary>
        /// The range filter widens fecha to the whole day, so for a day D any episode that starts
        /// by D 23:59:59 and ends at D 00:00:00 or later matches.
        /// </summary>
        public System.Data.DataTable obtenerEpisodiosArea(int idlote, int numhistoria, string fecha, string area, string cadenaConexionProyecto)
        {
            DataTable circuito = new DataTable();

            string ssql;
            try
            {
                // The join keeps only episodes whose servicio matches a service abbreviation and
                // adds its idservicio; DISTINCT drops duplicates if several services share an
                // abbreviation.
                ssql = "Select distinct [numhistoria] ,[area],[episodio],[servicio] ,[fechaInicio] ,[fechaFin] ,[idservicio] from EPISODIOS e, servicios s where e.servicio = s.Abreviatura and fechainicio <= '" + Escapar(fecha) + " 23:59:59' and fechafin >= '" + Escapar(fecha) + " 00:00:00' and numhistoria = " + numhistoria + " and idlote = @idlote and area = @area order by episodio,fechainicio desc ";
                using (var adaptador = new SqlDataAdapter(ssql, cadenaConexionProyecto))
                {
                    // Lot and area go in as parameters, unlike the history number and date, which
                    // are placed in the text.
                    adaptador.SelectCommand.Parameters.AddWithValue("@idlote", idlote);
                    adaptador.SelectCommand.Parameters.AddWithValue("@area", area);
                    // Fill opens and closes the connection itself, and the using block disposes
                    // the adapter afterwards.
                    adaptador.Fill(circuito);
                }

                return circuito;
            }
            catch (Exception ex)
            {
                  Debug.Print("error al leer los datos de los episodios");
                  throw;
            }
        }

        
    }
    
}
