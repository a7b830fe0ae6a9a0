namespace App.Export
{
    /// <summary>
    /// Fixed identifiers of the trees in the export window: kinds of entries (FunktionItem), data types
    /// of the Datenpunkte (Art) and the mark for removed entries.
    /// </summary>
    public static class clsConstants
    {
        public const string VF = "VF";
        public const string SVF = "SVF";
        public const string DaTe_AB = "DaTe_AB";

        public const string AA = "AA";
        public const string AE = "AE";
        public const string BA = "BA";
        public const string BE = "BE";
        public const string ZE = "ZE";

        public const string gelöscht = "gelöscht";
    }
}
