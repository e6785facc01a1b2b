/*
 * Turns a LayoutControlViewModel into the plain AdjustText that
 * ViewModelToControlHelper.CreateAdjustText builds for it, for use as a details-table cell; other
 * values give Binding.DoNothing, and ConvertBack throws.
 */
using System;
using System.Globalization;
using System.Windows;
using System.Windows.Data;

using Obtato.Elvevio.Presentation.ViewModels.FormEdit.Common.UIComponents;

namespace Obtato.Elvevio.Presentation.Views.FormEdit.UIComponents.ValueConverters.DataEditer
{
    /// <summary>
    /// LayoutControlViewModel → Cell/AdjustText
    /// 標準ラベル | 貼付ラベル
    /// </summary>
    [ValueConversion(typeof(LayoutControlViewModel), typeof(FrameworkElement))]
    public class LabelToCellConverter : IValueConverter
    {
        public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            var viewModel = value as LayoutControlViewModel;
            if (viewModel == null)
            {
                return Binding.DoNothing;
            }

            // Unlike LabelToControlConverter, no outer border or RichBorder wraps the text here.
            return ViewModelToControlHelper.CreateAdjustText(viewModel);
        }

        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
        {
            throw new NotImplementedException();
        }
    }
}
