namespace App.Export
{
    /// <summary>
    /// One cable of a block: the columns of the Kabel table (NR, Vorzeichen, Zaehler, ... Verbraucher).
    /// The cable number NR is reached under several names (Nr, GUID, Rl, nr, Id, SetId, GetNumber ...); all
    /// of them read or write the same field.
    /// </summary>
    public sealed class Cable
    {
        string _NR;
        string _Vorzeichen;
        string _Zähler;
        string _Funktion;
        string _StartPunkt;
        string _Typ;
        string _Querschnitt;
        string _Spannung;
        string _Strom;
        string _Leistung;
        string _Länge;
        string _Bemerkung;
        string _Sonstiges;
        string _Gruppe;
        bool _Verbraucher;

        public Cable()
        {

        }
        public string Nr { get { return _NR; } set { _NR = value; } }
        public string GUID { get { return _NR; } set { _NR = value; } }
        public string Rl { get { return _NR; } set { _NR = value; } }
        public string Vorzeichen { get { return _Vorzeichen; } set { _Vorzeichen = value; } }
        public string Zähler { get { return _Zähler; } set { _Zähler = value; } }
        public string Funktion { get { return _Funktion; } set { _Funktion = value; } }
        public string StartPunkt { get { return _StartPunkt; } set { _StartPunkt = value; } }
        public string Typ { get { return _Typ; } set { _Typ = value; } }
        public string Querschnitt { get { return _Querschnitt; } set { _Querschnitt = value; } }
        public string Spannung { get { return _Spannung; } set { _Spannung = value; } }
        public string Strom { get { return _Strom; } set { _Strom = value; } }
        public string Leistung { get { return _Leistung; } set { _Leistung = value; } }
        public string Länge { get { return _Länge; } set { _Länge = value; } }
        public string Bemerkung { get { return _Bemerkung; } set { _Bemerkung = value; } }
        public string Sonstiges { get { return _Sonstiges; } set { _Sonstiges = value; } }
        public string Gruppe { get { return _Gruppe; } set { _Gruppe = value; } }
        /// <summary>
        /// Stored as "X" or empty in the database; true marks a consumer cable.
        /// </summary>
        public bool Verbraucher { get { return _Verbraucher; } set { _Verbraucher = value; } }
        public string GetNR() { return _NR; }
        public void SetNR(string value) { _NR = value; }
        public string GetId() { return _NR; }
        public string GetNumber() { return _NR; }
        public string GetRl() { return _NR; }
        public void SetId(string value) { _NR = value; }
        public void SetExportId(string value) { _NR = value; }
        public void SetKey(string value) { _NR = value; }

    }
}
