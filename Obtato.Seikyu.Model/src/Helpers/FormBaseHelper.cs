/*
 * Decides whether a form's consumption-tax or total-without-tax figure will appear on its layout.
 * The public methods first check the form's Format switches. IsVisibleControl then searches the
 * layout: table item-footer rows first, then text boxes, left-aligned panels and table cells whose
 * Data.Data equals the control type's enum name. Section layouts have a first page and an optional
 * rest page. IsFisrtPageOnly estimates from item counts whether all items fit on the first page,
 * which decides whether rest-page controls count.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;

namespace Obtato.Seikyu.Model.Helpers
{
    public static class FormBaseHelper
    {

        /// <summary>
        /// Returns false for a null form or layout, or when the format hides the tax. A detailed
        /// form holding a Tax item is then visible regardless of the layout, and all other cases
        /// fall to the layout search.
        /// </summary>
        public static bool IsConsumptionTaxControlVisible(this FormBase formBase)
        {
            if (formBase == null)
                return false;
            if (formBase.Layout == null)
                return false;
            if (formBase.Format.ShowConsumptionTax == false)
                return false;

            if (formBase is FormDetailed item && item.Items.Any(x => x.ItemType == ItemType.Tax))
                return true;

            return IsVisibleControl(formBase, formBase.Layout, LayoutControlType.ConsumptionTax);
        }

        /// <summary>
        /// Same gate as the tax check without the Tax-item shortcut: the format flag must be on and
        /// the layout must carry a TotalWithoutTax control.
        /// </summary>
        public static bool IsTotalWithoutTaxControlVisible(this FormBase formBase)
        {
            if (formBase == null)
                return false;
            if (formBase.Layout == null)
                return false;
            if (formBase.Format.ShowTotalWithoutTax == false)
                return false;

            return IsVisibleControl(formBase, formBase.Layout, LayoutControlType.TotalWithoutTax);
        }

        /// <summary>
        /// Unlike the public methods, this one throws on null arguments, so callers must check them
        /// first.
        /// </summary>
        private static bool IsVisibleControl(FormBase formBase, LayoutBase layoutBase, LayoutControlType controlType)
        {
            if (formBase == null)
                throw new ArgumentNullException(nameof(formBase));
            if (layoutBase == null)
                throw new ArgumentNullException(nameof(layoutBase));

            // A matching item-footer row in any table counts as visible whatever the page flags
            // say.
            if (IsVisibleTableItemFooter(layoutBase, controlType))
                return true;

            var isFirstPageOnly = IsFisrtPageOnly(formBase, layoutBase);
            // True only for a section layout whose rest page exists and is enabled; this lets
            // page-restricted controls be hidden on the page they exclude.
            var useRestPage = layoutBase is SectionLayout section && section.RestPage != null && section.RestPage.IsEnable;

            if (ContainsFormControlType(layoutBase.GetFirstPageControls(), controlType, true, isFirstPageOnly, useRestPage))
                return true;

            // The rest page is searched only when it exists and is enabled, and only when more
            // items remain than the first page holds.
            if (!(layoutBase is SectionLayout sectionLayout) || sectionLayout.RestPage == null || sectionLayout.RestPage.IsEnable == false || isFirstPageOnly)
                return false;

            return ContainsFormControlType(sectionLayout.GetSecondPageControls(), controlType, false, isFirstPageOnly, useRestPage);
        }

        /// <summary>
        /// Only GensenZeigaku, TotalWithoutTax and ConsumptionTax have a matching footer type; any
        /// other control type returns false at once.
        /// </summary>
        private static bool IsVisibleTableItemFooter(LayoutBase layoutBase, LayoutControlType layoutControlType)
        {
            ItemFooterType footerType;

            switch (layoutControlType)
            {
                case LayoutControlType.GensenZeigaku:
                    footerType = ItemFooterType.Gensenzei;
                    break;
                case LayoutControlType.TotalWithoutTax:
                    footerType = ItemFooterType.TotalWithoutTax;
                    break;
                case LayoutControlType.ConsumptionTax:
                    footerType = ItemFooterType.ConsumptionTax;
                    break;
                default:
                    return false;
            }

            if (layoutBase.GetFirstPageControls().OfType<TablePanel>().Any(x => x.ItemFooterRows.Any(f => f.ItemFooterType == footerType)))
                return true;

            // A section layout without a RestPage has no rest-page footers to check.
            if (layoutBase is SectionLayout section && section.RestPage != null && section.RestPage.IsEnable && layoutBase.GetSecondPageControls().OfType<TablePanel>().Any(x => x.ItemFooterRows.Any(f => f.ItemFooterType == footerType)))
                return true;

            return false;
        }

        /// <summary>
        /// True when any text box, left-aligned panel or table among the controls carries the
        /// control type. Each kind has its own overload because the page flags are applied
        /// differently to each.
        /// </summary>
        private static bool ContainsFormControlType(IEnumerable<LayoutControlBase> controls, LayoutControlType layoutControlType, bool isFirstPageLayout, bool isFirstPageOnly, bool useRestPage)
        {
            return ContainsFormControlType(controls.OfType<TextBoxBase>(), layoutControlType, isFirstPageLayout, isFirstPageOnly, useRestPage)
                || ContainsFormControlType(controls.OfType<LeftAlignPanel>(), layoutControlType, isFirstPageLayout, isFirstPageOnly, useRestPage)
                || ContainsFormControlType(controls.OfType<TablePanel>(), layoutControlType, isFirstPageLayout, isFirstPageOnly, useRestPage);
        }

        private static bool ContainsFormControlType(IEnumerable<TextBoxBase> textBoxBases, LayoutControlType layoutControlType, bool isFirstPageLayout, bool isFirstPageOnly, bool useRestPage)
        {
            if (!IsVisibleLayout(isFirstPageLayout, isFirstPageOnly, useRestPage))
                return false;

            // A match means Data.Data equals the enum name, e.g. "ConsumptionTax" for
            // LayoutControlType.ConsumptionTax.
            if (!textBoxBases.Any(x => x.Data != null && x.Data.Data == layoutControlType.ToString()))
                return false;

            // Every matching box is checked, and a single one hidden on this page makes the whole
            // result false, even if other matching boxes would show.
            foreach (var item in textBoxBases.Where(x => x.Data != null && x.Data.Data == layoutControlType.ToString()))
            {
                // On the first page of a form that spills onto the rest page, a box shown only on
                // the last page is absent; on the rest page, a box shown only on the first page is
                // absent.
                if (isFirstPageLayout && useRestPage && isFirstPageOnly == false && item.ShowOnlyLastPage)
                    return false;
                if (isFirstPageLayout == false && useRestPage && item.ShowOnlyFirstPage)
                    return false;

            }

            return true;
        }

        private static bool ContainsFormControlType(IEnumerable<LeftAlignPanel> alignPanels, LayoutControlType layoutControlType, bool isFirstPageLayout, bool isFirstPageOnly, bool useRestPage)
        {
            if (!IsVisibleLayout(isFirstPageLayout, isFirstPageOnly, useRestPage))
                return false;

            if (!alignPanels.Any(x => x.Controls != null && x.Controls.Any(con=> con.Data != null && con.Data.Data == layoutControlType.ToString())))
                return false;

            // Unlike text boxes, the first matching panel not hidden on this page returns true.
            // The page flags read here belong to the panel itself, not to its child controls.
            foreach(var item in alignPanels.Where(x => x.Controls != null ))
            {
                if (item.Controls.Any(x => x.Data != null && x.Data.Data == layoutControlType.ToString()))
                {
                    if (!(isFirstPageLayout && useRestPage && isFirstPageOnly == false && item.ShowOnlyLastPage))
                    {
                        if(!(isFirstPageLayout == false && useRestPage && item.ShowOnlyFirstPage))
                        {
                            return true;
                        }

                    }
                }

            }
            
            return false;
        }

        /// <summary>
        /// Table cells ignore ShowOnlyFirstPage and ShowOnlyLastPage; only the page gate applies.
        /// Null rows, null cell lists and null controls are skipped.
        /// </summary>
        private static bool ContainsFormControlType(IEnumerable<TablePanel> controls, LayoutControlType layoutControlType, bool isFirstPageLayout, bool isFirstPageOnly, bool useRestPage)
        {
            if (!IsVisibleLayout(isFirstPageLayout, isFirstPageOnly, useRestPage))
                return false;

            var headerCellControls = controls.Where(x => x.HeaderRow != null && x.HeaderRow.Cells != null).SelectMany(table => table.HeaderRow.Cells.Where(x => x.Control != null), (table, cells) => cells.Control);
            var footerCellControls = controls.Where(x => x.FooterRow != null && x.FooterRow.Cells != null).SelectMany(table => table.FooterRow.Cells.Where(x => x.Control != null), (table, cells) => cells.Control);
            var itemCellControls = controls.Where(x => x.ItemRow != null && x.ItemRow.Cells != null).SelectMany(table => table.ItemRow.Cells.Where(x => x.Control != null), (table, cells) => cells.Control);

            return headerCellControls.OfType<TextBoxBase>().Any(x => x.Data != null && x.Data.Data == layoutControlType.ToString())
                || footerCellControls.OfType<TextBoxBase>().Any(x => x.Data != null && x.Data.Data == layoutControlType.ToString())
                || itemCellControls.OfType<TextBoxBase>().Any(x => x.Data != null && x.Data.Data == layoutControlType.ToString());
        }

        /// <summary>
        /// The first page is always searched; the rest page is searched only when it is in use and
        /// the items overflow the first page.
        /// </summary>
        private static bool IsVisibleLayout(bool isFirstPageLayout, bool isFirstPageOnly, bool useRestPage)
        {
            if (isFirstPageLayout == false && isFirstPageOnly)
                return false;
            if (isFirstPageLayout == false && useRestPage == false)
                return false;

            return true;
        }

        /// <summary>
        /// True when the items fit in the first page's first table, so no rest page is needed.
        /// Forms other than quote/delivery-invoice and detailed, plain layouts, and first pages
        /// without a table all count as first-page-only.
        /// </summary>
        private static bool IsFisrtPageOnly(FormBase formBase, LayoutBase layoutBase)
        {
            if (formBase is FormQuoteDeliveryInvoice == false && formBase is FormDetailed == false)
                return true;

            if (!(layoutBase is SectionLayout sectionLayout))
                return true;

            var table = sectionLayout.FirstPage.Controls.OfType<TablePanel>().AsEnumerable().FirstOrDefault();
            if (table == null)
                return true;

            var formItemsCount = formBase is FormQuoteDeliveryInvoice formQuote ? formQuote.Items.Count : ((FormDetailed)formBase).Items.Count;
            var footersCount = table.ItemFooterRows.Count;
            var tableItemCount = table.ItemCount;
            var addtionalCount = 0;
            // Footer rows whose value the format hides free a row for items. Example: ItemCount 20
            // with 3 footer rows, one of them a TotalWithoutTax footer while ShowTotalWithoutTax
            // is off, gives 20 - 3 + 1 = 18, so 18 items fit and 19 do not.
            if (table.ItemFooterRows.Any(x => x.ItemFooterType == ItemFooterType.TotalWithoutTax) && formBase.Format.ShowTotalWithoutTax == false)
                addtionalCount++;
            if (table.ItemFooterRows.Any(x => x.ItemFooterType == ItemFooterType.ConsumptionTax) && formBase.Format.ShowConsumptionTax == false)
                addtionalCount++;

            // エントリのコントロール数を全体から減らして、よけいな項目の分を足す必要がある
            // control count - footer items count + additional count    >= form items
            return (tableItemCount - footersCount + addtionalCount >= formItemsCount);
        }

        private static ObservableCollection<LayoutControlBase> GetFirstPageControls(this LayoutBase layoutBase)
        {
            if (!(layoutBase is SectionLayout sectionLayout))
                return layoutBase.Controls;

            return sectionLayout.FirstPage.Controls;
        }

        private static ObservableCollection<LayoutControlBase> GetSecondPageControls(this LayoutBase layoutBase)
        {
            // Callers check that RestPage is non-null and enabled before calling; the throw marks
            // a call on a layout without a usable rest page.
            if (!(layoutBase is SectionLayout sectionLayout) || sectionLayout.RestPage.IsEnable == false)
                throw new ArgumentException(null, nameof(layoutBase));

            return sectionLayout.RestPage.Controls;
        }
    }
}
