/*
 * Builds display strings from ordered lists of TemplateToken settings fetched from
 * AppSession.GetInstance(). Each token carries a key (read with GetText), a Vorzeichen and a
 * Nachzeichen. Every Render method walks one list in order, maps each token's key to the matching
 * argument, and appends Vorzeichen + value + Nachzeichen, skipping values equal to "?". The
 * methods differ in which list they read, which keys they recognise, whether empty values are
 * skipped, and whether a "?" in bidr_maennlich falls back to ersatzMaennlich. SelectValue,
 * SelectAlternate, PadToWidth and JoinWithSeparator are standalone helpers that read no session
 * state.
 */
using System;
using System.Linq;
using App.Export;

public sealed partial class TemplateToken
{
    /// <summary>
    /// Key returned by GetText. The Render methods match it against names such as "span" or
    /// "feld07" to choose which argument this token emits, and any other key yields an empty value.
    /// </summary>
    private string _operator;
    private string _vorzeichen;
    private string _bezeichnung;
    private string _nachzeichen;

    public TemplateToken()
    {
        // Leerer Konstruktor
    }

    /// <summary>
    /// Prepended to this token's value by every Render method, but only when that value is not
    /// skipped.
    /// </summary>
    public string Vorzeichen
    {
        get { return _vorzeichen; }
        set { _vorzeichen = value; }
    }

    public string GetText()
    {
        return _operator;
    }
    public void SetText(string value)
    {
        _operator = value;
    }

    public string Bezeichnung
    {
        get { return _bezeichnung; }
        set { _bezeichnung = value; }
    }

    /// <summary>
    /// Appended after the value under the same condition, so a skipped value drops both Vorzeichen
    /// and Nachzeichen.
    /// </summary>
    public string Nachzeichen
    {
        get { return _nachzeichen; }
        set { _nachzeichen = value; }
    }

    /// <summary>
    /// Returns spanAuswahl when span is exactly "?" and span otherwise, so "?" acts as a
    /// placeholder for the alternative. For example, ("?", "A") gives "A" and ("B", "A") gives "B".
    /// A null span is not "?", so it is returned as null.
    /// </summary>
    public string SelectValue(string span, string spanAuswahl)
    {
        string wert = string.Empty;

        if ( span == "?") 
        {
            wert = spanAuswahl; 
        }
        else
        {
            wert = span;
        }

        return wert;
    }


    /// <summary>
    /// Chooses between the two bidr_ values by the same "?" test on span: ("?", _, "m", "w") gives
    /// "w", and any other span, including null, gives "m".
    /// </summary>
    public string SelectAlternate(string span, string spanAuswahl, string bidr_maennlich, string bidr_weiblich)
    {
        string wert = string.Empty;

        if (span == "?")
        {
            wert = bidr_weiblich;
        }
        else
        {
            wert = bidr_maennlich;
        }

        return wert;
    }

    /// <summary>
    /// Concatenates the tokens from GetAllAuswahlEinstellungen, recognising only the four
    /// span/bidr_ keys. Unlike RenderTokens, it does not skip an empty value, so a token with an
    /// unmatched key or an empty argument still adds its Vorzeichen and Nachzeichen. Example:
    /// tokens {"span", "(", ")"} then {"spanAuswahl", " ", ""}, with span "A" and spanAuswahl "?",
    /// give "(A)".
    /// </summary>
    public string RenderPrimary(string span, string spanAuswahl, string bidr_maennlich, string bidr_weiblich)
    {
        string wert = string.Empty;
        string wert2 = string.Empty;

        // Output order follows the order of the list returned by the session, not the order of the
        // parameters.
        foreach (TemplateToken einstellungen in AppSession.GetInstance().GetAllAuswahlEinstellungen()) 
        {
            // Reset for each token so that an unmatched key produces an empty value instead of
            // repeating the previous token's value.
            wert2 = string.Empty;

            switch (einstellungen.GetText())
            {
                case "span":
                    wert2 = span;
                    break;
                case "spanAuswahl":
                    wert2 = spanAuswahl;
                    break;
                case "bidr_maennlich":
                    wert2 = bidr_maennlich;
                    break;
                case "bidr_weiblich":
                    wert2 = bidr_weiblich;
                    break;
            }

            // A "?" value contributes nothing. wert is never null at this point, so this
            // assignment leaves it unchanged.
            if (wert2 == "?")
            {
                wert = wert ?? string.Empty;
            }
            else
            {
                // A null argument passes the "?" test, and string concatenation treats null as
                // empty, so its Vorzeichen and Nachzeichen are written with nothing between them.
                wert += einstellungen.Vorzeichen;
                wert += wert2;
                wert += einstellungen.Nachzeichen;
            }
        }
        return wert;
    }
    /// <summary>
    /// Uses the same algorithm as RenderPrimary, including that empty values are not skipped, but
    /// is driven by the list from GetAllBildAuswahlEinstellungen.
    /// </summary>
    public string RenderSecondary(string span, string spanAuswahl, string bidr_maennlich, string bidr_weiblich)
    {
        string wert = string.Empty;
        string wert2 = string.Empty;

        foreach (TemplateToken einstellungen in AppSession.GetInstance().GetAllBildAuswahlEinstellungen())
        {
            wert2 = string.Empty;

            switch (einstellungen.GetText())
            {
                case "span":
                    wert2 = span;
                    break;
                case "spanAuswahl":
                    wert2 = spanAuswahl;
                    break;
                case "bidr_maennlich":
                    wert2 = bidr_maennlich;
                    break;
                case "bidr_weiblich":
                    wert2 = bidr_weiblich;
                    break;
            }

            if (wert2 == "?")
            {
                wert = wert ?? string.Empty;
            }
            else
            {
                wert += einstellungen.Vorzeichen;
                wert += wert2;
                wert += einstellungen.Nachzeichen;
            }
        }
        return wert;
    }

