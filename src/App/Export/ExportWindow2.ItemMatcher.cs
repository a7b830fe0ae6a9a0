using DiagramDesigner.Klassen;

namespace App.Export
{
    public sealed partial class ExportWindow2
    {
        /// <summary>
        /// The article merge of ArticleMerger under the names that the merge of
        /// ExportWindow2.InstallationListWorkbook uses.
        /// </summary>
        public sealed class ItemMatcher : ArticleMerger
        {
            public ExcelExport_Artikel eme { get { return Item; } set { Item = value; } }

            public bool emf(ExcelExport_Artikel article)
            {
                return MatchesArtikel(article);
            }

            public bool emg(ExcelExport_Artikel article)
            {
                return MatchesArtikelAlt(article);
            }

            public bool emh(ExcelExport_Artikel article)
            {
                return MatchesArtikelOther(article);
            }
        }
    }
}
