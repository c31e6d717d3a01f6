/*
 * Declares the reads from the hospital information system that SIP correction needs, each given
 * its own connection string. Patient data for a SIP code is written into a ClsSIP passed by ref.
 * Hospitalization, outpatient and emergency episodes of an NHC come back as DataTables.
 */
using System.Data;
using Microsoft.VisualBasic;

namespace correccionDigi
{
    /// <summary>SIP data in the hospital information system.</summary>
    public interface IdatosSIPOracle
    {
        /// <summary>
        /// Problems found in the histories are returned through mensajeEror, which is passed by
        /// ref.
        /// </summary>
        void comprobarEstadoIncialHistorias(Collection historias, ref string mensajeEror, string cadenaconexionOracle);
        void obtenerdatosFip(ref ClsSIP DatosSip, string sip, string cadenaConexionOracle);
        void obtenerdatosSip(ref ClsSIP DatosSip, string sip, string cadenaConexionOracle);
        DataTable obtenerdatosEpisodiosHospitalizacion(string nhc, string cadenaConexionOracle);
        DataTable obtenerdatosEpisodiosConsultas(string nhc, string cadenaConexionOracle);
        DataTable obtenerdatosEpisodiosUrgencias(string nhc, string cadenaConexionOracle);
    }
}
