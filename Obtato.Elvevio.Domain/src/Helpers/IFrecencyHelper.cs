/*
 * Clamps usage counts to a ceiling and checks that a rating falls on a scale from 1 to 5.
 */
using System;

using Obtato.Elvevio.Domain.Model;

namespace Obtato.Elvevio.Domain.Helpers
{
    /// <summary>
    /// IFrecencyに対する拡張メソッドを提供するヘルパクラスです。
    /// </summary>
    public static class IFrecencyHelper
    {
        /// <summary>
        /// 使用回数を正規化します。
        /// </summary>
        /// <param name="frecency">使用頻度。</param>
        /// <returns>正規化した使用回数。</returns>
        public static int TameUsedCount(this IFrecency frecency)
        {
            // Caps the count at 1,000,000, so 2,500,000 becomes 1,000,000. Values below the cap,
            // negatives included, pass through unchanged.
            return Math.Min(frecency.UsedCount, 1000000);
        }

        /// <summary>
        /// ユーザ評価の値を検証します。
        /// </summary>
        /// <param name="frecency">IFrecencyWithRating。</param>
        /// <returns>妥当な場合はtrue。</returns>
        public static bool ValidateRating(this IFrecencyWithRating frecency)
        {
            // Both bounds are inclusive, so 1 and 5 are valid and 0 and 6 are not.
            return frecency.Rating >= 1 && frecency.Rating <= 5;
        }
    }
}
