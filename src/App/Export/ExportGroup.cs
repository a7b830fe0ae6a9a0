using System.Collections.Generic;
using DiagramDesigner.Klassen;

namespace App.Export
{
    /// <summary>
    /// The export of one frame (label element) of a sheet: its order, function group, description and
    /// page text, with the equipment rows (GetBetriebsmittel) and data point rows (GetDatenpunkte) found
    /// inside the frame. Frames of the same function group (Funktionsgruppe) are merged into one group
    /// before the text is filled.
    /// </summary>
    public sealed class ExportGroup
    {
        List<ExcelExport_Betriebsmittel> _Betriebsmittel;
        List<ExcelExport_Datenpunkt> _Datenpunkte;
        string _Reihenfolge;
        string _Funktionsgruppe;
        string _Beschreibung;
        string _Text;

        public ExportGroup()
        {

        }
        public string Beschreibung { get { return _Beschreibung; } set { _Beschreibung = value; } }
        /// <summary>
        /// The merge key: the function group of the frame, the same field as GetFunktionsgruppe.
        /// </summary>
        public string Funktionsgruppe { get { return _Funktionsgruppe; } set { _Funktionsgruppe = value; } }
        public List<ExcelExport_Betriebsmittel> GetBetriebsmittel() { return _Betriebsmittel; }
        public List<ExcelExport_Datenpunkt> GetDatenpunkte() { return _Datenpunkte; }
        public void SetBetriebsmittel(List<ExcelExport_Betriebsmittel> value) { _Betriebsmittel = value; }
        public void SetDatenpunkte(List<ExcelExport_Datenpunkt> value) { _Datenpunkte = value; }
        public string GetReihenfolge() { return _Reihenfolge; }
        public void SetReihenfolge(string value) { _Reihenfolge = value; }
        public string GetFunktionsgruppe() { return _Funktionsgruppe; }
        public void SetFunktionsgruppe(string value) { _Funktionsgruppe = value; }
        /// <summary>
        /// The page text of the frame; the export replaces its placeholders step by step.
        /// </summary>
        public string GetText() { return _Text; }
        public void SetText(string value) { _Text = value; }

    }
}
