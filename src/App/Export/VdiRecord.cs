/*
 * Stores one entry of the VDI function list as plain strings: a Bezeichnung, a Bemerkung and forty
 * values VDI11 to VDI50, each behind a property that returns and stores its own private field
 * unchanged. Schlüssel, Kurzform and Adr are read-only and all return the Bezeichnung field, so
 * one string serves under every name a query uses. Records are built empty and filled through the
 * setters. No member validates, converts or relates values, and there are no static fields, so no
 * state is shared between records.
 */
namespace App.Export
{
    /// <summary>
    /// An entry of the function list (VDI): Bezeichnung, Bemerkung and the values VDI11 to VDI50.
    /// The Bezeichnung is also the key under which the devices look it up.
    /// </summary>
    public class VdiRecord
    {
        /// <summary>
        /// Backs four properties: Bezeichnung reads and writes it, while Schlüssel, Kurzform and
        /// Adr only read it, so after Bezeichnung is set to "X" all four return "X".
        /// </summary>
        private string _bezeichnung;
        /// <summary>
        /// Free text that no other member reads, so it never takes part in a lookup key.
        /// </summary>
        private string _bemerkung;
        /// <summary>
        /// First of forty value fields, _vdi11 to _vdi50, each paired with the property of the same
        /// number (VDI11 to VDI50); all start null.
        /// </summary>
        private string _vdi11;
        private string _vdi12;
        private string _vdi13;
        private string _vdi14;
        private string _vdi15;
        private string _vdi16;
        private string _vdi17;
        private string _vdi18;
        private string _vdi19;
        private string _vdi20;
        private string _vdi21;
        private string _vdi22;
        private string _vdi23;
        private string _vdi24;
        private string _vdi25;
        private string _vdi26;
        private string _vdi27;
        private string _vdi28;
        private string _vdi29;
        private string _vdi30;
        private string _vdi31;
        private string _vdi32;
        private string _vdi33;
        private string _vdi34;
        private string _vdi35;
        private string _vdi36;
        private string _vdi37;
        private string _vdi38;
        private string _vdi39;
        private string _vdi40;
        private string _vdi41;
        private string _vdi42;
        private string _vdi43;
        private string _vdi44;
        private string _vdi45;
        private string _vdi46;
        private string _vdi47;
        private string _vdi48;
        private string _vdi49;
        private string _vdi50;

        /// <summary>
        /// Leaves every field null; until the setters run, Bezeichnung and its three read-only
        /// aliases return null.
        /// </summary>
        public VdiRecord()
        {
            // Empty constructor
        }

        /// <summary>
        /// The setter stores the value as given: null, empty or a Bezeichnung already used by
        /// another record is accepted, because nothing here checks uniqueness.
        /// </summary>
        public string Bezeichnung
        {
            get { return _bezeichnung; }
            set { _bezeichnung = value; }
        }
        public string Bemerkung
        {
            get { return _bemerkung; }
            set { _bemerkung = value; }
        }
        /// <summary>
        /// Each VDI property reads or writes only its own field, with no parsing, trimming or range
        /// check; a value never set reads as null.
        /// </summary>
        public string VDI11
        {
            get { return _vdi11; }
            set { _vdi11 = value; }
        }
        public string VDI12
        {
            get { return _vdi12; }
            set { _vdi12 = value; }
        }
        public string VDI13
        {
            get { return _vdi13; }
            set { _vdi13 = value; }
        }
        public string VDI14
        {
            get { return _vdi14; }
            set { _vdi14 = value; }
        }
        public string VDI15
        {
            get { return _vdi15; }
            set { _vdi15 = value; }
        }
        public string VDI16
        {
            get { return _vdi16; }
            set { _vdi16 = value; }
        }
        public string VDI17
        {
            get { return _vdi17; }
            set { _vdi17 = value; }
        }
        public string VDI18
        {
            get { return _vdi18; }
            set { _vdi18 = value; }
        }
        public string VDI19
        {
            get { return _vdi19; }
            set { _vdi19 = value; }
        }
        public string VDI20
        {
            get { return _vdi20; }
            set { _vdi20 = value; }
        }
        public string VDI21
        {
            get { return _vdi21; }
            set { _vdi21 = value; }
        }
        public string VDI22
        {
            get { return _vdi22; }
            set { _vdi22 = value; }
        }
        public string VDI23
        {
            get { return _vdi23; }
            set { _vdi23 = value; }
        }
        public string VDI24
        {
            get { return _vdi24; }
            set { _vdi24 = value; }
        }
        public string VDI25
        {
            get { return _vdi25; }
            set { _vdi25 = value; }
        }
        public string VDI26
        {
            get { return _vdi26; }
            set { _vdi26 = value; }
        }
        public string VDI27
        {
            get { return _vdi27; }
            set { _vdi27 = value; }
        }
        public string VDI28
        {
            get { return _vdi28; }
            set { _vdi28 = value; }
        }
        public string VDI29
        {
            get { return _vdi29; }
            set { _vdi29 = value; }
        }
        public string VDI30
        {
            get { return _vdi30; }
            set { _vdi30 = value; }
        }
        public string VDI31
        {
            get { return _vdi31; }
            set { _vdi31 = value; }
        }
        public string VDI32
        {
            get { return _vdi32; }
            set { _vdi32 = value; }
        }
        public string VDI33
        {
            get { return _vdi33; }
            set { _vdi33 = value; }
        }
        public string VDI34
        {
            get { return _vdi34; }
            set { _vdi34 = value; }
        }
        public string VDI35
        {
            get { return _vdi35; }
            set { _vdi35 = value; }
        }
        public string VDI36
        {
            get { return _vdi36; }
            set { _vdi36 = value; }
        }
        public string VDI37
        {
            get { return _vdi37; }
            set { _vdi37 = value; }
        }
        public string VDI38
        {
            get { return _vdi38; }
            set { _vdi38 = value; }
        }
        public string VDI39
        {
            get { return _vdi39; }
            set { _vdi39 = value; }
        }
        public string VDI40
        {
            get { return _vdi40; }
            set { _vdi40 = value; }
        }
        public string VDI41
        {
            get { return _vdi41; }
            set { _vdi41 = value; }
        }
        public string VDI42
        {
            get { return _vdi42; }
            set { _vdi42 = value; }
        }
        public string VDI43
        {
            get { return _vdi43; }
            set { _vdi43 = value; }
        }
        public string VDI44
        {
            get { return _vdi44; }
            set { _vdi44 = value; }
        }
        public string VDI45
        {
            get { return _vdi45; }
            set { _vdi45 = value; }
        }
        public string VDI46
        {
            get { return _vdi46; }
            set { _vdi46 = value; }
        }
        public string VDI47
        {
            get { return _vdi47; }
            set { _vdi47 = value; }
        }
        public string VDI48
        {
            get { return _vdi48; }
            set { _vdi48 = value; }
        }
        public string VDI49
        {
            get { return _vdi49; }
            set { _vdi49 = value; }
        }
        /// <summary>
        /// VDI50 closes the range. The class has no indexer, so code that needs the values by
        /// number must name each property.
        /// </summary>
        public string VDI50
        {
            get { return _vdi50; }
            set { _vdi50 = value; }
        }

        // Schlüssel, Kurzform and Adr are the Bezeichnung under the names the queries use.
        public string Schlüssel
        {
            // No setter: Schlüssel, Kurzform and Adr change only when Bezeichnung is set, and they
            // always equal each other.
            get { return _bezeichnung; }
        }

        public string Kurzform
        {
            get { return _bezeichnung; }
        }

        public string Adr
        {
            get { return _bezeichnung; }
        }
    }
}