    /// <summary>
    /// Extends the key set with feld01 to feld06 and reads GetAllTextAuswahlEinstellungen. The
    /// parameters are positional in the order feld01, feld02, feld04, feld05, feld06, feld03, so a
    /// caller passing them in numeric order would place values under the wrong keys.
    /// </summary>
    public string RenderTokens(string span, string spanAuswahl, string bidr_maennlich, string bidr_weiblich, string feld01, string feld02, string feld04, string feld05, string feld06, string feld03)
    {
        string wert = string.Empty;
        string wert2 = string.Empty;

        foreach (TemplateToken einstellungen in AppSession.GetInstance().GetAllTextAuswahlEinstellungen())
        {
            wert2 = string.Empty;

            switch (einstellungen.GetText())
            {
                case "span":
                    wert2 = span;
                    break;
                case "spanAuswahl":
                    wert2 = spanAuswahl;
                    break;
                case "bidr_maennlich":
                    wert2 = bidr_maennlich;
                    break;
                case "bidr_weiblich":
                    wert2 = bidr_weiblich;
                    break;
                case "feld01":
                    wert2 = feld01;
                    break;
                case "feld02":
                    wert2 = feld02;
                    break;
                case "feld03":
                    wert2 = feld03;
                    break;
                case "feld04":
                    wert2 = feld04;
                    break;
                case "feld05":
                    wert2 = feld05;
                    break;
                case "feld06":
                    wert2 = feld06;
                    break;
            }

            if (wert2 == "?")
            {
                wert = wert ?? string.Empty;
            }
            else if (wert2 == string.Empty)
            {
                // Empty values are skipped here too, unlike in RenderPrimary and RenderSecondary,
                // so unmatched keys and empty arguments leave no Vorzeichen or Nachzeichen behind.
                wert = wert ?? string.Empty;
            }
            else
            {
                wert += einstellungen.Vorzeichen;
                wert += wert2;
                wert += einstellungen.Nachzeichen;
            }
        }
        return wert;
    }

