/*
 * Draws a stamp of one to six characters in a UserControl, choosing among named layout grids in
 * the visual tree by text length and IsVertical. DisplayStamp runs on Loaded, on size changes of
 * the active layout grid, and on any property change once loaded. It scales the ellipse stroke,
 * makes the base grid square, writes one character into each AdjustText cell and sizes them all
 * with one font size. The base grid is found once and cached. Each property callback also raises a
 * bubbling routed event carrying the old and new values.
 */
using System;
using System.Collections.Generic;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;
using System.Windows.Shapes;
using Obtato.Elvevio.Presentation.UIComponents.Temp;

namespace Obtato.Elvevio.Presentation.UIComponents
{
    /// <summary>
    /// StampDisplay.xaml の相互作用ロジック
    /// </summary>
    public partial class StampDisplay : UserControl
    {
        // Unloaded handler named in the XAML.
        private void ReleaseChiledItemsCommon(object sender, RoutedEventArgs e)
        {
            Obtato.Elvevio.Presentation.Utility.WindowResouceHelper.ReleaseChiledItemsCommon(this);
        }

        #region DependencyProperty

        /// <summary>
        /// Defaults to null, and DisplayStamp draws nothing while the text is null, empty or longer
        /// than six characters.
        /// </summary>
        public static readonly DependencyProperty DisplayTextProperty =
            DependencyProperty.Register(
                nameof(DisplayText),
                typeof(string),
                typeof(StampDisplay),
                new FrameworkPropertyMetadata(null, OnDisplayTextChanged));

        public string DisplayText
        {
            get { return (string)GetValue(DisplayTextProperty); }
            set { SetValue(DisplayTextProperty, value); }
        }

        private static void OnDisplayTextChanged(DependencyObject sender, DependencyPropertyChangedEventArgs args)
        {
            StampDisplay sd = (StampDisplay)sender;

            // Before loading, the template parts have no actual sizes, so redrawing is left to the
            // Loaded handler, which does the first draw.
            if (sd.IsLoaded)
            {
                sd.DisplayStamp();
            }

            // The routed event is raised whether or not the control has loaded, so listeners see
            // every change.
            RoutedPropertyChangedEventArgs<string> e = new RoutedPropertyChangedEventArgs<string>(
                (string)args.OldValue, (string)args.NewValue, DisplayTextChangedEvent);
            sd.OnDisplayTextChanged(e);
        }

        /// <summary>
        /// DisplayTextプロパティ変更イベント
        /// </summary>
        public static readonly RoutedEvent DisplayTextChangedEvent =
            EventManager.RegisterRoutedEvent(
                nameof(DisplayTextChanged),
                RoutingStrategy.Bubble,
                typeof(RoutedPropertyChangedEventHandler<string>),
                typeof(StampDisplay));

        /// <summary>
        /// DisplayTextプロパティ変更イベント
        /// </summary>
        public event RoutedPropertyChangedEventHandler<string> DisplayTextChanged
        {
            add { this.AddHandler(DisplayTextChangedEvent, value); }
            remove { this.RemoveHandler(DisplayTextChangedEvent, value); }
        }

        private void OnDisplayTextChanged(RoutedPropertyChangedEventArgs<string> args)
        {
            RaiseEvent(args);
        }

        public static readonly DependencyProperty StampForegroundProperty =
            DependencyProperty.Register(
                nameof(StampForeground),
                typeof(Brush),
                typeof(StampDisplay),
                new FrameworkPropertyMetadata(Brushes.Red, OnStampForegroundChanged));

        public Brush StampForeground
        {
            get { return (Brush)GetValue(StampForegroundProperty); }
            set { SetValue(StampForegroundProperty, value); }
        }

        private static void OnStampForegroundChanged(DependencyObject sender, DependencyPropertyChangedEventArgs args)
        {
            StampDisplay sd = (StampDisplay)sender;

            if (sd.IsLoaded)
            {
                sd.DisplayStamp();
            }

            RoutedPropertyChangedEventArgs<Brush> e = new RoutedPropertyChangedEventArgs<Brush>(
                (Brush)args.OldValue, (Brush)args.NewValue, StampForegroundChangedEvent);
            sd.OnStampForegroundChanged(e);
        }

