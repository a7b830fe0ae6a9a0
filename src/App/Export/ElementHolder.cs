using System.Xml.Linq;
using DiagramDesigner.Klassen;

namespace App.Export
{
    /// <summary>
    /// Hält einen IO-Platz des Modells; seine Art bestimmt, welche Datenpunkte auf ihn passen.
    /// Der zuletzt gefundene Datenpunkt wird gemerkt, damit genau er danach entfernt wird.
    /// </summary>
    public sealed class ElementHolder
    {
        public XElement bit;

        private ExcelExport_Datenpunkt assigned;

        public bool biu(ExcelExport_Datenpunkt point)
        {
            return point.Art == bit.Attribute("Art").Value;
        }

        public bool biv(ExcelExport_Datenpunkt point)
        {
            if (biu(point))
            {
                assigned = point;
                return true;
            }
            return false;
        }

        public bool biw(ExcelExport_Datenpunkt point)
        {
            return point == assigned;
        }
    }
}
