/*
 * Derives the summary amounts for billing forms and exposes their line items. RefreshSummaryMoney
 * reads Total, PrevTotal and PaidMoney, so those must be set before it is called to fill CarryOver
 * and ThisTotal.
 */
using System.Collections.Generic;
using System.Linq;

using Obtato.Elvevio.Domain.Model;

namespace Obtato.Elvevio.Domain.Helpers
{
    /// <summary>
    /// 請求帳票に対するヘルパです。
    /// </summary>
    public static class IFormBillingHelper
    {
        /// <summary>
        /// 帳票要素の合計を最新の状態に更新します。
        /// </summary>
        /// <param name="item">対象となる帳票。</param>
        public static void RefreshSummaryMoney(this IFormBilling item)
        {
            // CarryOver stays null only when both inputs are null. Otherwise a missing input
            // counts as 0; for example, PrevTotal 1000 with PaidMoney null gives 1000.
            item.CarryOver = item.PrevTotal == null && item.PaidMoney == null ? null : item.PrevTotal.GetValueOrDefault() - item.PaidMoney.GetValueOrDefault();
            // ThisTotal is never null: CarryOver 1000 and Total 500 give 1500, and both null give
            // 0.
            item.ThisTotal = item.CarryOver.GetValueOrDefault() + item.Total.GetValueOrDefault();
        }

        /// <summary>
        /// 帳票明細の要素を取得します。
        /// </summary>
        /// <param name="billing">対象となる帳票。</param>
        /// <returns>帳票明細。</returns>
        public static IEnumerable<FormItemBase> GetBaseItems(this IFormBilling billing)
        {
            // Only these two form classes are checked for Items. Any other billing form gets an
            // empty sequence, not null.
            if (billing is FormQuoteDeliveryInvoice)
            {
                return ((FormQuoteDeliveryInvoice)billing).Items.Cast<FormItemBase>();
            }

            if (billing is FormDetailed)
            {
                return ((FormDetailed)billing).Items.Cast<FormItemBase>();
            }

            return Enumerable.Empty<FormItemBase>();
        }
    }
}
