/// <summary>
/// Wraps one string, null until SetValue stores it, which GetValue then returns.
/// </summary>
public sealed class ValueHolder
{
    private string _bezeichnung;

    public ValueHolder()
    {
        // Leerer Konstruktor
    }

    public string GetValue()
    {
        return _bezeichnung;
    }
    public void SetValue(string value)
    {
        _bezeichnung = value;
    }
}
