namespace App.Export
{
    /// <summary>
    /// The catalogue under the name LoadData uses; it is held in DataRepository.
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