    /// <summary>
    /// Covers the widest key set, feld01 to feld18, read from GetAllErweiterteAuswahlEinstellungen
    /// with the same skipping rules as RenderTokens. The parameter order is feld01, feld02,
    /// feld04–feld06, feld03, feld07–feld11, feld13, feld14, feld12, feld15–feld18. Arguments bind
    /// by position, so callers must match that order exactly.
    /// </summary>
    public string RenderTokensFull(string span, string spanAuswahl, string bidr_maennlich, string bidr_weiblich, string feld01, string feld02, string feld04, string feld05, string feld06, string feld03, string feld07, string feld08, string feld09, string feld10, string feld11, string feld13, string feld14, string feld12, string feld15, string feld16, string feld17, string feld18)
    {
        string wert = string.Empty;
        string wert2 = string.Empty;

        foreach (TemplateToken einstellungen in AppSession.GetInstance().GetAllErweiterteAuswahlEinstellungen())
        {
            wert2 = string.Empty;

            switch (einstellungen.GetText())
            {
                case "span":
                    wert2 = span;
                    break;
                case "spanAuswahl":
                    wert2 = spanAuswahl;
                    break;
                case "bidr_maennlich":
                    wert2 = bidr_maennlich;
                    break;
                case "bidr_weiblich":
                    wert2 = bidr_weiblich;
                    break;
                case "feld01":
                    wert2 = feld01;
                    break;
                case "feld02":
                    wert2 = feld02;
                    break;
                case "feld03":
                    wert2 = feld03;
                    break;
                case "feld04":
                    wert2 = feld04;
                    break;
                case "feld05":
                    wert2 = feld05;
                    break;
                case "feld06":
                    wert2 = feld06;
                    break;
                case "feld07":
                    wert2 = feld07;
                    break;
                case "feld08":
                    wert2 = feld08;
                    break;
                case "feld09":
                    wert2 = feld09;
                    break;
                case "feld10":
                    wert2 = feld10;
                    break;
                case "feld11":
                    wert2 = feld11;
                    break;
                case "feld12":
                    wert2 = feld12;
                    break;
                case "feld13":
                    wert2 = feld13;
                    break;
                case "feld14":
                    wert2 = feld14;
                    break;
                case "feld15":
                    wert2 = feld15;
                    break;
                case "feld16":
                    wert2 = feld16;
                    break;
                case "feld17":
                    wert2 = feld17;
                    break;
                case "feld18":
                    wert2 = feld18;
                    break;
            }

            if (wert2 == "?")
            {
                wert = wert ?? string.Empty;
            }
            else if (wert2 == string.Empty)
            {
                wert = wert ?? string.Empty;
            }
            else
            {
                wert += einstellungen.Vorzeichen;
                wert += wert2;
                wert += einstellungen.Nachzeichen;
            }
        }
        return wert;
    }

    /// <summary>
    /// Right-pads format with repeats of etwas until it reaches standart characters. format is
    /// returned unchanged when standart is 0, when format is empty, or when it is already at least
    /// standart long. Example: (6, ".", "abc") appends three dots to give "abc...". A null format
    /// passes the first two tests and then makes the LINQ Count call throw ArgumentNullException.
    /// </summary>
    public string PadToWidth(double standart, string etwas, string format)
    {
        string ergebnis = format;
        if (standart == 0)
        {
            return format;
        }
        else if(format == string.Empty)
        {
            return format;
        }
        else if(format.Count() < standart)
        {
            // standart is a double and the int loop counter runs while below it, so a fractional
            // gap rounds up: standart 5.5 with "abc" gives a gap of 2.5 and three appends.
            double fehlend = standart - format.Count();
            for (int i = 0; i < fehlend; i++)
            {
                // etwas is appended whole each time, so a multi-character etwas overshoots: (5,
                // "--", "abc") adds two copies and yields "abc----", which is seven characters.
                ergebnis += etwas;
            }
            return ergebnis;
        }
        else
        {
            return format;
        }
    }

    /// <summary>
    /// Uses the same keys, list and skipping rules as RenderTokens, except that a bidr_maennlich of
    /// "?" is replaced by ersatzMaennlich before the skip checks. Here, ersatzMaennlich is the last
    /// parameter.
    /// </summary>
    public string RenderTokensDefaulted(string span, string spanAuswahl, string bidr_maennlich, string bidr_weiblich, string feld01, string feld02, string feld04, string feld05, string feld06, string feld03, string ersatzMaennlich)
    {
        string wert = string.Empty;
        string wert2 = string.Empty;

        foreach (TemplateToken einstellungen in AppSession.GetInstance().GetAllTextAuswahlEinstellungen())
        {
            wert2 = string.Empty;

            switch (einstellungen.GetText())
            {
                case "span":
                    wert2 = span;
                    break;
                case "spanAuswahl":
                    wert2 = spanAuswahl;
                    break;
                case "bidr_maennlich":
                    // Only bidr_maennlich gets this fallback; a "?" in any other argument is still
                    // skipped. If ersatzMaennlich is itself "?" or empty, the checks below skip it
                    // as well.
                    if (bidr_maennlich == "?")
                    {
                        wert2 = ersatzMaennlich;
                    }
                    else
                    {
                        wert2 = bidr_maennlich;
                    }
                    break;
                case "bidr_weiblich":
                    wert2 = bidr_weiblich;
                    break;
                case "feld01":
                    wert2 = feld01;
                    break;
                case "feld02":
                    wert2 = feld02;
                    break;
                case "feld03":
                    wert2 = feld03;
                    break;
                case "feld04":
                    wert2 = feld04;
                    break;
                case "feld05":
                    wert2 = feld05;
                    break;
                case "feld06":
                    wert2 = feld06;
                    break;
            }

            if (wert2 == "?")
            {
                wert = wert ?? string.Empty;
            }
            else if (wert2 == string.Empty)
            {
                wert = wert ?? string.Empty;
            }
            else
            {
                wert += einstellungen.Vorzeichen;
                wert += wert2;
                wert += einstellungen.Nachzeichen;
            }
        }
        return wert;
    }

