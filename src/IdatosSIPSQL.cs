/*
 * Declares the work done against the production database for one batch, identified by idlote. It
 * writes SIP, FIP and episode data. It reads the batch's histories into a Collection passed by
 * ref. It reads stored episodes of a history by date, either hospital episodes or those of a given
 * area. Some methods also take WinForms controls, so an implementation can write messages and
 * progress to the screen while it runs.
 */
using System.Data;
using System.Windows.Forms;
using Microsoft.VisualBasic;

namespace correccionDigi
{
    /// <summary>SIP data in the production database.</summary>
    public interface IdatosSIPSQL
    {
        void actualizarDatosSipProduccion(int idlote, ClsSIP sip, string cadenaconexion);
        void actualizarDatosFIPProduccion(int idlote, ClsSIP sip, string cadenaconexion);
        void obtenerHistoriasLote(ref Collection historiaslote, int idlote, string cadenaconexionproyecto, RichTextBox pizarra);
        /// <summary>
        /// The episodes table is written under the category named by tipoEpisodio; pizarra and
        /// progreso are passed by ref for screen feedback.
        /// </summary>
        void actualizarEpisodiosProduccion(int idlote, DataTable episodios, string tipoEpisodio, string cadenaconexionproyecto, ref RichTextBox pizarra, ref ProgressBar progreso);
        DataTable obtenerEpisodiosHosp(int idlote, int numhistoria, string fecha, string cadenaConexionProyecto);
        DataTable obtenerEpisodiosArea(int idlote, int numhistoria, string fecha, string area, string cadenaConexionProyecto);
    }
}
