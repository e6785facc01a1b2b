/*
 * Turns a string input view model into the editing control for a details-table cell. Convert
 * accepts a StringInputItemBaseViewModel, or else a DetailStringBindTextBoxViewModel, and hands it
 * to CreateLimitTextBox. That method builds a LimitTextBox bound two-way to the path
 * ViewModelToControlHelper reports and, for a LayoutControlViewModel, sets it up from the layout
 * control type. When the helper says candidates are in use, Convert puts the text box in a Grid
 * with a candidate button on top.
 */
using Obtato.CommonApp.WPF.Control.Misc;
using Obtato.Elvevio.Presentation.ViewModels.FormEdit.Common.UIComponents;
using Obtato.Elvevio.Presentation.Views.FormEdit.UIComponents.DetailsTable;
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
    public class StringTextBoxToCellConverter : IValueConverter
    {
        public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            object viewModel = value as StringInputItemBaseViewModel;
            // The fallback cast runs only when the first one fails, so a
            // StringInputItemBaseViewModel takes priority; any other value returns
            // Binding.DoNothing, which leaves the bound target unchanged.
            viewModel = viewModel ?? value as DetailStringBindTextBoxViewModel;
            if (viewModel == null) return Binding.DoNothing;
            if (ViewModelToControlHelper.IsUseCandidate(viewModel as LayoutControlViewModel))
            {
                // With no row or column definitions, both children share the grid's one cell, and
                // the button, added second, draws over the text box; the 15-unit right padding
                // leaves room for it.
                var grid = new Grid
                {
                    Children =
                    {
                        CreateLimitTextBox(viewModel),
                        ViewModelToControlHelper.CreateCandidateButton(viewModel)
                    },
                };
                // Index 1 is the candidate button, because of the order in the Children
                // initializer above.
                grid.Children[1].Visibility = Visibility.Visible;
                return grid;
            }

            return CreateLimitTextBox(viewModel);
        }

        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
        {
            throw new NotImplementedException();
        }

        /// <summary>
        /// Zero padding is used for plain boxes; the 15 on the right is used only when a candidate
        /// button overlays the box.
        /// </summary>
        private static readonly Thickness _textBoxPadding = new Thickness(0);
        private static readonly Thickness _textBoxCompletionPadding = new Thickness(0, 0, 15, 0);

        private static LimitTextBox CreateLimitTextBox(object dataContext)
        {
            // Setting the DataContext to the view model lets bindings and commands on the box
            // resolve against it.
            var limitTextBox = new LimitTextBox { DataContext = dataContext };
            limitTextBox.Padding = ViewModelToControlHelper.IsUseCandidate(dataContext as LayoutControlViewModel)
                ? _textBoxCompletionPadding : _textBoxPadding;
            limitTextBox.HideWatermarkIfVisibilityIsHidden = true;
            limitTextBox.HorizontalAlignment = HorizontalAlignment.Stretch;
            DetailsTableRow.SetIsFocusWhenReady(limitTextBox, true);

            // Only a LayoutControlViewModel carries a LayoutControlType, so any other view model
            // keeps the LimitTextBox defaults for code check, length check and IME.
            if (dataContext is LayoutControlViewModel model)
            {
                limitTextBox.CodeCheck = ViewModelToControlHelper.LayoutControlTypeToCodeCheck(model.LayoutControlType);
                limitTextBox.CheckLength = ViewModelToControlHelper.LayoutControlTypeToCheckLength(model.LayoutControlType);
                ImeControlBehavior.SetIMEType(limitTextBox, ViewModelToControlHelper.LayoutControlTypeToIMEType(model.LayoutControlType));
            }

            // The path comes from the helper, so the edited property depends on the view model's
            // type.
            var binding = new Binding
            {
                Source = dataContext,
                Mode = BindingMode.TwoWay,
                Path = new PropertyPath(ViewModelToControlHelper.GetTextBindingPath(dataContext)),
            };
            limitTextBox.SetBinding(TextBox.TextProperty, binding);

            // Alt+Down, Alt+Up and F4, the usual WPF drop-down keys, all run the same candidate
            // command.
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

            return limitTextBox;
        }
    }
}
