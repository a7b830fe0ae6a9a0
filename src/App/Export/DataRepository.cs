namespace App.Export
{
    /// <summary>
    /// Hält den zuletzt eingelesenen Katalog (CatalogContext). CatalogStore ist derselbe Platz
    /// unter anderem Namen.
    /// </summary>
    public static class DataRepository
    {
        private static CatalogContext _katalog;

        public static CatalogContext uq(CatalogContext value)
        {
            _katalog = value;
            return _katalog;
        }

        public static CatalogContext uq() { return _katalog; }
        public static CatalogContext Instance() { return _katalog; }
        public static CatalogContext GetInstance() { return _katalog; }
        public static CatalogContext Current() { return _katalog; }
    }
}
