using DiagramDesigner.Klassen;

namespace App.Export
{
    /// <summary>
    /// Keeps one page, to find the equipment placed on it.
    /// </summary>
    public sealed class PageEquipmentFilter
    {
        public DocumentTreeItem Page;

        public bool IsOnPage(ExcelExport_Betriebsmittel item)
        {
            return item.SeitenID == Page.GuidItem.ToString();
        }
    }
}
