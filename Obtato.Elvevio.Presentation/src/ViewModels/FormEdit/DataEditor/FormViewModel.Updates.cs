/*
 * Keeps a form's pages, item rows and page-bound controls in step with the number of data rows,
 * and computes subtotals and tax amounts from the item rows. UpdateFormPages first recomputes
 * PageCount from the non-empty rows, then grows FormItems and renumbers them. It then trims or
 * appends pages, and each new page loads the layout and syncs model data before it is added. The
 * Sync methods bind a page's controls of one kind, in reading order, to the form-level list entry
 * at the same position, growing that list when needed. The remaining methods fold row prices into
 * Sum rows, withholding tax and consumption-tax totals.
 */
namespace Obtato.Elvevio.Presentation.ViewModels.FormEdit.DataEditor
{
    using Obtato.Elvevio.Domain.Helpers;
    using Obtato.Elvevio.Domain.Model;
    using Obtato.Elvevio.Presentation.ViewModels.FormEdit.Arguments;
    using Obtato.Elvevio.Presentation.ViewModels.FormEdit.Common;
    using Obtato.Elvevio.Presentation.ViewModels.FormEdit.Common.UIComponents;
    using System;
    using System.Collections.Generic;
    using System.Collections.ObjectModel;
    using System.Linq;
    using System.Windows.Controls;
    using System.Windows.Documents;

    /// <summary>
    /// 帳票のビューモデル
    /// </summary>
    public partial class FormViewModel : MainContentViewModel
    {
        /// <summary>
        /// SalesPersonSealListを同期する
        /// </summary>
        /// <param name="page">ページ</param>
        private void SyncSalesPersonSeals(PageViewModel page)
        {
            // Sorting by Y and then X gives a reading order, so controls at (Y=10,X=50),
            // (Y=10,X=5) and (Y=2,X=0) bind to entries 2, 1 and 0.
            var currentList = page.Controls.OfType<SalesPersonSealsViewModel>().OrderBy(control => control.Y).ThenBy(control => control.X).ToList();
            Action Callback = () =>
            {
                // The list is only ever grown, never shrunk, so entries beyond this page's control
                // count keep their values.
                while (SealList.Count < currentList.Count)
                {
                    SealList.Add(new ObservableCollection<SalesPersonSealViewModel>());
                }
                for (int i = 0; i < currentList.Count; i++)
                {
                    // The control is given the collection held in SealList itself, so seals edited
                    // through the control are held in that SealList entry.
                    currentList[i].Seals = SealList[i];
                }
            };

            // Binding runs only for tile and section layouts; under any other layout the controls
            // are left as they are.
            switch (Layout)
            {
                case TileLayout _:
                case SectionLayout _:
                    Callback();
                    break;
            }
        }

        /// <summary>
        /// OptionalStringsを同期する
        /// </summary>
        /// <param name="page">ページ</param>
        private void SyncOptionalStrings(PageViewModel page)
        {
            // Same positional binding as for seals, with one string wrapper per text box in
            // reading order.
            var currentList = page.Controls.OfType<StringTextBoxViewModel>().OrderBy(control => control.Y).ThenBy(control => control.X).ToList();
            Action Callback = () =>
            {
                while (OptionalStrings.Count < currentList.Count)
                {
                    OptionalStrings.Add(new ValueWrapper<string>());
                }
                for (int i = 0; i < currentList.Count; i++)
                {
                    currentList[i].Data = OptionalStrings[i];
                }
            };

            switch (Layout)
            {
                case TileLayout _:
                case SectionLayout _:
                    Callback();
                    break;
            }
        }

        /// <summary>
        /// OptionalNumbersを同期する
        /// </summary>
        /// <param name="page">ページ</param>
        private void SyncOptionalNumbers(PageViewModel page)
        {
            // Same positional binding, with one nullable-decimal wrapper per numeric box.
            var currentList = page.Controls.OfType<NumTextBoxViewModel>().OrderBy(control => control.Y).ThenBy(control => control.X).ToList();
            Action Callback = () =>
            {
                while (OptionalNumbers.Count < currentList.Count)
                {
                    OptionalNumbers.Add(new ValueWrapper<decimal?>());
                }
                for (int i = 0; i < currentList.Count; i++)
                {
                    currentList[i].Data = OptionalNumbers[i];
                }
            };

            switch (Layout)
            {
                case TileLayout _:
                case SectionLayout _:
                    Callback();
                    break;
            }
        }

