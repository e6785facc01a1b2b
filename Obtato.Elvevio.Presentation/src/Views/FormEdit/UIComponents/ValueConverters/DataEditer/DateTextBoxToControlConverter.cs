/*
 * Builds the full editable date control for a form layout item: an outer border holding a grid
 * with an AdjustText as its first child and a hidden DateBox as its second.
 * ViewModelToControlHelper creates the grid, the text and the borders, and attaches their event
 * handlers. The handler added here sizes the DateBox when it becomes active. When it deactivates,
 * the handler shows the text again, collapses the box, and restores the RichBorder size and the
 * grid Z-index. That handler depends on the child order, so the AdjustText must be added before
 * the DateBox. ConvertBack throws.
 */
using System;
using System.Globalization;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Data;

using Obtato.CommonApp.WPF.Control.Misc;
using Obtato.Elvevio.Domain.Model;
using Obtato.Elvevio.Presentation.UIComponents.Behaviors;
using Obtato.Elvevio.Presentation.UIComponents.Temp;
using Obtato.Elvevio.Presentation.UIComponents.Temp.RichBorder;
using Obtato.Elvevio.Presentation.ViewModels.FormEdit;
using Obtato.Elvevio.Presentation.ViewModels.FormEdit.Arguments;
using Obtato.Elvevio.Presentation.ViewModels.FormEdit.Common.UIComponents;
using ILayout = Obtato.Elvevio.Presentation.ViewModels.FormEdit.Common.UIComponents.ILayout;
using Obtato.Elvevio.Presentation.ViewModels.FormEdit.Helpers;

namespace Obtato.Elvevio.Presentation.Views.FormEdit.UIComponents.ValueConverters.DataEditer
{
    /// <summary>
    /// 日付データ文字列に変換してTextBoxを返す
    /// </summary>
    [ValueConversion(typeof(DateTextBoxToControlConverter), typeof(FrameworkElement))]
    public class DateTextBoxToControlConverter : IValueConverter
    {
        private static readonly Thickness _textBoxPadding = new Thickness(0);

        public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            // Only DateInputItemBaseViewModel is accepted here, unlike the cell converter;
            // anything else yields Binding.DoNothing.
            var itemView = value as DateInputItemBaseViewModel;

            if (itemView == null)
            {
                return Binding.DoNothing;
            }

            var grid = ViewModelToControlHelper.CreateInnerGrid(itemView);
            ViewModelToControlHelper.AddGridEventHandler(grid);

            var adjustTextBox = ViewModelToControlHelper.CreateAdjustText(itemView);
            ViewModelToControlHelper.AddAdjustTextEventHandler(adjustTextBox);
            // Added first so that it becomes grid.Children[0], the index the deactivation handler
            // in AddDateBoxEventHandler uses.
            grid.Children.Add(adjustTextBox);

            //DateBox
            grid.Children.Add(CreateDateBox(itemView));

            var outer = ViewModelToControlHelper.CreateOuterBorder(itemView);
            // Without a border, the grid goes straight into the outer border. Otherwise a
            // RichBorder sits between them, and the deactivation handler finds it through
            // grid.Parent to restore its size.
            if (ViewModelToControlHelper.IsUseBorder(itemView) == false)
            {
                outer.Child = grid;
                return outer;
            }

            var richBorder = ViewModelToControlHelper.CreateRichBorder(itemView);
            richBorder.Content = grid;
            outer.Child = richBorder;

            return outer;
        }

        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
        {
            throw new NotImplementedException();
        }

