/*
 * Turns a date input view model into a bare DateBox for a details-table cell, with no surrounding
 * grid or border. Convert accepts either a DateInputItemBaseViewModel or a
 * DetailDateBindTextBoxViewModel and hands it to CreateDateBox. CreateDateBox sets up the box and
 * binds its Date two-way to the path that ViewModelToControlHelper.GetTextBindingPath picks for
 * that context. The conversion works one way only, and ConvertBack throws.
 */
using System;
using System.Globalization;
using System.Windows;
using System.Windows.Data;

using Obtato.CommonApp.WPF.Control.Misc;
using Obtato.Elvevio.Domain.Model;
using Obtato.Elvevio.Presentation.Views.FormEdit.UIComponents.DetailsTable;
using Obtato.Elvevio.Presentation.UIComponents.Behaviors;
using Obtato.Elvevio.Presentation.ViewModels.FormEdit;
using Obtato.Elvevio.Presentation.ViewModels.FormEdit.Common.UIComponents;


namespace Obtato.Elvevio.Presentation.Views.FormEdit.UIComponents.ValueConverters.DataEditer
{
    /// <summary>
    /// 日付データ文字列に変換してTextBoxを返す
    /// </summary>
    [ValueConversion(typeof(DateInputItemBaseViewModel), typeof(FrameworkElement))]
    public class DateTextBoxToCellConverter : IValueConverter
    {
        /// <summary>
        /// One zero padding shared by every box, so the text sits flush against the inner drawing
        /// frame.
        /// </summary>
        private static readonly Thickness _textBoxPadding = new Thickness(0);

        public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            // The first type is tried first, then the second; a value of neither type leaves
            // intemView null.
            object intemView = value as DateInputItemBaseViewModel;
            intemView = intemView ?? value as DetailDateBindTextBoxViewModel;

            if (intemView == null)
            {
                // Binding.DoNothing leaves the target property at its current value, so an
                // unsupported item produces no new control.
                return Binding.DoNothing;
            }

            return CreateDateBox(intemView);
        }

        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
        {
            throw new NotImplementedException();
        }


        private static DateBox CreateDateBox(object dataContext)
        {
            var dateBox = new DateBox();

            dateBox.DataContext = dataContext;
            dateBox.IsTabStop = false;
            // The box is not a tab stop but can still take focus, which
            // DetailsTableRow.SetIsFocusWhenReady below relies on.
            dateBox.Focusable = true;

            // コントロールの内側の描画枠に対しての余白設定
            dateBox.Padding = _textBoxPadding;

            // ウォーターマークの表示レイヤー
            dateBox.HideWatermarkIfVisibilityIsHidden = true;

            dateBox.BOP = new DateTime(1989, 1, 1);

            // 横幅を目いっぱい表示設定
            dateBox.HorizontalAlignment = System.Windows.HorizontalAlignment.Stretch;

            // フォーカス設定
            DetailsTableRow.SetIsFocusWhenReady(dateBox, true);

            // The IME mode follows the layout control type only when the context is a
            // LayoutControlViewModel; otherwise the DateBox keeps its default.
            if (dataContext is LayoutControlViewModel layoutControlViewModel)
            {
                ImeControlBehavior.SetIMEType(dateBox, ViewModelToControlHelper.LayoutControlTypeToIMEType(layoutControlViewModel.LayoutControlType));
            }

            FormEditChildViewModel formEditChildViewModel = dataContext as FormEditChildViewModel;
            if (formEditChildViewModel != null)
            {
                // Founder Era Japanease selects the Japanese-era format, and any other Era the
                // seireki format; without a FormEditChildViewModel the DateBox default format
                // stays.
                dateBox.Format = formEditChildViewModel.Founder.Era == Era.Japanease
                  ? DEF.JapaneseEra
                  : DEF.seireki;

            }

            // TwoWay, so edits in the box are written back into the view model property named by
            // GetTextBindingPath.
            Binding dateBoxBinding = new Binding()
            {
                Source = dataContext,
                Mode = BindingMode.TwoWay,
                Path = new PropertyPath(ViewModelToControlHelper.GetTextBindingPath(dataContext)),
            };

            dateBox.SetBinding(DateBox.DateProperty, dateBoxBinding);
            return dateBox;
        }
    }
}
