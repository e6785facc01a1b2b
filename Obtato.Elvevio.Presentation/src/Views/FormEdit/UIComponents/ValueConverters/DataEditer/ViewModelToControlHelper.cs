/*
 * Turns a form field's view model into the WPF elements the form editor shows for it.
 * CreateOuterBorder, CreateRichBorder, CreateInnerGrid and CreateAdjustText each build one layer,
 * and the caller nests them. AddGridEventHandler and AddAdjustTextEventHandler are then attached,
 * and they treat the Grid's first child as the displayed text and its second child as the element
 * shown while the field has focus. LayoutControlType drives nearly every choice: which binding and
 * converter feed the text, the input limits and IME mode, and which ParentContent flag hides the
 * field. GetTextBindingPath is the shared rule for where a field's raw value lives, and both the
 * binding builders and the watermark triggers depend on it. Brushes, thicknesses and converters
 * are static fields, created once and reused by every element built here.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Data;
using System.Windows.Input;
using System.Windows.Media; 
using System.Windows.Shapes;
using Obtato.CommonApp.WPF.Control.Misc;
using Obtato.Elvevio.Domain.Model;
using Obtato.Elvevio.Presentation.UIComponents.Behaviors;
using Obtato.Elvevio.Presentation.UIComponents.Temp;
using Obtato.Elvevio.Presentation.UIComponents.Temp.RichBorder;
using Obtato.Elvevio.Presentation.ViewModels.FormEdit;
using Obtato.Elvevio.Presentation.ViewModels.FormEdit.Arguments;
using Obtato.Elvevio.Presentation.ViewModels.FormEdit.Common;
using Obtato.Elvevio.Presentation.ViewModels.FormEdit.Common.UIComponents;
using ILayout = Obtato.Elvevio.Presentation.ViewModels.FormEdit.Common.UIComponents.ILayout;
using Obtato.Elvevio.Presentation.ViewModels.FormEdit.Converters;
using Obtato.Elvevio.Presentation.ViewModels.FormEdit.DataEditor;
using Obtato.Elvevio.Presentation.ViewModels.FormEdit.Helpers;

namespace Obtato.Elvevio.Presentation.Views.FormEdit.UIComponents.ValueConverters.DataEditer
{
    /// <summary>
    /// Holds no instance state; every member is static, so one set of frozen brushes, fixed
    /// thicknesses and converter instances serves every field the editor builds, across all forms
    /// and pages.
    /// </summary>
    public class ViewModelToControlHelper
    {
        /// <summary>
        /// Hover highlight brush shared by every outer border's mouse-over trigger. It is frozen in
        /// the static constructor, so the single instance can be used by many styles at once
        /// without change tracking, and any later attempt to modify it throws.
        /// </summary>
        private static readonly SolidColorBrush _mouseOverBorderBrush = new SolidColorBrush { Color = new Color { A = 255, R = 255, G = 147, B = 162 } };

        /// <summary>
        /// Runs once, after all static field initializers have run in textual order, including the
        /// ones declared further down. The brush therefore already exists when Freeze is called.
        /// </summary>
        static ViewModelToControlHelper()
        {
            _mouseOverBorderBrush.Freeze();
        }

        /// <summary>
        /// The negative margin pulls the outer border out by 7 on each side, which equals the
        /// padding of 5 plus the border thickness of 2. The content therefore stays where it would
        /// be without the border: -7 + 2 + 5 = 0, and the hover outline is drawn around the field
        /// rather than shrinking it.
        /// </summary>
        private static readonly Thickness _borderMargin = new Thickness(-7, -7, -7, -7);
        private static readonly Thickness _borderPadding = new Thickness(5, 5, 5, 5);
        private static readonly CornerRadius _borderCornerRadius = new CornerRadius(5);
        private static readonly Thickness _borderThickness = new Thickness(2);
        /// <summary>
        /// Applied as AdjustText.TextMargin, giving 5 units of space at the left and right of the
        /// text and none at the top or bottom, so vertical alignment inside the field is not
        /// shifted.
        /// </summary>
        private static readonly Thickness _adjustTextMargin = new Thickness(5, 0, 5, 0);
        private static readonly Thickness _textBoxPadding = new Thickness(0);

        /// <summary>
        /// A single converter instance of each kind serves every binding built in this class. Any
        /// state kept inside a converter would therefore be shared by all fields on all forms, and
        /// the LayoutControlType passed as ConverterParameter is the only per-field input besides
        /// the bound values.
        /// </summary>
        private static readonly StringFormatToDisplayTextConverter _stringFormatToDisplayTextConverter = new StringFormatToDisplayTextConverter();
        private static readonly FormNoToDisplayTextConverter _formNoToDisplayTextConverter = new FormNoToDisplayTextConverter();
        private static readonly NumFormatToDisplayTextConverter _numFormatToDisplayTextConverter = new NumFormatToDisplayTextConverter();
        private static readonly NumFormatWithTaxCountingToDisplayTextConverter _numFormatWithTaxCountinToDisplayTextConverter = new NumFormatWithTaxCountingToDisplayTextConverter();
        private static readonly DateFormatToDisplayTextConverter _dateFormatToDisplayTextConverter = new DateFormatToDisplayTextConverter();
        private static readonly DisplayStringToDisplayTextConverter _displayStringToDisplayTextConverter = new DisplayStringToDisplayTextConverter();
        private static readonly PageFormatToDisplayTextConverter _pageFormatToDisplayTextConverter = new PageFormatToDisplayTextConverter();
        /// <summary>
        /// Used only by CreatePageNumBinding, on the page-index binding with a ConverterParameter
        /// of 1, before that value joins the page MultiBinding.
        /// </summary>
        private static readonly IntValueAddConverter _intValueAddConverter = new IntValueAddConverter();

        /// <summary>
        /// Both receive the field's page element and ParentContent.PageCount through a MultiBinding
        /// in AddPageOnlyStyle. A result of false fires the DataTrigger that hides the field.
        /// </summary>
        private static readonly DataEditorFormIsFirstPageConverter _isFirstPageConverter = new DataEditorFormIsFirstPageConverter();
        private static readonly DataEditorFormIsLastPageConverter _isLastPageConverter = new DataEditorFormIsLastPageConverter();

        /// <summary>
        /// Fed the field's raw value and Parent.Table.IsEditing in AddIsVisibleWatermarkStyle. A
        /// result of false turns the table-cell text transparent.
        /// </summary>
        private static readonly IsVisibleTextConverter _isVisibleTextConverter = new IsVisibleTextConverter();

        public static bool IsUseCandidate(LayoutControlViewModel viewModel)
        {
            if (viewModel == null) { return false; }

            return false;
        }

        /// <summary>
        /// Decides whether any line of the box border would actually be drawn. A null boxBorder or
        /// a null BoxBorder gives false. Otherwise it checks nine line definitions: the four sides,
        /// the four corners and the vertical line. It returns true at the first one that is
        /// non-null, has a LineType other than None and has a brush with non-zero opacity.
        /// </summary>
        public static bool IsUseBorder(IBoxBorder boxBorder)
        {
            if (boxBorder == null || boxBorder.BoxBorder == null) { return false; }

            // A line counts only if all three tests pass. For example, a Solid line whose brush
            // has opacity 0 returns false, so a line that is present but fully transparent is
            // treated as no border at all.
            Func<LineArgsViewModel, bool> isUseBorderFunc = (l) =>
            {
                if (l == null) { return false; }
                if (l.LineType == LineType.None) { return false; }
                if (l.LineBrush.Opacity == 0) { return false; }
                return true;
            };

            // The checks short-circuit, so their order changes only how many lines are read before
            // a true result, not the result itself.
            if (isUseBorderFunc(boxBorder.BoxBorder.LeftLineArgs)) { return true; }
            if (isUseBorderFunc(boxBorder.BoxBorder.RightLineArgs)) { return true; }
            if (isUseBorderFunc(boxBorder.BoxBorder.TopLineArgs)) { return true; }
            if (isUseBorderFunc(boxBorder.BoxBorder.ButtomLineArgs)) { return true; }
            if (isUseBorderFunc(boxBorder.BoxBorder.TopLeftCornerLineArgs)) { return true; }
            if (isUseBorderFunc(boxBorder.BoxBorder.TopRightCornerLineArgs)) { return true; }
            if (isUseBorderFunc(boxBorder.BoxBorder.ButtomRightCornerLineArgs)) { return true; }
            if (isUseBorderFunc(boxBorder.BoxBorder.ButtomLeftCornerLineArgs)) { return true; }
            if (isUseBorderFunc(boxBorder.BoxBorder.VerticalLineArgs)) { return true; }

            return false;
        }

        /// <summary>
        /// Looks only at the direct Parent. A field nested one level deeper inside such a panel is
        /// not counted, and for a null view model the answer is false.
        /// </summary>
        public static bool IsInLeftAlignPanel(FormChildViewModel viewModel)
        {
            if (viewModel == null) { return false; }

            return viewModel.Parent is LeftAlignPanelViewModel;
        }

        /// <summary>
        /// Looks only at the direct Parent. Many choices below hinge on this answer: tab stops,
        /// height taken from the row instead of the layout, and hiding by a transparent foreground
        /// instead of collapsing. LayoutControlViewModel values are also passed here, which
        /// compiles only because they convert to FormChildViewModel.
        /// </summary>
        public static bool IsInTableCell(FormChildViewModel viewModel)
        {
            if (viewModel == null) { return false; }

            return viewModel.Parent is TableCellViewModel;
        }

        /// <summary>
        /// Delegates the type test to LayoutControlTypeHelper. A data context that is not a
        /// LayoutControlViewModel yields false, so CreateOuterBorder still gives such elements the
        /// mouse-over style.
        /// </summary>
        public static bool IsLabel(LayoutControlViewModel viewModel)
        {
            if (viewModel == null) { return false; }

            return LayoutControlTypeHelper.IsLabel(viewModel.LayoutControlType);
        }

        /// <summary>
        /// Returns a property path relative to the field view model, and every binding built here
        /// uses the view model as Source. Detail row types reach their value through the owning
        /// table cell's row data. Labels and left-aligned panels read DisplayString, and all other
        /// types read Data.Value. A data context that is not a LayoutControlViewModel gives null.
        /// </summary>
        public static string GetTextBindingPath(object dataContext)
        {
            var viewModel = dataContext as LayoutControlViewModel;
            if (viewModel == null) { return null; }

            // For example, a ProductCode field in a table cell gets "Parent.Row.Data.ProductCode",
            // which resolves from the field through its cell and the cell's row to that row's data
            // object.
            switch (viewModel.LayoutControlType)
            {
                case LayoutControlType.ProductCode:
                    return "Parent.Row.Data.ProductCode";
                case LayoutControlType.ProductName:
                    return "Parent.Row.Data.ProductName";
                case LayoutControlType.Unit:
                    return "Parent.Row.Data.Unit";
                case LayoutControlType.Note:
                    return "Parent.Row.Data.Note";
                case LayoutControlType.DetailFormNo:
                    return "Parent.Row.Data.DetailFormNo";
                case LayoutControlType.Each:
                    return "Parent.Row.Data.Each";
                case LayoutControlType.Quantity:
                    return "Parent.Row.Data.Quantity";
                case LayoutControlType.Price:
                    return "Parent.Row.Data.Price";
                case LayoutControlType.DetailFormDate:
                    return "Parent.Row.Data.DetailFormDate";
                case LayoutControlType.DetailSaleMoney:
                    return "Parent.Row.Data.DetailSaleMoney";
                case LayoutControlType.DetailPaidMoney:
                    return "Parent.Row.Data.DetailPaidMoney";
                case LayoutControlType.DetailTaxClass:
                    return "Parent.Row.Data.DetailTaxClass";
                case LayoutControlType.DetailTaxClassSimbol:
                    return "Parent.Row.Data.DetailTaxClassSimbol";
                case LayoutControlType.DetailNumberOfCase:
                    return "Parent.Row.Data.DetailNumberOfCase";
                case LayoutControlType.DetailCase:
                    return "Parent.Row.Data.DetailCase";
                case LayoutControlType.DetailModelNumber:
                    return "Parent.Row.Data.DetailModelNumber";
                case LayoutControlType.DetailColor:
                    return "Parent.Row.Data.DetailColor";
                case LayoutControlType.DetailSize:
                    return "Parent.Row.Data.DetailSize";
                case LayoutControlType.DetailSubject:
                    return "Parent.Row.Data.DetailSubject";
                case LayoutControlType.DetailTotalWithoutTax:
                    return "Parent.Row.Data.DetailTotalWithoutTax";
                case LayoutControlType.DetailConsumptionTax:
                    return "Parent.Row.Data.DetailConsumptionTax";
                case LayoutControlType.DetailQuotePrice:
                    return "Parent.Row.Data.DetailQuotePrice";
                case LayoutControlType.DetailCategoryOnlyReturnedOrDiscount:
                    return "Parent.Row.Data.DetailCategoryOnlyReturnedOrDiscount";
                // Both types display static text from the view model itself rather than from a
                // data value. CreateDisplayTextBinding binds this path two-way.
                case LayoutControlType.Label:
                case LayoutControlType.LeftAlignedPanel:
                    return "DisplayString";
                // Header and footer fields such as FormDate or Total fall through to here. The
                // watermark and visibility triggers use this same path, so changing it also
                // changes what counts as an empty field.
                default:
                    return "Data.Value";
            }
        }

        /// <summary>
        /// Removes the local Z order from the hosting item found above the enclosing
        /// ContentControl, returning it to its normal stacking after editing. Expects the element
        /// to sit inside a ContentControl; without a templated parent nothing is cleared.
        /// </summary>
        public static void ClearZIndex(FrameworkElement element)
        {
            var targetElement = element.Parent as FrameworkElement;

            while (targetElement.GetType() != typeof(ContentControl) && targetElement != null)
            {
                targetElement = targetElement.Parent as FrameworkElement;
            }

            // Undoes the int.MaxValue Z index that the GotFocus handler in
            // AddAdjustTextEventHandler sets on the same element. ClearValue removes only the
            // local value, so any style or default Z order applies again.
            targetElement.TemplatedParent?.ClearValue(Panel.ZIndexProperty);
        }

        /// <summary>
        /// Builds a fresh Style for each border, because its triggers bind with Source set to this
        /// border's own data context and cannot be shared between fields. Margin, padding, corner
        /// radius and thickness are local values, so no style trigger can override them.
        /// </summary>
        public static Border CreateOuterBorder(object dataContext)
        {
            var style = new Style(typeof(Border));

            var outerBorder = new Border();
            outerBorder.DataContext = dataContext;
            outerBorder.Margin = _borderMargin;
            outerBorder.Padding = _borderPadding;
            outerBorder.CornerRadius = _borderCornerRadius;
            outerBorder.BorderThickness = _borderThickness;
            // Labels get no hover highlight. Their BorderBrush is then left unset by the style,
            // while the 2-unit thickness still reserves space.
            if (IsLabel(dataContext as LayoutControlViewModel) == false)
            {
                AddMouseOverStyle(style);
            }

            // These three helpers add DataTriggers only for types or flags that need them. Outside
            // table cells they collapse the whole border, so the field and its hover outline
            // disappear together.
            AddVisibleFormatStyle(style, outerBorder.DataContext);
            AddGensenZeigakuTypeStyle(style, outerBorder.DataContext);
            AddPageOnlyStyle(style, outerBorder.DataContext);

            // The style is assigned only after every setter and trigger has been added, because
            // WPF seals a Style once it is in use and any later addition would throw.
            outerBorder.Style = style;
            return outerBorder;
        }

        /// <summary>
        /// Builds the frame that draws the field's own border lines. It takes no focus and no tab
        /// stop, so keyboard navigation passes through to the text inside. The Transparent
        /// background, unlike a null one, lets the whole frame receive mouse hits.
        /// </summary>
        public static RichBorder CreateRichBorder(object dataContext)
        {
            var richBorder = new RichBorder();
            richBorder.DataContext = dataContext;
            richBorder.Focusable = false;
            richBorder.IsTabStop = false;
            richBorder.ContentFitting = AdjustMode.Maximum;
            richBorder.Background = Brushes.Transparent;

            // Size comes from the layout view model when the data context has one. Otherwise Width
            // and Height stay unset and the frame sizes to its content.
            var layoutViewModel = dataContext as ILayout;
            if (layoutViewModel != null)
            {
                richBorder.Height = layoutViewModel.Height;
                richBorder.Width = layoutViewModel.Width;
            }

            // Copies brush and line type for the four sides and the four corners from the view
            // model's box border. The model's Buttom-named arguments feed the Bottom properties.
            // Values are read once here, so later changes to the view model are not picked up by
            // this frame.
            var boxBorderViewModel = dataContext as IBoxBorder;
            if (boxBorderViewModel != null)
            {
                var boxBorder = boxBorderViewModel.BoxBorder;
                richBorder.LeftLineBrush = boxBorder.LeftLineArgs.LineBrush;
                richBorder.TopLineBrush = boxBorder.TopLineArgs.LineBrush;
                richBorder.RightLineBrush = boxBorder.RightLineArgs.LineBrush;
                richBorder.BottomLineBrush = boxBorder.ButtomLineArgs.LineBrush;

                richBorder.TopLeftCornerBrush = boxBorder.TopLeftCornerLineArgs.LineBrush;
                richBorder.TopRightCornerBrush = boxBorder.TopRightCornerLineArgs.LineBrush;
                richBorder.BottomRightCornerBrush = boxBorder.ButtomRightCornerLineArgs.LineBrush;
                richBorder.BottomLeftCornerBrush = boxBorder.ButtomLeftCornerLineArgs.LineBrush;

                richBorder.LeftLineStyle = boxBorder.LeftLineArgs.LineType;
                richBorder.TopLineStyle = boxBorder.TopLineArgs.LineType;
                richBorder.RightLineStyle = boxBorder.RightLineArgs.LineType;
                richBorder.BottomLineStyle = boxBorder.ButtomLineArgs.LineType;

                richBorder.TopLeftCornerStyle = boxBorder.TopLeftCornerLineArgs.LineType;
                richBorder.TopRightCornerStyle = boxBorder.TopRightCornerLineArgs.LineType;
                richBorder.BottomRightCornerStyle = boxBorder.ButtomRightCornerLineArgs.LineType;
                richBorder.BottomLeftCornerStyle = boxBorder.ButtomLeftCornerLineArgs.LineType;

            }

            return richBorder;
        }

        /// <summary>
        /// Creates the grid that will hold the field's display and editing elements. It sets the
        /// data context so children inherit it.
        /// </summary>
        public static Grid CreateInnerGrid(object dataContext)
        {
            var grid = new Grid();
            grid.DataContext = dataContext;

            var layout = dataContext as ILayout;
            if (layout != null)
            {
                // Canvas.Left and Canvas.Top take effect only when the grid's parent panel is a
                // Canvas; otherwise WPF ignores them.
                Canvas.SetLeft(grid, layout.X);
                Canvas.SetTop(grid, layout.Y);
            }
            return grid;
        }

        /// <summary>
        /// Attached to the preview (tunneling) event so it runs before any child sees the press.
        /// When nothing inside the grid has keyboard focus, the first click only focuses the first
        /// child and is marked handled, so it never reaches that child; later clicks pass through
        /// normally. The grid needs at least one child by then, and focusing that child raises the
        /// GotFocus handler wired by AddAdjustTextEventHandler when the child is the AdjustText.
        /// </summary>
        public static void AddGridEventHandler(Grid grid)
        {
            grid.PreviewMouseLeftButtonDown += (o, e) =>
            {
                if (grid.IsKeyboardFocusWithin == false)
                {
                    grid.Children[0].Focus();
                    e.Handled = true;
                }
            };
        }

        /// <summary>
        /// Builds the text display for a field. Font family, foreground, weight, style, underline
        /// and alignment go into a Style rather than onto the element because the watermark and
        /// visibility triggers added later must be able to override them, and triggers cannot
        /// override local values. FontSize is set locally, so no trigger changes it.
        /// </summary>
        public static AdjustText CreateAdjustText(object dataContext)
        {
            var style = new Style();

            var adjustText = new AdjustText();
            adjustText.DataContext = dataContext;
            // Labels and fields inside table cells are skipped by Tab. For example, a ProductName
            // field in a table cell has IsInTableCell true, so IsTabStop is false.
            adjustText.IsTabStop = !IsLabel(dataContext as LayoutControlViewModel) && !IsInTableCell(dataContext as FormChildViewModel);
            adjustText.Focusable = true;
            adjustText.TextMargin = _adjustTextMargin;

            var layoutViewModel = dataContext as ILayout;
            // Table-cell fields do not take the layout size; their height is set from the row
            // below and their width is left to the cell.
            if (layoutViewModel != null && !IsInTableCell(dataContext as FormChildViewModel))
            {
                adjustText.Height = layoutViewModel.Height;
                adjustText.Width = layoutViewModel.Width;
            }

            // Height NaN is WPF's auto size. This overrides the layout height set just above, so
            // text in a left-aligned panel sizes to its content.
            if (IsInLeftAlignPanel(dataContext as FormChildViewModel))
            {
                adjustText.Height = double.NaN;
            }

            if (IsInTableCell(dataContext as FormChildViewModel))
            {
                // The row height is split evenly among its sections. For example, a RowHeight of
                // 40 with a SectionCount of 2 gives each text a height of 20.
                var cell = (dataContext as FormChildViewModel).Parent as TableCellViewModel;
                var rowheight = cell.Row.TableRowLayout.RowHeight / cell.Row.TableRowLayout.SectionCount;
                adjustText.Height = rowheight;
            }

            var backgroundViewModel = dataContext as IBackground;
            if (backgroundViewModel != null)
            {
                // The background is drawn by AdjustText itself through DrawingBackground, not
                // through the Background property.
                adjustText.DrawingBackground = backgroundViewModel.Background;
            }

            var fontStyleViewModel = dataContext as ITextStyle;
            if (fontStyleViewModel != null)
            {
                adjustText.FontSize = fontStyleViewModel.FontSize;
                style.Setters.Add(new Setter(AdjustText.FontFamilyProperty, fontStyleViewModel.FontFamily));
                style.Setters.Add(new Setter(AdjustText.ForegroundProperty, fontStyleViewModel.Foreground));
                style.Setters.Add(new Setter(AdjustText.FontWeightProperty, fontStyleViewModel.IsBold ? FontWeights.Bold : FontWeights.Normal));
                style.Setters.Add(new Setter(AdjustText.FontStyleProperty, fontStyleViewModel.IsItalic ? FontStyles.Italic : FontStyles.Normal));
                style.Setters.Add(new Setter(AdjustText.IsUnderLineProperty, fontStyleViewModel.IsUnderline));
                style.Setters.Add(new Setter(AdjustText.TextVerticalAlignmentProperty, fontStyleViewModel.VerticalAlignment));
                style.Setters.Add(new Setter(AdjustText.TextHorizontalAlignmentProperty, fontStyleViewModel.HorizontalAlignment));
            }

            // The Text binding is a local value on the element, so none of the style triggers
            // added afterwards can replace the displayed value. They change only how it looks.
            SetAdjustTextBinding(adjustText);
            // Watermark triggers are added before any visibility triggers. When several triggers
            // set Foreground, WPF applies the last one added, so in table cells the transparent
            // foreground of a hidden field wins over the watermark's dark gray.
            if (IsLabel(dataContext as LayoutControlViewModel) == false)
            {
                AddWatermarkStyle(style, adjustText.DataContext);
            }
            if (IsInTableCell(dataContext as FormChildViewModel))
            {
                LayoutControlViewModel viewModel = dataContext as LayoutControlViewModel;

                // ViewScreen is tested as a bit flag. The condition holds whenever the PrintViewer
                // bit is set, whatever other bits are also set. In that case the text keeps its
                // place in the row but draws nothing, and none of the visibility triggers are
                // added.
                if (viewModel.IsSupplyForm &&
                (viewModel.Founder.ViewScreen & ViewScreen.PrintViewer) == ViewScreen.PrintViewer)
                {
                    adjustText.Opacity = 0;
                }
                else
                {
                    // Outside table cells these triggers are not added to the text;
                    // CreateOuterBorder adds them to the border instead. Here they use a
                    // transparent foreground so hidden cells keep the row's layout.
                    AddVisibleFormatStyle(style, adjustText.DataContext);
                    AddGensenZeigakuTypeStyle(style, adjustText.DataContext);
                    AddPageOnlyStyle(style, adjustText.DataContext);
                    // Added last, so its transparent foreground overrides both the watermark and
                    // the format triggers whenever it fires.
                    AddIsVisibleWatermarkStyle(style, adjustText.DataContext);
                }

            }

            // Assigned only after every setter and trigger is in place, since WPF seals a Style
            // once it is applied.
            adjustText.Style = style;
            return adjustText;
        }

        /// <summary>
        /// Switches a field into editing when its text gets focus. The AdjustText's parent must be
        /// a Grid whose first child is collapsed and whose second child is shown and given focus. A
        /// third child, when present, is shown as well. CreateCandidateButton starts Collapsed, so
        /// a button placed there appears only while editing.
        /// </summary>
        public static void AddAdjustTextEventHandler(AdjustText adjustText)
        {
            adjustText.GotFocus += (o, e) =>
            {
                var cell = adjustText.Parent as Grid;
                cell.Children[0].Visibility = Visibility.Collapsed;
                cell.Children[1].Visibility = Visibility.Visible;
                cell.Children[1].Focus();

                if (cell.Children.Count >= 3)
                {
                    cell.Children[2].Visibility = Visibility.Visible;
                }

                // When the grid sits directly in a RichBorder, the frame grows to at least the
                // editor's minimum size for the type. The data context must be an
                // InputFormItemViewModel here.
                var border = cell.Parent as RichBorder;
                if (border != null)
                {
                    var viewModel = adjustText.DataContext as InputFormItemViewModel;

                    double controlHeight = LayoutControlTypeHelper.ToControlHeight(viewModel.LayoutControlType);
                    // For example, a view model Height of 12 with a control height of 20 gives a
                    // border height of 20, while a Height of 30 stays 30. Width follows the same
                    // rule.
                    border.Height = viewModel.Height < controlHeight ? controlHeight : viewModel.Height;

                    double controlWidth = LayoutControlTypeHelper.ToControlWidth(viewModel.LayoutControlType);
                    border.Width = viewModel.Width < controlWidth ? controlWidth : viewModel.Width;
                }

                var parent = cell.Parent as FrameworkElement;

                while (parent.GetType() != typeof(ContentControl) && parent != null)
                {
                    parent = parent.Parent as FrameworkElement;
                }

                // Raises the item that hosts the field to the top Z order, so the enlarged editor
                // draws over neighbouring fields. ClearZIndex removes this value again.
                if (parent.TemplatedParent is FrameworkElement templatedParent)
                {
                    Panel.SetZIndex(templatedParent, int.MaxValue);
                }
            };
        }

        /// <summary>
        /// Chooses the Text binding by LayoutControlType. Each builder binds with Source set to the
        /// view model and reads the raw value through GetTextBindingPath. Shapes, tables, images
        /// and any unlisted type get no Text binding, so their Text keeps its default.
        /// </summary>
        private static void SetAdjustTextBinding(AdjustText adjustText)
        {
            var viewModel = adjustText.DataContext as LayoutControlViewModel;
            if (viewModel == null) { return; }
            
            switch (viewModel.LayoutControlType)
            {
                case LayoutControlType.StringTextBox:
                case LayoutControlType.ProductCode:
                case LayoutControlType.ProductName:
                case LayoutControlType.Unit:
                case LayoutControlType.Note:
                case LayoutControlType.Abstract:
                case LayoutControlType.BusinessName:
                case LayoutControlType.OwnZip:
                case LayoutControlType.OwnAddress1:
                case LayoutControlType.OwnAddress2:
                case LayoutControlType.OwnTel:
                case LayoutControlType.OwnFax:
                case LayoutControlType.SalesPerson:
                case LayoutControlType.CustomerCode:
                case LayoutControlType.CustomerName:
                case LayoutControlType.CustomerZip:
                case LayoutControlType.CustomerAddress1:
                case LayoutControlType.CustomerAddress2:
                case LayoutControlType.CustomerTel:
                case LayoutControlType.CustomerFax:
                case LayoutControlType.CustomerPosition:
                case LayoutControlType.CustomerDepartment:
                case LayoutControlType.CustomerContactPerson:
                case LayoutControlType.CustomerTitle:
                case LayoutControlType.QuoteSubject:
                case LayoutControlType.QuoteDeliveryDueDate:
                case LayoutControlType.QuoteDealProcess:
                case LayoutControlType.QuoteDeliveryPlace:
                case LayoutControlType.QuoteExpirationDate:
                case LayoutControlType.Title:
                case LayoutControlType.DeliveryDestination:
                case LayoutControlType.CategoryCode:
                case LayoutControlType.FormDivision:
                case LayoutControlType.OwnCompayCode:
                case LayoutControlType.OwnMailAddress:
                case LayoutControlType.OwnHomepage:
                case LayoutControlType.CustomerCorporateCode:
                case LayoutControlType.BillingCustomerCode:
                case LayoutControlType.BillingCustomerName:
                case LayoutControlType.CustomerZip1:
                case LayoutControlType.CustomerZip2:
                case LayoutControlType.CustomerZip3:
                case LayoutControlType.CustomerZip4:
                case LayoutControlType.CustomerZip5:
                case LayoutControlType.CustomerZip6:
                case LayoutControlType.CustomerZip7:
                case LayoutControlType.DeliveryCustomerCode:
                case LayoutControlType.DeliveryCustomerZip:
                case LayoutControlType.DeliveryCustomerAddress1:
                case LayoutControlType.DeliveryCustomerAddress2:
                case LayoutControlType.DeliveryCustomerName:
                case LayoutControlType.DeliveryCustomerContactPerson:
                case LayoutControlType.DeliveryCustomerTel:
                case LayoutControlType.DeliveryCustomerFax:
                case LayoutControlType.DetailTaxClass:
                case LayoutControlType.DetailTaxClassSimbol:
                case LayoutControlType.DetailModelNumber:
                case LayoutControlType.DetailColor:
                case LayoutControlType.DetailSize:
                case LayoutControlType.DetailSubject:
                case LayoutControlType.DetailCategoryOnlyReturnedOrDiscount:
                case LayoutControlType.CustomerTelForYamato:
                    // Plain text fields, including detail row columns such as DetailColor, display
                    // through the string converter with prefix and suffix. Each child binding is
                    // two-way.
                    adjustText.SetBinding(AdjustText.TextProperty, CreateStringTextBinding(adjustText.DataContext));
                    break;
  
                case LayoutControlType.DetailFormNo:
                case LayoutControlType.FormNo:
                case LayoutControlType.FormNoStart:
                case LayoutControlType.FormNoEnd:
                    // Form numbers use their own converter. It receives the type as its parameter,
                    // so FormNoStart and DetailFormNo can be formatted differently by the same
                    // instance.
                    adjustText.SetBinding(AdjustText.TextProperty, CreateFormNoTextBinding(adjustText.DataContext));
                    break;

                case LayoutControlType.Label:
                case LayoutControlType.LeftAlignedPanel:
                    // The only case that uses a single Binding instead of a MultiBinding, because
                    // the display text needs just DisplayString.
                    adjustText.SetBinding(AdjustText.TextProperty, CreateDisplayTextBinding(adjustText.DataContext));
                    break;
                case LayoutControlType.NumTextBox:
                case LayoutControlType.Quantity:
                case LayoutControlType.Each:
                case LayoutControlType.Price:
                case LayoutControlType.Total:
                case LayoutControlType.TotalWithoutTax:
                case LayoutControlType.RecieptPrice:
                case LayoutControlType.RecieptIncludedTax:
                case LayoutControlType.PrevTotal:
                case LayoutControlType.PaidMoney:
                case LayoutControlType.CarryOver:
                case LayoutControlType.ThisBuy:
                case LayoutControlType.ThisTotal:
                case LayoutControlType.DetailSaleMoney:
                case LayoutControlType.DetailPaidMoney:
                case LayoutControlType.DetailNumberOfCase:
                case LayoutControlType.DetailCase:
                case LayoutControlType.DetailTotalWithoutTax:
                case LayoutControlType.DetailConsumptionTax:
                case LayoutControlType.DetailQuotePrice:
                    // Numeric fields bind one-way, so editing the displayed text does not write
                    // back through this binding.
                    adjustText.SetBinding(AdjustText.TextProperty, CreateNumTextBinding(adjustText.DataContext));
                    break;

                case LayoutControlType.ConsumptionTax:
                case LayoutControlType.GensenZeigaku:
                    // These two types also depend on the form's tax counting setting, so they use
                    // the builder that adds that value.
                    adjustText.SetBinding(AdjustText.TextProperty, CreateNumTextBindingWithTaxCounting(adjustText.DataContext));
                    break;

                case LayoutControlType.DateTextBox:
                case LayoutControlType.DetailFormDate:
                case LayoutControlType.FormDate:
                case LayoutControlType.CutoffDate:
                case LayoutControlType.IssueDate:
                case LayoutControlType.DeliveryDueDate:
                    adjustText.SetBinding(AdjustText.TextProperty, CreateDateTextBinding(adjustText.DataContext));
                    break;


                case LayoutControlType.PageIndexLabel:
                    // The page label shows the current page position and the page count formatted
                    // by NumberOfPagesFormat.
                    adjustText.SetBinding(AdjustText.TextProperty, CreatePageNumBinding(adjustText.DataContext));

                    break;

                // Listed explicitly, but they behave exactly like the default branch: no Text
                // binding is set.
                case LayoutControlType.Line:
                case LayoutControlType.Rectangle:
                case LayoutControlType.Table:
                case LayoutControlType.Image:
                case LayoutControlType.SalesPersonSeals:
                case LayoutControlType.RecieptCopyLabel:
                    break;

                default:
                    break;
            }
        }

        /// <summary>
        /// Combines the raw value, StringPrefix and StringSuffix in that order; the converter reads
        /// them by position. The child bindings are two-way, so whether an edit flows back depends
        /// on the converter's ConvertBack supplying values for these three positions. Casting
        /// dataContext to LayoutControlViewModel requires that type, which SetAdjustTextBinding has
        /// already checked.
        /// </summary>
        private static MultiBinding CreateStringTextBinding(object dataContext)
        {
            Binding valueBinding = new Binding();
            valueBinding.Source = dataContext;
            valueBinding.Mode = BindingMode.TwoWay;
            valueBinding.Path = new PropertyPath(GetTextBindingPath(dataContext));

            Binding prefixBinding = new Binding();
            prefixBinding.Source = dataContext;
            prefixBinding.Mode = BindingMode.TwoWay;
            prefixBinding.Path = new PropertyPath("StringPrefix");

            Binding suffixBinding = new Binding();
            suffixBinding.Source = dataContext;
            suffixBinding.Mode = BindingMode.TwoWay;
            suffixBinding.Path = new PropertyPath("StringSuffix");

            MultiBinding multiBindings = new MultiBinding()
            {
                Converter = _stringFormatToDisplayTextConverter,
                ConverterParameter = ((LayoutControlViewModel)dataContext).LayoutControlType,
                Bindings =
                {
                    valueBinding,
                    prefixBinding,
                    suffixBinding,
                }
            };
            return multiBindings;
        }

        /// <summary>
        /// Built the same way as the string binding, with the same three inputs in the same order,
        /// but it uses the form-number converter.
        /// </summary>
        private static MultiBinding CreateFormNoTextBinding(object dataContext)
        {
            Binding valueBinding = new Binding();
            valueBinding.Source = dataContext;
            valueBinding.Mode = BindingMode.TwoWay;
            valueBinding.Path = new PropertyPath(GetTextBindingPath(dataContext));

            Binding prefixBinding = new Binding();
            prefixBinding.Source = dataContext;
            prefixBinding.Mode = BindingMode.TwoWay;
            prefixBinding.Path = new PropertyPath("StringPrefix");

            Binding suffixBinding = new Binding();
            suffixBinding.Source = dataContext;
            suffixBinding.Mode = BindingMode.TwoWay;
            suffixBinding.Path = new PropertyPath("StringSuffix");
            
            MultiBinding multiBindings = new MultiBinding()
            {
                Converter = _formNoToDisplayTextConverter,
                ConverterParameter = ((LayoutControlViewModel)dataContext).LayoutControlType,
                Bindings =
                {
                    valueBinding,
                    prefixBinding,
                    suffixBinding,
                }
            };
            return multiBindings;
        }

        /// <summary>
        /// The converter receives value, IsDisplayComma, NumberPrefix, NumberSuffix, NumberNegate
        /// and IsDisplayZero, in the order of the Bindings list rather than the order in which they
        /// are created here. Reordering that list would change what the converter reads at each
        /// position.
        /// </summary>
        private static MultiBinding CreateNumTextBinding(object dataContext)
        {
            Binding valueBinding = new Binding();
            valueBinding.Source = dataContext;
            valueBinding.Mode = BindingMode.OneWay;
            valueBinding.Path = new PropertyPath(GetTextBindingPath(dataContext));

            Binding commaBinding = new Binding();
            commaBinding.Source = dataContext;
            commaBinding.Mode = BindingMode.OneWay;
            commaBinding.Path = new PropertyPath("IsDisplayComma");

            Binding zeroBinding = new Binding();
            zeroBinding.Source = dataContext;
            zeroBinding.Mode = BindingMode.OneWay;
            zeroBinding.Path = new PropertyPath("IsDisplayZero");

            Binding prefixBinding = new Binding();
            prefixBinding.Source = dataContext;
            prefixBinding.Mode = BindingMode.OneWay;
            prefixBinding.Path = new PropertyPath("NumberPrefix");

            Binding suffixBinding = new Binding();
            suffixBinding.Source = dataContext;
            suffixBinding.Mode = BindingMode.OneWay;
            suffixBinding.Path = new PropertyPath("NumberSuffix");

            Binding negateBinding = new Binding();
            negateBinding.Source = dataContext;
            negateBinding.Mode = BindingMode.OneWay;
            negateBinding.Path = new PropertyPath("NumberNegate");

            MultiBinding multiBindings = new MultiBinding()
            {
                Converter = _numFormatToDisplayTextConverter,
                ConverterParameter = ((LayoutControlViewModel)dataContext).LayoutControlType,
                Bindings =
                {
                    valueBinding,
                    commaBinding,
                    prefixBinding,
                    suffixBinding,
                    negateBinding,
                    zeroBinding,
                }
            };
            return multiBindings;
        }

        /// <summary>
        /// The first five inputs match the plain numeric binding. Tax counting is then appended at
        /// position 5 and IsDisplayZero at position 6, so the zero flag sits at index 5 in the
        /// plain numeric binding and at index 6 here.
        /// </summary>
        private static MultiBinding CreateNumTextBindingWithTaxCounting(object dataContext)
        {
            Binding valueBinding = new Binding();
            valueBinding.Source = dataContext;
            valueBinding.Mode = BindingMode.OneWay;
            valueBinding.Path = new PropertyPath(GetTextBindingPath(dataContext));

            Binding commaBinding = new Binding();
            commaBinding.Source = dataContext;
            commaBinding.Mode = BindingMode.OneWay;
            commaBinding.Path = new PropertyPath("IsDisplayComma");

            Binding zeroBinding = new Binding();
            zeroBinding.Source = dataContext;
            zeroBinding.Mode = BindingMode.OneWay;
            zeroBinding.Path = new PropertyPath("IsDisplayZero");

            Binding prefixBinding = new Binding();
            prefixBinding.Source = dataContext;
            prefixBinding.Mode = BindingMode.OneWay;
            prefixBinding.Path = new PropertyPath("NumberPrefix");

            Binding suffixBinding = new Binding();
            suffixBinding.Source = dataContext;
            suffixBinding.Mode = BindingMode.OneWay;
            suffixBinding.Path = new PropertyPath("NumberSuffix");

            Binding negateBinding = new Binding();
            negateBinding.Source = dataContext;
            negateBinding.Mode = BindingMode.OneWay;
            negateBinding.Path = new PropertyPath("NumberNegate");

            MultiBinding multiBindings = new MultiBinding()
            {
                Converter = _numFormatWithTaxCountinToDisplayTextConverter,
                ConverterParameter = ((LayoutControlViewModel)dataContext).LayoutControlType,
                Bindings =
                {
                    valueBinding,
                    commaBinding,
                    prefixBinding,
                    suffixBinding,
                    negateBinding,

                }
            };

            // The tax counting value is read from the form content above the field, not from the
            // field itself.
            Binding taxCountingBinding = new Binding();
            taxCountingBinding.Source = dataContext;
            taxCountingBinding.Mode = BindingMode.OneWay;
            taxCountingBinding.Path = new PropertyPath("ParentContent.TaxCounting.Value");
            multiBindings.Bindings.Add(taxCountingBinding);
            multiBindings.Bindings.Add(zeroBinding);

            return multiBindings;
        }

        /// <summary>
        /// The converter gets the raw date, the field's FormatString and the form's era setting
        /// from Founder.Era, in that order.
        /// </summary>
        private static MultiBinding CreateDateTextBinding(object dataContext)
        {
            Binding dateTimeBinding = new Binding();
            dateTimeBinding.Source = dataContext;
            dateTimeBinding.Mode = BindingMode.OneWay;
            dateTimeBinding.Path = new PropertyPath(GetTextBindingPath(dataContext));

            Binding formatBinding = new Binding();
            formatBinding.Source = dataContext;
            formatBinding.Mode = BindingMode.OneWay;
            formatBinding.Path = new PropertyPath("FormatString");

            Binding eraBinding = new Binding();
            eraBinding.Source = dataContext;
            eraBinding.Mode = BindingMode.OneWay;
            eraBinding.Path = new PropertyPath("Founder.Era");

            MultiBinding multiBindings = new MultiBinding()
            {
                Converter = _dateFormatToDisplayTextConverter,
                ConverterParameter = ((LayoutControlViewModel)dataContext).LayoutControlType,
                Bindings =
                {
                    dateTimeBinding,
                    formatBinding,
                    eraBinding,
                }
            };

            return multiBindings;
        }

        /// <summary>
        /// The page index passes through the add converter with parameter 1 before it joins the
        /// MultiBinding. The converter then receives index, page count and NumberOfPagesFormat, in
        /// that order.
        /// </summary>
        private static MultiBinding CreatePageNumBinding(object dataContext)
        {
            Binding pageIndexBinding = new Binding();
            pageIndexBinding.Converter = _intValueAddConverter;
            pageIndexBinding.ConverterParameter = 1;
            pageIndexBinding.Source = dataContext;
            pageIndexBinding.Mode = BindingMode.OneWay;
            // A table cell's page is reached through cell, table and the table's parent, while any
            // other field's direct parent is the page.
            if (IsInTableCell(dataContext as LayoutControlViewModel))
            {
                pageIndexBinding.Path = new PropertyPath("Parent.Table.Parent.PageIndex");
            }
            else
            {
                pageIndexBinding.Path = new PropertyPath("Parent.PageIndex");
            }

            Binding pageCountBinding = new Binding();
            pageCountBinding.Source = dataContext;
            pageCountBinding.Mode = BindingMode.OneWay;
            pageCountBinding.Path = new PropertyPath("ParentContent.PageCount");

            Binding formatBinding = new Binding();
            formatBinding.Source = dataContext;
            formatBinding.Mode = BindingMode.OneWay;
            formatBinding.Path = new PropertyPath("NumberOfPagesFormat");

            MultiBinding multiBindings = new MultiBinding()
            {
                Converter = _pageFormatToDisplayTextConverter,
                ConverterParameter = ((LayoutControlViewModel)dataContext).LayoutControlType,
                Bindings =
                {
                    pageIndexBinding,
                    pageCountBinding,
                    formatBinding,
                }
            };

            return multiBindings;
        }

        /// <summary>
        /// Two-way single binding to DisplayString for labels and left-aligned panels. Its
        /// converter is given the type as parameter.
        /// </summary>
        private static Binding CreateDisplayTextBinding(object dataContext)
        {
            Binding displayStringBinding = new Binding()
            {
                Source = dataContext,
                Mode = BindingMode.TwoWay,
                Path = new PropertyPath(GetTextBindingPath(dataContext)),

                Converter = _displayStringToDisplayTextConverter,
                ConverterParameter = ((LayoutControlViewModel)dataContext).LayoutControlType,
            };

            return displayStringBinding;
        }

        /// <summary>
        /// Form numbers are numeric, while codes, postal codes and phone or fax numbers allow
        /// letters and digits. The explicit text list and the default both return Text, so
        /// FormNoStart, which is not listed, also gets Text rather than Numeric.
        /// </summary>
        public static CodeCheck LayoutControlTypeToCodeCheck(LayoutControlType controlType)
        {
            switch (controlType)
            {
                case LayoutControlType.DetailFormNo:
                case LayoutControlType.FormNo:
                    return (CodeCheck.Numeric);

                case LayoutControlType.ProductCode:
                case LayoutControlType.OwnZip:
                case LayoutControlType.OwnTel:
                case LayoutControlType.OwnFax:
                case LayoutControlType.CustomerCode:
                case LayoutControlType.CustomerZip:
                case LayoutControlType.CustomerTel:
                case LayoutControlType.CustomerFax:
                case LayoutControlType.CustomerTelForYamato:
                    return (CodeCheck.AlphaNumeric);

                case LayoutControlType.StringTextBox:
                case LayoutControlType.Unit:
                case LayoutControlType.Note:
                case LayoutControlType.Abstract:
                case LayoutControlType.BusinessName:
                case LayoutControlType.OwnAddress1:
                case LayoutControlType.OwnAddress2:
                case LayoutControlType.SalesPerson:
                case LayoutControlType.CustomerName:
                case LayoutControlType.CustomerAddress1:
                case LayoutControlType.CustomerAddress2:
                case LayoutControlType.CustomerPosition:
                case LayoutControlType.CustomerDepartment:
                case LayoutControlType.CustomerContactPerson:
                case LayoutControlType.CustomerTitle:
                case LayoutControlType.QuoteSubject:
                case LayoutControlType.QuoteDeliveryDueDate:
                case LayoutControlType.QuoteDealProcess:
                case LayoutControlType.QuoteDeliveryPlace:
                case LayoutControlType.QuoteExpirationDate:
                    return (CodeCheck.Text);

                default:
                    return (CodeCheck.Text);
            }
        }

        /// <summary>
        /// Maximum input length per type: form numbers 8, text and code fields 50, the listed money
        /// fields 9, Each 13, Quantity 12, and 10 for anything else. For example, Total is not
        /// listed, so it gets 10.
        /// </summary>
        public static int LayoutControlTypeToCheckLength(LayoutControlType controlType)
        {
            switch (controlType)
            {
                case LayoutControlType.DetailFormNo:
                case LayoutControlType.FormNo:
                    return (8);

                case LayoutControlType.ProductCode:
                case LayoutControlType.StringTextBox:
                case LayoutControlType.ProductName:
                case LayoutControlType.Unit:
                case LayoutControlType.Note:
                case LayoutControlType.Abstract:
                case LayoutControlType.BusinessName:
                case LayoutControlType.OwnZip:
                case LayoutControlType.OwnAddress1:
                case LayoutControlType.OwnAddress2:
                case LayoutControlType.OwnTel:
                case LayoutControlType.OwnFax:
                case LayoutControlType.SalesPerson:
                case LayoutControlType.CustomerCode:
                case LayoutControlType.CustomerName:
                case LayoutControlType.CustomerZip:
                case LayoutControlType.CustomerAddress1:
                case LayoutControlType.CustomerAddress2:
                case LayoutControlType.CustomerTel:
                case LayoutControlType.CustomerFax:
                case LayoutControlType.CustomerPosition:
                case LayoutControlType.CustomerDepartment:
                case LayoutControlType.CustomerContactPerson:
                case LayoutControlType.CustomerTitle:
                case LayoutControlType.QuoteSubject:
                case LayoutControlType.QuoteDeliveryDueDate:
                case LayoutControlType.QuoteDealProcess:
                case LayoutControlType.QuoteDeliveryPlace:
                case LayoutControlType.QuoteExpirationDate:
                case LayoutControlType.CustomerTelForYamato:
                    return (50);

                case LayoutControlType.NumTextBox:
                case LayoutControlType.Price:
                case LayoutControlType.RecieptPrice:
                case LayoutControlType.RecieptIncludedTax:
                case LayoutControlType.PrevTotal:
                    return (9);

                case LayoutControlType.Each:
                    return (13);

                case LayoutControlType.Quantity:
                    return (12);

                default:
                    return 10;
            }
        }

        /// <summary>
        /// Only Quantity and Each allow decimals, 4 digits each; every other type, such as Price,
        /// gets 0.
        /// </summary>
        public static int LayoutControlTypeToDecimalDigit(LayoutControlType controlType)
        {
            switch (controlType)
            {
                case LayoutControlType.Quantity:
                case LayoutControlType.Each:
                    return (4);

                default:
                    return (0);
            }
        }

        /// <summary>
        /// Free-text fields start in Hiragana input, codes, numbers and dates in alphanumeric
        /// input, and everything else, for example DetailModelNumber, leaves the IME at Default.
        /// </summary>
        public static IMEType LayoutControlTypeToIMEType(LayoutControlType controlType)
        {
            switch (controlType)
            {
                case LayoutControlType.StringTextBox:
                case LayoutControlType.ProductName:
                case LayoutControlType.Unit:
                case LayoutControlType.Note:
                case LayoutControlType.Abstract:
                case LayoutControlType.BusinessName:
                case LayoutControlType.OwnAddress1:
                case LayoutControlType.OwnAddress2:
                case LayoutControlType.SalesPerson:
                case LayoutControlType.CustomerName:
                case LayoutControlType.CustomerAddress1:
                case LayoutControlType.CustomerAddress2:
                case LayoutControlType.CustomerPosition:
                case LayoutControlType.CustomerDepartment:
                case LayoutControlType.CustomerContactPerson:
                case LayoutControlType.CustomerTitle:
                case LayoutControlType.QuoteSubject:
                case LayoutControlType.QuoteDeliveryDueDate:
                case LayoutControlType.QuoteDealProcess:
                case LayoutControlType.QuoteDeliveryPlace:
                case LayoutControlType.QuoteExpirationDate:
                    return IMEType.Hiragana;

                case LayoutControlType.NumTextBox:
                case LayoutControlType.DateTextBox:
                case LayoutControlType.DetailFormDate:
                case LayoutControlType.DetailFormNo:
                case LayoutControlType.ProductCode:
                case LayoutControlType.Quantity:
                case LayoutControlType.Each:
                case LayoutControlType.Price:
                case LayoutControlType.FormDate:
                case LayoutControlType.FormNo:
                case LayoutControlType.OwnZip:
                case LayoutControlType.OwnTel:
                case LayoutControlType.OwnFax:
                case LayoutControlType.CustomerCode:
                case LayoutControlType.CustomerZip:
                case LayoutControlType.CustomerTel:
                case LayoutControlType.CustomerFax:
                case LayoutControlType.RecieptPrice:
                case LayoutControlType.RecieptIncludedTax:
                case LayoutControlType.PrevTotal:
                case LayoutControlType.CustomerTelForYamato:
                    return IMEType.AlphaNumeric;

                default:
                    return IMEType.Default;
            }
        }

        /// <summary>
        /// The dropdown button starts Collapsed and becomes visible only through the GotFocus
        /// handler's third-child rule. It is not focusable, so clicking it does not take keyboard
        /// focus from the editor. For types without a candidate list, Command is null and a click
        /// does nothing.
        /// </summary>
        public static Button CreateCandidateButton(object dataContext)
        {
            var button = new Button()
            {
                DataContext = dataContext,
                Visibility = Visibility.Collapsed,
                Width = 15,
                Focusable = false,
                HorizontalAlignment = System.Windows.HorizontalAlignment.Right,
                Content = CreateCandidatePolygon(dataContext),
                Command = GetCandidateCommand(dataContext),
            };

            return button;
        }

        /// <summary>
        /// The five points outline a downward-pointing arrow head 7 units wide and 4 tall, with its
        /// tip at (3.5, 4).
        /// </summary>
        private static Polygon CreateCandidatePolygon(object dataContext)
        {
            var polygon = new Polygon
            {
                DataContext = dataContext,
                Points =
        {
            new Point(0, 0),
            new Point(2, 2),
            new Point(3.5, 4),
            new Point(5, 2),
            new Point(7, 0),
        },
                Fill = Brushes.Black,
            };

            return polygon;
        }

        /// <summary>
        /// Returns the command that opens the candidate list for the field. Product code and name
        /// take it from their table row's data. The other listed types take it from the form view
        /// model when ParentContent is a FormViewModel. Any other type, or a data context that is
        /// not a LayoutControlViewModel, gives null.
        /// </summary>
        public static ICommand GetCandidateCommand(object dataContext)
        {
            var viewModel = dataContext as LayoutControlViewModel;
            if (viewModel == null) { return null; }

            var formViewModel = viewModel.ParentContent as FormViewModel;
            switch (viewModel.LayoutControlType)
            {
                case LayoutControlType.ProductCode:
                case LayoutControlType.ProductName:
                    // ProductCode and ProductName must sit in a TableCellViewModel whose Row is a
                    // TableItemRowViewModel. The row data must also be a FormItemRowDataViewModel
                    // for a command to be returned.
                    var cell = (viewModel.Parent as TableCellViewModel).Row as TableItemRowViewModel;
                    var formItem = cell.Data as FormItemRowDataViewModel;
                    if (formItem != null)
                    {
                        return formItem.ShowProductCandidateCommand;
                    }
                    break;
                case LayoutControlType.CustomerCode:
                case LayoutControlType.CustomerName:
                    if (formViewModel != null)
                        return formViewModel.ShowCustomerCandidateCommand;
                    break;
                case LayoutControlType.Abstract:
                    if (formViewModel != null)
                        return formViewModel.ShowAbstractCandidateCommand;
                    break;
                case LayoutControlType.SalesPerson:
                    if (formViewModel != null)
                        return formViewModel.ShowSalesPersonCandidateCommand;
                    break;
                case LayoutControlType.QuoteSubject:
                    if (formViewModel != null)
                        return formViewModel.ShowQuoteSubjectCandidateCommand;
                    break;
                case LayoutControlType.QuoteDeliveryDueDate:
                    if (formViewModel != null)
                        return formViewModel.ShowQuoteDeliveryDueDateCandidateCommand;
                    break;
                case LayoutControlType.QuoteDealProcess:
                    if (formViewModel != null)
                        return formViewModel.ShowQuoteDealProcessCandidateCommand;
                    break;
                case LayoutControlType.QuoteDeliveryPlace:
                    if (formViewModel != null)
                        return formViewModel.ShowQuoteDeliveryPlaceCandidateCommand;
                    break;
                case LayoutControlType.QuoteExpirationDate:
                    if (formViewModel != null)
                        return formViewModel.ShowQuoteExpirationDateCandidateCommand;
                    break;
            }

            return null;
        }

        /// <summary>
        /// The base setter keeps the border transparent and the trigger swaps in the shared brush
        /// while the mouse is over it. The 2-unit thickness reserves space in both states, so
        /// hovering never shifts the layout.
        /// </summary>
        private static void AddMouseOverStyle(Style style)
        {
            style.Setters.Add(new Setter(Border.BorderBrushProperty, Brushes.Transparent));

            var trigger = new Trigger();
            trigger.Property = Border.IsMouseOverProperty;
            trigger.Value = true;
            trigger.Setters.Add(new Setter(Border.BorderBrushProperty, _mouseOverBorderBrush));
            style.Triggers.Add(trigger);
        }

        /// <summary>
        /// Hides a field when its per-type flag on ParentContent is false. Types that are listed
        /// without a path, and any type not listed, leave propertyPath null and add no trigger. For
        /// example, a CustomerName field whose form has IsCustomerNameVisible false is collapsed
        /// outside a table.
        /// </summary>
        private static void AddVisibleFormatStyle(Style style, object dataContext)
        {
            var viewModel = dataContext as LayoutControlViewModel;
            if (viewModel == null) { return; }

            string propertyPath = null;
            switch (viewModel.LayoutControlType)
            {
                case LayoutControlType.Title:
                    propertyPath = "ParentContent.IsTitleVisible";
                    break;
                case LayoutControlType.FormDate:
                    propertyPath = "ParentContent.IsFormDateVisible";
                    break;
                case LayoutControlType.CutoffDate:
                    propertyPath = "ParentContent.IsCutoffDateVisible";
                    break;
                case LayoutControlType.IssueDate:
                    propertyPath = "ParentContent.IsIssueDateVisible";
                    break;
                case LayoutControlType.DeliveryDueDate:
                    propertyPath = "ParentContent.IsDeliveryDueDateVisible";
                    break;
                case LayoutControlType.FormNo:
                    propertyPath = "ParentContent.IsFormNoVisible";
                    break;
                case LayoutControlType.FormNoStart:
                    propertyPath = "ParentContent.IsFormNoStartVisible";
                    break;
                case LayoutControlType.FormNoEnd:
                    propertyPath = "ParentContent.IsFormNoEndVisible";
                    break;

                case LayoutControlType.Abstract:
                    propertyPath = "ParentContent.IsAbstractVisible";
                    break;
                case LayoutControlType.QuoteSubject:
                    propertyPath = "ParentContent.IsQuoteSubjectVisible";
                    break;
                case LayoutControlType.QuoteDeliveryDueDate:
                    propertyPath = "ParentContent.IsQuoteDeliveryDueDateVisible";
                    break;
                case LayoutControlType.QuoteDeliveryPlace:
                    propertyPath = "ParentContent.IsQuoteDeliveryPlaceVisible";
                    break;
                case LayoutControlType.QuoteDealProcess:
                    propertyPath = "ParentContent.IsQuoteDealProcessVisible";
                    break;
                case LayoutControlType.QuoteExpirationDate:
                    propertyPath = "ParentContent.IsQuoteExpirationDateVisible";
                    break;
                case LayoutControlType.DeliveryDestination:
                    propertyPath = "ParentContent.IsDeliveryDestinationVisible";
                    break;
                case LayoutControlType.CategoryCode:
                    propertyPath = "ParentContent.IsCategoryCodeVisible";
                    break;
                case LayoutControlType.FormDivision:
                    propertyPath = "ParentContent.IsFormDivisionVisible";
                    break;

                case LayoutControlType.OwnCompayCode:
                    propertyPath = "ParentContent.IsOwnCompayCodeVisible";
                    break;
                case LayoutControlType.BusinessName:
                    propertyPath = "ParentContent.IsBusinessNameVisible";
                    break;
                case LayoutControlType.OwnZip:
                    propertyPath = "ParentContent.IsOwnZipVisible";
                    break;
                case LayoutControlType.OwnAddress1:
                    propertyPath = "ParentContent.IsOwnAddress1Visible";
                    break;
                case LayoutControlType.OwnAddress2:
                    propertyPath = "ParentContent.IsOwnAddress2Visible";
                    break;
                case LayoutControlType.OwnTel:
                    propertyPath = "ParentContent.IsOwnTelVisible";
                    break;
                case LayoutControlType.OwnFax:
                    propertyPath = "ParentContent.IsOwnFaxVisible";
                    break;
                case LayoutControlType.SalesPerson:
                    propertyPath = "ParentContent.IsSalesPersonVisible";
                    break;
                case LayoutControlType.OwnMailAddress:
                    propertyPath = "ParentContent.IsOwnMailAddressVisible";
                    break;
                case LayoutControlType.OwnHomepage:
                    propertyPath = "ParentContent.IsOwnHomepageVisible";
                    break;

                case LayoutControlType.CustomerCorporateCode:
                    propertyPath = "ParentContent.IsCustomerCorporateCodeVisible";
                    break;
                case LayoutControlType.CustomerCode:
                    propertyPath = "ParentContent.IsCustomerCodeVisible";
                    break;
                case LayoutControlType.CustomerName:
                    propertyPath = "ParentContent.IsCustomerNameVisible";
                    break;
                case LayoutControlType.CustomerZip:
                    propertyPath = "ParentContent.IsCustomerZipVisible";
                    break;
                case LayoutControlType.CustomerAddress1:
                    propertyPath = "ParentContent.IsCustomerAddress1Visible";
                    break;
                case LayoutControlType.CustomerAddress2:
                    propertyPath = "ParentContent.IsCustomerAddress2Visible";
                    break;
                case LayoutControlType.CustomerTel:
                    propertyPath = "ParentContent.IsCustomerTelVisible";
                    break;
                case LayoutControlType.CustomerTelForYamato:
                    propertyPath = "ParentContent.IsCustomerTelForYamatoVisible";
                    break;
                case LayoutControlType.CustomerFax:
                    propertyPath = "ParentContent.IsCustomerFaxVisible";
                    break;
                case LayoutControlType.CustomerDepartment:
                    propertyPath = "ParentContent.IsCustomerDepartmentVisible";
                    break;
                case LayoutControlType.CustomerPosition:
                    propertyPath = "ParentContent.IsCustomerPositionVisible";
                    break;
                case LayoutControlType.CustomerContactPerson:
                    propertyPath = "ParentContent.IsCustomerContactPersonVisible";
                    break;
                case LayoutControlType.CustomerTitle:
                    propertyPath = "ParentContent.IsCustomerTitleVisible";
                    break;
                case LayoutControlType.BillingCustomerCode:
                    propertyPath = "ParentContent.IsBillingCustomerCodeVisible";
                    break;
                case LayoutControlType.BillingCustomerName:
                    propertyPath = "ParentContent.IsBillingCustomerNameVisible";
                    break;
                case LayoutControlType.CustomerZip1:
                    propertyPath = "ParentContent.IsCustomerZip1Visible";
                    break;
                case LayoutControlType.CustomerZip2:
                    propertyPath = "ParentContent.IsCustomerZip2Visible";
                    break;
                case LayoutControlType.CustomerZip3:
                    propertyPath = "ParentContent.IsCustomerZip3Visible";
                    break;
                case LayoutControlType.CustomerZip4:
                    propertyPath = "ParentContent.IsCustomerZip4Visible";
                    break;
                case LayoutControlType.CustomerZip5:
                    propertyPath = "ParentContent.IsCustomerZip5Visible";
                    break;
                case LayoutControlType.CustomerZip6:
                    propertyPath = "ParentContent.IsCustomerZip6Visible";
                    break;
                case LayoutControlType.CustomerZip7:
                    propertyPath = "ParentContent.IsCustomerZip7Visible";
                    break;

                case LayoutControlType.DeliveryCustomerCode:
                    propertyPath = "ParentContent.IsDeliveryCustomerCodeVisible";
                    break;
                case LayoutControlType.DeliveryCustomerZip:
                    propertyPath = "ParentContent.IsDeliveryCustomerZipVisible";
                    break;
                case LayoutControlType.DeliveryCustomerAddress1:
                    propertyPath = "ParentContent.IsDeliveryCustomerAddress1Visible";
                    break;
                case LayoutControlType.DeliveryCustomerAddress2:
                    propertyPath = "ParentContent.IsDeliveryCustomerAddress2Visible";
                    break;
                case LayoutControlType.DeliveryCustomerName:
                    propertyPath = "ParentContent.IsDeliveryCustomerNameVisible";
                    break;
                case LayoutControlType.DeliveryCustomerContactPerson:
                    propertyPath = "ParentContent.IsDeliveryCustomerContactPersonVisible";
                    break;
                case LayoutControlType.DeliveryCustomerTel:
                    propertyPath = "ParentContent.IsDeliveryCustomerTelVisible";
                    break;
                case LayoutControlType.DeliveryCustomerFax:
                    propertyPath = "ParentContent.IsDeliveryCustomerFaxVisible";
                    break;

                case LayoutControlType.Total:
                    propertyPath = "ParentContent.IsTotalVisible";
                    break;
                case LayoutControlType.ConsumptionTax:
                    propertyPath = "ParentContent.IsConsumptionTaxVisible";
                    break;
                case LayoutControlType.TotalWithoutTax:
                    propertyPath = "ParentContent.IsTotalWithoutTaxVisible";
                    break;

                case LayoutControlType.PrevTotal:
                    propertyPath = "ParentContent.IsPrevTotalVisible";
                    break;
                case LayoutControlType.PaidMoney:
                    propertyPath = "ParentContent.IsPaidMoneyVisible";
                    break;

                case LayoutControlType.CarryOver:
                    propertyPath = "ParentContent.IsCarryOverVisible";
                    break;
                case LayoutControlType.ThisBuy:
                    propertyPath = "ParentContent.IsThisBuyVisible";
                    break;
                case LayoutControlType.ThisTotal:
                    propertyPath = "ParentContent.IsThisTotalVisible";
                    break;

                case LayoutControlType.DetailFormDate:
                    propertyPath = "ParentContent.IsDetailFormDateVisible";
                    break;
                case LayoutControlType.DetailFormNo:
                    propertyPath = "ParentContent.IsDetailFormNoVisible";
                    break;
                case LayoutControlType.ProductCode:
                    propertyPath = "ParentContent.IsProductCodeVisible";
                    break;
                case LayoutControlType.ProductName:
                    propertyPath = "ParentContent.IsProductNameVisible";
                    break;
                case LayoutControlType.Unit:
                    propertyPath = "ParentContent.IsUnitVisible";
                    break;
                case LayoutControlType.Quantity:
                    propertyPath = "ParentContent.IsQuantityVisible";
                    break;
                case LayoutControlType.Each:
                    propertyPath = "ParentContent.IsEachVisible";
                    break;
                case LayoutControlType.Price:
                    propertyPath = "ParentContent.IsPriceVisible";
                    break;

                case LayoutControlType.DetailSaleMoney:
                    propertyPath = "ParentContent.IsDetailSaleMoneyVisible";
                    break;
                case LayoutControlType.DetailPaidMoney:
                    propertyPath = "ParentContent.IsDetailPaidMoneyVisible";
                    break;
                case LayoutControlType.DetailTaxClass:
                    propertyPath = "ParentContent.IsDetailTaxClassVisible";
                    break;
                case LayoutControlType.DetailTaxClassSimbol:
                    propertyPath = "ParentContent.IsDetailTaxClassSimbolVisible";
                    break;
                case LayoutControlType.DetailNumberOfCase:
                    propertyPath = "ParentContent.IsDetailNumberOfCaseVisible";
                    break;
                case LayoutControlType.DetailCase:
                    propertyPath = "ParentContent.IsDetailCaseVisible";
                    break;
                case LayoutControlType.DetailModelNumber:
                    propertyPath = "ParentContent.IsDetailModelNumberVisible";
                    break;
                case LayoutControlType.DetailColor:
                    propertyPath = "ParentContent.IsDetailColorVisible";
                    break;
                case LayoutControlType.DetailSize:
                    propertyPath = "ParentContent.IsDetailSizeVisible";
                    break;
                case LayoutControlType.Note:
                    propertyPath = "ParentContent.IsNoteVisible";
                    break;
                case LayoutControlType.DetailSubject:
                    propertyPath = "ParentContent.IsDetailSubjectVisible";
                    break;
                case LayoutControlType.DetailTotalWithoutTax:
                    propertyPath = "ParentContent.IsDetailTotalWithoutTaxVisible";
                    break;
                case LayoutControlType.DetailConsumptionTax:
                    propertyPath = "ParentContent.IsDetailConsumptionTaxVisible";
                    break;
                case LayoutControlType.DetailQuotePrice:
                    propertyPath = "ParentContent.IsDetailQuotePriceVisible";
                    break;
                case LayoutControlType.PageIndexLabel:
                    propertyPath = "ParentContent.IsPageIndexLabelVisible";
                    break;
                case LayoutControlType.DetailCategoryOnlyReturnedOrDiscount:
                    propertyPath = "ParentContent.IsDetailCategoryOnlyReturnedOrDiscountVisible";
                    break;

                // These types have no visibility flag of their own, so their visibility is not
                // changed here.
                case LayoutControlType.Label:
                case LayoutControlType.Line:
                case LayoutControlType.Rectangle:
                case LayoutControlType.Table:
                case LayoutControlType.Image:
                case LayoutControlType.LeftAlignedPanel:
                case LayoutControlType.SalesPersonSeals:
                case LayoutControlType.GensenZeigaku:
                case LayoutControlType.RecieptPrice:
                case LayoutControlType.RecieptIncludedTax:
                case LayoutControlType.RecieptCopyLabel:
                    break;
            }

            if (string.IsNullOrEmpty(propertyPath)) { return; }

            // The binding's Source is the view model itself, so the trigger works whatever the
            // DataContext of the styled element is.
            var binding = new Binding();
            binding.Source = dataContext;
            binding.Path = new PropertyPath(propertyPath);

            var trigger = new DataTrigger();
            trigger.Binding = binding;
            trigger.Value = false;
            // In a table cell the text only turns transparent, so the row keeps its layout.
            // Elsewhere the element collapses and frees its space.
            if (IsInTableCell(viewModel))
            {
                trigger.Setters.Add(new Setter(AdjustText.ForegroundProperty, Brushes.Transparent));
            }
            else
            {
                trigger.Setters.Add(new Setter(AdjustText.VisibilityProperty, Visibility.Collapsed));
            }
            style.Triggers.Add(trigger);
        }

        /// <summary>
        /// Applies only to data fields that ask to be hidden when GensenZeigaku is empty. It hides
        /// them while the form's ParentContent.GensenZeigakuType.Value equals
        /// GensenZeigakuType.None, transparent in table cells and collapsed elsewhere.
        /// </summary>
        private static void AddGensenZeigakuTypeStyle(Style style, object dataContext)
        {
            var iDataViewModel = dataContext as IData;
            if (iDataViewModel == null) { return; }
            if (iDataViewModel.HideIfGensenEmpty == false) { return; }

            var binding = new Binding();
            binding.Source = dataContext;
            binding.Path = new PropertyPath("ParentContent.GensenZeigakuType.Value");

            var trigger = new DataTrigger();
            trigger.Binding = binding;
            trigger.Value = GensenZeigakuType.None;

            if (IsInTableCell(dataContext as LayoutControlViewModel))
            {
                trigger.Setters.Add(new Setter(AdjustText.ForegroundProperty, Brushes.Transparent));
            }
            else
            {
                trigger.Setters.Add(new Setter(AdjustText.VisibilityProperty, Visibility.Collapsed));
            }
            style.Triggers.Add(trigger);
        }

        /// <summary>
        /// Does nothing unless the layout is marked first-page-only or last-page-only. The page
        /// element comes from Parent, or from Parent.Table.Parent for table cells, and is combined
        /// with the form's page count for the page converters.
        /// </summary>
        private static void AddPageOnlyStyle(Style style, object dataContext)
        {
            var layout = dataContext as ILayout;
            if (layout == null) { return; }
            if (layout.IsFirstPageOnly == false && layout.IsLastPageOnly == false) { return; }

            var parentBinding = new Binding();
            parentBinding.Source = dataContext;
            if (IsInTableCell(dataContext as LayoutControlViewModel))
            {
                parentBinding.Path = new PropertyPath("Parent.Table.Parent");
            }
            else
            {
                parentBinding.Path = new PropertyPath("Parent");
            }

            var pageCountBinding = new Binding();
            pageCountBinding.Source = dataContext;
            pageCountBinding.Path = new PropertyPath("ParentContent.PageCount");

            // The same hiding rule as the other visibility helpers: a transparent foreground
            // inside table cells and collapsing elsewhere.
            Action<DataTrigger, object> setHidenStyle = new Action<DataTrigger, object>((t, c) =>
            {
                if (IsInTableCell(c as FormChildViewModel))
                {
                    t.Setters.Add(new Setter(AdjustText.ForegroundProperty, Brushes.Transparent));
                }
                else
                {
                    t.Setters.Add(new Setter(AdjustText.VisibilityProperty, Visibility.Collapsed));
                }

            });
            // When both flags are set, two triggers are added. Either converter returning false
            // hides the field, so it shows only where both converters return true.
            if (layout.IsFirstPageOnly)
            {
                var firstConbiBindig = new MultiBinding();
                firstConbiBindig.Converter = _isFirstPageConverter;
                firstConbiBindig.Bindings.Add(parentBinding);
                firstConbiBindig.Bindings.Add(pageCountBinding);
                var triggerFirst = new DataTrigger();
                triggerFirst.Binding = firstConbiBindig;
                triggerFirst.Value = false;
                setHidenStyle(triggerFirst, dataContext);
                style.Triggers.Add(triggerFirst);
            }
            if (layout.IsLastPageOnly)
            {
                var lastConbiBindig = new MultiBinding();
                lastConbiBindig.Converter = _isLastPageConverter;
                lastConbiBindig.Bindings.Add(parentBinding);
                lastConbiBindig.Bindings.Add(pageCountBinding);
                var triggerLast = new DataTrigger();
                triggerLast.Binding = lastConbiBindig;
                triggerLast.Value = false;
                setHidenStyle(triggerLast, dataContext);
                style.Triggers.Add(triggerLast);
            }
        }

        /// <summary>
        /// Shows an empty field in a watermark look: dark gray, a fixed font family, normal weight
        /// and style, no underline, centred vertically and left aligned. These setters override the
        /// ITextStyle style setters while the triggers fire; FontSize is a local value and stays.
        /// </summary>
        private static void AddWatermarkStyle(Style style, object dataContext)
        {
            if ((dataContext as LayoutControlViewModel) == null) { return; }

            // The triggers test the raw value from GetTextBindingPath, not the formatted text. A
            // numeric field holding 0 is therefore neither null nor empty and keeps its normal
            // look.
            var valueBinding = new Binding();
            valueBinding.Source = dataContext;
            valueBinding.Path = new PropertyPath(GetTextBindingPath(dataContext));

            var foregroundSetter = new Setter(AdjustText.ForegroundProperty, Brushes.DarkGray);
            var fontFamilySetter = new Setter(AdjustText.FontFamilyProperty, new FontFamily("メイリオ"));
            var fontWeightSetter = new Setter(AdjustText.FontWeightProperty, FontWeights.Normal);
            var fontStyleSetter = new Setter(AdjustText.FontStyleProperty, FontStyles.Normal);
            var isUnderLineSetter = new Setter(AdjustText.IsUnderLineProperty, false);
            var textVerticalAlignmentSetter = new Setter(AdjustText.TextVerticalAlignmentProperty, Obtato.Elvevio.Domain.Model.VerticalAlignment.Center);
            var textHorizontalAlignmentSetter = new Setter(AdjustText.TextHorizontalAlignmentProperty, Obtato.Elvevio.Domain.Model.HorizontalAlignment.Left);

            Action<DataTrigger> addSetterToTrigger = (t) =>
            {
                t.Setters.Add(foregroundSetter);
                t.Setters.Add(fontFamilySetter);
                t.Setters.Add(fontWeightSetter);
                t.Setters.Add(fontStyleSetter);
                t.Setters.Add(isUnderLineSetter);
                t.Setters.Add(textVerticalAlignmentSetter);
                t.Setters.Add(textHorizontalAlignmentSetter);
            };

            // A DataTrigger matches a single value, so null and the empty string each need their
            // own trigger with the same setters.
            var nullTrigger = new DataTrigger();
            nullTrigger.Binding = valueBinding;
            nullTrigger.Value = null;
            addSetterToTrigger(nullTrigger);
            style.Triggers.Add(nullTrigger);

            var emptyTrigger = new DataTrigger();
            emptyTrigger.Binding = valueBinding;
            emptyTrigger.Value = string.Empty;
            addSetterToTrigger(emptyTrigger);
            style.Triggers.Add(emptyTrigger);
        }

        /// <summary>
        /// Only for non-label fields in table cells. It combines the raw value with the table's
        /// IsEditing flag, and a converter result of false makes the text transparent.
        /// </summary>
        private static void AddIsVisibleWatermarkStyle(Style style, object dataContext)
        {
            if (IsInTableCell(dataContext as FormChildViewModel) == false) { return; }
            if (IsLabel(dataContext as LayoutControlViewModel)) { return; }

            var valueBinding = new Binding();
            valueBinding.Source = dataContext;
            valueBinding.Path = new PropertyPath(GetTextBindingPath(dataContext));

            var isEditingBinding = new Binding();
            isEditingBinding.Source = dataContext;
            isEditingBinding.Path = new PropertyPath("Parent.Table.IsEditing");

            var conbiBindig = new MultiBinding();
            conbiBindig.Converter = _isVisibleTextConverter;
            conbiBindig.Bindings.Add(valueBinding);
            conbiBindig.Bindings.Add(isEditingBinding);

            var trigger = new DataTrigger();
            trigger.Binding = conbiBindig;
            trigger.Value = false;
            trigger.Setters.Add(new Setter(AdjustText.ForegroundProperty, Brushes.Transparent));
            style.Triggers.Add(trigger);
        }
    }
}
