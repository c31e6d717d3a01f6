using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;

namespace correccionDigi
{
    /// <summary>
    /// Cursor over the pages with an uncorrected incidence (the red rows of frmCorreccion).
    /// </summary>
    public class clsRegistrosRojos
    {
        private List<DataRow> registros = new List<DataRow>();
        private int indice = -1;

        /// <summary>Starts the cursor over these rows, before the first one.</summary>
        public void reincio(ref List<DataRow> filas)
        {
            registros = filas;
            indice = -1;
        }

        public int RowCount()
        {
            return registros.Count;
        }

        public void indice_situa(int posicion)
        {
            indice = posicion;
        }

        public string indice_campo(string campo)
        {
            return registros[indice][campo].ToString();
        }

        /// <summary>
        /// Moves the cursor: 0/1 previous/next, 2/3 twenty rows back/forward, clamped at the ends,
        /// 4/5 first/last, -1 stays. Returns whether there is a row to stand on.
        /// </summary>
        public bool indice_mover(int direccion)
        {
            if (registros.Count == 0)
                return false;
            int ultimo = registros.Count - 1;
            switch (direccion)
            {
                case 0:
                    indice = Math.Max(indice - 1, 0);
                    break;
                case 1:
                    indice = Math.Min(indice + 1, ultimo);
                    break;
                case 2:
                    indice = indice > 20 ? indice - 20 : 0;
                    break;
                case 3:
                    indice = indice < ultimo - 20 ? indice + 20 : ultimo;
                    break;
                case 4:
                    indice = 0;
                    break;
                case 5:
                    indice = ultimo;
                    break;
            }
            return true;
        }

        public object registro_buscaID(string id)
        {
            return registros.Where(fila => fila["ID"].ToString() == id).ToList();
        }

        public int indice_busca(ref DataRow fila)
        {
            return registros.IndexOf(fila);
        }
    }
}
