namespace App.Export
{
    /// <summary>
    /// The function list entry (VdiRecord) under the name LoadData creates it with.
    /// </summary>
    public sealed class CatalogEntry : VdiRecord
    {
    }
}
