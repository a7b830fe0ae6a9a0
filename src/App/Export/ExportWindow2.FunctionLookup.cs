namespace App.Export
{
    public sealed partial class ExportWindow2
    {
        /// <summary>
        /// Keeps the current equipment, to find the catalog record whose key is its function
        /// list entry.
        /// </summary>
        public sealed class FunctionLookup
        {
            public DeviceItem Current;

            public bool HasFunction(VdiRecord record)
            {
                return record.Schlüssel == Current.Funktion_Funktionsliste;
            }

            public bool MatchesFunction(VdiRecord record)
            {
                return record.Schlüssel == Current.Funktion_Funktionsliste;
            }
        }
    }
}
