/*
 * Checks the two SIP data classes. clsDatosSipOracle reads patients, histories and episodes from a
 * SQLite file built once in the static constructor. ClsDAtosSipSQL reads and writes the batch
 * documents and episodes in the project database. Several tests feed one class's output into the
 * other, so the HIS rows inserted here fix every expected number below.
 */
using System.Collections.Generic;
using System.Data;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using Microsoft.VisualBasic;
using Mono.Data.Sqlite;
using Xunit;
using static correccionDigi.Tests.Entorno;

namespace correccionDigi.Tests
{
    public class DatosSipTests
    {
        static readonly string his = Path.Combine(Carpeta, "his.db");
        /// <summary>
        /// Points the HIS class at the SQLite file built below, giving it a user and password in
        /// the same string.
        /// </summary>
        static readonly string cadenaHis = "Data Source=" + his + ";User Id=his;Password=his";
        /// <summary>
        /// The project database's connection string is the general one with Produccion replaced by
        /// HISTORIAS.
        /// </summary>
        static readonly string cadenaProyecto = Cadena.Replace("Produccion", "HISTORIAS");
        readonly IdatosSIPOracle oracle = new clsDatosSipOracle();
        readonly IdatosSIPSQL produccion = new ClsDAtosSipSQL();

        /// <summary>
        /// Runs once, before the first test, so every test sees the same HIS rows.
        /// </summary>
        static DatosSipTests()
        {
            using (var conexion = new SqliteConnection("Data Source=" + his))
            {
                conexion.Open();
                // The schema comes from his_schema.sql; the inserted rows fix what the asserts
                // expect. Client 1 has two type-2 episodes, one type-3 episode, and a type-1
                // episode with no end date. Client 2 has no episodes, and client 3 has one type-2
                // episode.
                new SqliteCommand(File.ReadAllText(Path.Combine(Raiz, "stubs", "LibreriaCadenaProduccion", "his_schema.sql")) + @";
                    insert into clientes values (1, '555', 'JUAN', 'RUIZ', null), (2, '666', 'SARA', null, 'GIL'), (3, '777', 'EVA', null, 'SOL');
                    insert into hc values (7001, 1, 1, 46, 1, 2), (7002, 2, 1, 49, 3, 1), (7003, 3, 1, 46, 1, 2);
                    insert into tipo_episodio values (1, 'URGENCIAS'), (2, 'CONSULTAS'), (3, 'HOSPITALIZACION');
                    insert into servicios values (10, 'CAR', 5);
                    insert into cex values (100, 10);
                    insert into ingresos values (200, 1, 10);
                    insert into episodios values (1000, 1, 100, 2, '2020-03-01', '09:00', '2020-03-01', '10:00'),
                        (1001, 1, 100, 2, '2023-05-01', '09:00', '2023-05-02', '10:00'),
                        (1002, 1, 200, 3, '2022-01-01', '09:00', '2022-01-09', '10:00'),
                        (1003, 1, 0, 1, '2021-01-01', '09:00', null, null),
                        (1004, 3, 100, 2, '2020-06-01', '09:00', '2020-06-02', '10:00');", conexion).ExecuteNonQuery();
            }
            // Service 10 'CAR' is also added to the production database; the episodes test expects
            // CAR 10 on its rows.
            Ejecutar("insert into servicios (idservicio, Abreviatura) values (10, 'CAR')");
        }

        [Fact]
        public void datos_del_paciente_y_sus_episodios_por_SIP_en_el_HIS()
        {
            var fip = new ClsSIP();
            oracle.obtenerdatosFip(ref fip, "555", cadenaHis);
            // A missing surname comes back as "", and obtenerdatosFip leaves the episode null.
            Assert.Equal((7001, "JUAN", "RUIZ", ""), (fip._numhistoria, fip._nombre, fip._apellido1, fip._apellido2));
            Assert.Null(fip._Episodio);

            var sip = new ClsSIP();
            oracle.obtenerdatosSip(ref sip, "555", cadenaHis);
            // Of client 1's two type-2 episodes, the 2023 one (1001) is chosen, together with its
            // dates and service.
            Assert.Equal((7001, "1001", "2023-05-01", "2023-05-02", 10, "CAR"), (sip._numhistoria, sip._Episodio, sip._fecdocu, sip._fechatermino, sip._codigo_servicio, sip._desc_servicio));
            oracle.obtenerdatosSip(ref sip, "777", cadenaHis);
            Assert.Equal(("1004", "2020-06-01", "2020-06-02"), (sip._Episodio, sip._fecdocu, sip._fechatermino));

            // Consultations come back newest first; hospitalization and emergency each yield the
            // single matching episode.
            Assert.Equal(new[] { 1001L, 1000L }, oracle.obtenerdatosEpisodiosConsultas("7001", cadenaHis).Rows.Cast<DataRow>().Select(f => (long)f["epis_pk"]));
            Assert.Equal(1002L, oracle.obtenerdatosEpisodiosHospitalizacion("7001", cadenaHis).Rows.Cast<DataRow>().Single()["epis_pk"]);
            Assert.Equal(1003L, oracle.obtenerdatosEpisodiosUrgencias("7001", cadenaHis).Rows.Cast<DataRow>().Single()["epis_pk"]);
        }

        [Fact]
        public void los_huecos_del_HIS_y_un_HIS_inalcanzable()
        {
            var sip = new ClsSIP { _nombre = "sin tocar" };
            oracle.obtenerdatosSip(ref sip, "666", cadenaHis);
            // Client 2 has no episode and 999 does not exist; in both cases obtenerdatosSip leaves
            // the object untouched.
            Assert.Equal("sin tocar", sip._nombre);
            oracle.obtenerdatosSip(ref sip, "999", cadenaHis);
            Assert.Equal("sin tocar", sip._nombre);
            oracle.obtenerdatosFip(ref sip, "666", cadenaHis);
            Assert.Equal((7002, "SARA", "", "GIL"), (sip._numhistoria, sip._nombre, sip._apellido1, sip._apellido2));

            // With an unreachable database each episode query returns null instead of throwing.
            string inalcanzable = "Data Source=/no/existe/his.db";
            Assert.Null(oracle.obtenerdatosEpisodiosConsultas("7001", inalcanzable));
            Assert.Null(oracle.obtenerdatosEpisodiosHospitalizacion("7001", inalcanzable));
            Assert.Null(oracle.obtenerdatosEpisodiosUrgencias("7001", inalcanzable));
        }

        [Fact]
        public void comprobarEstadoIncialHistorias_explica_cada_historia_que_no_se_puede_exportar()
        {
            // A VB Collection is 1-based, so historias[1] below is history 7001.
            var historias = new Collection { new ClshistoriaImp(1, "7001"), new ClshistoriaImp(1, "7002"), new ClshistoriaImp(1, "7009") };
            string mensaje = "";
            oracle.comprobarEstadoIncialHistorias(historias, ref mensaje, cadenaHis);
            // Each failed check of 7002 adds its own line, and the unknown 7009 gets a not-found
            // line. The valid 7001 adds nothing.
            Assert.Equal("\r\nError estado historia7002 no es disponible\r\n"
                + "\r\nError estado historia7002 no es con carpeta\r\n"
                + "\r\nla historia7002 con coleccion 49 no es coleccion exportable\r\n"
                + "Error no se encuentra estado historia7009", mensaje);
            var primera = (ClshistoriaImp)historias[1];
            // The check also copies collection, state and type from the hc row into each history
            // it finds.
            Assert.Equal((46, 1, 2), (primera._coleccion_historia, primera._estado_historia, primera._tipo_historia));
        }

        [Fact]
        public void historias_del_lote_y_datos_SIP_en_produccion()
        {
            // Pages have NHCs 0, 0 and 30001. The two zero pages yield a single "0" history.
            var lote = NuevoLote(0, 0, 30001);
            Ejecutar("update documentos set sip = 555 where idlote = @id and pagina < 3", ("@id", lote.Id));
            var historias = new Collection();
            EnUI(() => produccion.obtenerHistoriasLote(ref historias, lote.Id, cadenaProyecto, new RichTextBox()));
            Assert.Equal(new[] { "0", "30001" }, historias.Cast<ClshistoriaImp>().Select(h => h._numhistoria));

            var sip = new ClsSIP();
            oracle.obtenerdatosSip(ref sip, "555", cadenaHis);
            sip._sip = "555";
            sip._apellido2 = "O'NEIL";
            // Only pages with sip 555 get the HIS data; the apostrophe in O'NEIL is stored as
            // typed, and page 3 keeps 30001.
            produccion.actualizarDatosSipProduccion(lote.Id, sip, cadenaProyecto);
            Assert.Equal(7001L, Valor("select NumHistoria from documentos where IdDocumento = @id", ("@id", lote.Ids[1])));
            Assert.Equal("O'NEIL|1001|2023-05-01|10|CAR", Valor("select apellido2 || '|' || numicu || '|' || fechainicio || '|' || CodServicioPAED || '|' || servicio from documentos where IdDocumento = @id", ("@id", lote.Ids[0])));
            Assert.Equal(30001L, Valor("select NumHistoria from documentos where IdDocumento = @id", ("@id", lote.Ids[2])));

            sip._numhistoria = 7777;
            sip._nombre = "JUANA";
            produccion.actualizarDatosFIPProduccion(lote.Id, sip, cadenaProyecto);
            Assert.Equal("7777 JUANA", Valor("select NumHistoria || ' ' || nombre from documentos where IdDocumento = @id", ("@id", lote.Ids[0])));
            sip._sip = "SIP555";
            // With a non-numeric sip both updates throw.
            Assert.ThrowsAny<System.Exception>(() => produccion.actualizarDatosSipProduccion(lote.Id, sip, cadenaProyecto));
            Assert.ThrowsAny<System.Exception>(() => produccion.actualizarDatosFIPProduccion(lote.Id, sip, cadenaProyecto));

            var pizarra = EnUI(() => new RichTextBox());
            // With an unreachable server the read does not throw; it writes an error naming the
            // batch into the RichTextBox.
            EnUI(() => produccion.obtenerHistoriasLote(ref historias, lote.Id, "Data Source=localhost,1;Connect Timeout=1", pizarra));
            Assert.Contains("Error al leer los datos de la historias del lote " + lote.Id, EnUI(() => pizarra.Text));
        }

        [Fact]
        public void episodios_del_HIS_a_produccion_y_su_consulta_por_fecha()
        {
            var lote = NuevoLote(7001);
            var pizarra = EnUI(() => new RichTextBox());
            var progreso = EnUI(() => new ProgressBar());
            EnUI(() =>
            {
                // Loads the three kinds of client 1's episodes into the batch. An empty
                // RichTextBox afterwards means no errors were logged.
                produccion.actualizarEpisodiosProduccion(lote.Id, oracle.obtenerdatosEpisodiosConsultas("7001", cadenaHis), "CEX", cadenaProyecto, ref pizarra, ref progreso);
                produccion.actualizarEpisodiosProduccion(lote.Id, oracle.obtenerdatosEpisodiosHospitalizacion("7001", cadenaHis), "HOSP", cadenaProyecto, ref pizarra, ref progreso);
                produccion.actualizarEpisodiosProduccion(lote.Id, oracle.obtenerdatosEpisodiosUrgencias("7001", cadenaHis), "URG", cadenaProyecto, ref pizarra, ref progreso);
            });
            Assert.Equal((1, 2), EnUI(() => (progreso.Value, progreso.Maximum)));
            Assert.Equal("", EnUI(() => pizarra.Text));
            // Consultation and hospitalization episodes take service CAR 10, while the emergency
            // episode is stored as URG 47.
            Assert.Equal("CEX 1000 CAR 10,CEX 1001 CAR 10,HOSP 1002 CAR 10,URG 1003 URG 47", Valor("select group_concat(area || ' ' || episodio || ' ' || servicio || ' ' || codigo_servicio) from (select * from EPISODIOS where idlote = @id order by episodio)", ("@id", lote.Id)));

            // 2022-01-05 falls inside episode 1002's stay, so that episode is returned.
            var hosp = produccion.obtenerEpisodiosHosp(lote.Id, 7001, "2022-01-05", cadenaProyecto);
            Assert.Equal(1002L, hosp.Rows.Cast<DataRow>().Single()["episodio"]);
            var area = produccion.obtenerEpisodiosArea(lote.Id, 7001, "2023-05-01", "CEX", cadenaProyecto);
            // The area query matches 1001's start date in CEX. The same date under HOSP, or under
            // another batch, returns no rows.
            Assert.Equal((1001L, 10L), (area.Rows[0]["episodio"], area.Rows[0]["idservicio"]));
            Assert.Empty(produccion.obtenerEpisodiosArea(lote.Id, 7001, "2023-05-01", "HOSP", cadenaProyecto).Rows);
            Assert.Empty(produccion.obtenerEpisodiosArea(lote.Id + 1, 7001, "2023-05-01", "CEX", cadenaProyecto).Rows);
        }
    }
}
