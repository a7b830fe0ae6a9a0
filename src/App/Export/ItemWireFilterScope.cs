using DiagramDesigner.Klassen;

namespace App.Export
{
    /// <summary>
    /// Keeps one piece of equipment, to find its cables in the marked cable group (the Gruppe value
    /// the cable sheet marks too). These are numbered per section.
    /// </summary>
    public sealed class ItemWireFilterScope
    {
        public ExcelExport_Betriebsmittel Item;

        public bool Matches(ExcelExport_Kabel row)
        {
            return row.KabelID == Item.BetriebsmittelID && row.Gruppe == StringTable.Get(1641645842);
        }
    }
}
