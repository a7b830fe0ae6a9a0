/*
 * Pairs a string, read and written through GetText and SetText, with a DateTime read and written
 * through GetTimestamp and SetTimestamp. Until set, the string is null and the timestamp is
 * DateTime.MinValue.
 */
using System;

public sealed class TimedText
{
    private string _strWebDateipfad;
    private DateTime _deb_befristung;

    public TimedText()
    {
        // Leerer Konstruktor
    }

    public string GetText()
    {
        return _strWebDateipfad;
    }
    public void SetText(string value)
    {
        _strWebDateipfad = value;
    }

    public DateTime GetTimestamp()
    {
        return _deb_befristung;
    }
    public void SetTimestamp(DateTime value)
    {
        _deb_befristung = value;
    }

}
