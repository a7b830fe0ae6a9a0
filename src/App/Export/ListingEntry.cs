namespace App.Export
{
    /// <summary>
    /// One row of the listing tables of DataGridPage: a label, a value and a description. A row with all
    /// three empty is a spacer, a row with only a label a heading.
    /// </summary>
    public sealed class ListingEntry
    {
        string _Label;
        string _Value;
        string _Beschreibung;

        public ListingEntry()
        {

        }
        public string Label { get { return _Label; } set { _Label = value; } }
        public string Value { get { return _Value; } set { _Value = value; } }
        public string Beschreibung { get { return _Beschreibung; } set { _Beschreibung = value; } }

    }
}
