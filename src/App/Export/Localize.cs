namespace App.Export
{
    /// <summary>
    /// Resource class whose resources are not part of this source: each entry gives its own name.
    /// </summary>
    public static class Localize
    {
        public static string Schemaliste_positon { get { return "Schemaliste_positon"; } }
        public static string Schemaliste_position_projekt { get { return "Schemaliste_position_projekt"; } }
        public static string Schemaliste_position_funktionsliste { get { return "Schemaliste_position_funktionsliste"; } }
        public static string Schemaliste_postion_liste { get { return "Schemaliste_postion_liste"; } }
        public static string dszyquixtl { get { return "dszyquixtl"; } }
        public static string biujgpskto { get { return "biujgpskto"; } }
    }
}
