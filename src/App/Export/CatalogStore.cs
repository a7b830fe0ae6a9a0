namespace App.Export
{
    /// <summary>
    /// The catalogue under the name LoadData uses; it is held in DataRepository.
    /// </summary>
    public static class CatalogStore
    {
        public static void SetContext(CatalogContext value)
        {
            DataRepository.SetInstance(value);
        }

        public static CatalogContext GetContext() { return DataRepository.Instance(); }
        public static CatalogContext GetInstance() { return DataRepository.Instance(); }
    }
}
