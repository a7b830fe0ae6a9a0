using System;

/// <summary>
/// Ein Eintrag im Änderungsprotokoll der Zeichenfläche: welcher Wert (Element) welches Objekts
/// (Typ, ID) vor einer Änderung galt, und zu welchem Schnappschuss (Schlüssel) er gehört.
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
    /// Name des Werts, etwa X, Y, Höhe, Breite oder Z-Index.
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
