using DiagramDesigner.Klassen;

namespace App.Export
{
    /// <summary>
    /// Keeps one sign, to find the cables of that sign.
    /// </summary>
    public sealed class VorzeichenCounterScope
    {
        public string Sign;

        public bool Matches(ExcelExport_Kabel cable)
        {
            return cable.Vorzeichen == Sign;
        }
    }
}
