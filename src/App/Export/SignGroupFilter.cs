using DiagramDesigner.Klassen;

namespace App.Export
{
    /// <summary>
    /// Keeps one sign, to find the data points of that sign: once for the highest counter, once for
    /// the points to number.
    /// </summary>
    public sealed class SignGroupFilter
    {
        public string Vorzeichen;

        public bool MatchesForMaximum(ExcelExport_Datenpunkt point)
        {
            return point.Vorzeichen == Vorzeichen;
        }

        public bool MatchesForNumbering(ExcelExport_Datenpunkt point)
        {
            return point.Vorzeichen == Vorzeichen;
        }
    }
}