        /// <summary>
        /// StampForegroundプロパティ変更イベント
        /// </summary>
        public static readonly RoutedEvent StampForegroundChangedEvent =
            EventManager.RegisterRoutedEvent(
                nameof(StampForegroundChanged),
                RoutingStrategy.Bubble,
                typeof(RoutedPropertyChangedEventHandler<Brush>),
                typeof(StampDisplay));

        /// <summary>
        /// StampForegroundプロパティ変更イベント
        /// </summary>
        public event RoutedPropertyChangedEventHandler<Brush> StampForegroundChanged
        {
            add { this.AddHandler(StampForegroundChangedEvent, value); }
            remove { this.RemoveHandler(StampForegroundChangedEvent, value); }
        }

        private void OnStampForegroundChanged(RoutedPropertyChangedEventArgs<Brush> args)
        {
            RaiseEvent(args);
        }

        public static readonly DependencyProperty StampBackgroundProperty =
            DependencyProperty.Register(
                nameof(StampBackground),
                typeof(Brush),
                typeof(StampDisplay),
                new FrameworkPropertyMetadata(Brushes.Transparent, OnStampBackgroundChanged));

        public Brush StampBackground
        {
            get { return (Brush)GetValue(StampBackgroundProperty); }
            set { SetValue(StampBackgroundProperty, value); }
        }

        private static void OnStampBackgroundChanged(DependencyObject sender, DependencyPropertyChangedEventArgs args)
        {
            StampDisplay sd = (StampDisplay)sender;

            if (sd.IsLoaded)
            {
                sd.DisplayStamp();
            }

            RoutedPropertyChangedEventArgs<Brush> e = new RoutedPropertyChangedEventArgs<Brush>(
                (Brush)args.OldValue, (Brush)args.NewValue, StampBackgroundChangedEvent);
            sd.OnStampBackgroundChanged(e);
        }

        /// <summary>
        /// StampBackgroundプロパティ変更イベント
        /// </summary>
        public static readonly RoutedEvent StampBackgroundChangedEvent =
            EventManager.RegisterRoutedEvent(
                nameof(StampBackgroundChanged),
                RoutingStrategy.Bubble,
                typeof(RoutedPropertyChangedEventHandler<Brush>),
                typeof(StampDisplay));

        /// <summary>
        /// StampBackgroundプロパティ変更イベント
        /// </summary>
        public event RoutedPropertyChangedEventHandler<Brush> StampBackgroundChanged
        {
            add { this.AddHandler(StampBackgroundChangedEvent, value); }
            remove { this.RemoveHandler(StampBackgroundChangedEvent, value); }
        }

        private void OnStampBackgroundChanged(RoutedPropertyChangedEventArgs<Brush> args)
        {
            RaiseEvent(args);
        }

        /// <summary>
        /// Picks the V or H layout grid for lengths 2, 3, 5 and 6; lengths 1 and 4 each have a
        /// single layout, though horizontal four-character text is placed in a different cell
        /// order.
        /// </summary>
        public static readonly DependencyProperty IsVerticalProperty =
            DependencyProperty.Register(
                nameof(IsVertical),
                typeof(bool),
                typeof(StampDisplay),
                new FrameworkPropertyMetadata(true, OnIsVerticalChanged));

        public bool IsVertical
        {
            get { return (bool)GetValue(IsVerticalProperty); }
            set { SetValue(IsVerticalProperty, value); }
        }

        private static void OnIsVerticalChanged(DependencyObject sender, DependencyPropertyChangedEventArgs args)
        {
            StampDisplay sd = (StampDisplay)sender;

            if (sd.IsLoaded)
            {
                sd.DisplayStamp();
            }

            RoutedPropertyChangedEventArgs<bool> e = new RoutedPropertyChangedEventArgs<bool>(
                (bool)args.OldValue, (bool)args.NewValue, IsVerticalChangedEvent);
            sd.OnIsVerticalChanged(e);
        }

