/*
 * Turns a LeftAlignPanelViewModel into an outer border around an inner grid with two children in a
 * fixed order: index 0 is an AdjustText showing the panel's text, and index 1 is a hidden
 * ItemsControl holding one editor per child view model. The event handlers switch between the two
 * children. When the AdjustText gets focus, the items control is shown, sized and given focus, and
 * the nearest ContentControl's templated parent is raised in Z-order. When keyboard focus leaves
 * the items control completely, the text comes back, the border size is restored and the Z-index
 * is cleared. Every handler finds its siblings through Parent and child indexes, so it relies on
 * the order Convert builds.
 */
using System;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Data;
using System.Windows.Input;
using Obtato.CommonApp.WPF.Control.Misc;
using Obtato.Elvevio.Presentation.UIComponents.Behaviors;
using Obtato.Elvevio.Presentation.UIComponents.Temp;
using Obtato.Elvevio.Presentation.UIComponents.Temp.RichBorder;
using Obtato.Elvevio.Presentation.ViewModels.FormEdit;
using Obtato.Elvevio.Presentation.ViewModels.FormEdit.Common.UIComponents;
using Obtato.Elvevio.Presentation.ViewModels.FormEdit.Helpers;

namespace Obtato.Elvevio.Presentation.Views.FormEdit.UIComponents.ValueConverters.DataEditer
{
    /// <summary>
    /// ViewModelをViewに変換するConverter
    /// </summary>
    [ValueConversion(typeof(object), typeof(FrameworkElement))]
    public class LeftAlinePanelToControlConverter : IValueConverter
    {
        /// <summary>
        /// Padding used for text boxes without a candidate button, and for every NumBox and
        /// DateBox.
        /// </summary>
        private static readonly Thickness _textBoxPadding = new Thickness(0);
        /// <summary>
        /// Used for a LimitTextBox whose view model uses a candidate button, adding 15 units of
        /// right padding.
        /// </summary>
        private static readonly Thickness _textBoxCompletionPadding = new Thickness(0, 0, 15, 0);


        /// <summary>
        /// LeftAlinePanelViewModel から LeftAlinePanel を作ります
        /// </summary>
        public object Convert(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            // Any other value type becomes null here and takes the DoNothing path below.
            var viewModel = value as LeftAlignPanelViewModel;

            if (viewModel == null || viewModel.Controls.Count == 0)
            {
                // DoNothing leaves the target property unchanged instead of showing an empty
                // element, both for a wrong value type and for a panel with no controls.
                return Binding.DoNothing;
            }

            var grid = ViewModelToControlHelper.CreateInnerGrid(viewModel);

            // ラベルしかない場合、フォーカス移動のイベントハンドラの追加は行わない
            if (viewModel.Controls.Any(c => !ViewModelToControlHelper.IsLabel(c)))
            {
                // A grid holding only labels gets no click handler, so clicks on it are never
                // redirected to the AdjustText.
                AddLeftAlinePanelGridEventHandler(grid);
            }

            var adjustText = ViewModelToControlHelper.CreateAdjustText(viewModel);
            // The handler only reads adjustText.Parent when focus arrives, which is after the Add
            // below has made the grid its parent.
            AddLeftAlinePanelAdjustTextEventHandler(adjustText);

            // The order of these two Adds fixes index 0 as the text and index 1 as the editor
            // list, which every handler indexes into.
            grid.Children.Add(adjustText);
            grid.Children.Add(CreateItemsControl(viewModel, parameter as ItemsPanelTemplate));

            var border = ViewModelToControlHelper.CreateOuterBorder(viewModel);
            // With a RichBorder in between, the grid's Parent is that RichBorder, and the handlers
            // resize it. Without one, the Parent is the plain border, the RichBorder cast gives
            // null and resizing is skipped.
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
            // Conversion is one-way only, so a two-way use of this converter throws here.
            throw new NotImplementedException();
        }

