/// <summary>
/// Declares the same IsSelected member as ISelectable, but as a separate interface.
/// </summary>
public interface ISelectableElement
{
    bool IsSelected
    {
        get;
        set;
    }
}
