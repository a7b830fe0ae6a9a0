/// <summary>
/// Exposes a selection flag, IsSelected, that callers can both read and set.
/// </summary>
public interface ISelectable
{
    bool IsSelected
    {
        get;
        set;
    }
}
