using DiagramDesigner.Klassen;

namespace App.Export
{
    /// <summary>
    /// Holds a column (Kommunikation) and a Datenpunkt kind; Matches lets through only the Datenpunkte
    /// that match both.
    /// </summary>
    public sealed class LabelGroup
    {
        public ColumnLabel Column;

        public string Kind;

        public bool Matches(ExcelExport_Datenpunkt point)
        {
            return point.Kommunikation == Column.Text && point.Art == Kind;
        }
    }
}
