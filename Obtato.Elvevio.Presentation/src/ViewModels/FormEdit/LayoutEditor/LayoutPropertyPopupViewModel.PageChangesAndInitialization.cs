/*
 * Handles edits made in the layout property popup and fills its option lists and data-format
 * fields. Each change handler first returns if IsLoading is set. It then checks the new value, and
 * a rejected value shows an error dialog and is reverted on the dispatcher. An accepted value is
 * copied either to the selected ILayout controls or to the pages of ParentContent, the tile
 * margins going only to ITile pages. InitializeList fills the fixed choice collections.
 * SetDataPanel reads the current selection into the data and string-format fields, showing a value
 * only when every selected control agrees on it.
 */
using Unity;
using Obtato.Seikyu.BizLogic.DI;
using Obtato.Elvevio.Domain;
using Obtato.Elvevio.Domain.Helpers;
using Obtato.Elvevio.Domain.Model;
using Obtato.Elvevio.Presentation.Dialog;
using Obtato.Elvevio.Presentation.Helpers;
using Obtato.Elvevio.Presentation.Properties;
using Obtato.Elvevio.Presentation.ViewModels.FormEdit.Arguments;
using Obtato.Elvevio.Presentation.ViewModels.FormEdit.Common;
using Obtato.Elvevio.Presentation.ViewModels.FormEdit.Common.UIComponents;
using ILayout = Obtato.Elvevio.Presentation.ViewModels.FormEdit.Common.UIComponents.ILayout;
using Obtato.Elvevio.Presentation.ViewModels.FormEdit.Helpers;
using System;
using System.ComponentModel;
using System.Drawing.Text;
using System.Linq;
using System.Windows;
using System.Windows.Media;

namespace Obtato.Elvevio.Presentation.ViewModels.FormEdit.LayoutEditor
{
    public partial class LayoutPropertyPopupViewModel : ChildViewModelBase
    {

               /// <summary>
               /// Accepts widths from CmToPixcel(0.5) to CmToPixcel(99.99) inclusive. A null value
               /// fails the same check, so clearing the field gives the same range error. A valid
               /// width is written to every selected control that implements ILayout, and other
               /// selected controls are skipped.
               /// </summary>
               protected virtual void OnWidthChanging(double? oldValue, double? newValue)
                {
                    // IsLoading is raised while values are loaded or reverted, so assignments made
                    // then are neither checked nor copied to controls.
                    if (IsLoading)
                        return;
                    if (!newValue.HasValue || newValue.Value < DoubleHelper.CmToPixcel(0.5) || newValue.Value > DoubleHelper.CmToPixcel(99.99))
                    {
                        UnitySingleton.Container.Resolve<IDialogService>().Show(
GetMainWindow(), GetRangeErrorMessage("幅(cm)", "0.5", "99.99"),
                            MessageBoxButton.OK, MessageBoxImage.Hand);
                        // The revert is queued rather than assigned here, so it runs after the
                        // current change has finished. IsLoading is set around it so that this
                        // handler returns at once instead of checking the old value again.
                        Application.Current.Dispatcher.BeginInvoke((Action)(() =>
                        {
                            IsLoading = true;
                            Width = oldValue;
                            IsLoading = false;
                        }));
                        return;
                    }
                    foreach (var control in SelectedControls.OfType<ILayout>())
                    {
                        control.Width = newValue.Value;
                    }
                }


               /// <summary>
               /// Keeps first-page-only and last-page-only exclusive. Only turning this flag on
               /// clears IsLastPageOnly, and turning it off leaves the other flag as it was. The
               /// value is then copied to each selected ILayout control.
               /// </summary>
               protected virtual void OnIsFirstPageOnlyChanged()
                {
                    if (IsLoading)
                        return;
                    if (IsFirstPageOnly.Value)
                    {
                        IsLastPageOnly = false;
                    }
                    foreach (var control in SelectedControls.OfType<ILayout>())
                    {
                        control.IsFirstPageOnly = IsFirstPageOnly.Value;
                    }
                }


