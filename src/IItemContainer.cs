/// <summary>
/// Provides access to an IElementState through a single GetState call.
/// </summary>
internal interface IItemContainer
{
    IElementState GetState();
}
