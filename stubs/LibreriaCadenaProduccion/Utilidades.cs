// Stands in for the maker's shared library LibreriaCadenaProduccion (not available here):
// its text-log and INI-file helpers that the program calls.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Windows.Forms;

namespace LibreriaCadenaProduccion.TXT
{
    public static class clsFormato
    {
        public static void escribir(ref RichTextBox pizarra, string texto)
        {
            pizarra.AppendText(texto + Environment.NewLine);
        }
    }
}

namespace LibreriaCadenaProduccion.INI
{
    public class clsIniArray
    {
        /// <summary>
        /// Writes key=value in the section of the INI file, creating file, section or key as
        /// needed and keeping every other line.
        /// </summary>
        public void IniWrite(string ruta, string seccion, string clave, string valor)
        {
            List<string> lineas = File.Exists(ruta) ? File.ReadAllLines(ruta).ToList() : new List<string>();
            string linea = clave + "=" + valor;
            int inicio = lineas.FindIndex(l => l.Trim().Equals("[" + seccion + "]", StringComparison.OrdinalIgnoreCase));
            if (inicio < 0)
            {
                lineas.Add("[" + seccion + "]");
                lineas.Add(linea);
            }
            else
            {
                int fin = inicio + 1;
                while (fin < lineas.Count && !lineas[fin].TrimStart().StartsWith("["))
                    fin++;
                int actual = lineas.FindIndex(inicio + 1, fin - inicio - 1, l => l.Split('=')[0].Trim().Equals(clave, StringComparison.OrdinalIgnoreCase));
                if (actual >= 0)
                    lineas[actual] = linea;
                else
                    lineas.Insert(fin, linea);
            }
            File.WriteAllLines(ruta, lineas);
        }
    }
}
