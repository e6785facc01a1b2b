/*
 * Holds an ARGB color as four bytes and parses and formats it as a nine-character "#AARRGGBB"
 * string. Colors compare equal when all four bytes match. The TypeConverter attribute routes
 * string conversion through ColorInfoConverter, which calls FromString.
 */
using System;
using System.ComponentModel;
using System.Globalization;
using System.Xml.Serialization;

namespace Obtato.Elvevio.Domain.Model
{
	/// <summary>
	/// 色情報を表すクラスです。
	/// </summary>
	[Serializable]
	[TypeConverter(typeof(ColorInfoConverter))]
	public class ColorInfo
	{
		/// <summary>
		/// 透明度を表すプロパティです。
		/// </summary>
		public byte A
		{
			get;
			set;
		}
		/// <summary>
		/// 赤を表すプロパティです。
		/// </summary>
		public byte R
		{
			get;
			set;
		}

		/// <summary>
		/// 緑を表すプロパティです。
		/// </summary>
		public byte G
		{
			get;
			set;
		}

		/// <summary>
		/// 青を表すプロパティです。
		/// </summary>
		public byte B
		{
			get;
			set;
		}

		/// <summary>
		/// 文字列から変換します。
		/// </summary>
		/// <param name="str">#AARRGGBB 形式の文字列。</param>
		/// <returns>色。</returns>
		public static ColorInfo FromString(string str)
		{
			if (str == null)
			{
				throw new ArgumentNullException("str");
			}

			// Checked before the '#' test, so a wrong-length string gets
			// ArgumentOutOfRangeException even if it lacks '#'.
			if (str.Length != 9)
			{
				throw new ArgumentOutOfRangeException("str");
			}

			if (str[0] != '#')
			{
				throw new ArgumentException("文字列は#から始まります。", "str");
			}

			// Example: "#80FF0000" gives A=128, R=255, G=0, B=0. A non-hex pair makes
			// Convert.ToByte throw FormatException.
			return new ColorInfo
			{
				A = Convert.ToByte(str.Substring(1, 2), 16),
				R = Convert.ToByte(str.Substring(3, 2), 16),
				G = Convert.ToByte(str.Substring(5, 2), 16),
				B = Convert.ToByte(str.Substring(7, 2), 16)
			};
		}

		public override bool Equals(object obj)
		{
			ColorInfo color = obj as ColorInfo;
			if (color == null)
			{
				return false;
			}

			return
				this.A == color.A
				&& this.R == color.R
				&& this.G == color.G
				&& this.B == color.B;
		}

		public override string ToString()
		{
			// Always produces nine characters with uppercase hex, so "#80ff0000" parsed and
			// printed becomes "#80FF0000" and still compares equal.
			return string.Format(CultureInfo.InvariantCulture,
							"#{0:X2}{1:X2}{2:X2}{3:X2}",
							this.A, this.R, this.G, this.B);
		}

		public override int GetHashCode()
		{
			// The XOR of four bytes stays within 0–255; for example, 0xFF^0x10^0x20^0x30 = 0xFF.
			// Equal colors hash alike because Equals compares the same bytes.
			return
				this.A ^
				this.R ^
				this.G ^
				this.B;
		}
	}

	/// <summary>
	/// ColorInfoの文字列型の変換を定めるクラスです。
	/// </summary>
	public class ColorInfoConverter : TypeConverter
	{
		public override bool CanConvertFrom(ITypeDescriptorContext  context, Type sourceType)
		{
 			if (sourceType == typeof(string))
			{
				return true;
			}

			return base.CanConvertFrom(context, sourceType);
		}

		public override object ConvertFrom(ITypeDescriptorContext context, CultureInfo culture, object value)
		{
 			string str = value as string;

			if (str != null)
			{
				return ColorInfo.FromString(str);
			}

			// Non-string values are handed to the base TypeConverter unchanged.
			return base.ConvertFrom(context, culture, value);
		}
	}
}
