using System.Reflection;

namespace App.Export
{
    /// <summary>
    /// Keeps one block and appends copies of catalog entries to its lists. Copies, because the
    /// same entries go to every block, and saving a block writes its ID into its own entries.
    /// </summary>
    public sealed class ItemCopier
    {
        public BlockElement Element;

        public void Add(Article article)
        {
            Element.Artikel.Add(Copy(article));
        }

        public void AddArticle(Article article)
        {
            Element.Artikel.Add(Copy(article));
        }

        public void Add(Cable cable)
        {
            Element.Kabel.Add(Copy(cable));
        }

        public void Add(DataPoint dataPoint)
        {
            Element.Datenpunkte.Add(Copy(dataPoint));
        }

        public void Add(AdditionalArticle additionalArticle)
        {
            Element.ZusatzArtikel.Add(Copy(additionalArticle));
        }

        // Every public property that can be read and written is carried over.
        private static T Copy<T>(T source) where T : new()
        {
            T copy = new T();
            foreach (PropertyInfo property in typeof(T).GetProperties())
            {
                if (property.CanRead && property.CanWrite && property.GetIndexParameters().Length == 0)
                    property.SetValue(copy, property.GetValue(source, null), null);
            }
            return copy;
        }
    }
}
