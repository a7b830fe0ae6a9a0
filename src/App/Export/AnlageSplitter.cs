using System.Collections.Generic;
using DiagramDesigner.Klassen;

namespace App.Export
{
    /// <summary>
    /// Splits the plant designation of a cable for the natural sort, as DatapointSplitter does.
    /// </summary>
    public sealed class AnlageSplitter : DatapointSplitter
    {
        public IEnumerable<object> SplitAnlage(ExcelExport_Kabel cable)
        {
            return SortKeySelector.Split(cable.Anlage, Selector);
        }
    }
}