               /// <summary>
               /// Mirrors OnIsFirstPageOnlyChanged: turning this flag on clears IsFirstPageOnly
               /// before the value goes to the selected ILayout controls.
               /// </summary>
               protected virtual void OnIsLastPageOnlyChanged()
                {
                    if (IsLoading)
                        return;
                    if (IsLastPageOnly.Value)
                    {
                        IsFirstPageOnly = false;
                    }
                    foreach (var control in SelectedControls.OfType<ILayout>())
                    {
                        control.IsLastPageOnly = IsLastPageOnly.Value;
                    }
                }


               /// <summary>
               /// A preset size replaces PageHeight and PageWidth with the dimensions from
               /// PageSizeHelper.ToSize. Custom keeps the current dimensions so they can be typed
               /// in. In both cases the size is assigned to every page of ParentContent rather than
               /// to the selected controls.
               /// </summary>
               protected virtual void OnPageSizeChanged()
                {
                    if (IsLoading)
                        return;
                    if (PageSize != PageSize.Custom)
                    {

                        PageHeight = PageSizeHelper.ToSize(PageSize).Height;
                        PageWidth = PageSizeHelper.ToSize(PageSize).Width;
                    }
                    foreach (var page in ParentContent.Pages)
                    {
                        page.PageSize = PageSize;
                    }
                }


               /// <summary>
               /// Accepts heights from CmToPixcel(1) to CmToPixcel(99.99). A null or out-of-range
               /// height is rejected and reverted like the width. A valid height is checked against
               /// the tile margin and then written to every page of ParentContent.
               /// </summary>
               protected virtual void OnPageHeightChanging(double? oldValue, double? newValue)
                {
                    if (IsLoading)
                        return;
                    if (!newValue.HasValue || newValue.Value < DoubleHelper.CmToPixcel(1) || newValue.Value > DoubleHelper.CmToPixcel(99.99))
                    {
                        UnitySingleton.Container.Resolve<IDialogService>().Show(GetMainWindow(), GetRangeErrorMessage("縦(cm)", "1", "99.99"),
                            MessageBoxButton.OK, MessageBoxImage.Hand);
                        Application.Current.Dispatcher.BeginInvoke((Action)(() =>
                        {
                            IsLoading = true;
                            PageHeight = oldValue;
                            IsLoading = false;
                        }));
                        return;
                    }

                    // With tiling on, the top/bottom margin may be at most half of the page height
                    // minus 1 cm. For example, if the new height is 600 and CmToPixcel(1) returns
                    // 40, a margin above (600 - 40) / 2 = 280 is too large.
                    if (IsUseTile)
                    {
                        if (TopBottomMargin.Value > (newValue - DoubleHelper.CmToPixcel(1)) / 2)
                        {
                            UnitySingleton.Container.Resolve<IDialogService>().Show(GetMainWindow(), Resources.Message004_M028,
                                MessageBoxButton.OK, MessageBoxImage.Hand);
                            // Here the margin is reset to 0 directly, without deferring or raising
                            // IsLoading, and the new height is still applied below.
                            TopBottomMargin = 0;
                        }
                    }

                    foreach (var page in ParentContent.Pages)
                    {
                        page.PageHeight = newValue.Value;
                    }
                }


