using DiagramDesigner.Klassen;

namespace App.Export
{
    /// <summary>
    /// Keeps one piece of equipment, to find its cables outside the marked cable group: a cable row
    /// carries the ID of the block it belongs to as its KabelID.
    /// </summary>
    public class CableIdMatcher
    {
        public ExcelExport_Betriebsmittel Item;

        public bool MatchesCableIds(ExcelExport_Kabel row)
        {
            return row.KabelID == Item.BetriebsmittelID && row.Gruppe != StringTable.Get(1641645842);
        }
    }
}