    /// <summary>
    /// ersatzMaennlich sits between feld03 and feld07 in the parameter list.
    /// </summary>
    public string RenderTokensFullDefaulted(string span, string spanAuswahl, string bidr_maennlich, string bidr_weiblich, string feld01, string feld02, string feld04, string feld05, string feld06, string feld03, string ersatzMaennlich, string feld07, string feld08, string feld09, string feld10, string feld11, string feld13, string feld14, string feld12, string feld15, string feld16, string feld17, string feld18)
    {
        // Counterpart of RenderTokensFull with the ersatzMaennlich fallback for bidr_maennlich.
        // The key set, session list and skipping rules match RenderTokensFull, and feld12 still
        // follows feld13 and feld14 in the parameter list.
        string wert = string.Empty;
        string wert2 = string.Empty;

        foreach (TemplateToken einstellungen in AppSession.GetInstance().GetAllErweiterteAuswahlEinstellungen())
        {
            wert2 = string.Empty;

            switch (einstellungen.GetText())
            {
                case "span":
                    wert2 = span;
                    break;
                case "spanAuswahl":
                    wert2 = spanAuswahl;
                    break;
                case "bidr_maennlich":
                    if (bidr_maennlich == "?")
                    {
                        wert2 = ersatzMaennlich;
                    }
                    else
                    {
                        wert2 = bidr_maennlich;
                    }
                    break;
                case "bidr_weiblich":
                    wert2 = bidr_weiblich;
                    break;
                case "feld01":
                    wert2 = feld01;
                    break;
                case "feld02":
                    wert2 = feld02;
                    break;
                case "feld03":
                    wert2 = feld03;
                    break;
                case "feld04":
                    wert2 = feld04;
                    break;
                case "feld05":
                    wert2 = feld05;
                    break;
                case "feld06":
                    wert2 = feld06;
                    break;
                case "feld07":
                    wert2 = feld07;
                    break;
                case "feld08":
                    wert2 = feld08;
                    break;
                case "feld09":
                    wert2 = feld09;
                    break;
                case "feld10":
                    wert2 = feld10;
                    break;
                case "feld11":
                    wert2 = feld11;
                    break;
                case "feld12":
                    wert2 = feld12;
                    break;
                case "feld13":
                    wert2 = feld13;
                    break;
                case "feld14":
                    wert2 = feld14;
                    break;
                case "feld15":
                    wert2 = feld15;
                    break;
                case "feld16":
                    wert2 = feld16;
                    break;
                case "feld17":
                    wert2 = feld17;
                    break;
                case "feld18":
                    wert2 = feld18;
                    break;
            }

            if (wert2 == "?")
            {
                wert = wert ?? string.Empty;
            }
            else if (wert2 == string.Empty)
            {
                wert = wert ?? string.Empty;
            }
            else
            {
                wert += einstellungen.Vorzeichen;
                wert += wert2;
                wert += einstellungen.Nachzeichen;
            }
        }
        return wert;
    }

    /// <summary>
    /// Appends text plus zusatz to an accumulated string, inserting the literal "&lt;trenner&gt;"
    /// only when bisher is non-empty, so the first item gets no leading separator. Example: ("",
    /// "a", "!") gives "a!", then ("a!", "b", "") gives "a!&lt;trenner&gt;b".
    /// </summary>
    public string JoinWithSeparator(string bisher, string text, string zusatz)
    {
        string wert = string.Empty;

        if (bisher == string.Empty)
        {
            wert = text + zusatz;
        }
        else
        {
            // A null bisher fails the empty test and concatenates as empty, so the result then
            // starts with "<trenner>".
            wert = bisher + "<trenner>" + text + zusatz;
        }

        return wert;
    }
}
