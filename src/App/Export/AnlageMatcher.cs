namespace App.Export
{
    /// <summary>
    /// Keeps one installation code, to find the device sums of that installation.
    /// </summary>
    public sealed class AnlageMatcher
    {
        public string Anlage;

        public bool MatchesAnlage(DeviceItem item)
        {
            return item.Anlage == Anlage;
        }
    }
}
