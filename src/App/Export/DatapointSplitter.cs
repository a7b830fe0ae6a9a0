using System;
using System.Collections.Generic;
using System.Linq;
using System.Text.RegularExpressions;
using DiagramDesigner.Klassen;

namespace App.Export
{
    /// <summary>
    /// Splits the sign and the counter of a data point into their text and number runs, each
    /// run converted by Selector, for the natural sort.
    /// </summary>
    public sealed class DatapointSplitter
    {
        public Func<string, object> Selector;

        public IEnumerable<object> SplitSign(ExcelExport_Datenpunkt point)
        {
            return Regex.Split(point.Vorzeichen ?? string.Empty, "([0-9]+)").Select(Selector);
        }

        public IEnumerable<object> SplitMeter(ExcelExport_Datenpunkt point)
        {
            return Regex.Split(point.Zähler ?? string.Empty, "([0-9]+)").Select(Selector);
        }
    }
}
