namespace App.Export
{
    /// <summary>
    /// The product group (FeatureRecord) under the name LoadData creates it with.
    /// </summary>
    public sealed class ProductGroupItem : FeatureRecord
    {
    }
}
