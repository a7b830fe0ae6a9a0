namespace App.Export
{
    /// <summary>
    /// Keeps one entry of a plant, to find the equipment placed on its page.
    /// The same test as FunctionNodeContext.
    /// </summary>
    public sealed class ItemFilter2 : FunctionNodeContext
    {
    }
}
