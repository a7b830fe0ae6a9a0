using DiagramDesigner.Klassen;

namespace App.Export
{
    /// <summary>
    /// Keeps one piece of equipment, to find its data points: a data point row carries the ID of
    /// the block it belongs to as its DatenpunktID.
    /// </summary>
    public sealed class EquipmentDatapointMatcher
    {
        public ExcelExport_Betriebsmittel Equipment;

        public bool BelongsToEquipment(ExcelExport_Datenpunkt row)
        {
            return row.DatenpunktID == Equipment.BetriebsmittelID;
        }
    }
}
