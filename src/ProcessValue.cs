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

    public Guid GetElementId()
    {
        return id;
    }

    public void SetElementId(Guid value)
    {
        id = value;
    }

    public void SetValueName(string value)
    {
        element = value;
    }

    /// <summary>
    /// Name of the value, such as X, Y, Höhe, Breite or Z-Index.
    /// </summary>
    public string GetValueName()
    {
        return element;
    }

    public string GetValue()
    {
        return value;
    }

    public void SetValue(string value)
    {
        this.value = value;
    }

    public string GetSnapshotKey()
    {
        return key;
    }

    public void SetSnapshotKey(string value)
    {
        key = value;
    }
}
