namespace App.Export
{
    /// <summary>
    /// A five-column record of a sheet: its page, its identifier, two reference columns, a description and
    /// a kind. Connections (start, end, kind), linked sheets (sheet revision, product group, insert mark)
    /// and function groups (order, function group, text) all use this shape. The project file keys decide
    /// which name belongs to which column, so every alias below reads or writes one of these fields.
    /// </summary>
    public class CategoryRecord
    {
        string _SeitenID;
        string _ID;
        string _Start;
        string _Ende;
        string _Beschreibung;
        string _Art;

        public CategoryRecord()
        {

        }
        public string Beschreibung { get { return _Beschreibung; } set { _Beschreibung = value; } }
        public string GetSeitenID() { return _SeitenID; }
        public void SetSeitenID(string value) { _SeitenID = value; }
        public string GetID() { return _ID; }
        public void SetID(string value) { _ID = value; }
        public string GetStart() { return _Start; }
        public void SetStart(string value) { _Start = value; }
        public string GetEnde() { return _Ende; }
        public void SetEnde(string value) { _Ende = value; }
        public string GetArt() { return _Art; }
        public void SetArt(string value) { _Art = value; }
        public string GetPageId() { return _SeitenID; }
        public string GetId() { return _ID; }
        public string GetRecordId() { return _ID; }
        /// <summary>
        /// Start is the column written under the start key: connection start, sheet revision, order.
        /// </summary>
        public string GetStartId() { return _Start; }
        public string GetPrimaryText() { return _Start; }
        public string GetOrder() { return _Start; }
        public string GetSheetRevision() { return _Start; }
        /// <summary>
        /// Ende is the column written under the end key: connection end, product group, function group.
        /// </summary>
        public string GetEndId() { return _Ende; }
        public string GetSecondaryText() { return _Ende; }
        public string GetFunctionGroup() { return _Ende; }
        public string GetProductGroup() { return _Ende; }
        /// <summary>
        /// Art is the kind of connection, the insert mark of a linked sheet or the text of a function group.
        /// </summary>
        public string GetKind() { return _Art; }
        public string GetCategory() { return _Art; }
        public string GetText() { return _Art; }
        public string GetInsertMarker() { return _Art; }
        public void SetPageId(string value) { _SeitenID = value; }
        public void SetSeitenId(string value) { _SeitenID = value; }
        public void SetId(string value) { _ID = value; }
        public void SetConnectionId(string value) { _ID = value; }
        public void SetZiel(string value) { _Start = value; }
        public void SetSource(string value) { _Start = value; }
        public void SetQuelle(string value) { _Ende = value; }
        public void SetTarget(string value) { _Ende = value; }
        public void SetType(string value) { _Art = value; }

    }
}
