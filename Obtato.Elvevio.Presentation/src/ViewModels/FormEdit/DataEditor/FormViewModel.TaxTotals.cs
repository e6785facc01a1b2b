/*
 * Works out the form's money totals from the rows in FormItems and decides whether the consumption
 * tax, total-without-tax and withholding controls appear anywhere in the layout.
 * CalculateTaxIncludedTotalPrice treats Normal rows as tax-inclusive prices and backs the tax out
 * per tax class. CalculateDetailedFormTotalPrice adds up Normal, Tax and Gensen rows separately.
 * Both return their results through out parameters. The three visibility checks run the same
 * sequence: a matching footer row in the first body table, then controls on page 1, then, when the
 * rest page is enabled and there are at least two pages, controls on page 2.
 */
using System.Collections.Generic;
using System.Linq;
using Obtato.Elvevio.Domain.Helpers;
using Obtato.Elvevio.Domain.Model;
using Obtato.Elvevio.Presentation.ViewModels.FormEdit.Arguments;
using Obtato.Elvevio.Presentation.ViewModels.FormEdit.Common;
using Obtato.Elvevio.Presentation.ViewModels.FormEdit.Common.UIComponents;

namespace Obtato.Elvevio.Presentation.ViewModels.FormEdit.DataEditor
{
    public partial class FormViewModel : MainContentViewModel
    {
        /// <summary>
        /// 税込合計金額を計算する。
        /// </summary>
        private void CalculateTaxIncludedTotalPrice(out decimal? total, out decimal? consumptionTax, out decimal? totalWithoutTax)
        {
            total = decimal.Zero;
            consumptionTax = decimal.Zero;
            totalWithoutTax = decimal.Zero;

            // ToArray copies the collection before filtering; only Normal rows count, and a null
            // price counts as 0.
            var taxRateDetailItem = FormItems.ToArray().Where(x => x.ItemType == ItemType.Normal);
            decimal taxRateDetailItemTotal = taxRateDetailItem.Select(item => item.Price ?? 0).Sum();
            // Groups are built lazily and only enumerated inside the Sum below; each tax class
            // maps to its rate through TaxClassHelper.GetTaxRate.
            IEnumerable<(decimal TaxRate, decimal GroupTotal)> group =
                taxRateDetailItem.GroupBy(item => item.TaxClass)
                .Select(g => (TaxClassHelper.GetTaxRate(g.Key),
                                g.Select(gi => gi.Price ?? 0).Sum()));

            var roundType = Founder.ConsumptionTaxFractionHandling;
            total = taxRateDetailItemTotal;
            // Each group's tax is its inclusive total minus that total divided by (1 + rate). For
            // example, 1100 at 0.10 gives 1100 - 1000 = 100, and 1080 at 0.08 gives 1080 - 1000 =
            // 80. The summed 180 is rounded once with the founder's fraction handling, not per
            // group.
            consumptionTax = NumberHelper.Round(roundType, group.Select(g => g.GroupTotal - g.GroupTotal / (decimal.One + g.TaxRate)).Sum());
            // Taking the difference keeps total = consumptionTax + totalWithoutTax exactly, even
            // after rounding.
            totalWithoutTax = total - consumptionTax;

        }

