/*
 * Carries one equipment row for the Excel export as a flat bag of text values with no validation
 * or change notification. Several properties are extra names over one shared field rather than
 * separate storage. Writing through any of these names changes what all the others return. Two of
 * the aliases view their field as a Guid: they parse the shared text on every read and write
 * normalised text back. A new instance has every value null, and no member depends on another
 * being set first.
 */
using System;

namespace DiagramDesigner.Klassen
{
    public class ExcelExport_Betriebsmittel
    {
        /// <summary>
        /// One field sits behind Vorzeichen, BMK and Betriebsmittelkennzeichen. For example,
        /// setting BMK to "M1" makes Vorzeichen and Betriebsmittelkennzeichen return "M1" as well.
        /// </summary>
        string _Vorzeichen;
        string _Zähler;
        string _TechnischeAngabe;
        /// <summary>
        /// Sits behind both Funktionstext and Beschreibung. So assigning Beschreibung = "Pumpe"
        /// makes Funktionstext return "Pumpe".
        /// </summary>
        string _Funktionstext;
        string _Graviertext;
        string _Montageort;
        /// <summary>
        /// Text behind BetriebsmittelID, BmkItem and GuidBetriebsmittel. It can hold a string that
        /// is not a guid, which only the Guid view turns into the default Guid.
        /// </summary>
        string _BetriebsmittelID;
        /// <summary>
        /// Text behind SeitenID, GuidItem and GuidGeraetTraeger. The two string names return it
        /// exactly as stored, and GuidGeraetTraeger returns its parsed form.
        /// </summary>
        string _SeitenID;
        string _Anlage;
        string _AnlageBeschreibung;
        string _Gewerk;
        string _L_Anlage;
        string _L_Anlagenbeschreibung;
        string _DMT_Kennzeichen;
        string _Projektkennzeichen;
        /// <summary>
        /// The Bestimmungsmerkmal fields are independent strings. Nothing here assembles them into
        /// a combined identifier or checks their length or characters.
        /// </summary>
        string _Bestimmungsmerkmal_Kennbuchstabe_Selvinex;
        string _Bestimmungsmerkmal_Ganzeszahl_Selvinex;
        string _Bestimmungsmerkmal_Laufende_Nummer;
        string _Bestimmungsmerkmal_Generationskennziffer;
        string _Bestimmungsmerkmal_Schild_Kennung;
        string _Bestimmungsmerkmal_Geraete_Kennung;
        string _Bestimmungsmerkmal_Kennbuchstabe_Produktion;
        string _Bestimmungsmerkmal_Ganzeszahl_Produktion;
        string _Bestimmungsmerkmal_Firmenident;
        string _Bestimmungsmerkmal_Bestehend;
        string _Bestimmungsmerkmal_Andere_Kennung;
        string _Bestimmungsmerkmal_Bestehend_Vari;
        string _Kassette_Typ_Siemens;
        string _KassetteTechnischeAngabe;
        string _Betriebsmittel_Funktionstext;
        string _Kommunikation;
        string _KommunikationEbene;
        string _KommunikationGeraet;
        string _Art;
        string _Typ;
        string _Funktion;
        string _FunktionKurz;
        string _Signal;
        string _Sonstiges;
        string _BemerkungFunktionstextBellaliaAchtungFET;
        /// <summary>
        /// Each *_Rhetos field is separate storage. Assigning Art does not touch Art_Rhetos, or the
        /// reverse, so keeping the two sets in step or finding where they differ is left to code
        /// outside this class.
        /// </summary>
        string _Kommunikation_Rhetos;
        string _Art_Rhetos;
        string _Typ_Rhetos;
        string _Funktion_Rhetos;
        string _FunktionKurz_Rhetos;
        string _Bemerkung_Rhetos;
        string _Sonstiges_Rhetos;

