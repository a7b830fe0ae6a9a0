/*
 * Holds one article as private string and bool fields. Each property reads and writes only its own
 * field, with no validation, conversion or change notification, so every value, null included, is
 * kept exactly as given. The identifier, the Datenblatt column and the four file-function fields
 * can each be reached under many property and method names that all touch the same backing field;
 * AdditionalArticle adds further names on top of these. The constructor sets nothing, so every
 * string starts as null and every bool as false.
 */
namespace App.Export
{
    /// <summary>
    /// One article of a plant, as read from the catalogue database, the project file or the import
    /// sheet. The six columns that have no plain property name (the identifier, column 11 and the four
    /// file functions) are reached through several method names; each name reads or writes the one
    /// field of its column, so a value set under one name is read under all the others.
    /// </summary>
    public class Article
    {
        /// <summary>
        /// _ID backs Id, GUID, GetID/SetID, GetId/SetId, GetRl, GetXBM and SetExportId; a write
        /// through any one of these changes what all the others return.
        /// </summary>
        string _ID;
        string _Produktgruppe;
        string _Bezeichnung;
        string _Beschreibung;
        string _Menge;
        string _Hersteller;
        string _HerstellerKurz;
        string _Lieferant;
        string _Bestellnummer;
        string _EAN;
        /// <summary>
        /// _Datenblatt has no property of its own name; it is reached through Nummer,
        /// GetDatenblatt/SetDatenblatt, GetFeature, GetUnitName and the setters Code, SetPreis,
        /// SetArtikelnummer and SetArticleNumber.
        /// </summary>
        string _Datenblatt;
        /// <summary>
        /// Bauseits and Schein are the only bool columns; they start as false, whereas every other
        /// column starts as null.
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
        /// _Datei1Funktion backs Datei1URL, GetDatei1Funktion, GetPl, GetIM1, GetFile1Type and the
        /// setters Datei1Name, SetDatei1Name and SetFile1Name. It is separate from _Datei1Pfad, so
        /// the function text and the path of a file are set independently.
        /// </summary>
        string _Datei1Funktion;
        /// <summary>
        /// The four path fields are reached only through their DateiNPfad properties; none of the
        /// aliases reads or writes them.
        /// </summary>
        string _Datei1Pfad;
        string _Datei2Funktion;
        string _Datei2Pfad;
        string _Datei3Funktion;
        string _Datei3Pfad;
        string _Datei4Funktion;
        string _Datei4Pfad;
        string _Funktion;
        string _Spannung;
        string _Strom;
        string _Leistung;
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
        string _BMK;
        string _Datenart;
        /// <summary>
        /// Files 1 to 3 each have a byte field, kept as a string like every other column.
        /// </summary>
        string _Datei1_Byte;
        string _Datei2_Byte;
        string _Datei3_Byte;