        /// <summary>
        /// 明細形式の合計金額を計算する。
        /// </summary>
        private void CalculateDetailedFormTotalPrice(out decimal? total, out decimal? consumptionTax, out decimal? totalWithoutTax, out decimal? gensenZeigaku, out decimal? thisBuy)
        {
            // Worked case: Normal 10000, counted Tax 1000, Included Tax 500 and Gensen 1021 give
            // thisBuy 11000, total 9979, consumptionTax 1500, totalWithoutTax 9500 and
            // gensenZeigaku 1021.
            decimal? taxableItemsTotalPrice = decimal.Zero;// 明細のプライス
            decimal? consumptionTaxItemsTotalPrice = decimal.Zero;// 計上する消費税のプライス
            decimal? gensenzeiTaxableItemsTotalPrice = decimal.Zero;// 源泉対象見出しのプライス

            taxableItemsTotalPrice = FormItems.ToArray()// 明細のプライス
                .Where(item => item.ItemType == ItemType.Normal)
                .Select(item => item.Price ?? 0)
                .Sum();

            // The as-cast relies on every Tax row being a FormDetailedItemRowDataViewModel, since
            // TaxCounting is read straight off the cast result.
            consumptionTaxItemsTotalPrice = FormItems.ToArray()// 計上する消費税のプライス
                .Where(item => item.ItemType == ItemType.Tax && (item as FormDetailedItemRowDataViewModel).TaxCounting != Domain.Model.TaxCounting.Included)
                .Select(item => item.Price ?? 0)
                .Sum();

            // Tax rows marked TaxCounting.Included are kept out of thisBuy and total but still reported
            // in consumptionTax.
            decimal notCountedConsumptionTaxItemsTotalPrice = FormItems.ToArray()// 計上しない消費税のプライス
                .Where(item => item.ItemType == ItemType.Tax && (item as FormDetailedItemRowDataViewModel).TaxCounting == Domain.Model.TaxCounting.Included)
                .Select(item => item.Price ?? 0)
                .Sum();

            // Gensen rows are summed on their own so they can be subtracted from the subtotal and
            // also reported as the withholding amount.
            gensenzeiTaxableItemsTotalPrice = FormItems.ToArray()// 源泉対象見出しのプライス
                .Where(item => item.ItemType == ItemType.Gensen)
                .Select(item => item.Price ?? 0)
                .Sum();

            // 消費税を含めた小計
            thisBuy = taxableItemsTotalPrice + consumptionTaxItemsTotalPrice;

            // 小計 - 源泉対象見出しのプライス
            total = thisBuy - gensenzeiTaxableItemsTotalPrice;

            // 消費税
            consumptionTax = consumptionTaxItemsTotalPrice + notCountedConsumptionTaxItemsTotalPrice;
            // A zero sum becomes null when every Tax row has a null price, and also when there are
            // no Tax rows at all, because All is true on an empty set. If any Tax row holds a
            // price, for example a single 0, the result stays 0.
            if (consumptionTax == decimal.Zero)
            {
                bool isNullOrTotalConsumptionItem = FormItems.Where(r => r.ItemType == ItemType.Tax).All(r => r.Price == null);
                consumptionTax = isNullOrTotalConsumptionItem == false ? decimal.Zero : default(decimal?);
            }

            // 税抜合計
            totalWithoutTax = taxableItemsTotalPrice - notCountedConsumptionTaxItemsTotalPrice;

            // 源泉税額
            gensenZeigaku = gensenzeiTaxableItemsTotalPrice;
            // Same null-versus-zero rule as for consumption tax: the result is null only when no
            // Gensen row carries a price.
            if (gensenZeigaku == decimal.Zero)
            {
                bool isNullOrTotalGensenzeiItem = FormItems.Where(r => r.ItemType == ItemType.Gensen).All(r => r.Price == null);
                gensenZeigaku = isNullOrTotalGensenzeiItem == false ? decimal.Zero : default(decimal?);
            }
        }

        /// <summary>
        /// The order matters: the IsConsumptionTaxVisible flag wins first. A layout that is not a
        /// SectionLayout shows the control whenever the flag is on. After that, a table footer or a
        /// page control is enough to return true.
        /// </summary>
        private bool IsConsumptionTaxControlVisible()
        {
            if (IsConsumptionTaxVisible == false) return false;

            var sectionLayout = this.Layout as SectionLayout;
            if (sectionLayout == null) return true;

            // Only when the rest page is enabled are the first-page-only and last-page-only flags
            // on controls taken into account.
            bool isRestPageActive = sectionLayout.RestPage.IsEnable;

            // Only the first TableViewModel child is checked; a ConsumptionTax footer row there
            // makes the control visible regardless of pages.
            var bodyTable = GetChildControls().OfType<TableViewModel>().FirstOrDefault();
            if (bodyTable != null)
            {
                //表形式消費税控除の場合
                if (bodyTable.TableItemFooterRows.Any(r =>
                        r.ItemFooterType == ItemFooterType.ConsumptionTax))
                {
                    return true;
                }
            }

            // Pages[0] is read without a count check, so at least one page has to exist here.
            var page1consumptionTaxControl = Pages[0].GetControlsAllWithRecursive().OfType<NumBindLabelViewModel>()
                .Where(c => c.LayoutControlType == LayoutControlType.ConsumptionTax);

            foreach (var control in page1consumptionTaxControl)
            {
                if (isRestPageActive)
                {
                    bool isLastPageOnly = control.IsLastPageOnly;
                    // When the control sits in a LeftAlignPanelViewModel, the panel's flag
                    // replaces the control's own.
                    if (control.Parent is LeftAlignPanelViewModel) isLastPageOnly = (control.Parent as LeftAlignPanelViewModel).IsLastPageOnly;
                    // A last-page-only control on page 1 still counts when PageCount is 1, because
                    // the first page is then also the last.
                    if (isLastPageOnly && PageCount != 1)
                    {
                        continue;
                    }
                }

                return true;
            }

            if (isRestPageActive == false) return false;
            // Page 2 is only consulted with the rest page enabled and PageCount of 2 or more,
            // which keeps the Pages[1] access below in range.
            if (PageCount <= 1) return false;// 通常ページの数が1しかない場合

            var page2consumptionTaxControl = Pages[1].GetControlsAllWithRecursive().OfType<NumBindLabelViewModel>()
                .Where(c => c.LayoutControlType == LayoutControlType.ConsumptionTax);

            foreach (var control in page2consumptionTaxControl)
            {
                // A page-2 control counts unless it, or its panel, is first-page-only.
                bool isFirstPageOnly = control.IsFirstPageOnly;
                if (control.Parent is LeftAlignPanelViewModel) isFirstPageOnly = (control.Parent as LeftAlignPanelViewModel).IsFirstPageOnly;
                if (isFirstPageOnly == false)
                {
                    return true;
                }
            }

            return false;
        }