        /// <summary>
        /// The constructor sets nothing, so every field, and every alias over it, reads null until
        /// assigned.
        /// </summary>
        public ExcelExport_Betriebsmittel()
        {

        }
        public string Vorzeichen { get { return _Vorzeichen; } set { _Vorzeichen = value; } }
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
        public string L_Anlage { get { return _L_Anlage; } set { _L_Anlage = value; } }
        public string L_Anlagenbeschreibung { get { return _L_Anlagenbeschreibung; } set { _L_Anlagenbeschreibung = value; } }
        /// <summary>
        /// The rest belongs to the equipment sheet: the page (GuidItem is SeitenID), carrier and guid of
        /// the row, its tag, the identification parts, the cassette, the data point columns and the
        /// *_Rhetos columns that the import compares the device values with.
        /// </summary>
        public string GuidItem { get { return _SeitenID; } set { _SeitenID = value; } }
        /// <summary>
        /// The carrier is the page (SeitenID), the equipment guid and BmkItem are BetriebsmittelID: the
        /// columns the rows are read with.
        /// </summary>
        public Guid GuidGeraetTraeger { get { Guid guid; Guid.TryParse(_SeitenID, out guid); return guid; } set { _SeitenID = value.ToString(); } }
        /// <summary>
        /// Works like GuidGeraetTraeger above. Each read runs Guid.TryParse on _BetriebsmittelID,
        /// and null or non-guid text yields the default Guid without an exception. The setter
        /// writes the lowercase, hyphenated form. After GuidBetriebsmittel is assigned,
        /// BetriebsmittelID and BmkItem return that normalised text, even if a braced or upper-case
        /// form was stored before.
        /// </summary>
        public Guid GuidBetriebsmittel { get { Guid guid; Guid.TryParse(_BetriebsmittelID, out guid); return guid; } set { _BetriebsmittelID = value.ToString(); } }
        /// <summary>
        /// Returns the raw text. Unlike GuidBetriebsmittel, it shows a malformed or braced id
        /// exactly as stored.
        /// </summary>
        public string BmkItem { get { return _BetriebsmittelID; } set { _BetriebsmittelID = value; } }
        public string DMT_Kennzeichen { get { return _DMT_Kennzeichen; } set { _DMT_Kennzeichen = value; } }
        public string Projektkennzeichen { get { return _Projektkennzeichen; } set { _Projektkennzeichen = value; } }
        public string Bestimmungsmerkmal_Kennbuchstabe_Selvinex { get { return _Bestimmungsmerkmal_Kennbuchstabe_Selvinex; } set { _Bestimmungsmerkmal_Kennbuchstabe_Selvinex = value; } }
        public string Bestimmungsmerkmal_Ganzeszahl_Selvinex { get { return _Bestimmungsmerkmal_Ganzeszahl_Selvinex; } set { _Bestimmungsmerkmal_Ganzeszahl_Selvinex = value; } }
        public string Bestimmungsmerkmal_Laufende_Nummer { get { return _Bestimmungsmerkmal_Laufende_Nummer; } set { _Bestimmungsmerkmal_Laufende_Nummer = value; } }
        public string Bestimmungsmerkmal_Generationskennziffer { get { return _Bestimmungsmerkmal_Generationskennziffer; } set { _Bestimmungsmerkmal_Generationskennziffer = value; } }
        public string Bestimmungsmerkmal_Schild_Kennung { get { return _Bestimmungsmerkmal_Schild_Kennung; } set { _Bestimmungsmerkmal_Schild_Kennung = value; } }
        public string Bestimmungsmerkmal_Geraete_Kennung { get { return _Bestimmungsmerkmal_Geraete_Kennung; } set { _Bestimmungsmerkmal_Geraete_Kennung = value; } }
        public string Bestimmungsmerkmal_Kennbuchstabe_Produktion { get { return _Bestimmungsmerkmal_Kennbuchstabe_Produktion; } set { _Bestimmungsmerkmal_Kennbuchstabe_Produktion = value; } }
        public string Bestimmungsmerkmal_Ganzeszahl_Produktion { get { return _Bestimmungsmerkmal_Ganzeszahl_Produktion; } set { _Bestimmungsmerkmal_Ganzeszahl_Produktion = value; } }
        public string Bestimmungsmerkmal_Firmenident { get { return _Bestimmungsmerkmal_Firmenident; } set { _Bestimmungsmerkmal_Firmenident = value; } }
        public string Bestimmungsmerkmal_Bestehend { get { return _Bestimmungsmerkmal_Bestehend; } set { _Bestimmungsmerkmal_Bestehend = value; } }
        public string Bestimmungsmerkmal_Andere_Kennung { get { return _Bestimmungsmerkmal_Andere_Kennung; } set { _Bestimmungsmerkmal_Andere_Kennung = value; } }
        public string Bestimmungsmerkmal_Bestehend_Vari { get { return _Bestimmungsmerkmal_Bestehend_Vari; } set { _Bestimmungsmerkmal_Bestehend_Vari = value; } }
        public string Kassette_Typ_Siemens { get { return _Kassette_Typ_Siemens; } set { _Kassette_Typ_Siemens = value; } }
        public string KassetteTechnischeAngabe { get { return _KassetteTechnischeAngabe; } set { _KassetteTechnischeAngabe = value; } }
        /// <summary>
        /// Separate from Funktionstext and its alias Beschreibung. One row can carry different
        /// texts in the two, and nothing here copies one into the other.
        /// </summary>
        public string Betriebsmittel_Funktionstext { get { return _Betriebsmittel_Funktionstext; } set { _Betriebsmittel_Funktionstext = value; } }
        public string Kommunikation { get { return _Kommunikation; } set { _Kommunikation = value; } }
        public string KommunikationEbene { get { return _KommunikationEbene; } set { _KommunikationEbene = value; } }
        public string KommunikationGeraet { get { return _KommunikationGeraet; } set { _KommunikationGeraet = value; } }
        public string Art { get { return _Art; } set { _Art = value; } }
        public string Typ { get { return _Typ; } set { _Typ = value; } }
        public string Funktion { get { return _Funktion; } set { _Funktion = value; } }
        public string FunktionKurz { get { return _FunktionKurz; } set { _FunktionKurz = value; } }
        public string Signal { get { return _Signal; } set { _Signal = value; } }
        public string Sonstiges { get { return _Sonstiges; } set { _Sonstiges = value; } }
        public string BemerkungFunktionstextBellaliaAchtungFET { get { return _BemerkungFunktionstextBellaliaAchtungFET; } set { _BemerkungFunktionstextBellaliaAchtungFET = value; } }
        public string Kommunikation_Rhetos { get { return _Kommunikation_Rhetos; } set { _Kommunikation_Rhetos = value; } }
        public string Art_Rhetos { get { return _Art_Rhetos; } set { _Art_Rhetos = value; } }
        public string Typ_Rhetos { get { return _Typ_Rhetos; } set { _Typ_Rhetos = value; } }
        public string Funktion_Rhetos { get { return _Funktion_Rhetos; } set { _Funktion_Rhetos = value; } }
        public string FunktionKurz_Rhetos { get { return _FunktionKurz_Rhetos; } set { _FunktionKurz_Rhetos = value; } }
        public string Bemerkung_Rhetos { get { return _Bemerkung_Rhetos; } set { _Bemerkung_Rhetos = value; } }
        public string Sonstiges_Rhetos { get { return _Sonstiges_Rhetos; } set { _Sonstiges_Rhetos = value; } }
        /// <summary>
        /// The tag and description of the equipment under the names the export windows match data points by;
        /// the same fields as Vorzeichen and Funktionstext.
        /// </summary>
        public string BMK { get { return _Vorzeichen; } set { _Vorzeichen = value; } }
        public string Betriebsmittelkennzeichen { get { return _Vorzeichen; } set { _Vorzeichen = value; } }
        public string Beschreibung { get { return _Funktionstext; } set { _Funktionstext = value; } }

    }
}
