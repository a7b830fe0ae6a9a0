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
        public sealed class ItemMatcher
        {
            public ExcelExport_Artikel eme;

            public bool emf(ExcelExport_Artikel article)
            {
                return IsSameArticle(article);
            }

            public bool emg(ExcelExport_Artikel article)
            {
                return IsSameArticle(article);
            }

            public bool emh(ExcelExport_Artikel article)
            {
                return IsSameArticle(article);
            }

            private bool IsSameArticle(ExcelExport_Artikel article)
            {
                return article.Funktion == eme.Funktion && article.Positionsart == eme.Positionsart
                    && article.Produktgruppe == eme.Produktgruppe && article.Bezeichnung == eme.Bezeichnung
                    && article.Gewerk == eme.Gewerk;
            }
        }
    }
}
