/*
 * Carries twelve string fields of one data point as plain read-write properties with no checks or
 * change events, so any field the caller leaves unset stays null. Every member is a public
 * read-write property, so a reflection copy like the one ItemCopier uses would carry all of them.
 */
namespace App.Export
{
    /// <summary>
    /// The working copy of a data point that SignalEditorWindow edits; the caller fills it, passes it by
    /// ref and copies the fields back into the DataPoint.
    /// </summary>
    public sealed class FunctionData
    {
        string _Vorzeichen;
        string _Zähler;
        string _Art;
        string _Kommunikation;
        string _Funktion;
        string _FunktionKurz;
        string _Signal;
        string _Typ;
        string _Sonstiges;
        string _Bemerkung;
        string _Funktion_Funktionsliste;
        string _Zusatzfeld;

        public FunctionData()
        {

        }
        public string Vorzeichen { get { return _Vorzeichen; } set { _Vorzeichen = value; } }
        public string Zähler { get { return _Zähler; } set { _Zähler = value; } }
        public string Art { get { return _Art; } set { _Art = value; } }
        public string Kommunikation { get { return _Kommunikation; } set { _Kommunikation = value; } }
        /// <summary>
        /// Funktion, FunktionKurz and Funktion_Funktionsliste are stored separately, and setting
        /// one leaves the others unchanged, so a caller copying back into the DataPoint must handle
        /// each.
        /// </summary>
        public string Funktion { get { return _Funktion; } set { _Funktion = value; } }
        public string FunktionKurz { get { return _FunktionKurz; } set { _FunktionKurz = value; } }
        public string Signal { get { return _Signal; } set { _Signal = value; } }
        public string Typ { get { return _Typ; } set { _Typ = value; } }
        public string Sonstiges { get { return _Sonstiges; } set { _Sonstiges = value; } }
        public string Bemerkung { get { return _Bemerkung; } set { _Bemerkung = value; } }
        public string Funktion_Funktionsliste { get { return _Funktion_Funktionsliste; } set { _Funktion_Funktionsliste = value; } }
        public string Zusatzfeld { get { return _Zusatzfeld; } set { _Zusatzfeld = value; } }

    }
}
