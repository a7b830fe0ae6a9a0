using DiagramDesigner.Klassen;

namespace App.Export
{
    /// <summary>
    /// Keeps one child of a plant node, to find the equipment placed on its page.
    /// </summary>
    public sealed class ItemFilter4
    {
        public DocumentTreeItem Page;

        public bool IsOnPage(ExcelExport_Betriebsmittel item)
        {
            return item.SeitenID == Page.GuidItem.ToString();
        }
    }
}
