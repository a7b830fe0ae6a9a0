using System;
using System.Collections.Generic;
using System.Linq;
using System.Text.RegularExpressions;
using DiagramDesigner.Klassen;

namespace App.Export
{
    /// <summary>
    /// Splits the plant designation of a cable into its text and number runs, each run
    /// converted by Selector, for the natural sort.
    /// </summary>
    public sealed class AnlageSplitter
    {
        public Func<string, object> Selector;

        public IEnumerable<object> SplitAnlage(ExcelExport_Kabel cable)
        {
            return Regex.Split(cable.Anlage ?? string.Empty, "([0-9]+)").Select(Selector);
        }
    }
}
