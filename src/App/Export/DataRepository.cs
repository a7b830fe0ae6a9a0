namespace App.Export
{
    /// <summary>
    /// Holds the catalogue read last (CatalogContext). CatalogStore is the same slot
    /// under another name.
    /// </summary>
    public static class DataRepository
    {
        private static CatalogContext _katalog;

        public static CatalogContext SetInstance(CatalogContext value)
        {
            _katalog = value;
            return _katalog;
        }

        public static CatalogContext Instance() { return _katalog; }
        public static CatalogContext GetInstance() { return _katalog; }
        public static CatalogContext Current() { return _katalog; }
    }
}
