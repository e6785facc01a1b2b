/*
 * Rounds a decimal to a whole number using a FractionHandling mode;
 * FormItemBaseHelper.RefreshPrice uses it for prices.
 */
using System;

using Obtato.Elvevio.Domain.Model;

namespace Obtato.Elvevio.Domain.Helpers
{
    /// <summary>
    /// 数字に対する拡張メソッドを提供するクラスです。
    /// </summary>
    public static class NumberHelper
    {
        /// <summary>
        /// 数値を丸め処理します。
        /// </summary>
        /// <param name="fraction">端数処理。</param>
        /// <param name="dec">丸め処理対象となる数値。</param>
        /// <returns>丸め処理後の数値。</returns>
        public static decimal Round(this FractionHandling fraction, decimal dec)
        {
            switch (fraction)
            {
                // Floor rounds toward negative infinity: 2.7 gives 2 and -2.3 gives -3.
                case FractionHandling.RoundDown:
                    return Math.Floor(dec);
                // Ceiling rounds toward positive infinity: 2.1 gives 3 and -2.7 gives -2.
                case FractionHandling.RoundUp:
                    return Math.Ceiling(dec);
                case FractionHandling.RoundOff:
                    // Halves round away from zero: 2.5 gives 3 and -2.5 gives -3, where
                    // Math.Round's default would give 2 for 2.5.
                    return Math.Round(dec, MidpointRounding.AwayFromZero);
                default:
                    throw new NotSupportedException();
            }
        }
    }
}
