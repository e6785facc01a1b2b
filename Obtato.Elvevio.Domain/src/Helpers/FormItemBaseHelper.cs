/*
 * Recomputes an item's Price as Each times Quantity, rounded by the given fraction handling, and
 * returns false without touching Price when the rounded result is too large.
 */
using Obtato.Elvevio.Domain.Model;

namespace Obtato.Elvevio.Domain.Helpers
{
    /// <summary>
    /// 帳票項目要素を拡張するヘルパです。
    /// </summary>
    public static class FormItemBaseHelper
    {
        /// <summary>
        /// 帳票の<c>Price</c>を更新します。
        /// <para>Price = Each * Quantity。</para>
        /// </summary>
        /// <param name="item">対象となる帳票項目。</param>
        /// <param name="fraction">端数処理。</param>
        /// <returns>リフレッシュの成否。</returns>
        public static bool RefreshPrice(this FormItemBase item, FractionHandling fraction)
        {
            // A missing operand clears Price and still counts as success.
            if (item.Each == null || item.Quantity == null)
            {
                item.Price = null;
                return true;
            }

            var val = NumberHelper.Round(fraction, item.Each.Value * item.Quantity.Value);

            // 10e8m is 1,000,000,000; for example, Each 500,000 times Quantity 2,000 reaches it,
            // so the method returns false and the old Price stays.
            if (val >= 10e8m) return false;

            item.Price = val;

            return true;
        }
    }
}
