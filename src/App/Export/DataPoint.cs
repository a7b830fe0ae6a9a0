namespace App.Export
{
    /// <summary>
    /// One data point (function) of a block: the columns of the Datenpunkt table. Column ID holds the
    /// block or product the point belongs to, column ZugehoerigeID the point's own GUID. Both are reached
    /// under several names (GetID and GetZugehoerigeId, Id, SetId, ParentId, SetGuid ...), each name on
    /// one of the two fields.
    /// </summary>
    public sealed class DataPoint
    {
        string _ID;
        string _ZugehoerigeID;
        string _Art;
        string _Kommunikation;
        string _Funktion;
        string _FunktionKurz;
        string _Signal;
        string _Vorzeichen;
        string _Zähler;
        string _Typ;
        string _Sonstiges;
        string _Bemerkung;
        string _Funktion_Funktionsliste;
        string _Zusatzfeld;
        string _Bezeichnung;

        public DataPoint()
        {

        }
        /// <summary>
        /// The point's own GUID (column ZugehoerigeID); a new point gets a fresh one.
        /// </summary>
        public string ID { get { return _ZugehoerigeID; } set { _ZugehoerigeID = value; } }
        /// <summary>
        /// The owner (column ID), written in the first column of the data point sheet and read back from it.
        /// </summary>
        public string GUID { get { return _ID; } set { _ID = value; } }
        public string Rl { get { return _ID; } set { _ID = value; } }
        public string Art { get { return _Art; } set { _Art = value; } }
        public string Kommunikation { get { return _Kommunikation; } set { _Kommunikation = value; } }
        public string Funktion { get { return _Funktion; } set { _Funktion = value; } }
        public string FunktionKurz { get { return _FunktionKurz; } set { _FunktionKurz = value; } }
        public string Signal { get { return _Signal; } set { _Signal = value; } }
        public string Vorzeichen { get { return _Vorzeichen; } set { _Vorzeichen = value; } }
        public string Zähler { get { return _Zähler; } set { _Zähler = value; } }
        public string Typ { get { return _Typ; } set { _Typ = value; } }
        public string Sonstiges { get { return _Sonstiges; } set { _Sonstiges = value; } }
        public string Bemerkung { get { return _Bemerkung; } set { _Bemerkung = value; } }
        public string Funktion_Funktionsliste { get { return _Funktion_Funktionsliste; } set { _Funktion_Funktionsliste = value; } }
        public string Zusatzfeld { get { return _Zusatzfeld; } set { _Zusatzfeld = value; } }
        public string Bezeichnung { get { return _Bezeichnung; } set { _Bezeichnung = value; } }
        /// <summary>
        /// GetID is the owner (column ID), GetZugehoerigeId the point's own GUID (column ZugehoerigeID).
        /// </summary>
        public string GetID() { return _ID; }
        public void SetID(string value) { _ID = value; }
        public string GetZugehoerigeId() { return _ZugehoerigeID; }
        public void SetZugehoerigeId(string value) { _ZugehoerigeID = value; }
        public string GetId() { return _ID; }
        public string GetRl() { return _ID; }
        public string GetParentId() { return _ZugehoerigeID; }
        public string getProjekt() { return _ZugehoerigeID; }
        public void SetId(string value) { _ID = value; }
        public void SetExportId(string value) { _ID = value; }
        public void SetKey(string value) { _ID = value; }
        public void ParentId(string value) { _ZugehoerigeID = value; }
        public void SetAnlage(string value) { _ZugehoerigeID = value; }
        public void SetIdentifier(string value) { _ZugehoerigeID = value; }
        public void SetGuid(string value) { _ZugehoerigeID = value; }

    }
}
