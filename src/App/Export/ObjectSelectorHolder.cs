using System;
using System.Collections.Generic;
using System.Linq;
using System.Text.RegularExpressions;

namespace App.Export
{
    /// <summary>
    /// Sort key of the Funktionsgruppen: Reihenfolge, then Funktionsgruppe, each split into
    /// number and text pieces so that "10" comes after "9".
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