        /// <summary>
        /// IsVerticalプロパティ変更イベント
        /// </summary>
        public static readonly RoutedEvent IsVerticalChangedEvent =
            EventManager.RegisterRoutedEvent(
                nameof(IsVerticalChanged),
                RoutingStrategy.Bubble,
                typeof(RoutedPropertyChangedEventHandler<bool>),
                typeof(StampDisplay));

        /// <summary>
        /// IsVerticalプロパティ変更イベント
        /// </summary>
        public event RoutedPropertyChangedEventHandler<bool> IsVerticalChanged
        {
            add { this.AddHandler(IsVerticalChangedEvent, value); }
            remove { this.RemoveHandler(IsVerticalChangedEvent, value); }
        }

        private void OnIsVerticalChanged(RoutedPropertyChangedEventArgs<bool> args)
        {
            RaiseEvent(args);
        }
        #endregion

        /// <summary>
        /// Reference side length that the actual size is divided by; the font constants below are
        /// sizes at this reference and are scaled by the same ratio.
        /// </summary>
        private const double BASE_SIZE = 80;
        private const double FONT_SIZE_ONE = 56;
        private const double FONT_SIZE_TWO = 38;
        private const double FONT_SIZE_THREE = 26;
        private const double FONT_SIZE_FOUR = 30;
        private const double FONT_SIZE_FIVE = 24;
        private const double FONT_SIZE_SIX = 24;

        /// <summary>
        /// Filled lazily by GetEllipse or GetAdjustTexttList on first use and reused on later
        /// draws.
        /// </summary>
        private Grid? baseGrid;
        
        public StampDisplay()
        {
            InitializeComponent();
            // The first draw waits for Loaded so that ActualWidth, ActualHeight and the named
            // parts are available.
            Loaded += StampDisplay_Loaded;
        }

        private void StampDisplay_Loaded(object? sender, RoutedEventArgs e)
        {
            DisplayStamp();
        }

        /// <summary>
        /// Subscribed to the active layout grid in GetEllipse, so a resize of that grid triggers a
        /// redraw.
        /// </summary>
        private void StampDisplay_SizeChanged(object? sender, SizeChangedEventArgs e)
        {
            DisplayStamp();
        }

        private void DisplayStamp()
        {
            // Lengths outside 1 to 6 have no layout grid, and leaving them out here also keeps
            // GetEllipse and GetAdjustTexttList from returning null.
            if (string.IsNullOrEmpty(DisplayText) || DisplayText.Length > 6)
            {
                return;
            }

            // For an 160 by 120 control the ratios are 1.5 and 2.0, and the smaller one, 1.5,
            // gives a stroke of 3.0 and a 120 by 120 base grid.
            double heightRatio = ActualHeight / BASE_SIZE;
            double widthRatio = ActualWidth / BASE_SIZE;
            // GetEllipse must run before the next line because it fills baseGrid on the first call
            // and hooks the layout grid's SizeChanged.
            GetEllipse()!.StrokeThickness = 2.0 * Math.Min(heightRatio, widthRatio);
            baseGrid!.Width = baseGrid.Height = Math.Min(ActualHeight, ActualWidth); // 正方形

            // Zero means no size is chosen yet; the first cell processed sets the size and every
            // later cell copies it, so all characters share one size.
            double currentFontSize = 0.0;
            var txtList = GetAdjustTexttList()!;
            for (int i = 0; i < txtList!.Count; i++)
            {
                AdjustText text;
                // For four characters laid out horizontally, characters 0, 1, 2 and 3 go to cells
                // 3, 1, 4 and 2 (list indexes 2, 0, 3, 1); every other case fills cells in order.
                if (this.IsVertical == false && this.DisplayText.Length == 4)
                {
                    if (i == 0)
                    {
                        text = txtList[2];
                    }
                    else if (i == 1)
                    {
                        text = txtList[0];
                    }
                    else if (i == 2)
                    {
                        text = txtList[3];
                    }
                    else
                    {
                        text = txtList[1];
                    }
                }
                else
                {
                    text = txtList[i];
                }

                // One UTF-16 unit per cell. The text is set before SetFontSize because the shrink
                // loop measures the cell's Text.
                text.Text = DisplayText.Substring(i, 1);

                // With the remapping, the horizontal four-character case takes its size from list
                // entry 2.
                if (currentFontSize == 0.0)
                {
                    SetFontSize(text, Math.Min(heightRatio, widthRatio));
                    currentFontSize = text.FontSize;
                }
                text.FontSize = currentFontSize;

                // In the five-character layout, cells 4 and 5 get a left margin of a quarter of
                // the cell's spare width.
                if (DisplayText.Length == 5 && i > 2)
                {
                    Typeface typeface = new Typeface(this.FontFamily, this.FontStyle, this.FontWeight, this.FontStretch);
                    FormattedText ft = new FormattedText(
                        text.Text,
                        System.Globalization.CultureInfo.CurrentCulture,
                        FlowDirection.LeftToRight,
                        typeface,
                        text.FontSize,
                        this.StampForeground,
                        1.0);

                    // With a cell 40 wide and measured text 24 wide, the margin is (40 - 24) / 4 =
                    // 4. For five characters there is no remapping, so txtList[i] is the same
                    // element as text.
                    text.Margin = new Thickness((txtList[i].ActualWidth - ft.WidthIncludingTrailingWhitespace) / 4.0, 0.0, 0.0, 0.0);
                }
            }
        }

