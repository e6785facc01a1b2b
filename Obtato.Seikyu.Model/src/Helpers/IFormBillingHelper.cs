/*
 * Computes billing summaries: the carried-over and grand totals, the line items of forms that have
 * them, and consumption tax per rate.
 */
using System;
using System.Collections.Generic;
using System.Linq;

namespace Obtato.Seikyu.Model.Helpers
{
    public static class IFormBillingHelper
    {
        public static void RefreshSummaryMoney(this FormBillingBase item)
        {
            // CarryOver is null only when both inputs are null; otherwise a missing side counts as
            // 0. Example: PrevTotal 5000, PaidMoney null and Total 3000 give CarryOver 5000 and
            // ThisTotal 8000.
            item.CarryOver = item.PrevTotal == null && item.PaidMoney == null ? (decimal?)null : (item.PrevTotal ?? 0) - (item.PaidMoney ?? 0);
            var priceInfo = item.CarryOver ?? 0;
            var totalMoney = item.Total ?? 0;
            item.ThisTotal = priceInfo + totalMoney;
        }

        public static IEnumerable<FormItemBase> GetBaseItems(this FormBillingBase billing)
        {
            if (billing is FormQuoteDeliveryInvoice quote)
                return quote.Items.Cast<FormItemBase>();
            if (billing is FormDetailed detail)
                return detail.Items.Cast<FormItemBase>();

            // Billing forms without an item list yield an empty sequence, never null.
            return Array.Empty<FormItemBase>();
        }
        /// <summary>
        /// taxRate maps a rate-type ID to a percentage, so distinct IDs with equal rates share one
        /// group.
        /// </summary>
        public static decimal CalcConsumptionTax(IEnumerable<FormItem> formItems, FractionHandling taxFractionHandling, TaxCounting taxCounting, Func<Guid, decimal> taxRate, Guid exemptionTypeID)
        {
            if (formItems == null)
                throw new ArgumentNullException(nameof(formItems));
            // Only Excluded and Included are handled; the detailed and undefined modes throw.
            if (taxCounting == TaxCounting.Undefined || taxCounting == TaxCounting.ExcludedDetailed || taxCounting == TaxCounting.IncludedDetailed)
                throw new ArgumentException(null, nameof(taxCounting));

            var taxTotal = 0m;

            if (taxCounting == TaxCounting.Excluded)
            {
                // 外税の場合に、CSVで消費税が取り込まれた場合、
                // 計算するよりも項目に設定された値をそのまま利用したほうが良い
                if (formItems.Any(x => x.ItemType == ItemType.Tax))
                    return formItems.Where(x => x.ItemType == ItemType.Tax).Sum(x => x.Price ?? 0);
            }

            // Normal items not of the exemption type are grouped by rate, so tax is rounded once
            // per rate rather than once per item.
            var grouped = from formItem in formItems
                          where formItem.ItemType == ItemType.Normal
                                && formItem.TaxRateTypeID != exemptionTypeID
                          group formItem by taxRate(formItem.TaxRateTypeID) into groupedFormItem
                          select new
                          {
                              TaxRate = groupedFormItem.Key,
                              Price = groupedFormItem.Sum(x => x.Price ?? 0),
                          };

            foreach (var item in grouped)
            {
                // Excluded: 10000 at rate 8 gives 800. Included: 11000 at rate 10 gives 11000 -
                // 10000 = 1000.
                taxTotal += taxCounting == TaxCounting.Excluded
                    ? NumberHelper.Round(taxFractionHandling, item.Price * item.TaxRate / 100)
                    : NumberHelper.Round(taxFractionHandling, item.Price - (item.Price / (1 + (item.TaxRate / 100))));
            }

            return taxTotal;
        }
    }
}