        /// <summary>
        /// OptionalDatesを同期する
        /// </summary>
        /// <param name="page">ページ</param>
        private void SyncOptionalDates(PageViewModel page)
        {
            // Same positional binding, with one nullable-date wrapper per date box.
            var currentList = page.Controls.OfType<DateTextBoxViewModel>().OrderBy(control => control.Y).ThenBy(control => control.X).ToList();
            Action Callback = () =>
            {
                while (OptionalDates.Count < currentList.Count)
                {
                    OptionalDates.Add(new ValueWrapper<DateTime?>());
                }
                for (int i = 0; i < currentList.Count; i++)
                {
                    currentList[i].Data = OptionalDates[i];
                }
            };

            switch (Layout)
            {
                case TileLayout _:
                case SectionLayout _:
                    Callback();
                    break;
            }
        }

        /// <summary>
        /// PageList を伝票に必要なページ数に合わせて調節する
        /// </summary>
        /// <param name="isCallDelayLoadIfPageAdded">ページが追加された場合に DelayLoad() を呼び出すか</param>
        private void UpdateFormPages(bool isCallDelayLoadIfPageAdded)
        {
            // Without row-count settings nothing is adjusted, not even the current page.
            if (TableRowCount == null)
            {
                return;
            }

            // SetPageSize must run first because UpdateFormItems reads the PageCount it sets.
            SetPageSize();
            UpdateFormItems();

            // When both row counts are zero the page count is used as is; otherwise one extra page
            // is required, so PageCount 2 gives 3 pages.
            int requiredPageCount = TableRowCount.FirstFormItemRowCount == 0 && TableRowCount.RestFormItemRowCount == 0 ? PageCount : PageCount + 1;

            // Surplus pages are removed from the end, so the earlier pages and their indexes stay
            // put.
            while (Pages.Count > requiredPageCount)
            {
                Pages.RemoveAt(Pages.Count - 1);
            }

            while (Pages.Count < requiredPageCount)
            {
                // PageIndex is set to the page's future position before the layout is loaded and
                // data synced, and it matches its index once it is added.
                var page = (FormSectionsViewModel)CreatePage(Layout.FormType);
                page.PageIndex = Pages.Count;
                page.LoadLayout(Layout);
                SyncModelData(page);
                Pages.Add(page);
            }

            // A missing current page falls back to the first page.
            if (CurrentPage == null)
            {
                CurrentPage = Pages[0];
            }

            // If the current page was among those trimmed away, the last remaining page becomes
            // current.
            if (!Pages.Contains(CurrentPage))
            {
                CurrentPage = Pages[Pages.Count - 1];
            }


            ((FormSectionsViewModel)CurrentPage).UpdateTables();
        }

        /// <summary>
        /// FormItems を伝票に必要なデータ行数に合わせて調節する
        /// </summary>
        private void UpdateFormItems()
        {
            // The row count is requested for index PageCount + 1, which is one past the page count
            // that SetPageSize just set.
            var pageIndex = PageCount + 1;
            var rowCount = TableRowCount.GetUseRowCount(pageIndex);

            // Rows are only added here, never removed, so existing rows and their data survive a
            // shrink.
            while (FormItems.Count < rowCount)
            {
                FormItemRowDataViewModel Factory()
                {
                    // Detailed forms get detailed row models and all other form types get plain
                    // ones.
                    return Layout.FormType == FormType.Detailed ? new FormDetailedItemRowDataViewModel() : new FormItemRowDataViewModel();
                }
                var vm = Factory();
                // Each row is initialized and linked to this form before it joins FormItems.
                InitializeChild(vm);
                vm.ParentContent = this;
                FormItems.Add(vm);
            }
            // Renumbers every row by list position, so indexes run 0..n-1 with no gaps after rows
            // are added.
            UpdateDataIndex();
        }

