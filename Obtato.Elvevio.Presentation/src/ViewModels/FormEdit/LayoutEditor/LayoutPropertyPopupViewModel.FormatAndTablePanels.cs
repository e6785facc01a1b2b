/*
 * Fills the layout property popup's number, date, page, table and column sections from the
 * controls currently selected in the layout editor. Each Set method follows the same pattern: a
 * section is enabled only when the selection is non-empty and every control implements that
 * section's interface. Each value is taken from the first control and shown only if all the others
 * match, otherwise it is cleared to null (or an empty string) to mark the values as mixed.
 * SetNumFormatExample and SetDateFormatExample both write FormatExample, so whichever of them runs
 * later decides the preview text.
 */
namespace Obtato.Elvevio.Presentation.ViewModels.FormEdit.LayoutEditor
{
    using System.Collections.Generic;
    using System.Linq;
    using Obtato.Elvevio.Domain.Model;
    using Obtato.Elvevio.Presentation.ViewModels.FormEdit.Arguments;
    using Obtato.Elvevio.Presentation.ViewModels.FormEdit.Common.UIComponents;
    using Obtato.Elvevio.Presentation.ViewModels.FormEdit.Helpers;

    public partial class LayoutPropertyPopupViewModel : ChildViewModelBase
    {
        #region 数値フォーマット関連プロパティメソッド


        private void SetNumFormat()
        {
            // Any() is checked first because All() on an empty selection would return true and
            // leave controls[0] below without an element.
            this.IsUseNumFormat = this.SelectedControls.Any() && this.SelectedControls.All(c => c is INumFormat);

            if (!this.IsUseNumFormat)
            {
                return;
            }

            // OfType keeps every selected control here, since the check above proved each one is
            // an INumFormat.
            var controls = this.SelectedControls.OfType<INumFormat>().ToList();

            var isDispComma = controls[0].IsDisplayComma;
            // Merge rule for a multi-selection: with IsDisplayComma values true, true, false the
            // All() check fails and the popup shows null, a mixed state, rather than the first
            // control's value.
            if (controls.All(c => c.IsDisplayComma == isDispComma))
            {
                this.IsDisplayComma = isDispComma;
            }
            else
            {
                this.IsDisplayComma = null;
            }

            var isDispZero = controls[0].IsDisplayZero;
            if (controls.All(c => c.IsDisplayZero == isDispZero))
            {
                this.IsDisplayZero = isDispZero;
            }
            else
            {
                this.IsDisplayZero = null;
            }

            this.NumberPrefix = unchecked((NumberPrefix)int.MinValue);
            var prefix = controls[0].NumberPrefix;
            if (controls.All(c => c.NumberPrefix == prefix))
            {
                this.NumberPrefix = prefix;
            }
            else
            {
                this.NumberPrefix = null;
            }

            this.NumberSuffix = unchecked((NumberSuffix)int.MinValue);
            var suffix = controls[0].NumberSuffix;
            if (controls.All(c => c.NumberSuffix == suffix))
            {
                this.NumberSuffix = suffix;
            }
            else
            {
                this.NumberSuffix = null;
            }


            this.NumberNegate = unchecked((NegateFormat)int.MinValue);
            var nmeg = controls[0].NumberNegate;
            if (controls.All(c => c.NumberNegate == nmeg))
            {
                this.NumberNegate = nmeg;
            }
            else
            {
                this.NumberNegate = null;
            }

            // The preview is rebuilt only after all five settings are merged, because it reads
            // every one of them.
            SetNumFormatExample();
        }

        private void SetNumFormatExample()
        {
            // A negative six-digit sample, so the preview can reflect the comma and
            // negative-number settings.
            var sampleNum = -999999;
            // Any mixed setting leaves no single format to preview, so the example text is cleared
            // instead of formatting with a partial setup.
            if (this.IsDisplayComma == null || this.NumberPrefix == null || this.NumberSuffix == null || this.NumberNegate == null || this.IsDisplayZero == null)
            {
                this.FormatExample = string.Empty;
                return;
            }

            this.FormatExample = FormatHelper.NumFormatToDisplayString(
                    sampleNum, this.IsDisplayComma.Value, this.NumberPrefix.Value, this.NumberSuffix.Value, this.NumberNegate.Value, this.IsDisplayZero.Value);

        }
        #endregion

        #region 日付フォーマット関連プロパティメソッド

