namespace App.Export
{
    /// <summary>
    /// Keeps one child of a plant section, to find the equipment placed on its page.
    /// The same test as FunctionNodeContext.
    /// </summary>
    public sealed class ItemCountScope : FunctionNodeContext
    {
    }
}
