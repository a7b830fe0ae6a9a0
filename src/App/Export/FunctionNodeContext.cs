using DiagramDesigner.Klassen;

namespace App.Export
{
    /// <summary>
    /// Keeps one child of a function group, to find the equipment placed on its page.
    /// </summary>
    public class FunctionNodeContext
    {
        public DocumentTreeItem Source;

        public bool MatchesSeitenId(ExcelExport_Betriebsmittel item)
        {
            return item.SeitenID == Source.GuidItem.ToString();
        }
    }
}
