namespace App.Export
{
    /// <summary>
    /// Vorgaben der Listenbearbeitung (Vorzeichen, Zähler, Art, Protokoll, Typ, Gruppe), die das
    /// Fenster beim Schließen zurückschreibt.
    /// </summary>
    public sealed class SelectionDefaults
    {
        public string Sign { get; set; }

        public string Counter { get; set; }

        public string Kind { get; set; }

        public string Protocol { get; set; }

        public string Type { get; set; }

        public string Group { get; set; }
    }
}