        /// <summary>
        /// 親が LeftAlignPanel の場合は True
        /// </summary>
        public static bool IsInLeftAlignPanel(LeftAlignPanelViewModel viewModel)
        {
            // A null view model gives false.
            if (viewModel == null)
            {
                return false;
            }

            return viewModel.Parent is LeftAlignPanelViewModel;
        }

        private static void AddLeftAlinePanelGridEventHandler(Grid grid)
        {
            // グリッドがクリックされた時、表示されるコントロールが SubAdjustText だった場合、フォーカスを移動する
            grid.PreviewMouseLeftButtonDown += (object o, MouseButtonEventArgs e) =>
            {
                // While the editor list is not visible, the click goes to the AdjustText and is
                // marked handled so the hidden children never get it. The focus change then runs
                // the AdjustText GotFocus handler, which shows the editors.
                if (grid.Children[1].Visibility != Visibility.Visible)
                {
                    grid.Children[0].Focus();
                    e.Handled = true;
                }
            };
        }

        private static void AddLeftAlinePanelAdjustTextEventHandler(AdjustText adjustText)
        {
            adjustText.GotFocus += (object o, RoutedEventArgs e) =>
            {
                // The parent is the inner grid because Convert added this AdjustText as child 0.
                var grid = adjustText.Parent as Grid;
                grid.Children[0].Visibility = System.Windows.Visibility.Collapsed;
                grid.Children[1].Visibility = System.Windows.Visibility.Visible;

                var viewModel = adjustText.DataContext as LeftAlignPanelViewModel;

                // ToControlHeight gives a floor for the editor height. For example, if it returned
                // 24 and Height were 20, the items control and border would get 24, while a Height
                // of 30 would be kept.
                var plus = LayoutControlTypeHelper.ToControlHeight(viewModel.LayoutControlType);
                double totalWidth = 0.0;

                //入力箇所のサイズ
                var inside = grid.Children[1] as ItemsControl;
                inside.Height = viewModel.Height < plus ? plus : viewModel.Height;

                // Every item is made visible, including the LimitTextBox created Collapsed and the
                // editors created Hidden, and their Width values are summed to give the border
                // width.
                foreach (var element in inside.Items)
                {
                    (element as UIElement).Visibility = Visibility.Visible;
                    totalWidth += (element as FrameworkElement).Width;
                }

                // Focus goes to the first item that is not an AdjustText, which skips the label
                // texts in front of the first editor.
                foreach (var element in inside.Items)
                {
                    if (!(element is AdjustText))
                    {
                        (element as UIElement).Focus();
                        break;
                    }
                }

                //外周Gridのサイズ調整
                var border = grid.Parent as RichBorder;
                if (border != null)
                {
                    border.Height = viewModel.Height < plus ? plus : viewModel.Height;
                    // The border widens to the summed editor width. The LostFocus handler on the
                    // items control later puts back the view model's Width.
                    border.Width = totalWidth;
                }

                //ZIndexがLayoutRootより上側になるように調整する
                var layoutRoot = grid.Parent as FrameworkElement;
                // The walk follows logical parents and stops only on an exact ContentControl type,
                // so a subclass of ContentControl is passed over.
                while (layoutRoot != null && layoutRoot.GetType() != typeof(ContentControl))
                {
                    layoutRoot = layoutRoot.Parent as FrameworkElement;
                }
                if (layoutRoot?.TemplatedParent is FrameworkElement templatedParent)
                {
                    // If that ContentControl has no templated parent, nothing is raised.
                    Panel.SetZIndex(templatedParent, int.MaxValue);
                }
            };
        }

