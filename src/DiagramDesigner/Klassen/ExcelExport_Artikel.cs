/*
 * Carries one article row for the Excel export as a flat bag of values. Every property except
 * GuidBetriebsmittel reads and writes its own private field, with no checks, conversion or change
 * notification. Almost every value, including Menge, EP, Spannung, Strom and Leistung, is kept as
 * text. Whatever string a caller assigns is stored and returned unchanged, and an unset string
 * reads back as null. GuidBetriebsmittel is the one derived member. It has no field of its own and
 * treats the ArtikelID text as a Guid, so writing either property changes what the other returns.
 */
using System;

namespace DiagramDesigner.Klassen
{
    public class ExcelExport_Artikel
    {
        string _SeitenID;
        /// <summary>
        /// Backing store for both ArtikelID and GuidBetriebsmittel. Because it holds text, it can
        /// contain a string that is not a guid at all. ArtikelID returns such a string as stored,
        /// while GuidBetriebsmittel turns it into the default Guid.
        /// </summary>
        string _ArtikelID;
        string _Anlage;
        string _AnlageBeschreibung;
        string _Gewerk;
        string _Betriebsmittel_Vorzeichen;
        string _Betriebsmittel_Zähler;
        string _Betriebsmittel_TechnischeAngabe;
        string _Betriebsmittel_Funktionstext;
        string _Betriebsmittel_Graviertext;
        string _Betriebsmittel_Montageort;
        string _Bezeichnung;
        string _Beschreibung;
        string _Produktgruppe;
        /// <summary>
        /// Menge is kept as text like the other value columns, and nothing here parses it. So "2,5"
        /// and "2.5" are stored exactly as given, and any number formatting is left to whoever
        /// fills or reads the row.
        /// </summary>
        string _Menge;
        string _Hersteller;
        string _HerstellerKurz;
        string _Lieferant;
        string _Bestellnummer;
        string _EAN;
        string _Datenblatt;
        string _Spannung;
        string _Strom;
        string _Leistung;
        /// <summary>
        /// Bauseits and Schein are the only bool fields. On an unset row they read false, whereas
        /// the string columns read null.
        /// </summary>
        bool _Bauseits;
        string _LvKurz;
        string _LvLang;
        string _ZF1;
        string _ZF2;
        string _Bemerkung;
        string _Sonstiges;
        bool _Schein;
        string _Einheit;
        string _EP;
        string _Bereich;
        string _Positionsart;
        /// <summary>
        /// Four Datei slots, each a Funktion and Pfad pair held in two independent fields. Nothing
        /// keeps a pair filled together or checks that a Pfad points anywhere.
        /// </summary>
        string _Datei1Funktion;
        string _Datei1Pfad;
        string _Datei2Funktion;
        string _Datei2Pfad;
        string _Datei3Funktion;
        string _Datei3Pfad;
        string _Datei4Funktion;
        string _Datei4Pfad;
        string _Funktion;
        /// <summary>
        /// FX1 to FX15 are fifteen independent text fields with no shared logic. Each property
        /// below maps to the field with the same number.
        /// </summary>
        string _FX1;
        string _FX2;
        string _FX3;
        string _FX4;
        string _FX5;
        string _FX6;
        string _FX7;
        string _FX8;
        string _FX9;
        string _FX10;
        string _FX11;
        string _FX12;
        string _FX13;
        string _FX14;
        string _FX15;
        string _L_Anlage;
        string _TagVerabeitung;
        string _Firma;
        /// <summary>
        /// _Bezeichnung1 is a separate field from _Bezeichnung, so setting one leaves the other
        /// unchanged.
        /// </summary>
        string _Bezeichnung1;
        string _Winkel;

