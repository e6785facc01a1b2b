/*
 * Wraps the AdjustText for a LayoutControlViewModel in the form's border layers. There is always
 * an outer border, plus a RichBorder between it and the text when the view model asks for one.
 * Every control comes from ViewModelToControlHelper. Any other value gives Binding.DoNothing, and
 * ConvertBack throws.
 */
using System;
using System.Globalization;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Data;
using Obtato.Elvevio.Presentation.ViewModels.FormEdit.Common.UIComponents;
using Obtato.Elvevio.Presentation.UIComponents.Temp;
using Obtato.Elvevio.Presentation.UIComponents.Temp.RichBorder;
using Obtato.Elvevio.Domain.Model;

namespace Obtato.Elvevio.Presentation.Views.FormEdit.UIComponents.ValueConverters.DataEditer
{
    /// <summary>
    /// LayoutControlViewModel → Border[AdjustText]
    /// 標準ラベル | 貼付ラベル
    /// </summary>
    [ValueConversion(typeof(LayoutControlViewModel), typeof(FrameworkElement))]
    public class LabelToControlConverter : IValueConverter
    {
        public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            var viewModel = value as LayoutControlViewModel;
            if (viewModel == null)
            {
                return Binding.DoNothing;
            }

            var adjustTextBox = ViewModelToControlHelper.CreateAdjustText(viewModel);

            var outer = ViewModelToControlHelper.CreateOuterBorder(viewModel);
            // The view model is passed as IBoxBorder; if it does not implement that interface,
            // IsUseBorder receives null.
            if (ViewModelToControlHelper.IsUseBorder(viewModel as IBoxBorder) == false)
            {
                outer.Child = adjustTextBox;
                return outer;
            }

            var richBorder = ViewModelToControlHelper.CreateRichBorder(viewModel);
            richBorder.Content = adjustTextBox;
            outer.Child = richBorder;

            return outer;
        }

        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
        {
            throw new NotImplementedException();
        }
    }
}
