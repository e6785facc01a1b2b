/*
 * Turns a NumInputItemBaseViewModel or a DetailNumBindTextBoxViewModel into a single NumBox for a
 * details-table cell. The NumBox has no grid, text display or border around it, stretches across
 * its cell, and is marked to take focus when its row is ready. It is bound two-way to a path that
 * the helper picks for the given view model.
 */
using System;
using System.Windows;
using System.Windows.Data;
using Obtato.CommonApp.WPF.Control.Misc;
using Obtato.Elvevio.Presentation.UIComponents.Behaviors;
using Obtato.Elvevio.Presentation.ViewModels.FormEdit.Common.UIComponents;
using Obtato.Elvevio.Presentation.Views.FormEdit.UIComponents.DetailsTable;

namespace Obtato.Elvevio.Presentation.Views.FormEdit.UIComponents.ValueConverters.DataEditer
{
    /// <summary>
    /// ViewModelをViewに変換するConverter
    /// </summary>
    [ValueConversion(typeof(NumInputItemBaseViewModel), typeof(FrameworkElement))]
    public class NumTextBoxToCellConverter : IValueConverter
    {
        private static readonly Thickness _textBoxPadding = new Thickness(0);

        public object Convert(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            // Typed as object so it can hold either view model type. The second cast is tried only
            // when the first one gives null.
            object viewModel = value as NumInputItemBaseViewModel;
            viewModel = viewModel ?? value as DetailNumBindTextBoxViewModel;

            if (viewModel == null)
            {
                // Values of any other type leave the target unchanged.
                return Binding.DoNothing;
            }

            return CreateNumBox(viewModel);
        }

        public object ConvertBack(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            throw new NotImplementedException();
        }

        private static NumBox CreateNumBox(object dataContext)
        {
            // Unlike the NumBoxes in the other converters, this one is left visible, keeps
            // trailing zeros and has no watermark set.
            var numBox = new NumBox()
            {
                DataContext = dataContext,
                IsTabStop = false,
                Focusable = true,
                Padding = _textBoxPadding,
                HideWatermarkIfVisibilityIsHidden = true,
                PreserveTrailingZero = true,
                Calculator = true,
                PositiveOnly = false,
                CheckLengthIgnoreSign = true,
                HorizontalAlignment = HorizontalAlignment.Stretch
            };

            // Flags the box for DetailsTableRow, which reads this attached value when it decides
            // what gets focus once the row is ready.
            DetailsTableRow.SetIsFocusWhenReady(numBox, true);

            // Length, decimal and IME settings come only from a LayoutControlViewModel. For any
            // other data context the NumBox keeps its own defaults for these.
            if (dataContext is LayoutControlViewModel viewModel)
            {
                numBox.CheckLength = ViewModelToControlHelper.LayoutControlTypeToCheckLength(viewModel.LayoutControlType);
                numBox.DecimalDigit = ViewModelToControlHelper.LayoutControlTypeToDecimalDigit(viewModel.LayoutControlType);
                ImeControlBehavior.SetIMEType(numBox, ViewModelToControlHelper.LayoutControlTypeToIMEType(viewModel.LayoutControlType));
            }

            var bind = new Binding()
            {
                Source = dataContext,
                Mode = BindingMode.TwoWay,
                Path = new PropertyPath(ViewModelToControlHelper.GetTextBindingPath(dataContext)),
            };
            numBox.SetBinding(NumBox.ValueProperty, bind);

            return numBox;
        }
    }
}
