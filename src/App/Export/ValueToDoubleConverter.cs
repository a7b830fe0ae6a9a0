/*
 * Passes doubles through unchanged in both directions, returning null for null and throwing for
 * any other type.
 */
using System;
using System.Windows.Data;

namespace App.Export
{
	public sealed class ValueToDoubleConverter : IValueConverter
	{
		public ValueToDoubleConverter()
		{
		}

		public object Convert(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
		{
			if (value == null)
			{
				return null;
			}
			// One specific string is checked before the type test and maps to the integer 1, not
			// to a double 1.0.
			if (value.ToString() == StringTable.sj(1641621701))
			{
				return 1;
			}
			if (value is double)
			{
				return value;
			}
			throw new InvalidOperationException(StringTable.sj(1641611847) + value.GetType().Name + StringTable.sj(1641627642));
		}

		public object ConvertBack(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
		{
			if (value == null)
			{
				return null;
			}
			// ConvertBack has no such string case, so only null or a double gets through.
			if (value is double)
			{
				return value;
			}
			throw new InvalidOperationException(StringTable.sj(1641611847) + value.GetType().Name + StringTable.sj(1641627422));
		}
	}
}
