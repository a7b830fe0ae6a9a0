/*
 * Maps a set of text values to VerticalAlignment.Top, Bottom or Center. Anything unrecognised
 * falls back to Center, and conversion back is not supported.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Data;

namespace App.Export
{
	internal sealed class VerticalAlignmentConverter : IValueConverter
	{
		public object Convert(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
		{
			// The value must be non-null, and its ToString text is compared by exact,
			// case-sensitive match.
			string text = value.ToString();
			if (text == StringTable.sj(1641627233)) return VerticalAlignment.Top;
			if (text == StringTable.sj(1641627536)) return VerticalAlignment.Top;
			if (text == StringTable.sj(1641627520)) return VerticalAlignment.Bottom;
			if (text == StringTable.sj(1641627570)) return VerticalAlignment.Bottom;
			if (text == StringTable.sj(1641627557)) return VerticalAlignment.Center;
			if (text == StringTable.sj(1641627607)) return VerticalAlignment.Center;
			if (text == StringTable.sj(1641614943)) return VerticalAlignment.Top;
			if (text == StringTable.sj(1641623531)) return VerticalAlignment.Bottom;
			if (text == StringTable.sj(1641611806)) return VerticalAlignment.Center;
			// Every other text, including an empty string, yields Center.
			return VerticalAlignment.Center;
		}

		public object ConvertBack(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
		{
			throw new NotSupportedException();
		}
	}
}
