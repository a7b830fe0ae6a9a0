using DiagramDesigner.Klassen;

namespace App.Export
{
    /// <summary>
    /// Hält eine Spalte (Kommunikation) und eine Datenpunktart; ejy lässt nur die Datenpunkte
    /// durch, die zu beiden passen.
    /// </summary>
    public sealed class LabelGroup
    {
        public ColumnLabel ejx;

        public string ejw;

        public bool ejy(ExcelExport_Datenpunkt point)
        {
            return point.Kommunikation == ejx.Text && point.Art == ejw;
        }
    }
}
