namespace App.Export
{
    /// <summary>
    /// Vor-BMK und BMK des Projekts, die die Sitzung zuletzt gesetzt hat (SetVorBmk/SetBmk).
    /// </summary>
    public static class BmkConstants
    {
        public static string VorBmkItem
        {
            get { return AppEnvironment2.nt().gbs(); }
        }

        public static string BmkItem
        {
            get { return AppEnvironment2.nt().gbu(); }
        }
    }
}