        /// <summary>
        /// ITextBinding用DateBoxを生成する
        /// データは「ITextBinding.Data」にバインドする
        /// ウォーターマーク表示：する
        /// チルダ"～"表示：しない
        /// </summary>
        private static DateBox CreateDateBox(object dataContext)
        {
            var dateBox = new DateBox();
            dateBox.DataContext = dataContext;
            dateBox.IsTabStop = false;
            dateBox.Focusable = true;

            // コントロールの内側の描画枠に対しての余白設定
            dateBox.Padding = _textBoxPadding;

            // ウォーターマークの表示レイヤー
            dateBox.HideWatermarkIfVisibilityIsHidden = true;

            // Starts hidden, so only the AdjustText shows at first; the deactivation handler
            // collapses the box again afterwards.
            dateBox.Visibility = Visibility.Hidden;
            dateBox.BOP = new DateTime(1989, 1, 1);

            dateBox.ReturnToMoveFocus = true;


            // ウォーターマーク
            if (dataContext is DateInputItemBaseViewModel inputViewModel)
            {
                // The watermark shows the display string of the layout control type. The box first
                // takes the view model's own Height and Width, which the activation handler may
                // raise.
                dateBox.Watermark = inputViewModel.LayoutControlType.ToDisplayString();
                ImeControlBehavior.SetIMEType(dateBox, ViewModelToControlHelper.LayoutControlTypeToIMEType(inputViewModel.LayoutControlType));

                dateBox.Height = inputViewModel.Height;
                dateBox.Width = inputViewModel.Width;
            }

            FormEditChildViewModel formEditChildViewModel = dataContext as FormEditChildViewModel;
            if (formEditChildViewModel != null)
            {
                dateBox.Format = formEditChildViewModel.Founder.Era == Era.Japanease
                  ? DEF.JapaneseEra
                  : DEF.seireki;
            }

            // Unlike the cell converter, the path is fixed to Data.Value rather than looked up
            // through ViewModelToControlHelper.
            Binding dateBoxBinding = new Binding()
            {
                Source = dataContext,
                Mode = BindingMode.TwoWay,
                Path = new PropertyPath("Data.Value"),
            };

            dateBox.SetBinding(DateBox.DateProperty, dateBoxBinding);

            AddDateBoxEventHandler(dateBox);

            return dateBox;
        }

        /// <summary>
        /// DateBox用のイベントハンドラ
        /// </summary>
        private static void AddDateBoxEventHandler(DateBox dateBox)
        {
            dateBox.IsActiveChanged += (o, e) =>
            {
                // e.NewValue is cast directly to bool; true means the box has just become active.
                if ((bool)e.NewValue)
                {
                    var itemView = dateBox.DataContext as DateInputItemBaseViewModel;
                    if (itemView != null)
                    {
                        var heightMinCollection = itemView.LayoutControlType.ToControlHeight();
                        // Each dimension is raised to at least the minimum for the control type.
                        // For example, a view model Height of 18 against a minimum of 24 gives 24,
                        // while a Height of 30 stays 30.
                        dateBox.Height = itemView.Height < heightMinCollection ? heightMinCollection : itemView.Height;

                        var widthMinCollection = itemView.LayoutControlType.ToControlWidth();
                        dateBox.Width = itemView.Width < widthMinCollection ? widthMinCollection : itemView.Width;
                    }
                }
                else
                {
                    // Deactivation expects the DateBox to sit directly in the grid built by
                    // Convert. Children[0] is the AdjustText and is made visible; Children[1] is
                    // this box and is collapsed.
                    var grid = dateBox.Parent as Grid;
                    grid.Children[0].Visibility = Visibility.Visible;
                    grid.Children[1].Visibility = Visibility.Collapsed;

                    // This is a direct cast rather than as, so a data context that does not
                    // implement ILayout throws InvalidCastException here.
                    var viewModel = (ILayout)dateBox.DataContext;

                    var parent = grid.Parent as RichBorder;
                    if (parent != null)
                    {
                        // Puts the RichBorder back to the view model size. When no RichBorder sits
                        // between the grid and the outer border, this step is skipped.
                        parent.Height = viewModel.Height;
                        parent.Width = viewModel.Width;
                    }

                    //再生成される前にZIndex0戻す
                    ViewModelToControlHelper.ClearZIndex(grid);
                }
            };
        }
    }
}
