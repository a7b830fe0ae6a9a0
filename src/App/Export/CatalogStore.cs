namespace App.Export
{
    /// <summary>
    /// Der Katalog unter dem Namen, den LoadData verwendet; er liegt in DataRepository.
    /// </summary>
    public static class CatalogStore
    {
        public static void SetContext(CatalogContext value)
        {
            DataRepository.uq(value);
        }

        public static CatalogContext GetContext() { return DataRepository.uq(); }
        public static CatalogContext uq() { return DataRepository.uq(); }
        public static CatalogContext GetInstance() { return DataRepository.uq(); }
    }
}
