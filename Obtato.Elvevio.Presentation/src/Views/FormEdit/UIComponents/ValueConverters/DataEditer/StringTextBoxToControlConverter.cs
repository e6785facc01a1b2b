/*
 * Builds the display-and-edit control for a string form item. Convert stacks the children of one
 * inner grid in a fixed order: the adjust-text display at index 0, a collapsed LimitTextBox at
 * index 1 and, when candidates are in use, a candidate button at index 2. The grid then goes into
 * an outer border, either directly or through a RichBorder. The deactivation handler that
 * AddTextBaseEventHandler attaches relies on these indices. When the text box stops being active,
 * it shows index 0 again, collapses the others, resets the RichBorder size from the view model and
 * clears the grid's z-index.
 */
using Obtato.CommonApp.WPF.Control.Misc;
using Obtato.Elvevio.Presentation.ViewModels.FormEdit.Common.UIComponents;
using Obtato.Elvevio.Presentation.ViewModels.FormEdit.Helpers;
using Obtato.Elvevio.Presentation.UIComponents.Behaviors;
using System;
using System.Globalization;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Data;
using System.Windows.Input;

namespace Obtato.Elvevio.Presentation.Views.FormEdit.UIComponents.ValueConverters.DataEditer
{
    /// <summary>[コンバータ] [書き出し] 帳票項目（文字列） =&gt; LimitTextBox</summary>
    [ValueConversion(typeof(StringInputItemBaseViewModel), typeof(FrameworkElement))]
    public class StringTextBoxToControlConverter : IValueConverter
    {
        public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            var viewModel = value as StringInputItemBaseViewModel;
            // Any value that is not a StringInputItemBaseViewModel returns Binding.DoNothing,
            // which leaves the bound target unchanged.
            if (viewModel == null) return Binding.DoNothing;

            var innerGrid = ViewModelToControlHelper.CreateInnerGrid(viewModel);
            ViewModelToControlHelper.AddGridEventHandler(innerGrid);

            var adjustText = ViewModelToControlHelper.CreateAdjustText(viewModel);
            ViewModelToControlHelper.AddAdjustTextEventHandler(adjustText);
            // The order of these Add calls fixes indices 0, 1 and 2, which the IsActiveChanged
            // handler below uses; putting another child first would make it show or hide the wrong
            // element.
            innerGrid.Children.Add(adjustText); // ディスプレイ表示
            innerGrid.Children.Add(CreateLimitTextBox(viewModel)); // (非表示)
            if (ViewModelToControlHelper.IsUseCandidate(viewModel))
            {
                innerGrid.Children.Add(ViewModelToControlHelper.CreateCandidateButton(viewModel)); // ディスプレイ表示
            }

            var outerBorder = ViewModelToControlHelper.CreateOuterBorder(viewModel);
            // With a border, the chain is outer Border, then RichBorder, then the inner grid; the
            // deactivation handler can resize only in this case, because only then is the grid's
            // parent a RichBorder.
            if (ViewModelToControlHelper.IsUseBorder(viewModel))
            {
                var richBorder = ViewModelToControlHelper.CreateRichBorder(viewModel);
                richBorder.Content = innerGrid;
                outerBorder.Child = richBorder;
            }
            else
            {
                outerBorder.Child = innerGrid;
            }

            return outerBorder;
        }

        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
        {
            throw new NotImplementedException();
        }

        private static readonly Thickness _textBoxPadding = new Thickness(0);
        private static readonly Thickness _textBoxCompletionPadding = new Thickness(0, 0, 15, 0);

