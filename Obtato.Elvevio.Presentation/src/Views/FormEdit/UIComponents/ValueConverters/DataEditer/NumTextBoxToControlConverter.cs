/*
 * Turns a NumInputItemBaseViewModel into an outer border around an inner grid, with an AdjustText
 * at index 0 and a hidden NumBox at index 1. The shared helper handlers deal with clicks on the
 * grid and with focus on the AdjustText. The NumBox's own IsActiveChanged handler grows it to a
 * minimum size when it becomes active. When it becomes inactive, the handler swaps the grid back
 * to the AdjustText, restores any RichBorder to the view model's size and clears the Z-index.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Data;
using Obtato.CommonApp.WPF.Control.Misc;
using Obtato.Elvevio.Presentation.UIComponents.Behaviors;
using Obtato.Elvevio.Presentation.UIComponents.Temp;
using Obtato.Elvevio.Presentation.UIComponents.Temp.RichBorder;
using Obtato.Elvevio.Presentation.ViewModels.FormEdit.Common.UIComponents;
using Obtato.Elvevio.Presentation.ViewModels.FormEdit.Helpers;

namespace Obtato.Elvevio.Presentation.Views.FormEdit.UIComponents.ValueConverters.DataEditer
{
    /// <summary>
    /// ViewModelをViewに変換するConverter
    /// </summary>
    [ValueConversion(typeof(NumInputItemBaseViewModel), typeof(FrameworkElement))]
    public class NumTextBoxToControlConverter : IValueConverter
    {
        private static readonly Thickness _textBoxPadding = new Thickness(0);

        public object Convert(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            var viewModel = value as NumInputItemBaseViewModel;

            if (viewModel == null)
            {
                return Binding.DoNothing;
            }

            var grid = ViewModelToControlHelper.CreateInnerGrid(viewModel);

            // Uses the shared helper handlers, not the panel-specific ones in
            // LeftAlinePanelToControlConverter, because here index 1 is a single NumBox rather
            // than a list of editors.
            ViewModelToControlHelper.AddGridEventHandler(grid);

            var adjustText = ViewModelToControlHelper.CreateAdjustText(viewModel);
            ViewModelToControlHelper.AddAdjustTextEventHandler(adjustText);

            // The Add order fixes the AdjustText at index 0 and the NumBox at index 1, which the
            // IsActiveChanged handler depends on.
            grid.Children.Add(adjustText);
            grid.Children.Add(CreateNumBox(viewModel));

            var border = ViewModelToControlHelper.CreateOuterBorder(viewModel);
            // When a RichBorder wraps the grid, the grid's Parent is that RichBorder, and the
            // deactivation handler resizes it. Otherwise the cast gives null and the border keeps
            // its size.
            if (ViewModelToControlHelper.IsUseBorder(viewModel))
            {
                var richBorder = ViewModelToControlHelper.CreateRichBorder(viewModel);
                richBorder.Content = grid;
                border.Child = richBorder;
            }
            else
            {
                border.Child = grid;
            }

            return border;
        }

        public object ConvertBack(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            // Conversion is one-way, so a two-way use throws.
            throw new NotImplementedException();
        }

        private static NumBox CreateNumBox(object dataContext)
        {
            var numBox = new NumBox()
            {
                DataContext = dataContext,
                IsTabStop = false,
                Focusable = true,
                Padding = _textBoxPadding,
                HideWatermarkIfVisibilityIsHidden = true,
                Visibility = System.Windows.Visibility.Hidden,
                Calculator = true,
                PositiveOnly = false,
                CheckLengthIgnoreSign = true,
                ReturnToMoveFocus = true,
            };

            if (dataContext is NumInputItemBaseViewModel viewModel)
            {
                numBox.Watermark = LayoutControlTypeHelper.ToDisplayString(viewModel.LayoutControlType);
                numBox.CheckLength = ViewModelToControlHelper.LayoutControlTypeToCheckLength(viewModel.LayoutControlType);
                numBox.DecimalDigit = ViewModelToControlHelper.LayoutControlTypeToDecimalDigit(viewModel.LayoutControlType);
                ImeControlBehavior.SetIMEType(numBox, ViewModelToControlHelper.LayoutControlTypeToIMEType(viewModel.LayoutControlType));
                // The initial size is the view model's layout size. Activation may enlarge it.
                numBox.Height = viewModel.Height;
                numBox.Width = viewModel.Width;
            }

            var bind = new Binding()
            {
                Source = dataContext,
                Mode = BindingMode.TwoWay,
                Path = new PropertyPath("Data.Value"),
            };
            numBox.SetBinding(NumBox.ValueProperty, bind);

            AddNumBoxEventHandler(numBox);

            return numBox;
        }

        private static void AddNumBoxEventHandler(NumBox numBox)
        {
            numBox.IsActiveChanged += (object o, DependencyPropertyChangedEventArgs e) =>
            {
                // On activation the box grows to at least the type's minimum size and then
                // returns, leaving visibility alone. For example, if Width were 40 and
                // ToControlWidth returned 80, the box would become 80 wide, while a Width of 120
                // would stay.
                if ((bool)e.NewValue)
                {
                    var viewModel = (numBox.DataContext as NumInputItemBaseViewModel);
                    if (viewModel != null)
                    {
                        var plushHieght = LayoutControlTypeHelper.ToControlHeight(viewModel.LayoutControlType);
                        numBox.Height = viewModel.Height < plushHieght ? plushHieght : viewModel.Height;
                        var plusWidth = LayoutControlTypeHelper.ToControlWidth(viewModel.LayoutControlType);
                        numBox.Width = viewModel.Width < plusWidth ? plusWidth : viewModel.Width;
                    }
                    return;
                }

                // On deactivation the text at index 0 comes back and the NumBox collapses. This
                // relies on the NumBox still being child 1 of the inner grid.
                var grid = numBox.Parent as Grid;
                grid.Children[0].Visibility = System.Windows.Visibility.Visible;
                grid.Children[1].Visibility = System.Windows.Visibility.Collapsed;

                var viewModelIThis = (ILayout)numBox.DataContext;

                var border = grid.Parent as RichBorder;
                if (border != null)
                {
                    // The RichBorder returns to the view model's stored size, not to the enlarged
                    // NumBox size.
                    border.Height = viewModelIThis.Height;
                    border.Width = viewModelIThis.Width;
                }

                // Called as the last collapse step once the text display and border size are
                // restored.
                ViewModelToControlHelper.ClearZIndex(grid);
            };
        }
    }
}
