/*
 * Maps a text value to a WPF HorizontalAlignment for one-way bindings. The value's string form is
 * compared in turn against nine StringTable entries: three give Left, three give Right and three
 * give Center. Any other text falls back to Left, and converting back is not supported.
 */
using System;
using System.Windows.Data;
using System.Windows;

namespace App.Export
{
    class AlignmentConverter : IValueConverter
    {
        public object Convert(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            // Matching is plain string equality, so text that differs only in case or spacing
            // falls through to the Left default.
            var text = value.ToString();
            if (text == StringTable.sj(1641627233))
                return HorizontalAlignment.Left;
            if (text == StringTable.sj(1641627536))
                return HorizontalAlignment.Right;

            if (text == StringTable.sj(1641627520))
                return HorizontalAlignment.Left;
            if (text == StringTable.sj(1641627570))
                return HorizontalAlignment.Right;

            if (text == StringTable.sj(1641627557))
                return HorizontalAlignment.Left;
            if (text == StringTable.sj(1641627607))
                return HorizontalAlignment.Right;

            if (text == StringTable.sj(1641614943))
                return HorizontalAlignment.Center;
            if (text == StringTable.sj(1641623531))
                return HorizontalAlignment.Center;
            if (text == StringTable.sj(1641611806))
                return HorizontalAlignment.Center;

            return HorizontalAlignment.Left;
        }

        public object ConvertBack(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            throw new NotSupportedException();
        }
    }
}
