namespace App.Export
{
    /// <summary>
    /// The file picked in FileBrowserWindow: its function text and its path.
    /// </summary>
    public sealed class BrowseResult
    {
        string _Funktion;
        string _Pfad;

        public BrowseResult()
        {

        }
        public string Funktion { get { return _Funktion; } set { _Funktion = value; } }
        public string Pfad { get { return _Pfad; } set { _Pfad = value; } }

    }
}
