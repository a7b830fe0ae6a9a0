namespace App.Export
{
    /// <summary>
    /// The working copy of a cable that CableEditorWindow2 edits; the caller fills it, passes it by ref and
    /// copies the fields back. Id holds the start point of the cable (Cable.StartPunkt).
    /// </summary>
    public sealed class CableData
    {
        string _Vorzeichen;
        string _Zähler;
        string _Funktion;
        string _Id;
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

        public CableData()
        {

        }
        public string Vorzeichen { get { return _Vorzeichen; } set { _Vorzeichen = value; } }
        public string Zähler { get { return _Zähler; } set { _Zähler = value; } }
        public string Funktion { get { return _Funktion; } set { _Funktion = value; } }
        public string Id { get { return _Id; } set { _Id = value; } }
        public string Typ { get { return _Typ; } set { _Typ = value; } }
        public string Querschnitt { get { return _Querschnitt; } set { _Querschnitt = value; } }
        public string Spannung { get { return _Spannung; } set { _Spannung = value; } }
        public string Strom { get { return _Strom; } set { _Strom = value; } }
        public string Leistung { get { return _Leistung; } set { _Leistung = value; } }
        public string Länge { get { return _Länge; } set { _Länge = value; } }
        public string Bemerkung { get { return _Bemerkung; } set { _Bemerkung = value; } }
        public string Sonstiges { get { return _Sonstiges; } set { _Sonstiges = value; } }
        public string Gruppe { get { return _Gruppe; } set { _Gruppe = value; } }
        public bool Verbraucher { get { return _Verbraucher; } set { _Verbraucher = value; } }
        /// <summary>
        /// The start point under the method name the plant windows use; the same field as Id.
        /// </summary>
        public string StartPoint() { return _Id; }
        public void StartPoint(string value) { _Id = value; }

    }
}
