/*
 * Builds the table row-count settings for the data editor from a section layout. The first table
 * panel on the first page gives the current row count. When rest pages are enabled, the rest
 * page's table gives the minimum and the footer limit; otherwise the first-page table does. The
 * result, including a deferred footer-row limit, is stored in TableRowCount.
 */
using System;
using System.Linq;
using Obtato.Elvevio.Domain.Model;
using Obtato.Elvevio.Presentation.ViewModels.FormEdit.Arguments;
using Obtato.Elvevio.Presentation.ViewModels.FormEdit.Common;
using Obtato.Elvevio.Presentation.ViewModels.FormEdit.Common.UIComponents;

namespace Obtato.Elvevio.Presentation.ViewModels.FormEdit.DataEditor
{
    /// <summary>
    /// フォーム編集-データ編集画面のViewModel
    /// </summary>
    public partial class FormViewModel : MainContentViewModel
    {
        /// <summary>
        /// 指定SectionLayoutからテーブル行数設定を取得し、<see cref="TableRowCount"/>を設定します。
        /// </summary>
        /// <param name="layout"></param>
        private void LoadTableRowCount(SectionLayout layout)
        {
            // Cleared first, so if reading the layout throws, the previous settings are not left
            // in place.
            TableRowCount = null;

            int currentCount = 0;
            int minCount = 0;
            TablePanel currentTable = null;
            // Stays at zero when no table panel is found.
            Func<int> getLimitCount = () => 0;

            // The minimum stays zero unless rest pages are enabled.
            if (layout.RestPage.IsEnable)
            {
                var panel = layout.FirstPage.Controls.OfType<TablePanel>().FirstOrDefault();
                currentCount = panel?.ItemCount ?? 0;

                var table = layout.RestPage.Controls.OfType<TablePanel>().FirstOrDefault();
                minCount = table?.ItemCount ?? 0;

                currentTable = table;
            }
            else
            {
                var panel = layout.FirstPage.Controls.OfType<TablePanel>().FirstOrDefault();
                currentCount = panel?.ItemCount ?? 0;

                currentTable = panel;
            }

            if (currentTable != null)
            {
                // Evaluated on each call, so it uses the tax and visibility properties as they are
                // then. For example, footers Gensenzei, ConsumptionTax and one other, with
                // GensenZeigakuType None and consumption tax visible, give 2.
                getLimitCount = () => currentTable.ItemFooterRows.Count(r =>
                {
                    var withConsumptionTax = GensenZeigakuType.Value != Domain.Model.GensenZeigakuType.None;
                    var withTotalAmount = IsConsumptionTaxVisible;
                    var withtotalWithoutTaxAmount = IsTotalWithoutTaxVisible;
                    switch (r.ItemFooterType)
                    {
                        case ItemFooterType.Gensenzei:
                            return withConsumptionTax;
                        case ItemFooterType.ConsumptionTax:
                            return withTotalAmount;
                        case ItemFooterType.TotalWithoutTax:
                            return withtotalWithoutTaxAmount;
                        // Footer types other than these three always count.
                        default:
                            return true;
                    }
                });
            }

            TableRowCount = new TableRowCountArgs(currentCount, minCount, getLimitCount);
        }
    }
}