        /// <summary>
        /// Builds the editor list that lives at grid index 1. It starts Hidden and later becomes
        /// Collapsed or Visible through the focus handlers.
        /// </summary>
        private static ItemsControl CreateItemsControl(object dataContext, ItemsPanelTemplate panelTemplate)
        {
            ItemsControl itemsControl = new ItemsControl()
            {
                DataContext = dataContext,
                Width = double.NaN,
                Visibility = System.Windows.Visibility.Hidden,
                ItemsPanel = panelTemplate,
            };

            var viewModel = dataContext as LeftAlignPanelViewModel;

            // The cast assumes dataContext is a LeftAlignPanelViewModel, which Convert has already
            // checked.
            itemsControl.Height = viewModel.Height;

            foreach (var control in viewModel.Controls)
            {
                // Labels become plain AdjustText items. Because they are AdjustText, the GotFocus
                // handler skips them when it chooses the item to focus.
                if (ViewModelToControlHelper.IsLabel(control))
                {
                    itemsControl.Items.Add(ViewModelToControlHelper.CreateAdjustText(control));
                    continue;
                }

                // These type checks are separate ifs rather than else-ifs, so one view model that
                // matched several input base types would add one editor for each match. A view
                // model that matches none adds nothing.
                if (control is StringInputItemBaseViewModel)
                {
                    itemsControl.Items.Add(CreateLeftAlignPanelLimitTextBox(control));

                    if (ViewModelToControlHelper.IsUseCandidate(control))
                    {
                        // The candidate button comes right after its text box, which gets the
                        // wider right padding chosen in CreateLeftAlignPanelLimitTextBox.
                        itemsControl.Items.Add(ViewModelToControlHelper.CreateCandidateButton(control));
                    }
                }
                if (control is NumInputItemBaseViewModel)
                {
                    itemsControl.Items.Add(CreateLeftAlignPanelNumBox(control));
                }
                if (control is DateInputItemBaseViewModel)
                {
                    itemsControl.Items.Add(CreateLeftAlignPanelDateBox(control));
                }
            }

            AddItemsControlEventHandler(itemsControl);

            return itemsControl;
        }

        private static void AddItemsControlEventHandler(FrameworkElement element)
        {
            element.LostFocus += (object o, RoutedEventArgs e) =>
            {
                // LostFocus bubbles up from every editor. Returning while focus is still inside
                // lets focus move between editors of the same panel without collapsing it.
                if (element.IsKeyboardFocusWithin != false)
                {
                    return;
                }

                var grid = element.Parent as Grid;
                grid.Children[0].Visibility = Visibility.Visible;
                grid.Children[1].Visibility = Visibility.Collapsed;

                // The border goes back to the panel view model's stored size, which undoes the
                // summed width set on focus.
                var viewModel = (ILayout)element.DataContext;

                var border = grid.Parent as RichBorder;
                if (border != null)
                {
                    border.Height = viewModel.Height;
                    border.Width = viewModel.Width;
                }

                // Called last, after the layout is restored, as the collapse step that matches the
                // Z-order raise in the AdjustText GotFocus handler.
                ViewModelToControlHelper.ClearZIndex(grid);
            };
        }

