/*
 * Lets code that uses TypeConverter create a ColorInfo from a string by handing the string to
 * ColorInfo.FromString. Any other source type falls through to the base TypeConverter.
 */
using System;
using System.ComponentModel;
using System.Globalization;

namespace Obtato.Seikyu.Model
{
	public class ColorInfoConverter : TypeConverter
	{
		#region メソッド(公開)
		public override bool CanConvertFrom(ITypeDescriptorContext context, Type sourceType)
		{
			if (sourceType == typeof(string))
				return true;
			return base.CanConvertFrom(context, sourceType);
		}

		public override object ConvertFrom(ITypeDescriptorContext context, CultureInfo culture, object value)
		{
			string str = value as string;
			// A malformed string raises FromString's exceptions, not the base class's
			// NotSupportedException.
			if (str != null)
				return ColorInfo.FromString(str);
			return base.ConvertFrom(context, culture, value);
		}
		#endregion
	}
}
