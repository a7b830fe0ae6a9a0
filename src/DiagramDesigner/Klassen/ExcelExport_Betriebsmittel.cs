namespace DiagramDesigner.Klassen
{
    /// <summary>
    /// Equipment labelling for one item, split into prefix, counter and text parts. Nothing here
    /// combines them into a single tag; the parts stay separate strings.
    /// </summary>
    public class ExcelExport_Betriebsmittel
    {
        string _Vorzeichen;
        string _Zähler;
        string _TechnischeAngabe;
        string _Funktionstext;
        string _Graviertext;
        string _Montageort;
        string _BetriebsmittelID;
        string _SeitenID;
        string _Anlage;
        string _AnlageBeschreibung;
        string _Gewerk;
        string _L_Anlage;
        string _L_Anlagenbeschreibung;

        public ExcelExport_Betriebsmittel()
        {

        }
        public string Vorzeichen { get { return _Vorzeichen; } set { _Vorzeichen = value; } }
        /// <summary>
        /// The counter is a string, so "01" and "1" remain distinct values. They also sort as text,
        /// which puts "10" before "2".
        /// </summary>
        public string Zähler { get { return _Zähler; } set { _Zähler = value; } }
        public string TechnischeAngabe { get { return _TechnischeAngabe; } set { _TechnischeAngabe = value; } }
        public string Funktionstext { get { return _Funktionstext; } set { _Funktionstext = value; } }
        public string Graviertext { get { return _Graviertext; } set { _Graviertext = value; } }
        public string Montageort { get { return _Montageort; } set { _Montageort = value; } }
        public string BetriebsmittelID { get { return _BetriebsmittelID; } set { _BetriebsmittelID = value; } }
        public string SeitenID { get { return _SeitenID; } set { _SeitenID = value; } }
        public string Anlage { get { return _Anlage; } set { _Anlage = value; } }
        public string AnlageBeschreibung { get { return _AnlageBeschreibung; } set { _AnlageBeschreibung = value; } }
        public string Gewerk { get { return _Gewerk; } set { _Gewerk = value; } }
        /// <summary>
        /// The L_ pair sits alongside Anlage and AnlageBeschreibung as separate values. Nothing
        /// here keeps the two pairs in sync.
        /// </summary>
        public string L_Anlage { get { return _L_Anlage; } set { _L_Anlage = value; } }
        public string L_Anlagenbeschreibung { get { return _L_Anlagenbeschreibung; } set { _L_Anlagenbeschreibung = value; } }

    }
}
