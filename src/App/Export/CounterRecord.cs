namespace App.Export
{
    /// <summary>
    /// The counter settings of a block, as the Zaehler table stores them: ID, Vorzeichen, Zaehler,
    /// AnzahlDerZeichen, ZKorrekturFaktor, ZKorrekturStellen, Eingabetyp, Format, Auswertung.
    /// </summary>
    public sealed class CounterRecord
    {
        string _ID;
        string _Vorzeichen;
        string _Zähler;
        string _AnzahlDerZeichen;
        string _ZKorrekturFaktor;
        string _ZKorrekturStellen;
        string _Eingabetyp;
        string _Format;
        string _Auswertung;

        public CounterRecord()
        {

        }
        public string Vorzeichen { get { return _Vorzeichen; } set { _Vorzeichen = value; } }
        public string Zähler { get { return _Zähler; } set { _Zähler = value; } }
        /// <summary>
        /// The columns under the names the canvas uses when it reads them into and out of a block.
        /// </summary>
        public string GetAnzahlDerZeichen() { return _AnzahlDerZeichen; }
        public void SetAnzahlDerZeichen(string value) { _AnzahlDerZeichen = value; }
        public string GetZKorrekturFaktor() { return _ZKorrekturFaktor; }
        public void SetZKorrekturFaktor(string value) { _ZKorrekturFaktor = value; }
        public string GetZKorrekturStellen() { return _ZKorrekturStellen; }
        public void SetZKorrekturStellen(string value) { _ZKorrekturStellen = value; }
        public string GetEingabetyp() { return _Eingabetyp; }
        public void SetEingabetyp(string value) { _Eingabetyp = value; }
        public string GetFormat() { return _Format; }
        public void SetFormat(string value) { _Format = value; }
        public string GetAuswertung() { return _Auswertung; }
        public void SetAuswertung(string value) { _Auswertung = value; }
        public string GetId() { return _ID; }
        public string GetCharacterCount() { return _AnzahlDerZeichen; }
        public string GetCorrectionFactor() { return _ZKorrekturFaktor; }
        public string GetCorrectionDigits() { return _ZKorrekturStellen; }
        public string GetInputType() { return _Eingabetyp; }
        public string GetEvaluation() { return _Auswertung; }
        public void SetID(string value) { _ID = value; }

    }
}