               /// <summary>
               /// Width counterpart of OnPageHeightChanging with the same 1 to 99.99 cm range. With
               /// tiling on, it checks RightLeftMargin against half of the new width minus 1 cm and
               /// resets that margin to 0 after a message.
               /// </summary>
               protected virtual void OnPageWidthChanging(double? oldValue, double? newValue)
                {
                    if (IsLoading)
                        return;
                    if (!newValue.HasValue || newValue.Value < DoubleHelper.CmToPixcel(1) || newValue.Value > DoubleHelper.CmToPixcel(99.99))
                    {
                        UnitySingleton.Container.Resolve<IDialogService>().Show(GetMainWindow(), GetRangeErrorMessage("横(cm)", "1", "99.99"),
                            MessageBoxButton.OK, MessageBoxImage.Hand);
                        Application.Current.Dispatcher.BeginInvoke((Action)(() =>
                        {
                            IsLoading = true;
                            PageWidth = oldValue;
                            IsLoading = false;
                        }));
                        return;
                    }

                    if (IsUseTile)
                    {
                        if (RightLeftMargin.Value > (newValue - DoubleHelper.CmToPixcel(1)) / 2)
                        {
                            UnitySingleton.Container.Resolve<IDialogService>().Show(GetMainWindow(), Resources.Message004_M028,
                                MessageBoxButton.OK, MessageBoxImage.Hand);
                            RightLeftMargin = 0;
                        }
                    }

                    foreach (var page in ParentContent.Pages)
                    {
                        page.PageWidth = newValue.Value;
                    }
                }


               /// <summary>
               /// Forwards IsUseRestPage only when ParentContent is a LayoutViewModel, and other
               /// parents get nothing. Unlike the other handlers here, it does not check IsLoading.
               /// </summary>
               protected virtual void OnIsUseRestPageChanged()
                {
                    if (!(ParentContent is LayoutViewModel layout))
                        return;
                    layout.IsUseRestPage = IsUseRestPage;
                }


               /// <summary>
               /// Only pages implementing IFormSection receive the section count, and any other
               /// page types in ParentContent.Pages are skipped.
               /// </summary>
               protected virtual void OnSectionCountChanged()
                {
                    if (IsLoading)
                        return;
                    foreach (var page in ParentContent.Pages.OfType<IFormSection>())
                    {
                        page.SectionCount = SectionCount;
                    }
                }


               /// <summary>
               /// Validates in two steps, each with its own message. A null value gets
               /// Message004_M032 formatted with the label passed in, and a number outside the
               /// range gets Message004_M028. Both are reverted on the dispatcher in the same way
               /// as the page size errors.
               /// </summary>
               protected virtual void OnTopBottomMarginChanging(double? oldValue, double? newValue)
                {
                    if (IsLoading)
                        return;
                    if (!newValue.HasValue)
                    {
                        UnitySingleton.Container.Resolve<IDialogService>().Show(GetMainWindow(), string.Format(Resources.Message004_M032,"数値"),
                            MessageBoxButton.OK, MessageBoxImage.Hand);
                        Application.Current.Dispatcher.BeginInvoke((Action)(() =>
                        {
                            IsLoading = true;
                            TopBottomMargin = oldValue;
                            IsLoading = false;
                        }));
                        return;
                    }
                    // The upper bound equals the one OnPageHeightChanging uses, so margin and
                    // height are kept consistent whichever is edited. For example, with PageHeight
                    // 600 and CmToPixcel(1) at 40, margins from CmToPixcel(0) up to 280 pass.
                    if (newValue.Value < DoubleHelper.CmToPixcel(0) || newValue.Value > (PageHeight - DoubleHelper.CmToPixcel(1)) / 2)
                    {
                        UnitySingleton.Container.Resolve<IDialogService>().Show(GetMainWindow(), Resources.Message004_M028,
                            MessageBoxButton.OK, MessageBoxImage.Hand);
                        Application.Current.Dispatcher.BeginInvoke((Action)(() =>
                        {
                            IsLoading = true;
                            TopBottomMargin = oldValue;
                            IsLoading = false;
                        }));
                        return;
                    }

                    // Only tiled pages carry margins, so pages not implementing ITile are skipped.
                    foreach (var tile in ParentContent.Pages.OfType<ITile>())
                    {
                        tile.TopBottomMargin = newValue.Value;
                    }
                }


