using DiagramDesigner.Klassen;

namespace App.Export
{
    /// <summary>
    /// Holds a column (Kommunikation) and a Datenpunkt kind; ejy lets through only the Datenpunkte
    /// that match both.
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
