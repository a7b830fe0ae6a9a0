using System;
using System.Windows.Controls;
using System.Windows.Markup;
using DiagramDesigner.Klassen;

namespace App.Export
{
    /// <summary>
    /// The delegates that capture nothing: one shared instance holds their methods, and the
    /// static fields keep a delegate once it has been made, so later calls reuse it.
    /// </summary>
    public sealed class DelegateCache
    {
        public static readonly DelegateCache Instance = new DelegateCache();

        public static Func<string, object> ToCodeObject;
        public static Func<string, object> ToDeviceObject;
        public static Func<string, object> ToLabelObject;
        public static Func<string, object> ToNameObject;
        // Read without a null check by the article sort, so it is made up front.
        public static Func<string, object> ToSelectionObject = new Func<string, object>(Instance.ConvertName);
        public static Predicate<ExcelExport_Datenpunkt> IsDatapointValid;

        /// <summary>
        /// A number run becomes an int, so that "10" sorts after "9"; any other part stays text.
        /// </summary>
        public object ConvertName(string part)
        {
            int number;
            return int.TryParse(part, out number) ? (object)number : part;
        }

        /// <summary>
        /// True for the data points the matrix does not count: KNX and RACK communication
        /// (the same rule as the ISP matrix of ExportPage).
        /// </summary>
        public bool IsBusDataPoint(ExcelExport_Datenpunkt point)
        {
            return point.Kommunikation != null
                && (point.Kommunikation.Contains("KNX") || point.Kommunikation.Contains("RACK"));
        }

        // The article order of the schema export: groups without the first marker first, then
        // groups with the second marker, then by article number (the same markers as SortItems).
        public bool IsEnabled(Article article)
        {
            return !(article.Produktgruppe ?? string.Empty).Contains(StringTable.Get(1641634991));
        }

        public bool IsChecked(Article article)
        {
            return (article.Produktgruppe ?? string.Empty).Contains(StringTable.Get(1641634754));
        }

        public string GetCode(Article article)
        {
            return article.Nummer;
        }

        /// <summary>
        /// Key, wrapping and ordering of the canvas serializers: top edge first, each element
        /// with its saved content.
        /// </summary>
        public static class FilterPredicates
        {
            public static double GetTop(LabelElement label)
            {
                return Canvas.GetTop(label);
            }

            public static Pair<LabelElement, string> WithSavedContent(LabelElement label)
            {
                return new Pair<LabelElement, string>(label, XamlWriter.Save(label.Content));
            }

            public static double GetTop(BlockElement element)
            {
                return Canvas.GetTop(element);
            }

            public static Pair<BlockElement, string> WithSavedContent(BlockElement element)
            {
                return new Pair<BlockElement, string>(element, XamlWriter.Save(element.Content));
            }
        }
    }
}
