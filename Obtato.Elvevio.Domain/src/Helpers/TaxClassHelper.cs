/*
 * Gives each TaxClass its rate as a decimal fraction and its Japanese label; the two methods
 * handle unknown classes differently.
 */
using System;

using Obtato.Elvevio.Domain.Model;

namespace Obtato.Elvevio.Domain.Helpers
{
	/// <summary>
	/// 税区分に対するヘルパクラスです。
	/// </summary>
	public static class TaxClassHelper
	{
		/// <summary>
		/// 税率を取得します。
		/// </summary>
		/// <param name="tax">税区分。</param>
		/// <returns>税率。</returns>
		public static decimal GetTaxRate(this TaxClass tax)
		{
			switch (tax)
			{
				case TaxClass.Five:
					// The rate is a fraction, not a percentage; for example, 1000 times 0.05 gives
					// 50.
					return 0.05m;
				case TaxClass.Off:
					return 0m;
				default:
					// An unknown class throws here, while ToDisplayString returns an empty string
					// for the same value.
					throw new NotSupportedException(tax.ToString());
			}
		}

		/// <summary>
		/// 文字列に変換します。
		/// </summary>
		/// <param name="tax">税区分。</param>
		/// <returns>文字列。</returns>
		public static string ToDisplayString(this TaxClass tax)
		{
			switch (tax)
			{
				case TaxClass.Five:
					return "課税 5.0%";
				case TaxClass.Off:
					return "非課税(対象外)";
				default:
					// Any class without a label gets an empty string instead of an exception.
					return string.Empty;
			}
		}
	}
}
