using System;
using System.Collections.Generic;
using System.Linq;
using System.Text.RegularExpressions;

namespace App.Export
{
    /// <summary>
    /// Sortierschlüssel der Funktionsgruppen: Reihenfolge, dann Funktionsgruppe, jeweils in
    /// Zahl- und Textstücke zerlegt, damit "10" nach "9" kommt.
    /// </summary>
    public sealed class ObjectSelectorHolder
    {
        public Func<string, object> Selector;

        public IEnumerable<object> efu(ExportGroup group)
        {
            return Regex.Split(group.ww() ?? string.Empty, "([0-9]+)").Select(Selector);
        }

        public IEnumerable<object> efv(ExportGroup group)
        {
            return Regex.Split(group.wv() ?? string.Empty, "([0-9]+)").Select(Selector);
        }
    }
}