        /// <summary>
        /// DataIndex を更新する
        /// </summary>
        private void UpdateDataIndex()
        {
            int index = 0;
            foreach (var formItem in FormItems)
            {
                formItem.DataIndex = index++;
            }
        }

        /// <summary>
        /// PageCountプロパティ を更新する
        /// </summary>
        private void SetPageSize()
        {
            // Only non-empty rows count toward pages; for example, five rows of which two are
            // Empty pass 3.
            this.PageCount = this.TableRowCount.GetUsePageCount(
                this.FormItems.Count(f => f.ItemType != ItemType.Empty));
        }

        /// <summary>郵便番号から住所を取得する。</summary>
        /// <param name="zip">郵便番号。</param>
        /// <param name="oldAddress">現在の住所。</param>
        /// <returns>空文字列。</returns>
        private static string GetNewAddressFromZip(string zip, string oldAddress)
        {
            // Neither parameter is read; the result is always an empty string.
            return string.Empty;
        }

        /// <summary>
        /// 左寄せコントロール内のコントロールグループの表示文字列を更新する
        /// </summary>
        private void UpdateDisplayStringOfControlsWithinLeftAlignedPanel()
        {
            // Collects every left-aligned panel found among this form's child controls.
            var allLeftAlignedPanels = from control in this.GetChildControls().OfType<LeftAlignPanelViewModel>()
                                       select control;

            foreach (var panel in allLeftAlignedPanels)
            {
                // Only the panel's controls that implement IDisplayString are refreshed.
                foreach (IDisplayString dispString in panel.Controls.OfType<IDisplayString>())
                {
                    dispString.UpdateDisplayString();
                }
            }
        }

        /// <summary>
        /// テーブル項目を更新する
        /// </summary>
        private void UpdateTableItems()
        {
            var areas = from control in this.GetChildControls().OfType<TableViewModel>()
                        select control;

            foreach (var area in areas)
            {
                // Each table rebuilds its own rows from the current FormItems.
                area.UpdateFormItems();
            }
        }

        /// <summary>
        /// 合計行を更新する
        /// </summary>
        private void UpdateSumDataRow()
        {
            // Each Sum row receives the subtotal of the rows since the previous Sum row, and rows
            // after the last Sum row go into no subtotal.
            if (this.Layout.FormType != FormType.Detailed)
            {
                List<FormItemRowDataViewModel> items = new List<FormItemRowDataViewModel>();
                foreach (var item in this.FormItems)
                {
                    if (item.ItemType == ItemType.Sum)
                    {
                        // Normal prices are added and Return and Discount prices subtracted, with
                        // a null price counted as 0, so Normal 1000 and 500 with Discount 200 give
                        // 1300; rows of any other type are ignored.
                        var total = items.ToArray().Where(x => x.ItemType == ItemType.Normal || x.ItemType == ItemType.Normal).Sum(x => x.Price ?? 0) -
                                    items.ToArray().Where(x => x.ItemType == ItemType.Return || x.ItemType == ItemType.Discount).Sum(x => x.Price ?? 0);
                        item.Price = total;
                        // Clearing starts the next Sum row's subtotal from zero.
                        items.Clear();
                    }
                    else
                    {
                        items.Add(item);
                    }
                }
            }
            else
            {
                List<FormDetailedItemRowDataViewModel> items = new List<FormDetailedItemRowDataViewModel>();
                foreach (var item in this.FormItems)
                {
                    if (item.ItemType == ItemType.Sum)
                    {
                        // Detailed rows use the same subtotal rule as above.
                        var total = items.ToArray().Where(x => x.ItemType == ItemType.Normal||
                                                              (x.ItemType == ItemType.Normal && x.TaxCounting == Domain.Model.TaxCounting.Included)).Sum(x => x.Price ?? 0) -
                                   items.ToArray().Where(x => x.ItemType == ItemType.Return || x.ItemType == ItemType.Discount).Sum(x => x.Price ?? 0);
                        item.Price = total;
                        items.Clear();
                    }
                    else
                    {
                        items.Add(item as FormDetailedItemRowDataViewModel);
                    }
                }
            }
        }

