using DiagramDesigner.Klassen;

namespace App.Export
{
    /// <summary>
    /// Keeps one entry of a plant, to find the equipment placed on its page.
    /// </summary>
    public sealed class ItemFilter2
    {
        public DocumentTreeItem Source;

        public bool MatchesSeitenId(ExcelExport_Betriebsmittel item)
        {
            return item.SeitenID == Source.GuidItem.ToString();
        }
    }
}
