/*
 * Carries one cable row for the Excel export. Every property stores and returns its value with no
 * checks, conversion or change notification. Querschnitt, Länge, Spannung, Strom and Leistung are
 * all text, so any string is accepted as given. Verbraucher is the only bool and reads false until
 * set. The cable's equipment context is a copy under the Betriebsmittel_ prefix, and K1 and K2 are
 * second names over KabelID and StartPunkt, so each pair always returns the same value.
 */
namespace DiagramDesigner.Klassen
{
    public class ExcelExport_Kabel
    {

        /// <summary>
        /// Shared by KabelID and K1. Writing K1 = "X" makes KabelID return "X" as well.
        /// </summary>
        string _KabelID;
        string _SeitenID;
        string _Vorzeichen;
        string _Zähler;
        string _Funktion;
        /// <summary>
        /// Shared by StartPunkt and K2, so changing either end name moves the other.
        /// </summary>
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
        /// <summary>
        /// Verbraucher is the only non-string field. An unset row reads false here but null in
        /// every other column.
        /// </summary>
        bool _Verbraucher;
        string _Anlage;
        string _AnlageBeschreibung;
        string _Gewerk;
        string _Betriebsmittel_Vorzeichen;
        string _Betriebsmittel_Zähler;
        string _Betriebsmittel_TechnischeAngabe;
        string _Betriebsmittel_Funktionstext;
        string _Betriebsmittel_Graviertext;
        string _Betriebsmittel_Montageort;
        string _Betriebsmittel_Artikel;
        string _L_Anlage;
        /// <summary>
        /// Stored on its own and not built from Vorzeichen and Zähler, so changing those leaves
        /// KabelKennzeichen as it was.
        /// </summary>
        string _KabelKennzeichen;

        /// <summary>
        /// The constructor sets nothing, so a new cable row has every string null, including K1 and
        /// K2.
        /// </summary>
        public ExcelExport_Kabel()
        {

        }
        public string KabelID { get { return _KabelID; } set { _KabelID = value; } }
        public string SeitenID { get { return _SeitenID; } set { _SeitenID = value; } }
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
        public bool Verbraucher { get { return _Verbraucher; } set { _Verbraucher = value; } }
        public string Anlage { get { return _Anlage; } set { _Anlage = value; } }
        public string AnlageBeschreibung { get { return _AnlageBeschreibung; } set { _AnlageBeschreibung = value; } }
        public string Gewerk { get { return _Gewerk; } set { _Gewerk = value; } }
        public string Betriebsmittel_Vorzeichen { get { return _Betriebsmittel_Vorzeichen; } set { _Betriebsmittel_Vorzeichen = value; } }
        public string Betriebsmittel_Zähler { get { return _Betriebsmittel_Zähler; } set { _Betriebsmittel_Zähler = value; } }
        public string Betriebsmittel_TechnischeAngabe { get { return _Betriebsmittel_TechnischeAngabe; } set { _Betriebsmittel_TechnischeAngabe = value; } }
        public string Betriebsmittel_Funktionstext { get { return _Betriebsmittel_Funktionstext; } set { _Betriebsmittel_Funktionstext = value; } }
        public string Betriebsmittel_Graviertext { get { return _Betriebsmittel_Graviertext; } set { _Betriebsmittel_Graviertext = value; } }
        public string Betriebsmittel_Montageort { get { return _Betriebsmittel_Montageort; } set { _Betriebsmittel_Montageort = value; } }
        public string Betriebsmittel_Artikel { get { return _Betriebsmittel_Artikel; } set { _Betriebsmittel_Artikel = value; } }
        /// <summary>
        /// L_Anlage is the plant suffix of the cable; K1 and K2 the two ends: K1 the equipment the cable
        /// is stored under (KabelID), K2 its start point.
        /// </summary>
        public string L_Anlage { get { return _L_Anlage; } set { _L_Anlage = value; } }
        public string KabelKennzeichen { get { return _KabelKennzeichen; } set { _KabelKennzeichen = value; } }
        public string K1 { get { return _KabelID; } set { _KabelID = value; } }
        public string K2 { get { return _StartPunkt; } set { _StartPunkt = value; } }

    }
}
