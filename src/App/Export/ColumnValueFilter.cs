using System;
using System.Reflection;
using DiagramDesigner.Klassen;

namespace App.Export
{
    /// <summary>
    /// Keeps one column filter of a property expression and the article property it names;
    /// IsDifferentValue is true for the rows whose value differs from the filter value, which
    /// the caller then drops.
    /// </summary>
    public class ColumnValueFilter
    {
        public ExportWindow2.ColumnFilter Holder;
        public PropertyInfo Property;

        public bool IsDifferentValue(ExcelExport_Artikel row)
        {
            return Convert.ToString(Property.GetValue(row, null)) != Holder.Value2();
        }
    }
}
