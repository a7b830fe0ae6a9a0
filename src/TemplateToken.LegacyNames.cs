/// <summary>
/// The names under which the export windows and the canvas call the tag renderer (they knew it as
/// AnlageNameResolver). Each one forwards to the rule that has the same parameters.
/// </summary>
public sealed partial class TemplateToken
{
    /// <summary>
    /// The plant name: L_Anlage is used only when the plant is "?".
    /// </summary>
    public string Resolve(string span, string spanAuswahl)
    {
        return SelectValue(span, spanAuswahl);
    }

    /// <summary>
    /// The plant description, picked by the same "?" rule as SelectAlternate.
    /// </summary>
    public string Resolve(string span, string spanAuswahl, string bidr_maennlich, string bidr_weiblich)
    {
        return SelectAlternate(span, spanAuswahl, bidr_maennlich, bidr_weiblich);
    }

    /// <summary>
    /// The tag of an equipment row over the text rules; the parameters run in the order of RenderTokens.
    /// </summary>
    public string Resolve(string span, string spanAuswahl, string bidr_maennlich, string bidr_weiblich, string feld01, string feld02, string feld04, string feld05, string feld06, string feld03)
    {
        return RenderTokens(span, spanAuswahl, bidr_maennlich, bidr_weiblich, feld01, feld02, feld04, feld05, feld06, feld03);
    }

    /// <summary>
    /// The full tag over the extended rules; the parameters run in the order of RenderTokensFull.
    /// </summary>
    public string Resolve(string span, string spanAuswahl, string bidr_maennlich, string bidr_weiblich, string feld01, string feld02, string feld04, string feld05, string feld06, string feld03, string feld07, string feld08, string feld09, string feld10, string feld11, string feld13, string feld14, string feld12, string feld15, string feld16, string feld17, string feld18)
    {
        return RenderTokensFull(span, spanAuswahl, bidr_maennlich, bidr_weiblich, feld01, feld02, feld04, feld05, feld06, feld03, feld07, feld08, feld09, feld10, feld11, feld13, feld14, feld12, feld15, feld16, feld17, feld18);
    }

    public string ResolveDescription(string span, string spanAuswahl, string bidr_maennlich, string bidr_weiblich)
    {
        return SelectAlternate(span, spanAuswahl, bidr_maennlich, bidr_weiblich);
    }

    public string Format(string span, string spanAuswahl)
    {
        return SelectValue(span, spanAuswahl);
    }

    public string Format(string span, string spanAuswahl, string bidr_maennlich, string bidr_weiblich)
    {
        return SelectAlternate(span, spanAuswahl, bidr_maennlich, bidr_weiblich);
    }

    public string Format(string span, string spanAuswahl, string bidr_maennlich, string bidr_weiblich, string feld01, string feld02, string feld04, string feld05, string feld06, string feld03)
    {
        return RenderTokens(span, spanAuswahl, bidr_maennlich, bidr_weiblich, feld01, feld02, feld04, feld05, feld06, feld03);
    }

    /// <summary>
    /// The tag of a sheet, built from the selection rules (RenderPrimary).
    /// </summary>
    public string BuildLabel(string span, string spanAuswahl, string bidr_maennlich, string bidr_weiblich)
    {
        return RenderPrimary(span, spanAuswahl, bidr_maennlich, bidr_weiblich);
    }
}
