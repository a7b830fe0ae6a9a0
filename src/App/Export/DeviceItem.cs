/*
 * Holds one data point row of the equipment export as plain string fields and does nothing beyond
 * reading and writing them. Each column has one backing field. Each property, get/set method and
 * overload below reaches exactly one of those fields, so the names of one column always agree. For
 * example, GetAnzahl6, Typ_Anzahl, BmmDosEs and LocalCount1 all return what the last write through
 * any of them stored. The constructor sets nothing, so a caller must write a column before relying
 * on its value, and any unwritten column reads null.
 */
namespace App.Export
{
    /// <summary>
    /// One data point row of the equipment export, with the labelling of its equipment, the catalogue
    /// text of its function key, ten count columns and the forty VDI columns 11 to 50. The export code
    /// names the same columns in several ways (VDI11, Vdi11(), ITag11, GetVDI11(); Anzahl columns as CommCount,
    /// Bmg/Bmm and *_Anzahl); every name reads or writes the one field of its column. Counts and VDI
    /// values are kept as text, so sums parse them first.
    /// </summary>
    public sealed class DeviceItem
    {
        /// <summary>
        /// The page of the row. It is read and written only through SeitenID and the write-only
        /// SetSeitenID; no other name touches it.
        /// </summary>
        string _SeitenID;
        /// <summary>
        /// Kennzeichen, Anlage and AnlageBeschreibung each have one property and no other name, so
        /// that property is the only way to change them.
        /// </summary>
        string _Kennzeichen;
        string _Anlage;
        string _AnlageBeschreibung;
        /// <summary>
        /// Gewerk has the most names among the labelling fields: the property, GetGewerk/SetGewerk
        /// and the write-only SetAnlageGewerk all share it.
        /// </summary>
        string _Gewerk;
        /// <summary>
        /// The equipment's sign and counter are separate fields from the data point's own
        /// Vorzeichen and Zähler further down. Writing one pair leaves the other pair as it was.
        /// </summary>
        string _Betriebsmittel_Vorzeichen;
        string _Betriebsmittel_Zähler;
        /// <summary>
        /// The equipment function text. Only the Betriebsmittel_Funktionstext property reaches it;
        /// SetFunktionstextInfo writes Graviertext instead, so it never changes this field.
        /// </summary>
        string _Betriebsmittel_Funktionstext;
        /// <summary>
        /// The engraving text is reached through Graviertext, GetGraviertext/SetGraviertext and the
        /// write-only SetFunktionstextInfo, so any of the four may have set it.
        /// </summary>
        string _Graviertext;
        /// <summary>
        /// The mounting place is reached only through its property. SetMontageortInfo writes
        /// TechnischeAngabe, not this field.
        /// </summary>
        string _Betriebsmittel_Montageort;
        /// <summary>
        /// The technical data is also written by SetMontageortInfo, so a caller using that method
        /// changes what GetTechnischeAngabe returns.
        /// </summary>
        string _TechnischeAngabe;
        string _Projektkennzeichen;
        /// <summary>
        /// The Bestimmungsmerkmal fields, from Kennbuchstabe_Selvinex down to Bestehend_Vari, each
        /// have a single property and no method alias. Nothing else in the type reads or writes
        /// them.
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
        /// <summary>
        /// Art through Zusatzfeld carry the same column names as DataPoint. Each has one property
        /// and no method alias, and writing one leaves every other column alone.
        /// </summary>
        string _Art;
        string _Kommunikation;
        /// <summary>
        /// Communication level and device have no column of the same name in DataPoint. Their
        /// values come only from the code that fills this row.
        /// </summary>
        string _Kommunikation_Ebene;
        string _Kommunikation_Geraet;
        string _Funktion;
        string _FunktionKurz;
        string _Signal;
        /// <summary>
        /// The data point's own sign and counter. Zaehler is the equipment counter
        /// (Betriebsmittel_Zähler), so Zähler and Zaehler can hold different values in the same
        /// row.
        /// </summary>
        string _Vorzeichen;
        string _Zähler;
        string _Typ;
        string _Bemerkung;
        string _Sonstiges;
        string _Funktion_Funktionsliste;
        string _Zusatzfeld;
        /// <summary>
        /// The catalogue text of the function key is stored here. FunktionBemerkung,
        /// Funktion_Funktionstext, GetFunktionBemerkung/SetFunktionBemerkung and the write-only
        /// SetBezeichnung all land on this one field.
        /// </summary>
        string _FunktionBemerkung;
        /// <summary>
        /// The mark for a missing function key. It is also reached as Funktion_VDI and through
        /// GetZusatzfmf/SetZusatzfmf, so the three names report the same mark.
        /// </summary>
        string _Zusatzfmf;
        /// <summary>
        /// The ten count fields. The Bmg names and CommCount1 to 5 cover _Anzahl1 to _Anzahl5,
        /// while the Bmm names and LocalCount1 to 5 cover _Anzahl6 to _Anzahl10. Worked case:
        /// SetAnzahl7("4") makes Bemerkung_Anzahl, BmmDosUs, GetAnzahl7 and LocalCount2 all return
        /// "4".
        /// </summary>
        string _Anzahl1;
        string _Anzahl2;
        string _Anzahl3;
        string _Anzahl4;
        string _Anzahl5;
        string _Anzahl6;
        string _Anzahl7;
        string _Anzahl8;
        string _Anzahl9;
        string _Anzahl10;
        /// <summary>
        /// The VDI columns 11 to 50. Each has four names: the VDIn property, the ITagn property,
        /// GetVDIn/SetVDIn and the Vdin overloads. Numbering starts at 11, and there are no VDI1 to
        /// VDI10 fields in this type.
        /// </summary>
        string _VDI11;
        string _VDI12;
        string _VDI13;
        string _VDI14;
        string _VDI15;
        string _VDI16;
        string _VDI17;
        string _VDI18;
        string _VDI19;
        string _VDI20;
        string _VDI21;
        string _VDI22;
        string _VDI23;
        string _VDI24;
        string _VDI25;
        string _VDI26;
        string _VDI27;
        string _VDI28;
        string _VDI29;
        string _VDI30;
        string _VDI31;
        string _VDI32;
        string _VDI33;
        string _VDI34;
        string _VDI35;
        string _VDI36;
        string _VDI37;
        string _VDI38;
        string _VDI39;
        string _VDI40;
        string _VDI41;
        string _VDI42;
        string _VDI43;
        string _VDI44;
        string _VDI45;
        string _VDI46;
        string _VDI47;
        string _VDI48;
        string _VDI49;
        string _VDI50;

