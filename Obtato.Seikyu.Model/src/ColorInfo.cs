/*
 * Holds one colour as four byte channels (alpha, red, green, blue). FromString builds it from a
 * "#AARRGGBB" hex string, and ToString writes it back in that form, so the two round-trip. The
 * TypeConverter attribute sends string conversions through ColorInfoConverter.
 */
using System;
using System.Globalization;

namespace Obtato.Seikyu.Model
{
	/// <summary>
	/// 色情報です。
	/// </summary>
	[System.SerializableAttribute]
	[System.ComponentModel.TypeConverter(typeof(ColorInfoConverter))]
	public class ColorInfo
	{
		#region プロパティ
		public byte A { get; set; }
		public byte R { get; set; }
		public byte G { get; set; }
		public byte B { get; set; }
		#endregion

		#region メソッド(静的)
		/// <summary>
		/// #AARRGGBB形式で指定された文字列から色情報を生成します。
		/// </summary>
		/// <param name="str">#AARRGGBB形式で指定された文字列</param>
		/// <exception cref="System.ArgumentNullException">strがnullの時</exception>
		/// <exception cref="System.ArgumentOutOfRangeException">strが#AARRGGBB形式で指定されていない時</exception>
		public static ColorInfo FromString(string str)
		{
			if (str == null)
				throw new ArgumentNullException("str");

			// Exactly nine characters are required: '#' plus two hex digits per channel, so a
			// short "#RRGGBB" is rejected.
			if (str.Length != 9)
				throw new ArgumentOutOfRangeException("str");

			if (str[0] != '#')
				throw new ArgumentException("文字列は#から始まります。", "str");

			// Each pair is parsed as base 16 in either case. For example, "#80FF0000" gives A=128,
			// R=255, G=0, B=0. A pair that is not hex throws FormatException from Convert.
			return new ColorInfo
			{
				A = Convert.ToByte(str.Substring(1, 2), 16),
				R = Convert.ToByte(str.Substring(3, 2), 16),
				G = Convert.ToByte(str.Substring(5, 2), 16),
				B = Convert.ToByte(str.Substring(7, 2), 16),
			};
		}
		#endregion

		#region メソッド(公開)
		public override bool Equals(object obj)
		{
			ColorInfo info = obj as ColorInfo;
			if (info == null)
				return false;
			return this.A == info.A && this.R == info.R && this.G == info.G && this.B == info.B;
		}

		public override string ToString()
		{
			// X2 writes upper-case, two-digit hex, so a colour parsed from "#80ff0000" prints as
			// "#80FF0000".
			return string.Format(CultureInfo.InvariantCulture, "#{0:X2}{1:X2}{2:X2}{3:X2}", A, R, G, B);
		}

		public override int GetHashCode()
		{
			// Equal colours always get equal hashes, but swapped channels collide: R=1,G=2 and
			// R=2,G=1 hash the same.
			return A ^ R ^ G ^ B;
		}
		#endregion
	}
}
