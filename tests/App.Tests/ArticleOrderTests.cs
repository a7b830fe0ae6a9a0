using System.Collections.Generic;
using System.Linq;
using App.Export;
using DiagramDesigner.Klassen;
using Xunit;

namespace App.Tests
{
    /// <summary>
    /// The article order of the Excel export (ExportWindow2.SortArticles): by Bereich, then by
    /// Produktgruppe, each split into text and number runs and compared run by run.
    /// </summary>
    public class ArticleOrderTests
    {
        private static ExcelExport_Artikel Artikel(string bereich, string produktgruppe)
        {
            return new ExcelExport_Artikel { Bereich = bereich, Produktgruppe = produktgruppe };
        }

        [Fact]
        public void ArticlesSortByAreaThenProductGroupInNaturalOrder()
        {
            List<ExcelExport_Artikel> table = new List<ExcelExport_Artikel>
            {
                Artikel("B99999999999", "P1"),
                Artikel("B10", "P1"),
                Artikel("B9", "P10"),
                Artikel("B9", "P9"),
                Artikel("B", "P1"),
                Artikel(null, "P2"),
            };

            // The body of ExportWindow2.SortArticles.
            ArticleSortKeys sortKeys = new ArticleSortKeys();
            sortKeys.Selector = DelegateCache.ToSelectionObject;
            table = table.OrderBy(sortKeys.SplitArea, new SequenceComparer<object>()).ThenBy(sortKeys.SplitProductGroup, new SequenceComparer<object>()).ToList();

            // No area first, a shorter run list before a longer one, 9 before 10, and a number
            // too long for an int (kept as text) after every number.
            Assert.Equal(new[] { "/P2", "B/P1", "B9/P9", "B9/P10", "B10/P1", "B99999999999/P1" },
                table.Select(a => a.Bereich + "/" + a.Produktgruppe));
        }
    }
}
