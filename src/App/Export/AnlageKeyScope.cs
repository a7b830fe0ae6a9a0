using DiagramDesigner.Klassen;

namespace App.Export
{
    /// <summary>
    /// Keeps one plant section, to find its group cables.
    /// </summary>
    public class AnlageKeyScope
    {
        public string Anlage;

        public bool Matches(ExcelExport_Kabel cable)
        {
            return cable.Anlage == Anlage;
        }
    }
}