        private static LimitTextBox CreateLeftAlignPanelLimitTextBox(object dataContext)
        {
            // Unlike the NumBox and DateBox, the text box is a tab stop and starts Collapsed
            // rather than Hidden. All three are made visible together on focus.
            var limitTextBox = new LimitTextBox()
            {
                DataContext = dataContext,
                IsTabStop = true,
                Padding = ViewModelToControlHelper.IsUseCandidate(dataContext as LayoutControlViewModel) ? _textBoxCompletionPadding : _textBoxPadding,
                HideWatermarkIfVisibilityIsHidden = true,
                Visibility = System.Windows.Visibility.Collapsed,
                ReturnToMoveFocus = true,
            };

            if (dataContext is ILayout viewModel)
            {
                // NaN height lets the box size itself, and the width comes from the view model's
                // layout width.
                limitTextBox.Height = double.NaN;
                limitTextBox.Width = viewModel.Width;
            }

            if (dataContext is LayoutControlViewModel viewModelLayout)
            {
                limitTextBox.Watermark = LayoutControlTypeHelper.ToDisplayString(viewModelLayout.LayoutControlType);
                limitTextBox.CodeCheck = ViewModelToControlHelper.LayoutControlTypeToCodeCheck(viewModelLayout.LayoutControlType);
                limitTextBox.CheckLength = ViewModelToControlHelper.LayoutControlTypeToCheckLength(viewModelLayout.LayoutControlType);
                ImeControlBehavior.SetIMEType(limitTextBox, ViewModelToControlHelper.LayoutControlTypeToIMEType(viewModelLayout.LayoutControlType));
            }

            // A two-way binding to Data.Value on the view model writes typed text back through
            // that path.
            var bind = new Binding()
            {
                Source = dataContext,
                Mode = BindingMode.TwoWay,
                Path = new PropertyPath("Data.Value"),
            };
            limitTextBox.SetBinding(LimitTextBox.TextProperty, bind);

            return limitTextBox;
        }

        private static NumBox CreateLeftAlignPanelNumBox(object dataContext)
        {
            // Not a tab stop but still focusable, so it can take focus from code or a click but
            // Tab passes it by.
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

            if (dataContext is ILayout viewModel)
            {
                numBox.Height = double.NaN;
                numBox.Width = viewModel.Width;
            }

            if (dataContext is LayoutControlViewModel viewModelLayout)
            {
                numBox.Watermark = LayoutControlTypeHelper.ToDisplayString(viewModelLayout.LayoutControlType);
                numBox.CheckLength = ViewModelToControlHelper.LayoutControlTypeToCheckLength(viewModelLayout.LayoutControlType);
                numBox.DecimalDigit = ViewModelToControlHelper.LayoutControlTypeToDecimalDigit(viewModelLayout.LayoutControlType);
                ImeControlBehavior.SetIMEType(numBox, ViewModelToControlHelper.LayoutControlTypeToIMEType(viewModelLayout.LayoutControlType));
            }

            var bind = new Binding()
            {
                Source = dataContext,
                Mode = BindingMode.TwoWay,
                Path = new PropertyPath("Data.Value"),
            };
            numBox.SetBinding(NumBox.ValueProperty, bind);

            return numBox;
        }

        private static DateBox CreateLeftAlignPanelDateBox(object dataContext)
        {
            var dateBox = new DateBox()
            {
                DataContext = dataContext,
                IsTabStop = false,
                Focusable = true,
                Padding = _textBoxPadding,
                HideWatermarkIfVisibilityIsHidden = true,
                Visibility = System.Windows.Visibility.Hidden,
                BOP = new DateTime(1989, 01, 01),
                ReturnToMoveFocus = true,
            };

            if (dataContext is ILayout viewModel)
            {
                dateBox.Height = double.NaN;
                dateBox.Width = viewModel.Width;
            }

            if (dataContext is LayoutControlViewModel viewModelLayout)
            {
                dateBox.Watermark = LayoutControlTypeHelper.ToDisplayString(viewModelLayout.LayoutControlType);
                ImeControlBehavior.SetIMEType(dateBox, ViewModelToControlHelper.LayoutControlTypeToIMEType(viewModelLayout.LayoutControlType));
            }

            if (dataContext is FormEditChildViewModel viewModelFormEdit)
            {
                // The date format depends on the founder's era setting: Japanese uses
                // DEF.Japanese, and every other value uses DEF.English.
                dateBox.Format = viewModelFormEdit.Founder.Era == Domain.Model.Era.Japanease ? DEF.Japanese : DEF.English;
            }

            var bind = new Binding()
            {
                Source = dataContext,
                Mode = BindingMode.TwoWay,
                Path = new PropertyPath("Data.Value"),
            };
            dateBox.SetBinding(DateBox.DateProperty, bind);

            return dateBox;
        }
    }
}
