/*
 * Converts a Base64-encoded string from a binding source into a fully loaded BitmapImage for
 * display. ConvertBack accepts only null.
 */
using System;
using System.IO;
using System.Windows.Data;
using System.Windows.Media.Imaging;

namespace App.Export
{
	public sealed class Base64ImageConverter : IValueConverter
	{
		public Base64ImageConverter()
		{
		}

		public object Convert(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
		{
			if (value == null)
			{
				return null;
			}
			if (value is string)
			{
				if (value.ToString().Length > 0)
				{
					// FromBase64String throws a FormatException on invalid Base64 text, and this
					// method does not catch it.
					byte[] buffer = System.Convert.FromBase64String(value.ToString());
					BitmapImage bitmapImage = new BitmapImage();
					bitmapImage.BeginInit();
					bitmapImage.StreamSource = new MemoryStream(buffer);
					// OnLoad decodes the whole image during EndInit, so the bitmap no longer needs
					// the memory stream afterwards.
					bitmapImage.CacheOption = BitmapCacheOption.OnLoad;
					bitmapImage.EndInit();
					return bitmapImage;
				}
				// An empty string yields no image rather than an exception.
				return null;
			}
			throw new InvalidOperationException(StringTable.sj(1641611847) + value.GetType().Name + StringTable.sj(1641611872));
		}

		public object ConvertBack(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
		{
			if (value == null)
			{
				return null;
			}
			throw new InvalidOperationException(StringTable.sj(1641611847) + value.GetType().Name + StringTable.sj(1641612200));
		}
	}
}