        private static LimitTextBox CreateLimitTextBox(object dataContext)
        {
            var limitTextBox = new LimitTextBox { DataContext = dataContext };
            limitTextBox.IsTabStop = true;
            limitTextBox.Padding = ViewModelToControlHelper.IsUseCandidate(dataContext as LayoutControlViewModel)
                ? _textBoxCompletionPadding : _textBoxPadding;
            limitTextBox.HideWatermarkIfVisibilityIsHidden = true;
            // The box starts collapsed, so the display text at index 0 is what shows first.
            limitTextBox.Visibility = Visibility.Collapsed;
            limitTextBox.ReturnToMoveFocus = true;

            if (dataContext is StringInputItemBaseViewModel viewModel)
            {
                limitTextBox.Watermark = LayoutControlTypeHelper.ToDisplayString(viewModel.LayoutControlType);
                limitTextBox.CodeCheck = ViewModelToControlHelper.LayoutControlTypeToCodeCheck(viewModel.LayoutControlType);
                limitTextBox.CheckLength = ViewModelToControlHelper.LayoutControlTypeToCheckLength(viewModel.LayoutControlType);
                ImeControlBehavior.SetIMEType(limitTextBox, ViewModelToControlHelper.LayoutControlTypeToIMEType(viewModel.LayoutControlType));

                // The box never gets smaller than its type's default size: with a default height
                // of 20, a view model height of 12 gives 20, while 30 stays 30.
                double height = LayoutControlTypeHelper.ToControlHeight(viewModel.LayoutControlType);
                limitTextBox.Height = (viewModel.Height < height) ? height : viewModel.Height;
                double width = LayoutControlTypeHelper.ToControlWidth(viewModel.LayoutControlType);
                limitTextBox.Width = (viewModel.Width < width) ? width : viewModel.Width;
            }

            // Unlike the path used in the cell converter, this binding path is fixed, so the view
            // model must expose Data.Value.
            var binding = new Binding
            {
                Source = dataContext,
                Mode = BindingMode.TwoWay,
                Path = new PropertyPath("Data.Value"),
            };
            limitTextBox.SetBinding(TextBox.TextProperty, binding);

            // Alt+Down, Alt+Up and F4 all run the same candidate command.
            if (ViewModelToControlHelper.IsUseCandidate(dataContext as LayoutControlViewModel))
            {
                var completeCommand = ViewModelToControlHelper.GetCandidateCommand(dataContext);
                limitTextBox.InputBindings.Add(new KeyBinding
                {
                    Gesture = new KeyGesture(Key.Down, ModifierKeys.Alt),
                    Command = completeCommand,
                });
                limitTextBox.InputBindings.Add(new KeyBinding
                {
                    Gesture = new KeyGesture(Key.Up, ModifierKeys.Alt),
                    Command = completeCommand,
                });
                limitTextBox.InputBindings.Add(new KeyBinding
                {
                    Key = Key.F4,
                    Command = completeCommand,
                });
            }

            AddTextBaseEventHandler(limitTextBox);

            return limitTextBox;
        }
        private static void AddTextBaseEventHandler(LimitTextBox limitTextBox)
        {
            limitTextBox.IsActiveChanged += (o, e) =>
            {
                // A true NewValue means the box is becoming active, so only deactivation switches
                // back to display mode.
                if ((bool)e.NewValue) return; // 非アクティブ時にのみ実行
                var grid = limitTextBox.Parent as Grid;
                grid.Children[0].Visibility = Visibility.Visible; // ディスプレイ表示
                grid.Children[1].Visibility = Visibility.Collapsed; // (非表示)
                // Index 2 exists only when Convert added a candidate button, so the count check
                // keeps the lookup inside the grid's children.
                if (grid.Children.Count >= 3)
                {
                    grid.Children[2].Visibility = Visibility.Collapsed; // (非表示)
                }

                var viewModel = (ILayout)limitTextBox.DataContext;
                var border = grid.Parent as Obtato.Elvevio.Presentation.UIComponents.Temp.RichBorder.RichBorder;
                if (border != null)
                {
                    // The border returns to the view model's own size, which can be smaller than
                    // the minimum size the text box was given.
                    border.Height = viewModel.Height;
                    border.Width = viewModel.Width;
                }
                ViewModelToControlHelper.ClearZIndex(grid);
            };
        }
    }
}
