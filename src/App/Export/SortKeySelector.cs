using System;
using System.Collections.Generic;
using System.Linq;
using System.Text.RegularExpressions;

namespace App.Export
{
    /// <summary>
    /// The five sort keys of a device: installation, sign, counter, function text and mounting
    /// place, each split into its text and number runs and converted by KeyConverter.
    /// </summary>
    public sealed class SortKeySelector
    {
        public Func<string, object> KeyConverter;

        public IEnumerable<object> SelectFirstKey(DeviceItem item)
        {
            return Split(item.Anlage, KeyConverter);
        }

        public IEnumerable<object> SelectSecondKey(DeviceItem item)
        {
            return Split(item.Betriebsmittel_Vorzeichen, KeyConverter);
        }

        public IEnumerable<object> SelectThirdKey(DeviceItem item)
        {
            return Split(item.Zaehler, KeyConverter);
        }

        public IEnumerable<object> SelectFourthKey(DeviceItem item)
        {
            return Split(item.Betriebsmittel_Funktionstext, KeyConverter);
        }

        public IEnumerable<object> SelectFifthKey(DeviceItem item)
        {
            return Split(item.Betriebsmittel_Montageort, KeyConverter);
        }

        /// <summary>The text and number runs of value, each converted, for the natural sort.</summary>
        internal static IEnumerable<object> Split(string value, Func<string, object> converter)
        {
            return Regex.Split(value ?? string.Empty, "([0-9]+)").Select(converter);
        }
    }
}