        /// <summary>
        /// The constructor sets nothing, so a new instance starts with every string null and both
        /// bools false until its properties are assigned.
        /// </summary>
        public ExcelExport_Artikel()
        {

        }
        public string SeitenID { get { return _SeitenID; } set { _SeitenID = value; } }
        public string ArtikelID { get { return _ArtikelID; } set { _ArtikelID = value; } }
        public string Anlage { get { return _Anlage; } set { _Anlage = value; } }
        public string AnlageBeschreibung { get { return _AnlageBeschreibung; } set { _AnlageBeschreibung = value; } }
        public string Gewerk { get { return _Gewerk; } set { _Gewerk = value; } }
        public string Betriebsmittel_Vorzeichen { get { return _Betriebsmittel_Vorzeichen; } set { _Betriebsmittel_Vorzeichen = value; } }
        public string Betriebsmittel_Zähler { get { return _Betriebsmittel_Zähler; } set { _Betriebsmittel_Zähler = value; } }
        public string Betriebsmittel_TechnischeAngabe { get { return _Betriebsmittel_TechnischeAngabe; } set { _Betriebsmittel_TechnischeAngabe = value; } }
        public string Betriebsmittel_Funktionstext { get { return _Betriebsmittel_Funktionstext; } set { _Betriebsmittel_Funktionstext = value; } }
        public string Betriebsmittel_Graviertext { get { return _Betriebsmittel_Graviertext; } set { _Betriebsmittel_Graviertext = value; } }
        public string Betriebsmittel_Montageort { get { return _Betriebsmittel_Montageort; } set { _Betriebsmittel_Montageort = value; } }
        public string Bezeichnung { get { return _Bezeichnung; } set { _Bezeichnung = value; } }
        public string Beschreibung { get { return _Beschreibung; } set { _Beschreibung = value; } }
        public string Produktgruppe { get { return _Produktgruppe; } set { _Produktgruppe = value; } }
        public string Menge { get { return _Menge; } set { _Menge = value; } }
        public string Hersteller { get { return _Hersteller; } set { _Hersteller = value; } }
        public string HerstellerKurz { get { return _HerstellerKurz; } set { _HerstellerKurz = value; } }
        public string Lieferant { get { return _Lieferant; } set { _Lieferant = value; } }
        public string Bestellnummer { get { return _Bestellnummer; } set { _Bestellnummer = value; } }
        public string EAN { get { return _EAN; } set { _EAN = value; } }
        public string Datenblatt { get { return _Datenblatt; } set { _Datenblatt = value; } }
        public string Spannung { get { return _Spannung; } set { _Spannung = value; } }
        public string Strom { get { return _Strom; } set { _Strom = value; } }
        public string Leistung { get { return _Leistung; } set { _Leistung = value; } }
        public bool Bauseits { get { return _Bauseits; } set { _Bauseits = value; } }
        public string LvKurz { get { return _LvKurz; } set { _LvKurz = value; } }
        public string LvLang { get { return _LvLang; } set { _LvLang = value; } }
        public string ZF1 { get { return _ZF1; } set { _ZF1 = value; } }
        public string ZF2 { get { return _ZF2; } set { _ZF2 = value; } }
        public string Bemerkung { get { return _Bemerkung; } set { _Bemerkung = value; } }
        public string Sonstiges { get { return _Sonstiges; } set { _Sonstiges = value; } }
        public bool Schein { get { return _Schein; } set { _Schein = value; } }
        public string Einheit { get { return _Einheit; } set { _Einheit = value; } }
        public string EP { get { return _EP; } set { _EP = value; } }
        public string Bereich { get { return _Bereich; } set { _Bereich = value; } }
        public string Positionsart { get { return _Positionsart; } set { _Positionsart = value; } }
        public string Datei1Funktion { get { return _Datei1Funktion; } set { _Datei1Funktion = value; } }
        public string Datei1Pfad { get { return _Datei1Pfad; } set { _Datei1Pfad = value; } }
        public string Datei2Funktion { get { return _Datei2Funktion; } set { _Datei2Funktion = value; } }
        public string Datei2Pfad { get { return _Datei2Pfad; } set { _Datei2Pfad = value; } }
        public string Datei3Funktion { get { return _Datei3Funktion; } set { _Datei3Funktion = value; } }
        public string Datei3Pfad { get { return _Datei3Pfad; } set { _Datei3Pfad = value; } }
        public string Datei4Funktion { get { return _Datei4Funktion; } set { _Datei4Funktion = value; } }
        public string Datei4Pfad { get { return _Datei4Pfad; } set { _Datei4Pfad = value; } }
        public string Funktion { get { return _Funktion; } set { _Funktion = value; } }
        public string FX1 { get { return _FX1; } set { _FX1 = value; } }
        public string FX2 { get { return _FX2; } set { _FX2 = value; } }
        public string FX3 { get { return _FX3; } set { _FX3 = value; } }
        public string FX4 { get { return _FX4; } set { _FX4 = value; } }
        public string FX5 { get { return _FX5; } set { _FX5 = value; } }
        public string FX6 { get { return _FX6; } set { _FX6 = value; } }
        public string FX7 { get { return _FX7; } set { _FX7 = value; } }
        public string FX8 { get { return _FX8; } set { _FX8 = value; } }
        public string FX9 { get { return _FX9; } set { _FX9 = value; } }
        public string FX10 { get { return _FX10; } set { _FX10 = value; } }
        public string FX11 { get { return _FX11; } set { _FX11 = value; } }
        public string FX12 { get { return _FX12; } set { _FX12 = value; } }
        public string FX13 { get { return _FX13; } set { _FX13 = value; } }
        public string FX14 { get { return _FX14; } set { _FX14 = value; } }
        public string FX15 { get { return _FX15; } set { _FX15 = value; } }
        /// <summary>
        /// L_Anlage is the plant suffix, GuidBetriebsmittel the guid of the equipment the part belongs to (ArtikelID);
        /// the other four are the sort columns of the property list.
        /// </summary>
        public string L_Anlage { get { return _L_Anlage; } set { _L_Anlage = value; } }
        /// <summary>
        /// Each read runs Guid.TryParse on the current ArtikelID, so no parsed value is cached. A
        /// null or unparsable ArtikelID gives the default Guid without throwing, and a caller
        /// cannot tell it from a stored default. The setter stores value.ToString(), which is the
        /// lowercase, hyphenated, unbraced form. A round trip therefore normalises the text: an
        /// ArtikelID written in upper case or inside braces comes back lowercase and without braces
        /// after GuidBetriebsmittel = GuidBetriebsmittel.
        /// </summary>
        public Guid GuidBetriebsmittel { get { Guid guid; Guid.TryParse(_ArtikelID, out guid); return guid; } set { _ArtikelID = value.ToString(); } }
        public string TagVerabeitung { get { return _TagVerabeitung; } set { _TagVerabeitung = value; } }
        public string Firma { get { return _Firma; } set { _Firma = value; } }
        public string Bezeichnung1 { get { return _Bezeichnung1; } set { _Bezeichnung1 = value; } }
        /// <summary>
        /// Winkel is text like the rest, and no unit or range is checked here.
        /// </summary>
        public string Winkel { get { return _Winkel; } set { _Winkel = value; } }

    }
}
