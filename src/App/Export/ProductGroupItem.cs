namespace App.Export
{
    /// <summary>
    /// Die Produktgruppe (FeatureRecord) unter dem Namen, mit dem LoadData sie anlegt.
    /// </summary>
    public sealed class ProductGroupItem : FeatureRecord
    {
    }
}
