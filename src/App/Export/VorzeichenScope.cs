using DiagramDesigner.Klassen;

namespace App.Export
{
    /// <summary>
    /// Keeps one sign within the section of its Parent matcher, to find the cables of that sign in
    /// that section.
    /// </summary>
    public sealed class VorzeichenScope
    {
        public AnlageCableMatcher Parent;
        public string Sign;

        public bool Matches(ExcelExport_Kabel cable)
        {
            return cable.Anlage == Parent.Anlage && cable.Vorzeichen == Sign;
        }
    }
}