        /// <summary>
        /// GensenZeigakuType から GensenZeigaku を取得する
        /// </summary>
        /// <param name="price">税抜合計額</param>
        /// <returns>源泉徴収税額</returns>
        private decimal? GetGensenZeigaku(decimal? price)
        {
            // Calc applies 10% up to 1,000,000 and 20% above it, rounded down and truncated:
            // 1,500,000 gives 100,000 + 100,000 = 200,000, and 12,345 gives 1234.
            if (this.GensenZeigakuType.Value == Domain.Model.GensenZeigakuType.Calc)
            {
                var withinLimit = Math.Min(price.Value, 1000000);
                var overLimit = Math.Max(price.Value - 1000000, 0);
                return Math.Truncate(Obtato.Elvevio.Domain.Helpers.NumberHelper.Round(
                    FractionHandling.RoundDown, withinLimit * 0.1m + overLimit * 0.2m));
            }
            else if (this.GensenZeigakuType.Value == Domain.Model.GensenZeigakuType.Input)
            {
                // Input returns the value the user entered; any other type yields 0.
                return this.GensenZeigaku.Value;
            }
            return 0;
        }


        /// <summary>
        /// 明細行の税抜の合計金額を計算する
        /// </summary>
        /// <param name="total">詳細を含む合計金額</param>
        /// <param name="consumptionTax">消費税額</param>
        /// <param name="totalWithoutTax">詳細を含む課税対象額</param>
        private void CalculateTaxExcludedDetailedTotalPrice(out decimal? total, out decimal? consumptionTax, out decimal? totalWithoutTax)
        {
            // Out parameters must be assigned on every path, so all three start at 0.
            total = 0;
            consumptionTax = 0;
            totalWithoutTax = 0;

            //詳細額
            total = this.FormItems.ToArray().Where(x => x.ItemType == ItemType.Normal).Sum(x => x.Price ?? 0);
            // In this detailed calculation no tax is added: the taxable amount equals the
            // Normal-row total and the tax stays 0.
            totalWithoutTax = total;

            return;
        }


        /// <summary>
        /// 消費税計算
        /// </summary>
        /// <param name="total">消費税を含む合計金額</param>
        /// <param name="consumptionTax">消費税額</param>
        /// <param name="totalWithoutTax">消費税抜合計金額</param>
        private void CalculateTaxExcludedTotalPrice(out decimal? total, out decimal? consumptionTax, out decimal? totalWithoutTax)
        {
            total = 0;
            consumptionTax = 0;
            totalWithoutTax = 0;

            // Sales are the Normal rows only.
            var sales = this.FormItems.ToArray().Where(x => x.ItemType == ItemType.Normal);
            //売上額
            var saleTmp = sales.Select(item => item.Price ?? 0m);

            // Rows are grouped by tax class and each group's price total is multiplied by its
            // rate, so a group totalling 1000 at rate 0.1 contributes 100.
            var saleWithConsumptionTax = sales.GroupBy(item => item.TaxClass)
                        .Select(g => new { TaxRate = g.Key.GetTaxRate(), GroupTotal = g.Sum(gi => gi.Price ?? 0m) });

            //早引取引消費税額
            var earlyPayment = this.FormItems.ToArray().Where(x => x.ItemType == ItemType.Normal).Select(x => x.Price ?? 0);

            // The rounding mode comes from the founder's consumption-tax fraction setting.
            var round = this.Founder.ConsumptionTaxFractionHandling;
            consumptionTax = earlyPayment.Any() ? earlyPayment.Sum() : Obtato.Elvevio.Domain.Helpers.NumberHelper.Round(round, saleWithConsumptionTax.Sum(g => g.GroupTotal * g.TaxRate));

            // The pre-tax total is the sum of Normal-row prices with null counted as 0, and the
            // grand total adds the tax to it.
            totalWithoutTax = saleTmp.Sum();

            total = consumptionTax + totalWithoutTax;

            return;
        }
    }
}