        /// <summary>
        /// Mirrors IsConsumptionTaxControlVisible step for step, but uses the
        /// IsTotalWithoutTaxVisible flag, the TotalWithoutTax footer type and the TotalWithoutTax
        /// control type.
        /// </summary>
        private bool IsTotalWithoutTaxControlVisible()
        {
            if (IsTotalWithoutTaxVisible == false) return false;

            var sectionLayout = this.Layout as SectionLayout;
            if (sectionLayout == null) return true;

            bool isRestPageActive = sectionLayout.RestPage.IsEnable;

            var bodyTable = GetChildControls().OfType<TableViewModel>().FirstOrDefault();
            if (bodyTable != null)
            {
                //表形式税抜合計の場合
                if (bodyTable.TableItemFooterRows.Any(r =>
                        r.ItemFooterType == ItemFooterType.TotalWithoutTax))
                {
                    return true;
                }
            }

            var page1totalWithoutTaxControl = Pages[0].GetControlsAllWithRecursive().OfType<NumBindLabelViewModel>()
                .Where(c => c.LayoutControlType == LayoutControlType.TotalWithoutTax);

            foreach (var control in page1totalWithoutTaxControl)
            {
                if (isRestPageActive)
                {
                    bool isLastPageOnly = control.IsLastPageOnly;
                    if (control.Parent is LeftAlignPanelViewModel) isLastPageOnly = (control.Parent as LeftAlignPanelViewModel).IsLastPageOnly;
                    if (isLastPageOnly && PageCount != 1)
                    {
                        continue;
                    }
                }

                return true;
            }

            if (isRestPageActive == false) return false;
            if (PageCount <= 1) return false;// 通常ページの数が1しかない場合

            var page2totalWithoutTaxControl = Pages[1].GetControlsAllWithRecursive().OfType<NumBindLabelViewModel>()
                .Where(c => c.LayoutControlType == LayoutControlType.TotalWithoutTax);

            foreach (var control in page2totalWithoutTaxControl)
            {
                bool isFirstPageOnly = control.IsFirstPageOnly;
                if (control.Parent is LeftAlignPanelViewModel) isFirstPageOnly = (control.Parent as LeftAlignPanelViewModel).IsFirstPageOnly;
                if (isFirstPageOnly == false)
                {
                    return true;
                }
            }

            return false;
        }

        /// <summary>
        /// Unlike the other two checks, there is no visibility flag here and no early true for
        /// layouts that are not a SectionLayout. Such a layout is treated as having the rest page
        /// disabled, so only the table footer and page-1 controls decide the result.
        /// </summary>
        public bool IsGensenzeiControlVisible()
        {
            var sectionLayout = this.Layout as SectionLayout;
            bool isRestPageActive = sectionLayout != null && sectionLayout.RestPage.IsEnable;

            var bodyTable = GetChildControls().OfType<TableViewModel>().FirstOrDefault();
            if (bodyTable != null)
            {
                //表形式源泉対象額の場合
                if (bodyTable.TableItemFooterRows.Any(r =>
                        r.ItemFooterType == ItemFooterType.Gensenzei))
                {
                    return true;
                }
            }

            var page1gensenzeiControl = Pages[0].GetControlsAllWithRecursive().OfType<NumBindLabelViewModel>()
                .Where(c => c.LayoutControlType == LayoutControlType.GensenZeigaku);

            foreach (var control in page1gensenzeiControl)
            {
                if (isRestPageActive)
                {
                    bool isLastPageOnly = control.IsLastPageOnly;
                    if (control.Parent is LeftAlignPanelViewModel) isLastPageOnly = (control.Parent as LeftAlignPanelViewModel).IsLastPageOnly;
                    if (isLastPageOnly && PageCount != 1)
                    {
                        continue;
                    }
                }

                return true;
            }

            // This combined guard stands in for the two separate early returns used in the other
            // checks, and likewise keeps the Pages[1] access in range.
            if (isRestPageActive == false || PageCount <= 1)// 通常ページの数が1しかない場合
            {
                return false;
            }

            var page2gensenzeiControl = Pages[1].GetControlsAllWithRecursive().OfType<NumBindLabelViewModel>()
                .Where(c => c.LayoutControlType == LayoutControlType.GensenZeigaku);

            foreach (var control in page2gensenzeiControl)
            {
                bool isFirstPageOnly = control.IsFirstPageOnly;
                if (control.Parent is LeftAlignPanelViewModel) isFirstPageOnly = (control.Parent as LeftAlignPanelViewModel).IsFirstPageOnly;
                if (isFirstPageOnly == false)
                {
                    return true;
                }
            }

            return false;
        }
    }
}
