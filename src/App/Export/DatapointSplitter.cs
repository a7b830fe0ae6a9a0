using System;
using System.Collections.Generic;
using DiagramDesigner.Klassen;

namespace App.Export
{
    /// <summary>
    /// Splits the sign and the counter of a data point into their text and number runs, each
    /// run converted by Selector, for the natural sort.
    /// </summary>
    public class DatapointSplitter
    {
        public Func<string, object> Selector;

        public IEnumerable<object> SplitSign(ExcelExport_Datenpunkt point)
        {
            return SortKeySelector.Split(point.Vorzeichen, Selector);
        }

        public IEnumerable<object> SplitMeter(ExcelExport_Datenpunkt point)
        {
            return SortKeySelector.Split(point.Zähler, Selector);
        }
    }
}
