namespace App.Export
{
    /// <summary>
    /// Der Eintrag der Funktionsliste (VdiRecord) unter dem Namen, mit dem LoadData ihn anlegt.
    /// </summary>
    public sealed class CatalogEntry : VdiRecord
    {
    }
}
