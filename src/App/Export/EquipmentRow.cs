namespace App.Export
{
    /// <summary>
    /// Holds one device while its function key is looked up in the function list;
    /// MatchesFunctionKey is the match passed to FindAll and First.
    /// </summary>
    public sealed class EquipmentRow
    {
        public DeviceItem Device;

        public EquipmentRow()
        {

        }
        /// <summary>
        /// True for the function list entry whose key is the device's list function.
        /// </summary>
        public bool MatchesFunctionKey(VdiRecord entry) { return entry.Schlüssel == Device.Funktion_Funktionsliste; }

    }
}