               /// <summary>
               /// Horizontal counterpart of OnTopBottomMarginChanging. The upper bound is
               /// (PageWidth - CmToPixcel(1)) / 2, the same limit OnPageWidthChanging applies when
               /// tiling is on.
               /// </summary>
               protected virtual void OnRightLeftMarginChanging(double? oldValue, double? newValue)
                {
                    if (IsLoading)
                        return;
                    if (!newValue.HasValue)
                    {

                        UnitySingleton.Container.Resolve<IDialogService>().Show(GetMainWindow(), string.Format(Resources.Message004_M032, "数値"),
                            MessageBoxButton.OK, MessageBoxImage.Hand);
                        Application.Current.Dispatcher.BeginInvoke((Action)(() =>
                        {
                            IsLoading = true;
                            RightLeftMargin = oldValue;
                            IsLoading = false;
                        }));
                        return;
                    }
                    if (newValue.Value < DoubleHelper.CmToPixcel(0) || newValue.Value > (PageWidth - DoubleHelper.CmToPixcel(1)) / 2)
                    {
                        UnitySingleton.Container.Resolve<IDialogService>().Show(GetMainWindow(), Resources.Message004_M028,
                            MessageBoxButton.OK, MessageBoxImage.Hand);
                        Application.Current.Dispatcher.BeginInvoke((Action)(() =>
                        {
                            IsLoading = true;
                            RightLeftMargin = oldValue;
                            IsLoading = false;
                        }));
                        return;
                    }

                    foreach (var tile in ParentContent.Pages.OfType<ITile>())
                    {
                        tile.RightLeftMargin = newValue.Value;
                    }
                }


               /// <summary>
               /// Copies ColumnCount to each ITile page, and other pages keep their settings.
               /// </summary>
               protected virtual void OnColumnCountChanged()
                {
                    if (IsLoading)
                        return;
                    foreach (var tile in ParentContent.Pages.OfType<ITile>())
                    {
                        tile.ColumnCount = ColumnCount;
                    }
                }


               /// <summary>
               /// Copies RowCount to each ITile page, in the same way as OnColumnCountChanged.
               /// </summary>
               protected virtual void OnRowCountChanged()
                {
                    if (IsLoading)
                        return;
                    foreach (var tile in ParentContent.Pages.OfType<ITile>())
                    {
                        tile.RowCount = RowCount;
                    }
                }


        /// <summary>
        /// Used as the owner window of the error dialogs above. SingleOrDefault returns null when
        /// no open window has a MainWindowViewModel as its DataContext, and it throws if more than
        /// one does.
        /// </summary>
        private static Window GetMainWindow()
        {
            return Application.Current.Windows.Cast<Window>().SingleOrDefault(w => (w.DataContext is MainWindowViewModel));
        }


        /// <summary>
        /// Each Initialize method clears its collection before adding, so calling InitializeList
        /// again refills the lists without duplicating entries.
        /// </summary>
        private void InitializeList()
        {
            InitializeDateFormatStrings();
            InitializeNumberOfPagesFormats();
            InitializeTableItemFooterTypes();
            InitializeSealCounts();
            InitializeLineTypes();
            InitializeFontSizes();
            InitializePageSizes();
            InitializeSectionCounts();
            InitializeColumnCounts();
            InitializeRowCounts();
        }


        /// <summary>
        /// These are .NET custom date format strings. The two-digit forms (MM, dd) pad with zeros
        /// and the single-letter forms (M, d) do not. The last two entries separate the parts with
        /// runs of spaces instead of separators.
        /// </summary>
        private void InitializeDateFormatStrings()
        {
            DateFormatStrings.Clear();
            DateFormatStrings.Add("yyyy/MM/dd");
            DateFormatStrings.Add("yyyy/M/d");
            DateFormatStrings.Add("yy/MM/dd");
            DateFormatStrings.Add("yy/M/d");
            DateFormatStrings.Add("yyyy年MM月dd日");
            DateFormatStrings.Add("yyyy年M月d日");
            DateFormatStrings.Add("yy年MM月dd日");
            DateFormatStrings.Add("yy年M月d日");
            DateFormatStrings.Add("yyyy");
            DateFormatStrings.Add("MM");
            DateFormatStrings.Add("dd");
            DateFormatStrings.Add("yyyy     MM      dd");
            DateFormatStrings.Add("yyyy      M      d");
        }


