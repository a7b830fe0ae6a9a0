/*
 * Passes FontFamily values through a WPF binding unchanged in both directions, putting a default
 * family in place of a null source value.
 */
using System;
using System.Windows.Data;
using System.Windows.Media;
namespace App.Export
{
	public sealed class FontFamilyConverter : IValueConverter
	{
		public FontFamilyConverter()
		{
		}
		public object Convert(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
		{
			// A null source gives a new Segoe UI family, so the target gets a font instead of
			// null.
			if (value == null)
			{
				return new FontFamily("Segoe UI");
			}
			if (value is FontFamily)
			{
				return value;
			}
			// Any other non-null value, such as a string, raises an exception.
			throw new InvalidOperationException("initFont  adapter works only with string data, not with data of type " + value.GetType().Name + " - use Binding Converter=staticFontFamilyValue.ToFontFamilyConverter, Source={x:Static fontFamily:staticFontFamilyValue.StaticFontFamily}");
		}
		public object ConvertBack(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
		{
			// Unlike Convert, null goes back to the source as null, not as the default family.
			if (value == null)
			{
				return null;
			}
			if (value is FontFamily)
			{
				return value;
			}
			throw new InvalidOperationException("initFont  adapter works only with string data, not with data of type " + value.GetType().Name + " - use Binding Converter=staticFontFamilyValue.ToFontFamilyConverter, Source={x:Static fontFamily:staticFontFamilyValue.StaticFontFamily}");
		}
	}
}
