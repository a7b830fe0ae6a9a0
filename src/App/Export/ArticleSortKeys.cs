using System;
using System.Collections.Generic;
using DiagramDesigner.Klassen;

namespace App.Export
{
    /// <summary>
    /// Sort keys of the article table: Bereich and Produktgruppe split into runs of digits and other
    /// text, each run turned into a key by Selector, so "10" sorts after "9".
    /// </summary>
    public sealed class ArticleSortKeys
    {
        public Func<string, object> Selector;

        public IEnumerable<object> SplitArea(ExcelExport_Artikel article)
        {
            return SortKeySelector.Split(article.Bereich, Selector);
        }
        public IEnumerable<object> SplitProductGroup(ExcelExport_Artikel article)
        {
            return SortKeySelector.Split(article.Produktgruppe, Selector);
        }

    }
}
