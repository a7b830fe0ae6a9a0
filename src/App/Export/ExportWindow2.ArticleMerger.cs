using DiagramDesigner.Klassen;

namespace App.Export
{
    public sealed partial class ExportWindow2
    {
        /// <summary>
        /// Keeps one article row, to find the row already kept for the same article: the same
        /// key as the article merge of OnArticleListClick (Funktion, Positionsart,
        /// Produktgruppe, Bezeichnung and Gewerk).
        /// </summary>
        public class ArticleMerger
        {
            public ExcelExport_Artikel Item;

            public bool IsSameArticle(ExcelExport_Artikel article)
            {
                return article.Funktion == Item.Funktion && article.Positionsart == Item.Positionsart
                    && article.Produktgruppe == Item.Produktgruppe && article.Bezeichnung == Item.Bezeichnung
                    && article.Gewerk == Item.Gewerk;
            }
        }
    }
}
