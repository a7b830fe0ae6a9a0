namespace App.Export
{
    /// <summary>
    /// Vor-BMK and BMK of the project, as the session last set them (SetVorBmk/SetBmk).
    /// </summary>
    public static class BmkConstants
    {
        public static string VorBmkItem
        {
            get { return AppEnvironment2.Instance().GetVorBmk(); }
        }

        public static string BmkItem
        {
            get { return AppEnvironment2.Instance().GetBmk(); }
        }
    }
}
