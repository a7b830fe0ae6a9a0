using DiagramDesigner.Klassen;

namespace App.Export
{
    /// <summary>
    /// Keeps one plant section, to find its group cables.
    /// </summary>
    public sealed class AnlageKeyGroupScope
    {
        public string Anlage;

        public bool Matches(ExcelExport_Kabel cable)
        {
            return cable.Anlage == Anlage;
        }
    }
}
