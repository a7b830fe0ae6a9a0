using DiagramDesigner.Klassen;

namespace App.Export
{
    /// <summary>
    /// Keeps one sign, to find the cables of that sign: once for the highest counter, once for the
    /// cables to number.
    /// </summary>
    public class AnlageGroupScope
    {
        public string Sign;

        public bool HasSign(ExcelExport_Kabel cable)
        {
            return cable.Vorzeichen == Sign;
        }

        public bool HasSignAlt(ExcelExport_Kabel cable)
        {
            return cable.Vorzeichen == Sign;
        }
    }
}