        /// <summary>
        /// Offers the two page-number formats, with Current first.
        /// </summary>
        private void InitializeNumberOfPagesFormats()
        {
            NumberOfPagesFormats.Clear();
            NumberOfPagesFormats.Add(Arguments.NumberOfPagesFormat.Current);
            NumberOfPagesFormats.Add(Arguments.NumberOfPagesFormat.CurrentWithHyphen);
        }


        /// <summary>
        /// Empty is listed first, before the three footer types.
        /// </summary>
        private void InitializeTableItemFooterTypes()
        {
            TableItemFooterTypes.Clear();
            TableItemFooterTypes.Add(ItemFooterType.Empty);
            TableItemFooterTypes.Add(ItemFooterType.TotalWithoutTax);
            TableItemFooterTypes.Add(ItemFooterType.ConsumptionTax);
            TableItemFooterTypes.Add(ItemFooterType.Gensenzei);
        }


        /// <summary>
        /// Offers seal counts 1 through 10 inclusive.
        /// </summary>
        private void InitializeSealCounts()
        {
            SealCounts.Clear();
            for (int i = 1; i <= 10; i++)
            {
                SealCounts.Add(i);
            }
        }


        /// <summary>
        /// Offers the four line types in the order Thin, Dash, Thick, Dot.
        /// </summary>
        private void InitializeLineTypes()
        {
            LineTypes.Clear();
            LineTypes.Add(Domain.Model.LineType.Thin);
            LineTypes.Add(Domain.Model.LineType.Dash);
            LineTypes.Add(Domain.Model.LineType.Thick);
            LineTypes.Add(Domain.Model.LineType.Dot);
        }


        /// <summary>
        /// Seventeen fixed sizes in ascending order, from 6.0 to 72.0, with gaps widening above 28.
        /// </summary>
        private void InitializeFontSizes()
        {
            FontSizes.Clear();
            FontSizes.Add(6.0);
            FontSizes.Add(8.0);
            FontSizes.Add(9.0);
            FontSizes.Add(10.0);
            FontSizes.Add(11.0);
            FontSizes.Add(12.0);
            FontSizes.Add(14.0);
            FontSizes.Add(16.0);
            FontSizes.Add(18.0);
            FontSizes.Add(20.0);
            FontSizes.Add(22.0);
            FontSizes.Add(24.0);
            FontSizes.Add(26.0);
            FontSizes.Add(28.0);
            FontSizes.Add(36.0);
            FontSizes.Add(48.0);
            FontSizes.Add(72.0);
        }


        /// <summary>
        /// Custom is listed last. It is the one choice that OnPageSizeChanged does not translate
        /// into a height and width.
        /// </summary>
        private void InitializePageSizes()
        {
            PageSizes.Clear();
            PageSizes.Add(PageSize.A4);
            PageSizes.Add(PageSize.A4Rotated);
            PageSizes.Add(PageSize.B5JisRotected);
            PageSizes.Add(PageSize.B5Transverse);
            PageSizes.Add(PageSize.Custom);
        }


        /// <summary>
        /// Offers section counts 1 through 3 inclusive, the values OnSectionCountChanged copies to
        /// IFormSection pages.
        /// </summary>
        private void InitializeSectionCounts()
        {
            SectionCounts.Clear();
            for (int i = 1; i <= 3; i++)
            {
                SectionCounts.Add(i);
            }
        }


        /// <summary>
        /// Offers column counts 1 through 12 inclusive.
        /// </summary>
        private void InitializeColumnCounts()
        {
            ColumnCounts.Clear();
            for (int i = 1; i <= 12; i++)
            {
                ColumnCounts.Add(i);
            }
        }


        /// <summary>
        /// Offers row counts 1 through 12 inclusive, matching the column range.
        /// </summary>
        private void InitializeRowCounts()
        {
            RowCounts.Clear();
            for (int i = 1; i <= 12; i++)
            {
                RowCounts.Add(i);
            }
        }


