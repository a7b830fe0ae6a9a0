namespace App.Export
{
    /// <summary>
    /// Builds the labelling key from the session's naming rules, like
    /// TemplateToken.RenderTokensFull, without an object of its own.
    /// </summary>
    public static class BmkBuilder
    {
        public static string RenderTokensFull(string span, string spanAuswahl, string bidr_maennlich, string bidr_weiblich, string feld01, string feld02, string feld04, string feld05, string feld06, string feld03, string feld07, string feld08, string feld09, string feld10, string feld11, string feld13, string feld14, string feld12, string feld15, string feld16, string feld17, string feld18)
        {
            return new TemplateToken().RenderTokensFull(span, spanAuswahl, bidr_maennlich, bidr_weiblich, feld01, feld02, feld04, feld05, feld06, feld03, feld07, feld08, feld09, feld10, feld11, feld13, feld14, feld12, feld15, feld16, feld17, feld18);
        }
    }
}
