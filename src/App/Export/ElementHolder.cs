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
        public XElement Slot;

        private ExcelExport_Datenpunkt assigned;

        public bool MatchesSlot(ExcelExport_Datenpunkt point)
        {
            return point.Art == Slot.Attribute("Art").Value;
        }

        public bool MatchAndAssign(ExcelExport_Datenpunkt point)
        {
            if (MatchesSlot(point))
            {
                assigned = point;
                return true;
            }
            return false;
        }

        public bool IsAssigned(ExcelExport_Datenpunkt point)
        {
            return point == assigned;
        }
    }
}
