/*
 * Builds the visual element for one layout control view model in the print viewer. Supply forms,
 * and items that fail the IsVisibleGensenZeigakuTypeStyle or IsVisiblePageOnlyStyle checks,
 * produce no element. Otherwise an AdjustText created from the view model is wrapped in an outer
 * Border, with a RichBorder placed between them when the view model uses a box border.
 */
using System;
using System.Globalization;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Data;
using Obtato.Elvevio.Presentation.UIComponents.Temp;
using Obtato.Elvevio.Presentation.UIComponents.Temp.RichBorder;
using Obtato.Elvevio.Presentation.ViewModels.FormEdit.Common;
using Obtato.Elvevio.Presentation.ViewModels.FormEdit.Common.UIComponents;

namespace Obtato.Elvevio.Presentation.Views.FormEdit.UIComponents.ValueConverters.PrintViewer
{
    [ValueConversion(typeof(LayoutControlViewModel), typeof(FrameworkElement))]
    public class InputFormItemToControlConverter : IValueConverter
    {
        public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            var viewModel = value as LayoutControlViewModel;
            if (viewModel == null) return Binding.DoNothing;
            if (ViewModelToControlHelper.IsSupplyForm(viewModel)) return Binding.DoNothing;
            // The as-cast passes null for a view model that is not a FormItemViewModel, which
            // leaves that case to the helper.
            if (!ViewModelToControlHelper.IsVisibleGensenZeigakuTypeStyle(viewModel as FormItemViewModel)) return Binding.DoNothing;
            if (!ViewModelToControlHelper.IsVisiblePageOnlyStyle(viewModel as FormItemViewModel)) return Binding.DoNothing;

            AdjustText adjustText = ViewModelToControlHelper.CreateAdjustText(viewModel);
            Border outerBorder = ViewModelToControlHelper.CreateOuterBorder(viewModel);

            // In the same way, a view model that does not implement IBoxBorder reaches IsUseBorder
            // as null.
            if (ViewModelToControlHelper.IsUseBorder(viewModel as IBoxBorder))
            {
                RichBorder richBorder = ViewModelToControlHelper.CreateRichBorder(viewModel);
                richBorder.Content = adjustText;
                outerBorder.Child = richBorder;
            }
            else
            {
                outerBorder.Child = adjustText;
            }
            
            return outerBorder;
        }

        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
        {
            throw new NotImplementedException();
        }
    }
}
