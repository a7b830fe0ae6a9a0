/// <summary>
/// Exposes an element's enabled flag and current value, plus a Reset operation.
/// </summary>
internal interface IElementState
{
    bool IsEnabled();
    object GetValue();
    void Reset();
}
