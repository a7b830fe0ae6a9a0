using DiagramDesigner.Klassen;

namespace App.Export
{
    /// <summary>
    /// Keeps one export row, to find the devices that carry its identification: installation, sign
    /// and counter.
    /// </summary>
    public sealed class AnlageRowContext
    {
        public ExcelExport_Betriebsmittel Item;

        public bool MatchesItemIds(DeviceItem device)
        {
            return device.Anlage == Item.Anlage && device.Betriebsmittel_Vorzeichen == Item.Vorzeichen
                && device.Zaehler == Item.Zähler;
        }
    }
}
