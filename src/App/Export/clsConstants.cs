namespace App.Export
{
    /// <summary>
    /// Feste Kennungen der Bäume im Exportfenster: Arten der Einträge (FunktionItem), Datentypen
    /// der Datenpunkte (Art) und die Marke für entfernte Einträge.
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
