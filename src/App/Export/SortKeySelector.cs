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
            return Split(item.Anlage);
        }

        public IEnumerable<object> SelectSecondKey(DeviceItem item)
        {
            return Split(item.Betriebsmittel_Vorzeichen);
        }

        public IEnumerable<object> SelectThirdKey(DeviceItem item)
        {
            return Split(item.Zaehler);
        }

        public IEnumerable<object> SelectFourthKey(DeviceItem item)
        {
            return Split(item.Betriebsmittel_Funktionstext);
        }

        public IEnumerable<object> SelectFifthKey(DeviceItem item)
        {
            return Split(item.Betriebsmittel_Montageort);
        }

        private IEnumerable<object> Split(string value)
        {
            return Regex.Split(value ?? string.Empty, "([0-9]+)").Select(KeyConverter);
        }
    }
}
