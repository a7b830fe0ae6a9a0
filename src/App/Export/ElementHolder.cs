using System.Xml.Linq;
using DiagramDesigner.Klassen;

namespace App.Export
{
    /// <summary>
    /// Holds an IO slot of the model; its Art decides which Datenpunkte fit it.
    /// The Datenpunkt found last is remembered so that exactly it is removed afterwards.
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