        /// <summary>
        /// An empty constructor: fields keep their type defaults until a property or alias sets
        /// them.
        /// </summary>
        public Article()
        {

        }
        /// <summary>
        /// The article identifier (column 1). GUID, GetRl, GetXBM and the method aliases read the same field.
        /// </summary>
        public string Id { get { return _ID; } set { _ID = value; } }
        /// <summary>
        /// GUID is a second name for Id, so an article read under one name and written under the
        /// other stays a single value.
        /// </summary>
        public string GUID { get { return _ID; } set { _ID = value; } }
        /// <summary>
        /// Column 11 of the article table (Datenblatt); Code, SetPreis and GetUnitName use the same field.
        /// </summary>
        public string Nummer { get { return _Datenblatt; } set { _Datenblatt = value; } }
        public string Produktgruppe { get { return _Produktgruppe; } set { _Produktgruppe = value; } }
        public string Bezeichnung { get { return _Bezeichnung; } set { _Bezeichnung = value; } }
        public string Beschreibung { get { return _Beschreibung; } set { _Beschreibung = value; } }
        public string Menge { get { return _Menge; } set { _Menge = value; } }
        public string Hersteller { get { return _Hersteller; } set { _Hersteller = value; } }
        public string HerstellerKurz { get { return _HerstellerKurz; } set { _HerstellerKurz = value; } }
        public string Lieferant { get { return _Lieferant; } set { _Lieferant = value; } }
        public string Bestellnummer { get { return _Bestellnummer; } set { _Bestellnummer = value; } }
        public string EAN { get { return _EAN; } set { _EAN = value; } }
        public bool Bauseits { get { return _Bauseits; } set { _Bauseits = value; } }
        public string LvKurz { get { return _LvKurz; } set { _LvKurz = value; } }
        public string LvLang { get { return _LvLang; } set { _LvLang = value; } }
        public string ZF1 { get { return _ZF1; } set { _ZF1 = value; } }
        public string ZF2 { get { return _ZF2; } set { _ZF2 = value; } }
        public string Bemerkung { get { return _Bemerkung; } set { _Bemerkung = value; } }
        public string Sonstiges { get { return _Sonstiges; } set { _Sonstiges = value; } }
        public bool Schein { get { return _Schein; } set { _Schein = value; } }
        public string Einheit { get { return _Einheit; } set { _Einheit = value; } }
        /// <summary>
        /// EP is stored as text; nothing here parses it as a number, so an empty or malformed value
        /// passes through unchanged.
        /// </summary>
        public string EP { get { return _EP; } set { _EP = value; } }
        public string Bereich { get { return _Bereich; } set { _Bereich = value; } }
        public string Positionsart { get { return _Positionsart; } set { _Positionsart = value; } }
        /// <summary>
        /// DateiNPfad holds the path and DateiNURL the function text; the two are separate fields
        /// despite the similar names.
        /// </summary>
        public string Datei1Pfad { get { return _Datei1Pfad; } set { _Datei1Pfad = value; } }
        public string Datei2Pfad { get { return _Datei2Pfad; } set { _Datei2Pfad = value; } }
        public string Datei3Pfad { get { return _Datei3Pfad; } set { _Datei3Pfad = value; } }
        public string Datei4Pfad { get { return _Datei4Pfad; } set { _Datei4Pfad = value; } }
        public string Funktion { get { return _Funktion; } set { _Funktion = value; } }
        public string Spannung { get { return _Spannung; } set { _Spannung = value; } }
        public string Strom { get { return _Strom; } set { _Strom = value; } }
        public string Leistung { get { return _Leistung; } set { _Leistung = value; } }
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
        public string BMK { get { return _BMK; } set { _BMK = value; } }
        public string Datenart { get { return _Datenart; } set { _Datenart = value; } }
        /// <summary>
        /// These hold whatever string is assigned to them; the class neither encodes nor decodes
        /// them.
        /// </summary>
        public string Datei1_Byte { get { return _Datei1_Byte; } set { _Datei1_Byte = value; } }
        public string Datei2_Byte { get { return _Datei2_Byte; } set { _Datei2_Byte = value; } }
        public string Datei3_Byte { get { return _Datei3_Byte; } set { _Datei3_Byte = value; } }
        /// <summary>
        /// The function text of the first file; it sits in the Datei1 name column of the sheets.
        /// </summary>
        public string Datei1URL { get { return _Datei1Funktion; } set { _Datei1Funktion = value; } }
        /// <summary>
        /// The URL properties for files 2 to 4 follow the same pattern as Datei1URL: each reads and
        /// writes its function field, not its path.
        /// </summary>
        public string Datei2URL { get { return _Datei2Funktion; } set { _Datei2Funktion = value; } }
        public string Datei3URL { get { return _Datei3Funktion; } set { _Datei3Funktion = value; } }
        public string Datei4URL { get { return _Datei4Funktion; } set { _Datei4Funktion = value; } }
        /// <summary>
        /// Accessor pairs of the six columns, under the names the canvas and the export code use.
        /// </summary>
        public string GetID() { return _ID; }
        /// <summary>
        /// SetID and SetId write the same field; both exist so that callers using either spelling
        /// reach the identifier.
        /// </summary>
        public void SetID(string value) { _ID = value; }
        public string GetDatenblatt() { return _Datenblatt; }
        public void SetDatenblatt(string value) { _Datenblatt = value; }
        public string GetDatei1Funktion() { return _Datei1Funktion; }
        public void SetDatei1Funktion(string value) { _Datei1Funktion = value; }
        public string GetDatei2Funktion() { return _Datei2Funktion; }
        public void SetDatei2Funktion(string value) { _Datei2Funktion = value; }
        public string GetDatei3Funktion() { return _Datei3Funktion; }
        public void SetDatei3Funktion(string value) { _Datei3Funktion = value; }
        public string GetDatei4Funktion() { return _Datei4Funktion; }
        public void SetDatei4Funktion(string value) { _Datei4Funktion = value; }
        /// <summary>
        /// Read aliases. GetPl gives the first file function, which stands in the column after Rl.
        /// </summary>
        public string GetId() { return _ID; }
        /// <summary>
        /// GetRl and GetXBM return the identifier, not a separate value.
        /// </summary>
        public string GetRl() { return _ID; }
        public string GetXBM() { return _ID; }
        public string GetFeature() { return _Datenblatt; }
        public string GetUnitName() { return _Datenblatt; }
        public string GetPl() { return _Datei1Funktion; }
        public string GetIM1() { return _Datei1Funktion; }
        public string GetIM2() { return _Datei2Funktion; }
        public string GetIM3() { return _Datei3Funktion; }
        public string GetIM4() { return _Datei4Funktion; }
        public string GetFile1Type() { return _Datei1Funktion; }
        public string GetFile2Type() { return _Datei2Funktion; }
        public string GetFile3Type() { return _Datei3Funktion; }
        public string GetFile4Type() { return _Datei4Funktion; }
        /// <summary>
        /// The getters GetDatei2Name to GetDatei4Name have no counterpart for file 1; for file 1,
        /// GetDatei1Funktion, GetPl, GetIM1 or GetFile1Type return the same field.
        /// </summary>
        public string GetDatei2Name() { return _Datei2Funktion; }
        public string GetDatei3Name() { return _Datei3Funktion; }
        public string GetDatei4Name() { return _Datei4Funktion; }
        /// <summary>
        /// Write aliases of the same six columns.
        /// </summary>
        public void SetId(string value) { _ID = value; }
        /// <summary>
        /// SetExportId overwrites the identifier itself, so Id and GUID return the export id
        /// afterwards.
        /// </summary>
        public void SetExportId(string value) { _ID = value; }
        /// <summary>
        /// Code is a method, not a property: calling it writes _Datenblatt and returns nothing.
        /// </summary>
        public void Code(string value) { _Datenblatt = value; }
        public void SetPreis(string value) { _Datenblatt = value; }
        public void SetArtikelnummer(string value) { _Datenblatt = value; }
        public void SetArticleNumber(string value) { _Datenblatt = value; }
        /// <summary>
        /// Datei1Name to Datei4Name are plain setter methods without a Set prefix; they write the
        /// function fields, not the paths.
        /// </summary>
        public void Datei1Name(string value) { _Datei1Funktion = value; }
        public void Datei2Name(string value) { _Datei2Funktion = value; }
        public void Datei3Name(string value) { _Datei3Funktion = value; }
        public void Datei4Name(string value) { _Datei4Funktion = value; }
        /// <summary>
        /// SetDatei1Name to SetDatei4Name write the same fields as Datei1Name to Datei4Name.
        /// </summary>
        public void SetDatei1Name(string value) { _Datei1Funktion = value; }
        public void SetDatei2Name(string value) { _Datei2Funktion = value; }
        public void SetDatei3Name(string value) { _Datei3Funktion = value; }
        public void SetDatei4Name(string value) { _Datei4Funktion = value; }
        /// <summary>
        /// SetFile1Name to SetFile4Name are a third set of names for those same four writes.
        /// </summary>
        public void SetFile1Name(string value) { _Datei1Funktion = value; }
        public void SetFile2Name(string value) { _Datei2Funktion = value; }
        public void SetFile3Name(string value) { _Datei3Funktion = value; }
        public void SetFile4Name(string value) { _Datei4Funktion = value; }

    }
}