        private void SetFontSize(AdjustText txtBlock, double ratio)
        {
            // Starting size is the length's constant times the ratio, for example three characters
            // at ratio 1.5 gives 26 * 1.5 = 39.
            switch (DisplayText.Length)
            {
                case 1:
                    txtBlock!.FontSize = FONT_SIZE_ONE * ratio;
                    break;
                case 2:
                    txtBlock!.FontSize = FONT_SIZE_TWO * ratio;
                    break;
                case 3:
                    txtBlock!.FontSize = FONT_SIZE_THREE * ratio;
                    break;
                case 4:
                    txtBlock!.FontSize = FONT_SIZE_FOUR * ratio;
                    break;
                case 5:
                    txtBlock!.FontSize = FONT_SIZE_FIVE * ratio;
                    break;
                case 6:
                    txtBlock!.FontSize = FONT_SIZE_SIX * ratio;
                    break;
                default:
                    break;
            }

            // Measures the cell's text with this control's font settings. The brush does not
            // change the measured size.
            Typeface typeface = new Typeface(this.FontFamily, this.FontStyle, this.FontWeight, this.FontStretch);
            FormattedText ft = new FormattedText(
                        txtBlock.Text,
                        System.Globalization.CultureInfo.CurrentCulture,
                        FlowDirection.LeftToRight,
                        typeface,
                        txtBlock.FontSize,
                        this.StampForeground,
                        1.0);

            // The cell's parent must be a Grid, or the cast throws; its actual size is the bound
            // the text is shrunk toward.
            double height = ((Grid)txtBlock!.Parent)!.ActualHeight; // 高さ
            double width = ((Grid)txtBlock.Parent)!.ActualWidth;    // 幅

            // Lowers the size one unit at a time while the text is at least as tall and at least
            // as wide as the parent, stopping once the size reaches 1 or less. A text taller but
            // narrower than the parent is not shrunk.
            while (ft.Height >= height && ft.Width >= width && txtBlock.FontSize > 1.0)
            {
                txtBlock.FontSize -= 1.0;
                ft = new FormattedText(
                        txtBlock.Text,
                        System.Globalization.CultureInfo.CurrentCulture,
                        FlowDirection.LeftToRight,
                        typeface,
                        txtBlock.FontSize,
                        this.StampForeground,
                        1.0);
            }
        }

