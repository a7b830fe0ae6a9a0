namespace App.Export
{
    /// <summary>
    /// A connector row as the page table stores it: the CategoryRecord columns plus the raw pixel
    /// position and length, kept as the text of the columns.
    /// </summary>
    public sealed class ConnectionRecord : CategoryRecord
    {
        string _Pixel_X;
        string _Pixel_Y;
        string _Länge;

        public ConnectionRecord()
        {

        }
        public string Pixel_X { get { return _Pixel_X; } set { _Pixel_X = value; } }
        public string Pixel_Y { get { return _Pixel_Y; } set { _Pixel_Y = value; } }
        public string Länge { get { return _Länge; } set { _Länge = value; } }
        /// <summary>
        /// The page of the connector; the same column as CategoryRecord.GetPageId.
        /// </summary>
        public string Seite2 { get { return GetPageId(); } set { SetPageId(value); } }
        /// <summary>
        /// The kind of connection; the same column as CategoryRecord.GetKind.
        /// </summary>
        public string Verbindungsart { get { return GetKind(); } set { SetArt(value); } }

    }
}
