/*
 * Builds the display text for a detail input control placed in the editor table, from a
 * multi-binding whose first value is the target element itself. Inside an item-row footer cell, a
 * product-name control shows the footer text and a price control shows the footer type label in
 * angle brackets. Anywhere else, the layout control type goes through the default display-string
 * converter. An element that has no suitable data context leaves the bound value as it is.
 */
using System;
using System.Globalization;
using System.Text;
using System.Windows.Data;
using Obtato.Elvevio.Domain.Model;
using Obtato.Elvevio.Presentation.ViewModels.FormEdit.Common.UIComponents;
using Obtato.Elvevio.Presentation.Helpers;
using Obtato.Elvevio.Presentation.ViewModels.FormEdit.Arguments;
using Obtato.Elvevio.Presentation.ViewModels.FormEdit.Helpers;
using Obtato.Elvevio.Presentation.Views.FormEdit.UIComponents.ValueConverters;

namespace Obtato.Elvevio.Presentation.Views.FormEdit.UIComponents.EditorTable
{
    public class EditorTableDetailInputControlTextConverter : IMultiValueConverter
    {
        // デフォルトで使われるコンバーター
        private static LayoutControlTypeToDisplayStringConverter _defaultConv =
            new LayoutControlTypeToDisplayStringConverter();

        public object Convert(
            object[] value,
            Type targetType,
            object parameter,
            CultureInfo culture)
        {
            // value[0]はコンバータが適用されているFrameworkElement
            if (value.Length == 0)
            {
                // Binding.DoNothing leaves the target property's current value in place.
                return Binding.DoNothing;
            }
            var element = value[0] as System.Windows.FrameworkElement;
            if (element == null)
            {
                return Binding.DoNothing;
            }
            var vm = element.DataContext as DetailInputFormItemViewModel;
            if (vm == null)
            {
                return Binding.DoNothing;
            }

            // Finds the nearest ancestor whose DataContext is a TableCellViewModel; a control
            // outside any table cell gets the default text.
            var cell = DependencyObjectHelper.GetParentHavingDataContext<TableCellViewModel>(element);
            if (cell == null)
            {
                return ApplyDefaultConverter(vm);
            }
            var cellVm = cell.DataContext as TableCellViewModel;
            if (!cellVm.IsInItemRowFooter)
            {
                return ApplyDefaultConverter(vm);
            }

            var footer = cellVm.Row as TableItemFooterRowViewModel;
            if (footer == null)
            {
                // 一応nullチェックを入れておく
                return string.Empty;
            }

            // Only ProductName and Price have footer text. Price shows, for example, "<label>"
            // using the helper's display string, and shows an empty string when the footer type is
            // Empty.
            switch (vm.LayoutControlType)
            {
                case LayoutControlType.ProductName:
                    return footer.Text;
                case LayoutControlType.Price:
                    if (footer.ItemFooterType == ItemFooterType.Empty)
                    {
                        return string.Empty;
                    }

                    return $"<{ItemFooterTypeHelper.ToDisplayString(footer.ItemFooterType)}>";
                default:
                    return string.Empty;
            }
        }

        private static object ApplyDefaultConverter(DetailInputFormItemViewModel vm)
        {
            // The default converter is called without a target type, parameter or culture.
            return _defaultConv.Convert(vm.LayoutControlType, null, null, null);
        }


        public object[] ConvertBack(object value, Type[] targetTypes, object parameter, CultureInfo culture)
        {
            throw new NotImplementedException();
        }
    }
}
