using DiagramDesigner.Klassen;

namespace App.Export
{
    /// <summary>
    /// Keeps one plant section, to find its cables.
    /// </summary>
    public sealed class AnlageCableMatcher
    {
        public string Anlage;

        public bool MatchesAnlage(ExcelExport_Kabel cable)
        {
            return cable.Anlage == Anlage;
        }
    }
}
