namespace App.Export
{
    /// <summary>
    /// Defaults of the list editing (Vorzeichen, Zähler, Art, Protokoll, Typ, Gruppe) that the
    /// window writes back on closing.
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
