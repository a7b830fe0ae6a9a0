using System;
using System.Collections.Generic;

namespace App.Export
{
    /// <summary>
    /// Sort key of the Funktionsgruppen: Reihenfolge, then Funktionsgruppe, each split into
    /// number and text pieces so that "10" comes after "9".
    /// </summary>
    public sealed class ObjectSelectorHolder
    {
        public Func<string, object> Selector;

        public IEnumerable<object> SelectOrderKey(ExportGroup group)
        {
            return SortKeySelector.Split(group.GetReihenfolge(), Selector);
        }

        public IEnumerable<object> SelectFunctionGroupKey(ExportGroup group)
        {
            return SortKeySelector.Split(group.GetFunktionsgruppe(), Selector);
        }
    }
}
