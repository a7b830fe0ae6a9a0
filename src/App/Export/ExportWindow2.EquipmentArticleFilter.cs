using DiagramDesigner.Klassen;

namespace App.Export
{
    public sealed partial class ExportWindow2
    {
        /// <summary>
        /// Keeps one piece of equipment, to find its articles: an article row carries the ID of
        /// the block it belongs to as its ArtikelID.
        /// </summary>
        public sealed class EquipmentArticleFilter
        {
            public ExcelExport_Betriebsmittel Item;

            public bool MatchesArtikelIds(ExcelExport_Artikel article)
            {
                return article.ArtikelID == Item.BetriebsmittelID;
            }
        }
    }
}