        private Ellipse? GetEllipse()
        {
            // Searched from CustomStampControl, and the result is kept in baseGrid for later
            // calls.
            if (baseGrid == null)
            {
                baseGrid = FindControl(CustomStampControl!, "PART_CustomBaseGrid") as Grid;
            }

            string? partName;

            // Maps the text length and orientation to the name of a layout grid.
            // GetAdjustTexttList uses the same mapping, so both methods address the same grid.
            switch (DisplayText.Length)
            {
                case 1:
                    partName = "PART_CustomOneGrid";
                    break;
                case 2:
                    if (IsVertical)
                    {
                        partName = "PART_CustomTwoVGrid";
                    }
                    else
                    {
                        partName = "PART_CustomTwoHGrid";
                    }
                    break;
                case 3:
                    if (IsVertical)
                    {
                        partName = "PART_CustomThreeVGrid";
                    }
                    else
                    {
                        partName = "PART_CustomThreeHGrid";
                    }
                    break;
                case 4:
                    partName = "PART_CustomFourGrid";
                    break;
                case 5:
                    if (IsVertical)
                    {
                        partName = "PART_CustomFiveVGrid";
                    }
                    else
                    {
                        partName = "PART_CustomFiveHGrid";
                    }
                    break;
                case 6:
                    if (IsVertical)
                    {
                        partName = "PART_CustomSixVGrid";
                    }
                    else
                    {
                        partName = "PART_CustomSixHGrid";
                    }
                    break;
                default:
                    return null;
            }

            Grid? grid = FindControl(baseGrid!, partName) as Grid;
            // Removing the handler before adding it keeps a single subscription however often
            // DisplayStamp runs. A grid chosen in an earlier draw keeps its handler.
            grid!.SizeChanged -= StampDisplay_SizeChanged;
            grid!.SizeChanged += StampDisplay_SizeChanged;

            // The ellipse name comes from the grid name, for example PART_CustomTwoVGrid becomes
            // PART_CustomTwoVEllipse.
            string ellipseName = partName.Replace("Grid", "Ellipse");
            return FindControl(grid!, ellipseName) as Ellipse;
        }

        private List<AdjustText?>? GetAdjustTexttList()
        {
            if (baseGrid == null)
            {
                baseGrid = FindControl(CustomStampControl!, "PART_CustomBaseGrid") as Grid;
            }

            string? partName = null;

            switch (DisplayText.Length)
            {
                case 1:
                    partName = "PART_CustomOneGrid";
                    break;
                case 2:
                    if (IsVertical)
                    {
                        partName = "PART_CustomTwoVGrid";
                    }
                    else
                    {
                        partName = "PART_CustomTwoHGrid";
                    }
                    break;
                case 3:
                    if (IsVertical)
                    {
                        partName = "PART_CustomThreeVGrid";
                    }
                    else
                    {
                        partName = "PART_CustomThreeHGrid";
                    }
                    break;
                case 4:
                    partName = "PART_CustomFourGrid";
                    break;
                case 5:
                    if (IsVertical)
                    {
                        partName = "PART_CustomFiveVGrid";
                    }
                    else
                    {
                        partName = "PART_CustomFiveHGrid";
                    }
                    break;
                case 6:
                    if (IsVertical)
                    {
                        partName = "PART_CustomSixVGrid";
                    }
                    else
                    {
                        partName = "PART_CustomSixHGrid";
                    }
                    break;
                default:
                    return null;
            }

            Grid? grid = FindControl(baseGrid!, partName) as Grid;

            string? adjustName;
            List<AdjustText?>? list = new List<AdjustText?>();
            // Cell names are numbered from 1, for example PART_CustomThreeHAdjustText1 to 3. The
            // list length equals the text length, so DisplayStamp's loop stays in range. A missing
            // cell is stored as null.
            for (int i = 1; i <= DisplayText.Length; i++)
            {
                adjustName = partName.Replace("Grid", "AdjustText") + i;
                list.Add(FindControl(grid!, adjustName) as AdjustText);
            }

            return list;
        }

        /// <summary>
        /// Depth-first search by Name. Each child is checked, then its own subtree is searched
        /// before moving to the next sibling, and the first match in that order is returned.
        /// </summary>
        private static FrameworkElement? FindControl(DependencyObject item, string ctlName)
        {
            for (int i = 0; i < VisualTreeHelper.GetChildrenCount(item); i++)
            {
                FrameworkElement? ctl = VisualTreeHelper.GetChild(item, i) as FrameworkElement;
                if (ctl != null && ctl.Name == ctlName)
                {
                    return ctl;
                }
                else
                {
                    ctl = FindControl(VisualTreeHelper.GetChild(item, i), ctlName);
                    if (ctl != null)
                        return ctl;
                }
            }
            // Null when no element in the subtree has that name; the callers then fail on their
            // null-forgiving dereferences.
            return null;
        }
    }
}
