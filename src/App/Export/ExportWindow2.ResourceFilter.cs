using DiagramDesigner.Klassen;

namespace App.Export
{
    public sealed partial class ExportWindow2
    {
        /// <summary>
        /// Keeps one grandchild of the selected item, to find the equipment placed on its page.
        /// </summary>
        public sealed class ResourceFilter
        {
            public DocumentTreeItem Page;

            public bool IsOnPage(ExcelExport_Betriebsmittel item)
            {
                return item.SeitenID == Page.GuidItem.ToString();
            }
        }
    }
}
