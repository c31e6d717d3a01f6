/*
 * Drives clsRegistrosRojos as a cursor over 25 rows whose ID column holds d0 to d24, installed
 * with reincio before each test. Paso asserts that every move succeeds and then reads the ID of
 * the row where the cursor landed.
 */
using System.Collections.Generic;
using System.Data;
using System.Linq;
using Xunit;

namespace correccionDigi.Tests
{
    public class RegistrosRojosTests
    {
        readonly clsRegistrosRojos cursor = new clsRegistrosRojos();
        List<DataRow> filas;

        public RegistrosRojosTests()
        {
            var tabla = new DataTable();
            tabla.Columns.Add("ID");
            for (int i = 0; i < 25; i++)
                tabla.Rows.Add("d" + i);
            filas = tabla.Rows.Cast<DataRow>().ToList();
            cursor.reincio(ref filas);
        }

        string Paso(int direccion)
        {
            Assert.True(cursor.indice_mover(direccion));
            return cursor.indice_campo("ID");
        }

        [Fact]
        public void los_pasos_se_detienen_en_los_extremos()
        {
            // Direction codes as traced: 1 is the next row, 0 stays, 3 and 2 jump 20 rows forward
            // or back, 5 is the last row and 4 the first. Jumps clamp at the ends, so d20 plus 20
            // stops at d24 and d4 minus 20 stops at d0, and each still returns true.
            Assert.Equal("d0", Paso(1));
            Assert.Equal("d0", Paso(0));
            Assert.Equal("d20", Paso(3));
            Assert.Equal("d24", Paso(3));
            Assert.Equal("d24", Paso(1));
            Assert.Equal("d4", Paso(2));
            Assert.Equal("d0", Paso(2));
            Assert.Equal("d24", Paso(5));
            Assert.Equal("d0", Paso(4));
        }

        [Fact]
        public void se_situa_en_una_fila_por_su_ID_y_sin_filas_no_hay_donde_estar()
        {
            // registro_buscaID returns the matching rows as a List<DataRow>, and indice_busca
            // turns the row into the position that indice_situa needs.
            var encontradas = (List<DataRow>)cursor.registro_buscaID("d7");
            var fila = encontradas.Single();
            cursor.indice_situa(cursor.indice_busca(ref fila));
            Assert.Equal("d8", Paso(1));
            Assert.Empty((List<DataRow>)cursor.registro_buscaID("x"));

            // An empty set leaves no current row, so moves in either direction return false.
            var ninguna = new List<DataRow>();
            cursor.reincio(ref ninguna);
            Assert.Equal(0, cursor.RowCount());
            Assert.False(cursor.indice_mover(1));
            Assert.False(cursor.indice_mover(-1));
        }
    }
}