        /// <summary>
        /// Shows the data panel only when the selection is not empty and every selected control
        /// implements IData. A mixed or empty selection returns before the Set calls, so their
        /// fields keep their earlier values.
        /// </summary>
        private void SetDataPanel()
        {
            IsUseData = SelectedControls.Any() && SelectedControls.All(c => c is IData);
            if (!IsUseData)
                return;

            SetDataItem();
            SetStringFormat();
            SetNumFormat();
            SetDateFormat();
            SetPageFormat();
            SetHideIfGensenEmpty();
        }


        /// <summary>
        /// Derives DataText and IsEditData from the selection in three passes whose order matters,
        /// because a later pass overwrites DataText.
        /// </summary>
        private void SetDataItem()
        {
            if (SelectedControls.Any())
            {
                if (SelectedControls.All(c => c is IData))
                {
                    var datas = SelectedControls.OfType<IData>().ToList();
                    // Indexing is safe because the selection is known to be non-empty and made
                    // entirely of IData controls.
                    string dataType = datas[0].DataType;

                    // The shared DataType is shown only when all controls agree, and any mismatch
                    // blanks the field.
                    if (datas.All(c => c.DataType == dataType))
                    {
                        DataText = dataType;
                    }
                    else
                    {
                        DataText = string.Empty;
                    }
                }
            }
            if (SelectedControls.Any() &&
                SelectedControls.OfType<IData>().Any())
            {
                // When every IData control has the Label type, the label's own text replaces the
                // type name shown above. For example, two labels showing "A" and "B" first get the
                // Label type name and then an empty DataText.
                if (SelectedControls.OfType<IData>().All(c => c.DataType == LayoutControlTypeHelper.ToDisplayString(LayoutControlType.Label)))
                {
                    var datas = SelectedControls.OfType<IData>().ToList();
                    string Text = datas[0].DisplayString;

                    if (datas.All(c => c.DisplayString == Text))
                    {
                        DataText = Text;
                    }
                    else
                    {
                        DataText = string.Empty;
                    }
                }
            }
            // With no IData control selected, DataText is blank.
            if (!SelectedControls.OfType<IData>().Any())
            {
                DataText = string.Empty;
            }
             // Data text is editable only for a selection made entirely of Label-type data
             // controls.
             IsEditData = SelectedControls.OfType<IData>().Any()
                && SelectedControls.OfType<IData>().All(c => c.DataType == LayoutControlTypeHelper.ToDisplayString(LayoutControlType.Label));

        }


        /// <summary>
        /// Uses the same pattern as SetDataPanel: the panel is enabled only for a non-empty
        /// selection in which every control implements IStringFormat. Each of the prefix and suffix
        /// shows the common value, or an empty string when the controls differ.
        /// </summary>
        private void SetStringFormat()
        {
            IsUseStringFormat = SelectedControls.Any() && SelectedControls.All(c => c is IStringFormat);
            if (!IsUseStringFormat) return;

            var formats = SelectedControls.OfType<IStringFormat>().ToList();

            // formats[0] exists because the selection was checked as non-empty and all
            // IStringFormat just above.
            string prefix = formats[0].StringPrefix;
            if (formats.All(c => c.StringPrefix == prefix))
            {
                StringPrefix = prefix;
            }
            else
            {
                StringPrefix = string.Empty;
            }

            string suffix = formats[0].StringSuffix;
            if (formats.All(c => c.StringSuffix == suffix))
            {
                StringSuffix = suffix;
            }
            else
            {
                StringSuffix = string.Empty;
            }
            // Runs after both fields are set, so the preview uses the final prefix and suffix.
            SetStringFormatExample();
        }


        /// <summary>
        /// Builds the preview by passing a fixed sample word with the current StringPrefix and
        /// StringSuffix to FormatHelper, so it has to be called again whenever either of them
        /// changes.
        /// </summary>
        private void SetStringFormatExample()
        {
            FormatExample = FormatHelper.StringFormatToDisplayString("文字列", StringPrefix, StringSuffix);
        }


    }
}
