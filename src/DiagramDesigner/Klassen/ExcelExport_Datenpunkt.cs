/*
 * Carries one data point row for the Excel export. Each property stores and returns a string with
 * no checks, and a new instance starts with every value null. The row holds two sets of tag
 * values: the point's own Vorzeichen and Zähler, and a copy of its equipment's under the
 * Betriebsmittel_ prefix. Nothing keeps that copy in step with the equipment it came from. The
 * last four properties are second names over three of these fields rather than separate storage.
 */
namespace DiagramDesigner.Klassen
{
    public class ExcelExport_Datenpunkt
    {
        string _SeitenID;
        /// <summary>
        /// DatenpunktID and RelationID are plain strings. Unlike the equipment and article rows,
        /// this class has no Guid view that parses them.
        /// </summary>
        string _DatenpunktID;
        string _RelationID;
        string _Anlage;
        string _AnlageBeschreibung;
        string _Gewerk;
        /// <summary>
        /// Backs Betriebsmittel_Vorzeichen, Betriebsmittel and Betriebsmittelkennzeichen. For
        /// example, assigning Betriebsmittel = "M1" makes both other names return "M1".
        /// </summary>
        string _Betriebsmittel_Vorzeichen;
        string _Betriebsmittel_Zähler;
        string _Betriebsmittel_TechnischeAngabe;
        /// <summary>
        /// Also returned and set through Betriebsmittelbeschreibung, so the two names always agree.
        /// </summary>
        string _Betriebsmittel_Funktionstext;
        string _Betriebsmittel_Graviertext;
        string _Betriebsmittel_Montageort;
        string _Art;
        string _Kommunikation;
        /// <summary>
        /// Sits behind both Funktion and Funktionstext. FunktionKurz and Funktion_Funktionsliste
        /// are separate fields that writing either name never updates.
        /// </summary>
        string _Funktion;
        string _FunktionKurz;
        /// <summary>
        /// The point's own Vorzeichen and Zähler are separate from the Betriebsmittel_ pair.
        /// Setting Vorzeichen leaves Betriebsmittelkennzeichen unchanged.
        /// </summary>
        string _Vorzeichen;
        string _Zähler;
        string _Typ;
        string _Sonstiges;
        string _Bemerkung;
        string _Signal;
        string _Funktion_Funktionsliste;
        string _Zusatzfeld;

        public ExcelExport_Datenpunkt()
        {

        }
        public string SeitenID { get { return _SeitenID; } set { _SeitenID = value; } }
        public string DatenpunktID { get { return _DatenpunktID; } set { _DatenpunktID = value; } }
        public string RelationID { get { return _RelationID; } set { _RelationID = value; } }
        public string Anlage { get { return _Anlage; } set { _Anlage = value; } }
        public string AnlageBeschreibung { get { return _AnlageBeschreibung; } set { _AnlageBeschreibung = value; } }
        public string Gewerk { get { return _Gewerk; } set { _Gewerk = value; } }
        public string Betriebsmittel_Vorzeichen { get { return _Betriebsmittel_Vorzeichen; } set { _Betriebsmittel_Vorzeichen = value; } }
        public string Betriebsmittel_Zähler { get { return _Betriebsmittel_Zähler; } set { _Betriebsmittel_Zähler = value; } }
        public string Betriebsmittel_TechnischeAngabe { get { return _Betriebsmittel_TechnischeAngabe; } set { _Betriebsmittel_TechnischeAngabe = value; } }
        public string Betriebsmittel_Funktionstext { get { return _Betriebsmittel_Funktionstext; } set { _Betriebsmittel_Funktionstext = value; } }
        public string Betriebsmittel_Graviertext { get { return _Betriebsmittel_Graviertext; } set { _Betriebsmittel_Graviertext = value; } }
        public string Betriebsmittel_Montageort { get { return _Betriebsmittel_Montageort; } set { _Betriebsmittel_Montageort = value; } }
        public string Art { get { return _Art; } set { _Art = value; } }
        public string Kommunikation { get { return _Kommunikation; } set { _Kommunikation = value; } }
        public string Funktion { get { return _Funktion; } set { _Funktion = value; } }
        public string FunktionKurz { get { return _FunktionKurz; } set { _FunktionKurz = value; } }
        public string Vorzeichen { get { return _Vorzeichen; } set { _Vorzeichen = value; } }
        public string Zähler { get { return _Zähler; } set { _Zähler = value; } }
        public string Typ { get { return _Typ; } set { _Typ = value; } }
        public string Sonstiges { get { return _Sonstiges; } set { _Sonstiges = value; } }
        public string Bemerkung { get { return _Bemerkung; } set { _Bemerkung = value; } }
        public string Signal { get { return _Signal; } set { _Signal = value; } }
        public string Funktion_Funktionsliste { get { return _Funktion_Funktionsliste; } set { _Funktion_Funktionsliste = value; } }
        public string Zusatzfeld { get { return _Zusatzfeld; } set { _Zusatzfeld = value; } }
        /// <summary>
        /// Names the export windows use for the same fields: the function text of the point, and the tag
        /// and description of its equipment (the Betriebsmittel_ copies).
        /// </summary>
        public string Funktionstext { get { return _Funktion; } set { _Funktion = value; } }
        public string Betriebsmittel { get { return _Betriebsmittel_Vorzeichen; } set { _Betriebsmittel_Vorzeichen = value; } }
        public string Betriebsmittelkennzeichen { get { return _Betriebsmittel_Vorzeichen; } set { _Betriebsmittel_Vorzeichen = value; } }
        public string Betriebsmittelbeschreibung { get { return _Betriebsmittel_Funktionstext; } set { _Betriebsmittel_Funktionstext = value; } }

    }
}
