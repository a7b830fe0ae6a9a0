using System.Collections.Generic;
using System.Reflection;
using System.Text;
using DiagramDesigner.Klassen;

namespace App.Export
{
    /// <summary>
    /// Removes rows that repeat an earlier row of the same list in every column. The first row of
    /// each kind stays where it is, so the order of the list is kept.
    /// </summary>
    public sealed class ListCompactor
    {
        public ListCompactor()
        {

        }
        public List<ExcelExport_Kabel> Compact(List<ExcelExport_Kabel> rows)
        {
            return CompactRows(rows);
        }
        public List<ExcelExport_Artikel> Compact(List<ExcelExport_Artikel> rows)
        {
            return CompactRows(rows);
        }
        public List<ExcelExport_Betriebsmittel> CompactEquipment(List<ExcelExport_Betriebsmittel> rows)
        {
            return CompactRows(rows);
        }

        private static List<T> CompactRows<T>(List<T> rows)
        {
            List<T> result = new List<T>();
            HashSet<string> seen = new HashSet<string>();
            PropertyInfo[] columns = typeof(T).GetProperties();
            foreach (T row in rows)
            {
                // The key joins every column; the separator keeps "a"+"bc" apart from "ab"+"c".
                StringBuilder key = new StringBuilder();
                foreach (PropertyInfo column in columns)
                {
                    object value = column.GetValue(row, null);
                    key.Append(value == null ? "\u0001" : value.ToString()).Append('\u0000');
                }
                if (seen.Add(key.ToString()))
                {
                    result.Add(row);
                }
            }
            return result;
        }

    }
}
