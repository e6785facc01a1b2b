/*
 * Fills the row, seal, background and line sections of the layout property popup from the current
 * selection. Each Set method first decides whether its section applies. The selection must be
 * non-empty, and every selected control must implement the matching interface. For the row,
 * background and line sections, every control must also have its opt-in flag on. If the section
 * does not apply, its flag is set false and the method returns without touching the values.
 * Otherwise each value is read from the first control and kept only when all selected controls
 * agree; otherwise it is cleared to null, or set to Thin for the line type.
 */
using System;
using System.Linq;
using System.Windows.Media;
using Obtato.Elvevio.Presentation.ViewModels.FormEdit.Common.UIComponents;
using Obtato.Elvevio.Domain.Model;

namespace Obtato.Elvevio.Presentation.ViewModels.FormEdit.LayoutEditor {
    /// <summary>
    /// レイアウト要素のプロパティ編集ポップアップのViewModel
    /// </summary>
    public partial class LayoutPropertyPopupViewModel : ChildViewModelBase {
        #region 行
        private void SetRowPanel() {
            // Any is checked first because All on an empty selection returns true, which would
            // turn the row section on with nothing selected.
            if (SelectedControls.Any() && SelectedControls.All(c => c is ITableRowLayout)) {
                IsUseRow = SelectedControls.OfType<ITableRowLayout>().All(c => c.IsUseTableRowPanel);
            } else {
                IsUseRow = false;
            }
            if (!IsUseRow) {
                return;
            }

            var layouts = SelectedControls.OfType<ITableRowLayout>().ToList();

            // Both setters run in turn. An early return in SetTableRow ends only that method, so
            // the item footer values are still read when the table row part is off.
            SetTableRow();
            SetTableItemRowFooter();
        }
        private void SetTableRow() {
            if (SelectedControls.Any() && SelectedControls.All(c => c is ITableRowLayout)) {
                IsUseTableRow = SelectedControls.OfType<ITableRowLayout>().All(c => c.IsUseTableRow);
            } else {
                IsUseTableRow = false;
            }
            if (!IsUseTableRow) {
                return;
            }
            var layouts = SelectedControls.OfType<ITableRowLayout>().ToList();
            var sectionCount = layouts[0].TableRowLayout.SectionCount;
            // Example: three rows with section counts 2, 2 and 3 give null, while 2, 2 and 2 give
            // 2. Row height follows the same rule.
            if (layouts.All(c => c.TableRowLayout.SectionCount == sectionCount)) {
                this.TableRowSectionCount = sectionCount;
            } else {
                this.TableRowSectionCount = null;
            }
            var rowHeight = layouts[0].TableRowLayout.RowHeight;
            if (layouts.All(c => c.TableRowLayout.RowHeight == rowHeight)) {
                this.TableRowHeight = rowHeight;
            } else {
                this.TableRowHeight = null;
            }
        }
        private void SetTableItemRowFooter() {
            // Only row layouts are tested here. Within SetRowPanel every selected control is one,
            // so when this holds the footer list below has at least one entry for layouts[0].
            if (SelectedControls.Any() && SelectedControls.OfType<ITableRowLayout>().All(c => c is ITableItemFooterRowLayout)) {
                IsUseItemRowFooter = true;
            } else {
                IsUseItemRowFooter = false;
            }

            var layouts = SelectedControls.OfType<ITableItemFooterRowLayout>().ToList();
            if (!IsUseItemRowFooter) {
                return;
            }

            var itemFooterType = layouts[0].ItemFooterType;
            if (layouts.All(c => c.ItemFooterType == itemFooterType)) {
                this.TableItemFooterType = itemFooterType;
            } else {
                this.TableItemFooterType = null;
            }
            var itemFooterText = layouts[0].Text;
            if (layouts.All(c => c.Text == itemFooterText)) {
                this.TableItemFooterText = itemFooterText;
            } else {
                this.TableItemFooterText = null;
            }
        }
        #endregion
        #region 割印枠
        /// <summary>
        /// Unlike the row, background and line sections, the seal section has no per-control opt-in
        /// flag; implementing ISeal is enough to turn it on.
        /// </summary>
        private void SetSealPanel() {
            if (SelectedControls.Any() && SelectedControls.All(c => c is ISeal)) {
                IsUseSeal = true;
            } else {
                IsUseSeal = false;
            }

            if (!IsUseSeal) {
                return;
            }
            var layouts = SelectedControls.OfType<ISeal>().ToList();
            this.SealCount = Int32.MinValue;
            var sealCount = layouts[0].SealCount;
            if (layouts.All(c => c.SealCount == sealCount)) {
                this.SealCount = sealCount;
            } else {
                this.SealCount = null;
            }
            this.StringOrientation = (StringOrientation)Enum.ToObject(typeof(StringOrientation), Int32.MinValue);
            var orientation = layouts[0].StringOrientation;
            if (layouts.All(c => c.StringOrientation == orientation)) {
                this.StringOrientation = orientation;
            } else {
                this.StringOrientation = null;
            }
        }
        #endregion
        private void SetBackgroundPanel() {
            if (SelectedControls.Any() && SelectedControls.All(c => c is IBackground)) {
                IsUseBackground = SelectedControls.OfType<IBackground>().All(c => c.IsUseBackground);
            } else {
                IsUseBackground = false;
            }
            if (!IsUseBackground) {
                return;
            }

            var layouts = SelectedControls.OfType<IBackground>().ToList();
            var background = layouts[0].Background;
            // Brushes are cast to SolidColorBrush and compared through IsBrushEquals rather than
            // with ==. The theme flag below is merged on its own, so a selection can agree on the
            // color but not on the theme.
            if (layouts.All(c => IsBrushEquals(c.Background as SolidColorBrush, background as SolidColorBrush))) {
                this.Background = background;
            } else {
                this.Background = null;
            }
            var isUseTheme = layouts[0].IsUseBackgroundTheme;
            if (layouts.All(c => c.IsUseBackgroundTheme == isUseTheme)) {
                this.IsUseBackgroundTheme = isUseTheme;
            } else {
                this.IsUseBackgroundTheme = null;
            }

            // The stripe part is reached only while the background is in use, and it checks the
            // type alone, not a stripe flag. When it is off, the stripe values keep whatever they
            // held before.
            if (SelectedControls.Any() && SelectedControls.All(c => c is IBackgroundStripe)) {
                this.IsUseBackgroundStripe = true;
            } else {
                IsUseBackgroundStripe = false;
            }
            if (!IsUseBackgroundStripe) {
                return;
            }
            var stripeControls = SelectedControls.OfType<IBackgroundStripe>().ToList();
            // Stripe on/off and stripe brush are merged separately, so one can be shared while the
            // other is cleared to null.
            var isBackgroundStripe = stripeControls[0].BackgroundStripe.IsStripe;
            if (stripeControls.All(c => c.BackgroundStripe.IsStripe == isBackgroundStripe)) {
                this.IsBackgroundStripe = isBackgroundStripe;
            } else {
                this.IsBackgroundStripe = null;
            }
            var backgroundStripe = stripeControls[0].BackgroundStripe.Stripe;
            if (stripeControls.All(c => IsBrushEquals(c.BackgroundStripe.Stripe as SolidColorBrush, backgroundStripe as SolidColorBrush))) {
                this.BackgroundStripe = backgroundStripe;
            } else {
                this.BackgroundStripe = null;
            }
        }
        private void SetLinePanel() {
            if (SelectedControls.Any() && SelectedControls.All(c => c is ILineStyle)) {
                IsUseLine = SelectedControls.OfType<ILineStyle>().All(c => c.IsUseLine);
            } else {
                IsUseLine = false;
            }
            if (!IsUseLine) {
                return;
            }
            var layouts = SelectedControls.OfType<ILineStyle>().ToList();
            var lineBrush = layouts[0].LineArgs.LineBrush;
            // Line brush uses the same SolidColorBrush comparison as the background, and the line
            // theme flag is merged independently of it.
            if (layouts.All(c => IsBrushEquals(c.LineArgs.LineBrush as SolidColorBrush, lineBrush as SolidColorBrush))) {
                this.LineBrush = lineBrush;
            } else {
                this.LineBrush = null;
            }
            var isUseLineTheme = layouts[0].LineArgs.IsUseLineTheme;
            if (layouts.All(c => c.LineArgs.IsUseLineTheme == isUseLineTheme)) {
                this.IsUseLineTheme = isUseLineTheme;
            } else {
                this.IsUseLineTheme = null;
            }
            this.LineType = (LineType)Enum.ToObject(typeof(LineType), Int32.MinValue);
            var lineType = layouts[0].LineArgs.LineType;
            // A mixed selection falls back to LineType.Thin instead of null, unlike every other
            // merged value in these setters.
            if (layouts.All(c => c.LineArgs.LineType == lineType)) {
                this.LineType = lineType;
            } else {
                this.LineType = Obtato.Elvevio.Domain.Model.LineType.Thin;
            }
            // The box and table border setters are reached only when every selected control uses a
            // line; with the line section off they are skipped.
            SetBoxBorder();
            SetTableBorder();
        }
    }
}