        private void SetDateFormat()
        {
            // Same gate as the number section: a non-empty selection in which every control is an
            // IDateFormat.
            this.IsUseDateFormat = this.SelectedControls.Any() && this.SelectedControls.All(c => c is IDateFormat);
            if (!this.IsUseDateFormat)
            {
                return;
            }

            var controls = this.SelectedControls.OfType<IDateFormat>().ToList();

            // The format string is compared by value, so selected controls that share the same
            // pattern text count as matching.
            var format = controls[0].FormatString;
            if (controls.All(c => c.FormatString == format))
            {
                this.DateFormatString = format;
            }
            else
            {
                // An empty string marks mixed formats here, where the number settings use null.
                this.DateFormatString = string.Empty;
            }

            SetDateFormatExample();
        }

        private void SetDateFormatExample()
        {
            // A null format string, an empty one from a mixed selection, or a common empty format
            // all produce no preview.
            if (string.IsNullOrEmpty(this.DateFormatString))
            {
                this.FormatExample = string.Empty;
                return;
            }

            var sampleDate = new System.DateTime(2019, 5, 1);

            // The sample date is rendered through FormatHelper together with the Founder's Era and
            // the chosen pattern.
            this.FormatExample = FormatHelper.DateFormatToDisplayString(sampleDate, this.Founder.Era, this.DateFormatString);

        }

        #endregion

        #region ページフォーマット関連プロパティメソッド

        private void SetPageFormat()
        {
            this.IsUsePageFormat = this.SelectedControls.Any() && this.SelectedControls.All(c => c is IPageFormat);
            if (!this.IsUsePageFormat)
            {
                return;
            }

            var controls = this.SelectedControls.OfType<IPageFormat>().ToList();


            this.NumberOfPagesFormat = (NumberOfPagesFormat)int.MinValue;
            // As in the other sections, the first control's page format is kept only if every
            // selected control has the same one.
            var format = controls[0].NumberOfPagesFormat;
            if (controls.All(c => c.NumberOfPagesFormat == format))
            {
                this.NumberOfPagesFormat = format;
            }
            else
            {
                this.NumberOfPagesFormat = null;
            }

        }

        #endregion

        #region 源泉非表示可否プロパティメソッド

        private void SetHideIfGensenEmpty()
        {
            // The option is switched off here, whatever the selection.
            this.IsUseHideIfGensenEmpty = false;
        }

        #endregion

        #region テーブルレイアウトパネルプロパティメソッド

        /// <summary>
        /// Gate for the whole table section, after which the column, row, item-footer-row and
        /// footer settings are merged in that order.
        /// </summary>
        private void SetTablePanel()
        {
            this.IsUseTable = this.SelectedControls.Any() && this.SelectedControls.All(c => c is ITableLayout);
            if (!this.IsUseTable)
            {
                return;
            }

            var controls = this.SelectedControls.OfType<ITableLayout>().ToList();

            // SetColumn, SetRow and SetFooter each re-check the selection and set their own enable
            // flags.
            SetColumn();
            SetRow();

            // controls[0] exists here because IsUseTable has already required a non-empty
            // selection.
            var itemFooterRowCount = controls[0].TableLayout.ItemFooterRowCount;
            if (controls.All(c => c.TableLayout.ItemFooterRowCount == itemFooterRowCount))
            {
                this.TableItemFooterRowCount = itemFooterRowCount;
            }
            else
            {
                this.TableItemFooterRowCount = null;
            }

            SetFooter();
        }

        /// <summary>
        /// テーブル列プロパティメソッド
        /// </summary>
        private void SetColumn()
        {
            // Beyond being ITableLayout, every control must also report IsUseTableColumn, so a
            // single control without column support disables the column settings for the whole
            // selection.
            this.IsUseTableColumn = this.SelectedControls.Any() && this.SelectedControls.All(c => c is ITableLayout)
                && this.SelectedControls.OfType<ITableLayout>().All(c => c.IsUseTableColumn);
            if (!this.IsUseTableColumn)
            {
                return;
            }

            var controls = this.SelectedControls.OfType<ITableLayout>().ToList();
            // For example, column counts of 3 and 3 show 3, while 3 and 4 show null.
            var count = controls[0].TableLayout.ColumnCount;
            if (controls.All(c => c.TableLayout.ColumnCount == count))
            {
                this.TableColumnCount = count;
            }
            else
            {
                this.TableColumnCount = null;
            }

        }

