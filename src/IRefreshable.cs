/// <summary>
/// Marks a type whose contents can be renewed by calling Refresh.
/// </summary>
internal interface IRefreshable
{
    void Refresh();
}