        /// <summary>
        /// Leaves every field null. A reader of any column, counts and VDI values included, has to
        /// allow for null until some name has written that column.
        /// </summary>
        public DeviceItem()
        {

        }
        /// <summary>
        /// The properties from here on are what reflection-based readers see when they list this
        /// type's properties. The get/set methods further down reach the same fields, but they are
        /// plain methods and do not show up in that list.
        /// </summary>
        public string SeitenID { get { return _SeitenID; } set { _SeitenID = value; } }
        public string Kennzeichen { get { return _Kennzeichen; } set { _Kennzeichen = value; } }
        /// <summary>
        /// Anlage is separate from Gewerk. SetAnlageGewerk writes only Gewerk and never changes
        /// this value.
        /// </summary>
        public string Anlage { get { return _Anlage; } set { _Anlage = value; } }
        public string AnlageBeschreibung { get { return _AnlageBeschreibung; } set { _AnlageBeschreibung = value; } }
        public string Gewerk { get { return _Gewerk; } set { _Gewerk = value; } }
        public string Betriebsmittel_Vorzeichen { get { return _Betriebsmittel_Vorzeichen; } set { _Betriebsmittel_Vorzeichen = value; } }
        /// <summary>
        /// Betriebsmittel_Zähler is the same field as Zaehler,
        /// GetBetriebsmittel_Zähler/SetBetriebsmittel_Zähler and SetVorzeichenInfo. Whichever of
        /// them wrote last decides what all of them read.
        /// </summary>
        public string Betriebsmittel_Zähler { get { return _Betriebsmittel_Zähler; } set { _Betriebsmittel_Zähler = value; } }
        /// <summary>
        /// The only name of its field. A value put through SetFunktionstextInfo does not appear
        /// here.
        /// </summary>
        public string Betriebsmittel_Funktionstext { get { return _Betriebsmittel_Funktionstext; } set { _Betriebsmittel_Funktionstext = value; } }
        public string Graviertext { get { return _Graviertext; } set { _Graviertext = value; } }
        public string Betriebsmittel_Montageort { get { return _Betriebsmittel_Montageort; } set { _Betriebsmittel_Montageort = value; } }
        /// <summary>
        /// Shares its field with GetTechnischeAngabe/SetTechnischeAngabe and with
        /// SetMontageortInfo.
        /// </summary>
        public string TechnischeAngabe { get { return _TechnischeAngabe; } set { _TechnischeAngabe = value; } }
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
        public string Art { get { return _Art; } set { _Art = value; } }
        /// <summary>
        /// The communication text only. Its count is Kommunikation_Anzahl (_Anzahl1), and setting
        /// this property does not update that count.
        /// </summary>
        public string Kommunikation { get { return _Kommunikation; } set { _Kommunikation = value; } }
        public string Kommunikation_Ebene { get { return _Kommunikation_Ebene; } set { _Kommunikation_Ebene = value; } }
        /// <summary>
        /// Kommunikation_Geraet and Kommunikation_Ebene have no count column. None of the ten
        /// Anzahl fields is paired with them.
        /// </summary>
        public string Kommunikation_Geraet { get { return _Kommunikation_Geraet; } set { _Kommunikation_Geraet = value; } }
        public string Funktion { get { return _Funktion; } set { _Funktion = value; } }
        public string FunktionKurz { get { return _FunktionKurz; } set { _FunktionKurz = value; } }
        public string Signal { get { return _Signal; } set { _Signal = value; } }
        public string Vorzeichen { get { return _Vorzeichen; } set { _Vorzeichen = value; } }
        /// <summary>
        /// The data point counter. Changing it leaves Zaehler, the equipment counter, untouched.
        /// </summary>
        public string Zähler { get { return _Zähler; } set { _Zähler = value; } }
        public string Typ { get { return _Typ; } set { _Typ = value; } }
        public string Bemerkung { get { return _Bemerkung; } set { _Bemerkung = value; } }
        public string Sonstiges { get { return _Sonstiges; } set { _Sonstiges = value; } }
        public string Funktion_Funktionsliste { get { return _Funktion_Funktionsliste; } set { _Funktion_Funktionsliste = value; } }
        public string Zusatzfeld { get { return _Zusatzfeld; } set { _Zusatzfeld = value; } }
        /// <summary>
        /// Holds the same value as Funktion_Funktionstext, so writing either one changes what the
        /// other returns.
        /// </summary>
        public string FunktionBemerkung { get { return _FunktionBemerkung; } set { _FunktionBemerkung = value; } }
        /// <summary>
        /// Holds the same value as Funktion_VDI.
        /// </summary>
        public string Zusatzfmf { get { return _Zusatzfmf; } set { _Zusatzfmf = value; } }
        /// <summary>
        /// Example of the shared VDI fields: after VDI11 = "2", the calls ITag11, GetVDI11() and
        /// Vdi11() all return "2". After Vdi11(null), every one of them returns null.
        /// </summary>
        public string VDI11 { get { return _VDI11; } set { _VDI11 = value; } }
        public string VDI12 { get { return _VDI12; } set { _VDI12 = value; } }
        public string VDI13 { get { return _VDI13; } set { _VDI13 = value; } }
        public string VDI14 { get { return _VDI14; } set { _VDI14 = value; } }
        public string VDI15 { get { return _VDI15; } set { _VDI15 = value; } }
        public string VDI16 { get { return _VDI16; } set { _VDI16 = value; } }
        public string VDI17 { get { return _VDI17; } set { _VDI17 = value; } }
        public string VDI18 { get { return _VDI18; } set { _VDI18 = value; } }
        public string VDI19 { get { return _VDI19; } set { _VDI19 = value; } }
        public string VDI20 { get { return _VDI20; } set { _VDI20 = value; } }
        public string VDI21 { get { return _VDI21; } set { _VDI21 = value; } }
        public string VDI22 { get { return _VDI22; } set { _VDI22 = value; } }
        public string VDI23 { get { return _VDI23; } set { _VDI23 = value; } }
        public string VDI24 { get { return _VDI24; } set { _VDI24 = value; } }
        public string VDI25 { get { return _VDI25; } set { _VDI25 = value; } }
        public string VDI26 { get { return _VDI26; } set { _VDI26 = value; } }
        public string VDI27 { get { return _VDI27; } set { _VDI27 = value; } }
        public string VDI28 { get { return _VDI28; } set { _VDI28 = value; } }
        public string VDI29 { get { return _VDI29; } set { _VDI29 = value; } }
        public string VDI30 { get { return _VDI30; } set { _VDI30 = value; } }
        public string VDI31 { get { return _VDI31; } set { _VDI31 = value; } }
        public string VDI32 { get { return _VDI32; } set { _VDI32 = value; } }
        public string VDI33 { get { return _VDI33; } set { _VDI33 = value; } }
        public string VDI34 { get { return _VDI34; } set { _VDI34 = value; } }
        public string VDI35 { get { return _VDI35; } set { _VDI35 = value; } }
        public string VDI36 { get { return _VDI36; } set { _VDI36 = value; } }
        public string VDI37 { get { return _VDI37; } set { _VDI37 = value; } }
        public string VDI38 { get { return _VDI38; } set { _VDI38 = value; } }
        public string VDI39 { get { return _VDI39; } set { _VDI39 = value; } }
        public string VDI40 { get { return _VDI40; } set { _VDI40 = value; } }
        public string VDI41 { get { return _VDI41; } set { _VDI41 = value; } }
        public string VDI42 { get { return _VDI42; } set { _VDI42 = value; } }
        public string VDI43 { get { return _VDI43; } set { _VDI43 = value; } }
        public string VDI44 { get { return _VDI44; } set { _VDI44 = value; } }
        public string VDI45 { get { return _VDI45; } set { _VDI45 = value; } }
        public string VDI46 { get { return _VDI46; } set { _VDI46 = value; } }
        public string VDI47 { get { return _VDI47; } set { _VDI47 = value; } }
        public string VDI48 { get { return _VDI48; } set { _VDI48 = value; } }
        public string VDI49 { get { return _VDI49; } set { _VDI49 = value; } }
        /// <summary>
        /// VDI50 is the last VDI column; no field or name goes past 50.
        /// </summary>
        public string VDI50 { get { return _VDI50; } set { _VDI50 = value; } }
        /// <summary>
        /// The equipment counter (Betriebsmittel_Zähler) under its ASCII name.
        /// </summary>
        public string Zaehler { get { return _Betriebsmittel_Zähler; } set { _Betriebsmittel_Zähler = value; } }
        /// <summary>
        /// The catalogue text of the function key (FunktionBemerkung, agr).
        /// </summary>
        public string Funktion_Funktionstext { get { return _FunktionBemerkung; } set { _FunktionBemerkung = value; } }
        /// <summary>
        /// The mark set when the function key is missing from the catalogue (Zusatzfmf, ahu).
        /// </summary>
        public string Funktion_VDI { get { return _Zusatzfmf; } set { _Zusatzfmf = value; } }
        /// <summary>
        /// The ten count columns, first to tenth. The Bmg/Bmm names and CommCount1-5/LocalCount1-5 are the same columns in the same order.
        /// </summary>
        public string Kommunikation_Anzahl { get { return _Anzahl1; } set { _Anzahl1 = value; } }
        /// <summary>
        /// The second count (_Anzahl2), the same field as BmgDosUs, CommCount2 and
        /// GetAnzahl2/SetAnzahl2.
        /// </summary>
        public string Art_Anzahl { get { return _Anzahl2; } set { _Anzahl2 = value; } }
        public string Funktion_Anzahl { get { return _Anzahl3; } set { _Anzahl3 = value; } }
        public string FunktionKurz_Anzahl { get { return _Anzahl4; } set { _Anzahl4 = value; } }
        public string Signal_Anzahl { get { return _Anzahl5; } set { _Anzahl5 = value; } }
        /// <summary>
        /// Typ_Anzahl opens the second half of the counts (_Anzahl6). From here on, the Bmm names
        /// and LocalCount1 to 5 share the fields instead of the Bmg names and CommCount.
        /// </summary>
        public string Typ_Anzahl { get { return _Anzahl6; } set { _Anzahl6 = value; } }
        public string Bemerkung_Anzahl { get { return _Anzahl7; } set { _Anzahl7 = value; } }
        /// <summary>
        /// The last three count names are spelt Anzal. Callers must use that exact spelling,
        /// because these are the public names.
        /// </summary>
        public string Funktion_Funktionsliste_Anzal { get { return _Anzahl8; } set { _Anzahl8 = value; } }
        public string Zusatzfeld_Anzal { get { return _Anzahl9; } set { _Anzahl9 = value; } }
        /// <summary>
        /// The tenth count (_Anzahl10), shared with BmmEu, GetAnzahl10/SetAnzahl10 and LocalCount5.
        /// </summary>
        public string Zusatzfeld_Anzal2 { get { return _Anzahl10; } set { _Anzahl10 = value; } }
        /// <summary>
        /// BmgDosEs to BmgEu are counts one to five in declaration order, and BmmDosEs to BmmEu are
        /// counts six to ten. None of them has storage of its own.
        /// </summary>
        public string BmgDosEs { get { return _Anzahl1; } set { _Anzahl1 = value; } }
        public string BmgDosUs { get { return _Anzahl2; } set { _Anzahl2 = value; } }
        public string BmgDroEs { get { return _Anzahl3; } set { _Anzahl3 = value; } }
        public string BmgDroUs { get { return _Anzahl4; } set { _Anzahl4 = value; } }
        public string BmgEu { get { return _Anzahl5; } set { _Anzahl5 = value; } }
        /// <summary>
        /// BmmDosEs is _Anzahl6, the same field as Typ_Anzahl. A value written here replaces the
        /// Typ count, and the other way round.
        /// </summary>
        public string BmmDosEs { get { return _Anzahl6; } set { _Anzahl6 = value; } }
        public string BmmDosUs { get { return _Anzahl7; } set { _Anzahl7 = value; } }
        public string BmmDroEs { get { return _Anzahl8; } set { _Anzahl8 = value; } }
        public string BmmDroUs { get { return _Anzahl9; } set { _Anzahl9 = value; } }
        /// <summary>
        /// BmmEu closes the Bmm names at the tenth count, the same field as Zusatzfeld_Anzal2.
        /// </summary>
        public string BmmEu { get { return _Anzahl10; } set { _Anzahl10 = value; } }
        /// <summary>
        /// VDI columns 11 to 50 under the names the company sheet uses.
        /// </summary>
        public string ITag11 { get { return _VDI11; } set { _VDI11 = value; } }
        /// <summary>
        /// ITag12 onward follow the pattern of ITag11: for every n from 11 to 50, ITagn and VDIn
        /// read and write the same field.
        /// </summary>
        public string ITag12 { get { return _VDI12; } set { _VDI12 = value; } }
        public string ITag13 { get { return _VDI13; } set { _VDI13 = value; } }
        public string ITag14 { get { return _VDI14; } set { _VDI14 = value; } }
        public string ITag15 { get { return _VDI15; } set { _VDI15 = value; } }
        public string ITag16 { get { return _VDI16; } set { _VDI16 = value; } }
        public string ITag17 { get { return _VDI17; } set { _VDI17 = value; } }
        public string ITag18 { get { return _VDI18; } set { _VDI18 = value; } }
        public string ITag19 { get { return _VDI19; } set { _VDI19 = value; } }
        public string ITag20 { get { return _VDI20; } set { _VDI20 = value; } }
        public string ITag21 { get { return _VDI21; } set { _VDI21 = value; } }
        public string ITag22 { get { return _VDI22; } set { _VDI22 = value; } }
        public string ITag23 { get { return _VDI23; } set { _VDI23 = value; } }
        public string ITag24 { get { return _VDI24; } set { _VDI24 = value; } }
        public string ITag25 { get { return _VDI25; } set { _VDI25 = value; } }
        public string ITag26 { get { return _VDI26; } set { _VDI26 = value; } }
        public string ITag27 { get { return _VDI27; } set { _VDI27 = value; } }
        public string ITag28 { get { return _VDI28; } set { _VDI28 = value; } }
        public string ITag29 { get { return _VDI29; } set { _VDI29 = value; } }
        public string ITag30 { get { return _VDI30; } set { _VDI30 = value; } }
        /// <summary>
        /// ITag31 is the same field as VDI31, GetVDI31 and Vdi31.
        /// </summary>
        public string ITag31 { get { return _VDI31; } set { _VDI31 = value; } }
        public string ITag32 { get { return _VDI32; } set { _VDI32 = value; } }
        public string ITag33 { get { return _VDI33; } set { _VDI33 = value; } }
        public string ITag34 { get { return _VDI34; } set { _VDI34 = value; } }
        public string ITag35 { get { return _VDI35; } set { _VDI35 = value; } }
        public string ITag36 { get { return _VDI36; } set { _VDI36 = value; } }
        public string ITag37 { get { return _VDI37; } set { _VDI37 = value; } }
        public string ITag38 { get { return _VDI38; } set { _VDI38 = value; } }
        public string ITag39 { get { return _VDI39; } set { _VDI39 = value; } }
        public string ITag40 { get { return _VDI40; } set { _VDI40 = value; } }
        public string ITag41 { get { return _VDI41; } set { _VDI41 = value; } }
        public string ITag42 { get { return _VDI42; } set { _VDI42 = value; } }
        public string ITag43 { get { return _VDI43; } set { _VDI43 = value; } }
        public string ITag44 { get { return _VDI44; } set { _VDI44 = value; } }
        public string ITag45 { get { return _VDI45; } set { _VDI45 = value; } }
        public string ITag46 { get { return _VDI46; } set { _VDI46 = value; } }
        public string ITag47 { get { return _VDI47; } set { _VDI47 = value; } }
        public string ITag48 { get { return _VDI48; } set { _VDI48 = value; } }
        public string ITag49 { get { return _VDI49; } set { _VDI49 = value; } }
        /// <summary>
        /// ITag50 closes the range, matching VDI50.
        /// </summary>
        public string ITag50 { get { return _VDI50; } set { _VDI50 = value; } }
        /// <summary>
        /// Equipment labelling under the names the export windows use, then the count and VDI columns.
        /// </summary>
        public string GetGewerk() { return _Gewerk; }
        /// <summary>
        /// SetGewerk writes the field that Gewerk and SetAnlageGewerk also write.
        /// </summary>
        public void SetGewerk(string value) { _Gewerk = value; }
        public string GetBetriebsmittel_Zähler() { return _Betriebsmittel_Zähler; }
        /// <summary>
        /// SetBetriebsmittel_Zähler writes the field that Zaehler and SetVorzeichenInfo also write,
        /// so the last write wins.
        /// </summary>
        public void SetBetriebsmittel_Zähler(string value) { _Betriebsmittel_Zähler = value; }
        public string GetTechnischeAngabe() { return _TechnischeAngabe; }
        /// <summary>
        /// Shares its field with SetMontageortInfo.
        /// </summary>
        public void SetTechnischeAngabe(string value) { _TechnischeAngabe = value; }
        public string GetGraviertext() { return _Graviertext; }
        public void SetGraviertext(string value) { _Graviertext = value; }
        public string GetFunktionBemerkung() { return _FunktionBemerkung; }
        /// <summary>
        /// SetFunktionBemerkung writes the field that SetBezeichnung and Funktion_Funktionstext
        /// also write.
        /// </summary>
        public void SetFunktionBemerkung(string value) { _FunktionBemerkung = value; }
        public string GetZusatzfmf() { return _Zusatzfmf; }
        /// <summary>
        /// SetZusatzfmf writes the same mark that Funktion_VDI reads.
        /// </summary>
        public void SetZusatzfmf(string value) { _Zusatzfmf = value; }
        /// <summary>
        /// GetAnzahl1 to SetAnzahl10 name the count fields by number, 1 to 10, in the same order as
        /// the named count properties above.
        /// </summary>
        public string GetAnzahl1() { return _Anzahl1; }
        public void SetAnzahl1(string value) { _Anzahl1 = value; }
        public string GetAnzahl2() { return _Anzahl2; }
        public void SetAnzahl2(string value) { _Anzahl2 = value; }
        public string GetAnzahl3() { return _Anzahl3; }
        public void SetAnzahl3(string value) { _Anzahl3 = value; }
        public string GetAnzahl4() { return _Anzahl4; }
        public void SetAnzahl4(string value) { _Anzahl4 = value; }
        public string GetAnzahl5() { return _Anzahl5; }
        public void SetAnzahl5(string value) { _Anzahl5 = value; }
        public string GetAnzahl6() { return _Anzahl6; }
        public void SetAnzahl6(string value) { _Anzahl6 = value; }
        public string GetAnzahl7() { return _Anzahl7; }
        public void SetAnzahl7(string value) { _Anzahl7 = value; }
        public string GetAnzahl8() { return _Anzahl8; }
        public void SetAnzahl8(string value) { _Anzahl8 = value; }
        public string GetAnzahl9() { return _Anzahl9; }
        public void SetAnzahl9(string value) { _Anzahl9 = value; }
        /// <summary>
        /// GetAnzahl10 reads the same field as Zusatzfeld_Anzal2, BmmEu and LocalCount5.
        /// </summary>
        public string GetAnzahl10() { return _Anzahl10; }
        public void SetAnzahl10(string value) { _Anzahl10 = value; }
        /// <summary>
        /// CommCount1 to 5 are overloads: called without an argument they read _Anzahl1 to
        /// _Anzahl5, and called with one they write it.
        /// </summary>
        public string CommCount1() { return _Anzahl1; }
        public void CommCount1(string value) { _Anzahl1 = value; }
        public string CommCount2() { return _Anzahl2; }
        public void CommCount2(string value) { _Anzahl2 = value; }
        public string CommCount3() { return _Anzahl3; }
        public void CommCount3(string value) { _Anzahl3 = value; }
        public string CommCount4() { return _Anzahl4; }
        public void CommCount4(string value) { _Anzahl4 = value; }
        public string CommCount5() { return _Anzahl5; }
        public void CommCount5(string value) { _Anzahl5 = value; }
        /// <summary>
        /// LocalCount1 to 5 continue at _Anzahl6, so LocalCount1 is the sixth count, not the first.
        /// LocalCount3 writes the same field as Funktion_Funktionsliste_Anzal.
        /// </summary>
        public string LocalCount1() { return _Anzahl6; }
        public void LocalCount1(string value) { _Anzahl6 = value; }
        public string LocalCount2() { return _Anzahl7; }
        public void LocalCount2(string value) { _Anzahl7 = value; }
        public string LocalCount3() { return _Anzahl8; }
        public void LocalCount3(string value) { _Anzahl8 = value; }
        public string LocalCount4() { return _Anzahl9; }
        public void LocalCount4(string value) { _Anzahl9 = value; }
        /// <summary>
        /// LocalCount5 is the tenth count and the last count name.
        /// </summary>
        public string LocalCount5() { return _Anzahl10; }
        public void LocalCount5(string value) { _Anzahl10 = value; }
        /// <summary>
        /// GetVDIn/SetVDIn cover 11 to 50 like the properties. GetVDI11 reads what VDI11, ITag11
        /// and Vdi11() read.
        /// </summary>
        public string GetVDI11() { return _VDI11; }
        public void SetVDI11(string value) { _VDI11 = value; }
        public string GetVDI12() { return _VDI12; }
        public void SetVDI12(string value) { _VDI12 = value; }
        public string GetVDI13() { return _VDI13; }
        public void SetVDI13(string value) { _VDI13 = value; }
        public string GetVDI14() { return _VDI14; }
        public void SetVDI14(string value) { _VDI14 = value; }
        public string GetVDI15() { return _VDI15; }
        public void SetVDI15(string value) { _VDI15 = value; }
        public string GetVDI16() { return _VDI16; }
        public void SetVDI16(string value) { _VDI16 = value; }
        public string GetVDI17() { return _VDI17; }
        public void SetVDI17(string value) { _VDI17 = value; }
        public string GetVDI18() { return _VDI18; }
        public void SetVDI18(string value) { _VDI18 = value; }
        public string GetVDI19() { return _VDI19; }
        public void SetVDI19(string value) { _VDI19 = value; }
        public string GetVDI20() { return _VDI20; }
        public void SetVDI20(string value) { _VDI20 = value; }
        public string GetVDI21() { return _VDI21; }
        public void SetVDI21(string value) { _VDI21 = value; }
        public string GetVDI22() { return _VDI22; }
        public void SetVDI22(string value) { _VDI22 = value; }
        public string GetVDI23() { return _VDI23; }
        public void SetVDI23(string value) { _VDI23 = value; }
        public string GetVDI24() { return _VDI24; }
        public void SetVDI24(string value) { _VDI24 = value; }
        public string GetVDI25() { return _VDI25; }
        public void SetVDI25(string value) { _VDI25 = value; }
        public string GetVDI26() { return _VDI26; }
        public void SetVDI26(string value) { _VDI26 = value; }
        public string GetVDI27() { return _VDI27; }
        public void SetVDI27(string value) { _VDI27 = value; }
        public string GetVDI28() { return _VDI28; }
        public void SetVDI28(string value) { _VDI28 = value; }
        public string GetVDI29() { return _VDI29; }
        public void SetVDI29(string value) { _VDI29 = value; }
        public string GetVDI30() { return _VDI30; }
        public void SetVDI30(string value) { _VDI30 = value; }
        public string GetVDI31() { return _VDI31; }
        public void SetVDI31(string value) { _VDI31 = value; }
        public string GetVDI32() { return _VDI32; }
        public void SetVDI32(string value) { _VDI32 = value; }
        public string GetVDI33() { return _VDI33; }
        public void SetVDI33(string value) { _VDI33 = value; }
        public string GetVDI34() { return _VDI34; }
        public void SetVDI34(string value) { _VDI34 = value; }
        public string GetVDI35() { return _VDI35; }
        public void SetVDI35(string value) { _VDI35 = value; }
        public string GetVDI36() { return _VDI36; }
        public void SetVDI36(string value) { _VDI36 = value; }
        public string GetVDI37() { return _VDI37; }
        public void SetVDI37(string value) { _VDI37 = value; }
        public string GetVDI38() { return _VDI38; }
        public void SetVDI38(string value) { _VDI38 = value; }
        public string GetVDI39() { return _VDI39; }
        public void SetVDI39(string value) { _VDI39 = value; }
        public string GetVDI40() { return _VDI40; }
        public void SetVDI40(string value) { _VDI40 = value; }
        public string GetVDI41() { return _VDI41; }
        public void SetVDI41(string value) { _VDI41 = value; }
        public string GetVDI42() { return _VDI42; }
        public void SetVDI42(string value) { _VDI42 = value; }
        public string GetVDI43() { return _VDI43; }
        public void SetVDI43(string value) { _VDI43 = value; }
        public string GetVDI44() { return _VDI44; }
        public void SetVDI44(string value) { _VDI44 = value; }
        public string GetVDI45() { return _VDI45; }
        public void SetVDI45(string value) { _VDI45 = value; }
        public string GetVDI46() { return _VDI46; }
        public void SetVDI46(string value) { _VDI46 = value; }
        public string GetVDI47() { return _VDI47; }
        public void SetVDI47(string value) { _VDI47 = value; }
        public string GetVDI48() { return _VDI48; }
        public void SetVDI48(string value) { _VDI48 = value; }
        public string GetVDI49() { return _VDI49; }
        public void SetVDI49(string value) { _VDI49 = value; }
        public string GetVDI50() { return _VDI50; }
        /// <summary>
        /// SetVDI50 writes the last VDI field.
        /// </summary>
        public void SetVDI50(string value) { _VDI50 = value; }
        /// <summary>
        /// Vdin() reads and Vdin(value) writes the same field as VDIn; which one runs depends on
        /// whether an argument is passed.
        /// </summary>
        public string Vdi11() { return _VDI11; }
        public void Vdi11(string value) { _VDI11 = value; }
        public string Vdi12() { return _VDI12; }
        public void Vdi12(string value) { _VDI12 = value; }
        public string Vdi13() { return _VDI13; }
        public void Vdi13(string value) { _VDI13 = value; }
        public string Vdi14() { return _VDI14; }
        public void Vdi14(string value) { _VDI14 = value; }
        public string Vdi15() { return _VDI15; }
        public void Vdi15(string value) { _VDI15 = value; }
        public string Vdi16() { return _VDI16; }
        public void Vdi16(string value) { _VDI16 = value; }
        public string Vdi17() { return _VDI17; }
        public void Vdi17(string value) { _VDI17 = value; }
        public string Vdi18() { return _VDI18; }
        public void Vdi18(string value) { _VDI18 = value; }
        public string Vdi19() { return _VDI19; }
        public void Vdi19(string value) { _VDI19 = value; }
        public string Vdi20() { return _VDI20; }
        public void Vdi20(string value) { _VDI20 = value; }
        public string Vdi21() { return _VDI21; }
        public void Vdi21(string value) { _VDI21 = value; }
        public string Vdi22() { return _VDI22; }
        public void Vdi22(string value) { _VDI22 = value; }
        public string Vdi23() { return _VDI23; }
        public void Vdi23(string value) { _VDI23 = value; }
        public string Vdi24() { return _VDI24; }
        public void Vdi24(string value) { _VDI24 = value; }
        public string Vdi25() { return _VDI25; }
        public void Vdi25(string value) { _VDI25 = value; }
        public string Vdi26() { return _VDI26; }
        public void Vdi26(string value) { _VDI26 = value; }
        public string Vdi27() { return _VDI27; }
        public void Vdi27(string value) { _VDI27 = value; }
        public string Vdi28() { return _VDI28; }
        public void Vdi28(string value) { _VDI28 = value; }
        public string Vdi29() { return _VDI29; }
        public void Vdi29(string value) { _VDI29 = value; }
        public string Vdi30() { return _VDI30; }
        public void Vdi30(string value) { _VDI30 = value; }
        public string Vdi31() { return _VDI31; }
        public void Vdi31(string value) { _VDI31 = value; }
        public string Vdi32() { return _VDI32; }
        public void Vdi32(string value) { _VDI32 = value; }
        public string Vdi33() { return _VDI33; }
        public void Vdi33(string value) { _VDI33 = value; }
        public string Vdi34() { return _VDI34; }
        public void Vdi34(string value) { _VDI34 = value; }
        public string Vdi35() { return _VDI35; }
        public void Vdi35(string value) { _VDI35 = value; }
        public string Vdi36() { return _VDI36; }
        public void Vdi36(string value) { _VDI36 = value; }
        public string Vdi37() { return _VDI37; }
        public void Vdi37(string value) { _VDI37 = value; }
        public string Vdi38() { return _VDI38; }
        public void Vdi38(string value) { _VDI38 = value; }
        public string Vdi39() { return _VDI39; }
        public void Vdi39(string value) { _VDI39 = value; }
        public string Vdi40() { return _VDI40; }
        public void Vdi40(string value) { _VDI40 = value; }
        public string Vdi41() { return _VDI41; }
        public void Vdi41(string value) { _VDI41 = value; }
        public string Vdi42() { return _VDI42; }
        public void Vdi42(string value) { _VDI42 = value; }
        public string Vdi43() { return _VDI43; }
        public void Vdi43(string value) { _VDI43 = value; }
        public string Vdi44() { return _VDI44; }
        public void Vdi44(string value) { _VDI44 = value; }
        public string Vdi45() { return _VDI45; }
        public void Vdi45(string value) { _VDI45 = value; }
        public string Vdi46() { return _VDI46; }
        public void Vdi46(string value) { _VDI46 = value; }
        public string Vdi47() { return _VDI47; }
        public void Vdi47(string value) { _VDI47 = value; }
        public string Vdi48() { return _VDI48; }
        public void Vdi48(string value) { _VDI48 = value; }
        public string Vdi49() { return _VDI49; }
        public void Vdi49(string value) { _VDI49 = value; }
        public string Vdi50() { return _VDI50; }
        /// <summary>
        /// Vdi50(value) writes the field that VDI50, ITag50 and GetVDI50 read.
        /// </summary>
        public void Vdi50(string value) { _VDI50 = value; }
        /// <summary>
        /// Write-only names of the same columns.
        /// </summary>
        public void SetSeitenID(string value) { _SeitenID = value; }
        /// <summary>
        /// SetBezeichnung writes FunktionBemerkung, the catalogue text of the function key. This
        /// type has no Bezeichnung field of its own.
        /// </summary>
        public void SetBezeichnung(string value) { _FunktionBemerkung = value; }
        /// <summary>
        /// SetAnlageGewerk writes only Gewerk and leaves Anlage and AnlageBeschreibung unchanged.
        /// </summary>
        public void SetAnlageGewerk(string value) { _Gewerk = value; }
        /// <summary>
        /// SetVorzeichenInfo writes the equipment counter (Betriebsmittel_Zähler), not
        /// Betriebsmittel_Vorzeichen or the data point's Vorzeichen.
        /// </summary>
        public void SetVorzeichenInfo(string value) { _Betriebsmittel_Zähler = value; }
        /// <summary>
        /// SetFunktionstextInfo writes Graviertext and leaves Betriebsmittel_Funktionstext as it
        /// was.
        /// </summary>
        public void SetFunktionstextInfo(string value) { _Graviertext = value; }
        /// <summary>
        /// SetMontageortInfo writes TechnischeAngabe and leaves Betriebsmittel_Montageort as it
        /// was.
        /// </summary>
        public void SetMontageortInfo(string value) { _TechnischeAngabe = value; }

    }
}