        /// <summary>
        /// テーブル行プロパティメソッド
        /// </summary>
        private void SetRow()
        {
            // The row flag needs every control to allow table rows, just as the column flag needs
            // every control to allow columns.
            this.IsUseTableRow = this.SelectedControls.Any() && this.SelectedControls.All(c => c is ITableLayout)
                && this.SelectedControls.OfType<ITableLayout>().All(c => c.IsUseTableRow);
            // When called from SetTablePanel, the selection is already known to be a non-empty set
            // of ITableLayout, so controls[0] is available.
            var controls = this.SelectedControls.OfType<ITableLayout>().ToList();
            var itemRowCount = controls[0].TableLayout.RowCount;
            if (controls.All(c => c.TableLayout.RowCount == itemRowCount))
            {
                this.TableItemRowCount = itemRowCount;
            }
            else
            {
                this.TableItemRowCount = null;
            }
        }

        /// <summary>
        /// フッタープロパティメソッド
        /// </summary>
        private void SetFooter()
        {
            // The footer flag needs every selected table to allow footers.
            this.IsUseTableFooter = this.SelectedControls.Any() && this.SelectedControls.All(c => c is ITableLayout)
                && this.SelectedControls.OfType<ITableLayout>().All(c => c.IsUseTableFooter);
            if (!this.IsUseTableFooter)
            {
                return;
            }

            var controls = this.SelectedControls.OfType<ITableLayout>().ToList();
            // Whether the footer is shown and how many footer columns it has are merged
            // separately, so one can show a value while the other is mixed.
            var isFooter = controls[0].TableLayout.IsShowFooter;
            if (controls.All(c => c.TableLayout.IsShowFooter == isFooter))
            {
                this.IsShowTableFooter = isFooter;
            }
            else
            {
                this.IsShowTableFooter = null;
            }

            var footCount = controls[0].TableLayout.FooterColumnCount;
            if (controls.All(c => c.TableLayout.FooterColumnCount == footCount))
            {
                this.TableFooterColumnCount = footCount;
            }
            else
            {
                this.TableFooterColumnCount = null;
            }
        }

        #endregion

        #region テーブルレイアウトパネル列パネルプロパティメソッド

        private void SetColumnPanel()
        {
            // Column panels have their own gate, using ITableColumnLayout and each control's
            // IsUseTableColumn.
            this.IsUseColumn = this.SelectedControls.Any() && this.SelectedControls.All(c => c is ITableColumnLayout)
                && this.SelectedControls.OfType<ITableColumnLayout>().All(c => c.IsUseTableColumn);
            if (!this.IsUseColumn)
            {
                return;
            }

            var controls = this.SelectedControls.OfType<ITableColumnLayout>().ToList();
            // The width is kept only when it is equal on all selected columns.
            var width = controls[0].ColumnWidth;
            if (controls.All(c => c.ColumnWidth == width))
            {
                this.ColumnWidth = width;
            }
            else
            {
                this.ColumnWidth = null;
            }

            // Runs only when the column section is enabled, but it checks its own interface,
            // ITableFooterColumnLayout, on the selection again.
            SetColumnHideIfGensenEmpty();

        }

        private void SetColumnHideIfGensenEmpty()
        {
            // Requires every selected control to be an ITableFooterColumnLayout that reports
            // IsUseColumnHideIfGensenEmpty.
            this.IsUseColumnHideIfGensenEmpty = this.SelectedControls.Any() && this.SelectedControls.All(c => c is ITableFooterColumnLayout)
                && this.SelectedControls.OfType<ITableFooterColumnLayout>().All(c => c.IsUseColumnHideIfGensenEmpty);
            if (!this.IsUseColumnHideIfGensenEmpty)
            {
                return;
            }

            var controls = this.SelectedControls.OfType<ITableFooterColumnLayout>().ToList();
            var isHideIfGensenEmpty = controls[0].ColumnHideIfGensenEmpty;
            // Mixed ColumnHideIfGensenEmpty values across the selection show as null.
            if (controls.All(c => c.ColumnHideIfGensenEmpty == isHideIfGensenEmpty))
            {
                this.ColumnHideIfGensenEmpty = isHideIfGensenEmpty;
            }
            else
            {
                this.ColumnHideIfGensenEmpty = null;
            }

        }

        #endregion
    }
}
