using System;

/// <summary>
/// An entry in the canvas change log: which value (Element) of which object
/// (type, ID) held before a change, and which snapshot (key) it belongs to.
/// </summary>
public sealed class ProcessValue
{
    private Guid id;

    private string element;

    private string value;

    private string key;

    public string Typ { get; set; }

    public Type Einheit { get; set; }

    public string Funktion { get; set; }

    public Guid xm()
    {
        return id;
    }

    public void xm(Guid value)
    {
        id = value;
    }

    public void xm(string value)
    {
        element = value;
    }

    /// <summary>
    /// Name of the value, such as X, Y, Höhe, Breite or Z-Index.
    /// </summary>
    public string gah()
    {
        return element;
    }

    public string xn()
    {
        return value;
    }

    public void xn(string value)
    {
        this.value = value;
    }

    public string xo()
    {
        return key;
    }

    public void xo(string value)
    {
        key = value;
    }
}
