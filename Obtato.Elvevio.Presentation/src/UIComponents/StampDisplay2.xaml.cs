/*
 * Draws a round seal of one to six characters by finding named Grid, Ellipse and TextBlock parts
 * in the control's visual tree and filling them in. Each dependency property callback redraws
 * through DisplayStamp only once the control is loaded, then raises a bubbling routed event
 * carrying the old and new values. The Loaded handler performs the first draw. DisplayStamp picks
 * the part set from the text length and IsVertical, scales stroke and font size by the control's
 * actual size against an 80-unit base, and keeps the base grid in a field after its first lookup.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;
using System.Globalization;
using System.Windows.Shapes;
using System.Collections.Generic;

namespace Obtato.Elvevio.Presentation.UIComponents {
    /// <summary>
    /// 1～6文字に対応した印影表示コントロール
    /// </summary>
    public partial class StampDisplay2 : UserControl {

        #region "変数"

        /// <summary>
        /// Reference side length for the scaling ratios; a 160x120 control gives ratios 2 and 1.5,
        /// and the smaller one, 1.5, turns a stroke of 2 into 3 and a one-character font of 56 into
        /// 84.
        /// </summary>
        private const double BASE_SIZE = 80;
        /// <summary>
        /// Font sizes at the 80-unit base, one per text length, which SetFontSize multiplies by the
        /// ratio; the four-character size (30) is larger than the three-character size (26).
        /// </summary>
        private const double FONT_SIZE_ONE = 56;
        private const double FONT_SIZE_TWO = 38;
        private const double FONT_SIZE_THREE = 26;
        private const double FONT_SIZE_FOUR = 30;
        private const double FONT_SIZE_FIVE = 24;
        private const double FONT_SIZE_SIX = 24;
        /// <summary>
        /// Container of all layout grids; found on the first GetEllipse or GetTextBlocktList call,
        /// then reused, and resized by DisplayStamp to a square of the smaller actual dimension.
        /// </summary>
        private Grid baseGrid;

        #endregion

        #region "依存プロパティ"
        /// <summary>
        /// Defaults to null, which DisplayStamp skips, so the parts are left as they were until
        /// non-empty text arrives.
        /// </summary>
        public static readonly DependencyProperty DisplayTextProperty =
            DependencyProperty.Register("DisplayText", typeof(string), typeof(StampDisplay2),
            new FrameworkPropertyMetadata(null, OnDisplayTextChanged));

        public string DisplayText {
            get {
                return (string)GetValue(DisplayTextProperty);
            }
            set {
                SetValue(DisplayTextProperty, value);
            }
        }

        /// <summary>
        /// Redraws only when loaded, because the parts and their actual sizes come from the
        /// laid-out tree; before that the Loaded handler draws, while the routed event is raised
        /// either way.
        /// </summary>
        private static void OnDisplayTextChanged(DependencyObject sender, DependencyPropertyChangedEventArgs args) {
            StampDisplay2 stampDisplay = sender as StampDisplay2;
            if (stampDisplay.IsLoaded) {
                stampDisplay.DisplayStamp();
            }
            // Packs the old and new strings into routed arguments tied to DisplayTextChangedEvent
            // so that ancestors can handle the change.
            RoutedPropertyChangedEventArgs<string> ea = new RoutedPropertyChangedEventArgs<string>((string)args.OldValue, (string)args.NewValue, DisplayTextChangedEvent);
            stampDisplay.OnDisplayTextChanged(ea);
        }

        /// <summary>
        /// Bubbling routed event, so handlers on any ancestor element receive it.
        /// </summary>
        public static readonly RoutedEvent DisplayTextChangedEvent =
            EventManager.RegisterRoutedEvent("DisplayTextChanged", RoutingStrategy.Bubble,
            typeof(RoutedPropertyChangedEventHandler<string>), typeof(StampDisplay2));

        public event RoutedPropertyChangedEventHandler<string> DisplayTextChanged {
            add {
                AddHandler(DisplayTextChangedEvent, value);
            }
            remove {
                RemoveHandler(DisplayTextChangedEvent, value);
            }
        }

        private void OnDisplayTextChanged(RoutedPropertyChangedEventArgs<string> args) {
            RaiseEvent(args);
        }

        /// <summary>
        /// Defaults to a red brush; a change redraws and raises StampForegroundChanged, following
        /// the same steps as DisplayText.
        /// </summary>
        public static readonly DependencyProperty StampForegroundProperty =
            DependencyProperty.Register("StampForeground", typeof(Brush), typeof(StampDisplay2),
            new FrameworkPropertyMetadata(Brushes.Red, OnStampForegroundChanged));

        public Brush StampForeground {
            get {
                return (Brush)GetValue(StampForegroundProperty);
            }
            set {
                SetValue(StampForegroundProperty, value);
            }
        }

        private static void OnStampForegroundChanged(DependencyObject sender, DependencyPropertyChangedEventArgs args) {
            StampDisplay2 stampDisplay = sender as StampDisplay2;
            if (stampDisplay.IsLoaded) {
                stampDisplay.DisplayStamp();
            }
            RoutedPropertyChangedEventArgs<Brush> ea = new RoutedPropertyChangedEventArgs<Brush>((Brush)args.OldValue, (Brush)args.NewValue, StampForegroundChangedEvent);
            stampDisplay.OnStampForegroundChanged(ea);
        }

        public static readonly RoutedEvent StampForegroundChangedEvent =
            EventManager.RegisterRoutedEvent("StampForegroundChanged", RoutingStrategy.Bubble,
            typeof(RoutedPropertyChangedEventHandler<Brush>), typeof(StampDisplay2));

        public event RoutedPropertyChangedEventHandler<Brush> StampForegroundChanged {
            add {
                AddHandler(StampForegroundChangedEvent, value);
            }
            remove {
                RemoveHandler(StampForegroundChangedEvent, value);
            }
        }

        private void OnStampForegroundChanged(RoutedPropertyChangedEventArgs<Brush> args) {
            RaiseEvent(args);
        }

        /// <summary>
        /// Defaults to a transparent brush; a change redraws and raises StampBackgroundChanged.
        /// </summary>
        public static readonly DependencyProperty StampBackgroundProperty =
            DependencyProperty.Register("StampBackground", typeof(Brush), typeof(StampDisplay2),
            new FrameworkPropertyMetadata(Brushes.Transparent, OnStampBackgroundChanged));

        public Brush StampBackground {
            get {
                return (Brush)GetValue(StampBackgroundProperty);
            }
            set {
                SetValue(StampBackgroundProperty, value);
            }
        }

        private static void OnStampBackgroundChanged(DependencyObject sender, DependencyPropertyChangedEventArgs args) {
            StampDisplay2 stampDisplay = sender as StampDisplay2;
            if (stampDisplay.IsLoaded) {
                stampDisplay.DisplayStamp();
            }
            RoutedPropertyChangedEventArgs<Brush> ea = new RoutedPropertyChangedEventArgs<Brush>((Brush)args.OldValue, (Brush)args.NewValue, StampBackgroundChangedEvent);
            stampDisplay.OnStampBackgroundChanged(ea);
        }

        public static readonly RoutedEvent StampBackgroundChangedEvent =
            EventManager.RegisterRoutedEvent("StampBackgroundChanged", RoutingStrategy.Bubble,
            typeof(RoutedPropertyChangedEventHandler<Brush>), typeof(StampDisplay2));

        public event RoutedPropertyChangedEventHandler<Brush> StampBackgroundChanged {
            add {
                AddHandler(StampBackgroundChangedEvent, value);
            }
            remove {
                RemoveHandler(StampBackgroundChangedEvent, value);
            }
        }

        private void OnStampBackgroundChanged(RoutedPropertyChangedEventArgs<Brush> args) {
            RaiseEvent(args);
        }

        /// <summary>
        /// Defaults to true; it chooses between the V and H grids for two, three, five and six
        /// characters, and for four characters it changes only the order in which the characters
        /// fill the blocks.
        /// </summary>
        public static readonly DependencyProperty IsVerticalProperty =
            DependencyProperty.Register("IsVertical", typeof(bool), typeof(StampDisplay2),
            new FrameworkPropertyMetadata(true, OnIsVerticalChanged));

        public bool IsVertical {
            get {
                return (bool)GetValue(IsVerticalProperty);
            }
            set {
                SetValue(IsVerticalProperty, value);
            }
        }

        private static void OnIsVerticalChanged(DependencyObject sender, DependencyPropertyChangedEventArgs args) {
            StampDisplay2 stampDisplay = sender as StampDisplay2;
            if (stampDisplay.IsLoaded) {
                stampDisplay.DisplayStamp();
            }
            RoutedPropertyChangedEventArgs<bool> ea = new RoutedPropertyChangedEventArgs<bool>((bool)args.OldValue, (bool)args.NewValue, IsVerticalChangedEvent);
            stampDisplay.OnIsVerticalChanged(ea);
        }

        public static readonly RoutedEvent IsVerticalChangedEvent =
            EventManager.RegisterRoutedEvent("IsVerticalChanged", RoutingStrategy.Bubble,
            typeof(RoutedPropertyChangedEventHandler<bool>), typeof(StampDisplay2));

        public event RoutedPropertyChangedEventHandler<bool> IsVerticalChanged {
            add {
                AddHandler(IsVerticalChangedEvent, value);
            }
            remove {
                RemoveHandler(IsVerticalChangedEvent, value);
            }
        }

        private void OnIsVerticalChanged(RoutedPropertyChangedEventArgs<bool> args) {
            RaiseEvent(args);
        }

        #endregion

        /// <summary>
        /// Hooks Loaded so the first draw happens once the template's parts exist and have sizes.
        /// </summary>
        public StampDisplay2() {
            InitializeComponent();
            this.Loaded += StampDisplay_Loaded;
        }

        /// <summary>
        /// Loaded can fire again when the control re-enters a tree, and each time the stamp is
        /// redrawn.
        /// </summary>
        private void StampDisplay_Loaded(object sender, RoutedEventArgs e) {
            DisplayStamp();
        }

        /// <summary>
        /// 印影を表示する
        /// </summary>
        private void DisplayStamp() {
            // Null or empty text returns before any part is touched.
            if (string.IsNullOrEmpty(DisplayText)) return;

            double heightRatio = this.ActualHeight / BASE_SIZE;
            double widthRatio = this.ActualWidth / BASE_SIZE;
            Ellipse ellipse = GetEllipse();
            // GetEllipse returns null for lengths outside 1 to 6 or when no matching ellipse
            // exists, so nothing is drawn; this also keeps GetTextBlocktList from being reached
            // with such a length.
            if (ellipse == null) return;
            // A stroke of 2 at the 80-unit base, scaled by the smaller ratio so it follows the
            // shorter side.
            ellipse.StrokeThickness = 2 * Math.Min(heightRatio, widthRatio);
            baseGrid.Width = baseGrid.Height = Math.Min(this.ActualHeight, this.ActualWidth);
            // Zero marks "not yet computed": SetFontSize runs only for the first block filled, and
            // every other character then reuses that size, so all characters match.
            double fontSize = 0;
            List<TextBlock> txtBlockList = GetTextBlocktList();
            for (int i = 0; i < txtBlockList.Count; i++) {
                TextBlock txtBlock;
                // A horizontal four-character stamp sends characters one to four to TextBlock3,
                // TextBlock1, TextBlock4 and TextBlock2, in that order.
                if (!IsVertical && DisplayText.Length == 4) {
                    if (i == 0) txtBlock = txtBlockList[2];
                    else if (i == 1) txtBlock = txtBlockList[0];
                    else if (i == 2) txtBlock = txtBlockList[3];
                    else txtBlock = txtBlockList[1];
                } else {
                    txtBlock = txtBlockList[i];
                }
                // One UTF-16 code unit per block, matching Length, which also counts code units
                // when it picks the layout.
                txtBlock.Text = this.DisplayText.Substring(i, 1);
                if (fontSize == 0) {
                    // The size comes from the first block filled, measured against that block's
                    // parent grid; for a horizontal four-character stamp this is the third block.
                    SetFontSize(txtBlock, Math.Min(heightRatio, widthRatio));
                    fontSize = txtBlock.FontSize;
                }
                txtBlock.FontSize = fontSize;
                // With five characters, the fourth and fifth blocks get a left margin of a quarter
                // of the gap between the block's last measured width and the text's width; for
                // example, a block 40 wide with text 24 wide gets a margin of 4.
                if (DisplayText.Length == 5 && i > 2) {
                    Typeface typeface = new Typeface(this.FontFamily, this.FontStyle, this.FontWeight, this.FontStretch);
                    FormattedText ft = new FormattedText(txtBlock.Text, CultureInfo.CurrentCulture, System.Windows.FlowDirection.LeftToRight, typeface, txtBlock.FontSize, StampForeground, 1);
                    txtBlock.Margin = new Thickness((txtBlockList[i].ActualWidth - ft.WidthIncludingTrailingWhitespace) / 4, 0, 0, 0);
                }
            }
        }

        /// <summary>
        /// 印影の文字数ごとにフォントサイズを調整する
        /// </summary>
        private void SetFontSize(TextBlock txtBlock, double ratio) {
            // Lengths other than 1 to 6 leave the size unchanged, though DisplayStamp reaches this
            // method only for those six lengths.
            switch (DisplayText.Length) {
                case 1:
                    txtBlock.FontSize = FONT_SIZE_ONE * ratio;
                    break;
                case 2:
                    txtBlock.FontSize = FONT_SIZE_TWO * ratio;
                    break;
                case 3:
                    txtBlock.FontSize = FONT_SIZE_THREE * ratio;
                    break;
                case 4:
                    txtBlock.FontSize = FONT_SIZE_FOUR * ratio;
                    break;
                case 5:
                    txtBlock.FontSize = FONT_SIZE_FIVE * ratio;
                    break;
                case 6:
                    txtBlock.FontSize = FONT_SIZE_SIX * ratio;
                    break;
            }

            // フォントサイズが大きくて収まり切らない場合は小さくする
            Typeface typeface = new Typeface(this.FontFamily, this.FontStyle, this.FontWeight, this.FontStretch);
            // Measures the character with the control's font family, style, weight and stretch at
            // the current size, at one pixel per unit.
            FormattedText ft = new FormattedText(txtBlock.Text, CultureInfo.CurrentCulture, System.Windows.FlowDirection.LeftToRight, typeface, txtBlock.FontSize, StampForeground, 1);
            // The TextBlock's direct parent has to be a Grid; its size from the last layout pass
            // is the space the text must fit in.
            double gridHeight = ((Grid)txtBlock.Parent).ActualHeight;
            double gridWidth = ((Grid)txtBlock.Parent).ActualWidth;
            // Shrinks one unit at a time while the text's height and width both reach the grid's
            // size, and stops at 1; for example, text 40x38 in a 30x30 grid keeps shrinking until
            // one of its dimensions drops below 30.
            while (ft.Height >= gridHeight && ft.Width >= gridWidth && txtBlock.FontSize > 1) {
                txtBlock.FontSize--;
                ft = new FormattedText(txtBlock.Text, CultureInfo.CurrentCulture, System.Windows.FlowDirection.LeftToRight, typeface, txtBlock.FontSize, StampForeground, 1);
            }
        }

        /// <summary>
        /// 文字数に応じた橙円図形を取得する
        /// </summary>
        private Ellipse GetEllipse() {
            // Same lazy lookup as in GetTextBlocktList, so whichever method runs first fills the
            // field.
            if (baseGrid == null) {
                baseGrid = FindControl(CustomStampControl, "PART_CustomBaseGrid") as Grid;
            }
            string controlName = null;
            // Maps length and orientation to the grid name; one and four characters have a single
            // grid and ignore IsVertical.
            switch (DisplayText.Length) {
                case 1:
                    controlName = "PART_CustomOneGrid";
                    break;
                case 2:
                    if (IsVertical) {
                        controlName = "PART_CustomTwoVGrid";
                    } else {
                        controlName = "PART_CustomTwoHGrid";
                    }
                    break;
                case 3:
                    if (IsVertical) {
                        controlName = "PART_CustomThreeVGrid";
                    } else {
                        controlName = "PART_CustomThreeHGrid";
                    }
                    break;
                case 4:
                    controlName = "PART_CustomFourGrid";
                    break;
                case 5:
                    if (IsVertical) {
                        controlName = "PART_CustomFiveVGrid";
                    } else {
                        controlName = "PART_CustomFiveHGrid";
                    }
                    break;
                case 6:
                    if (IsVertical) {
                        controlName = "PART_CustomSixVGrid";
                    } else {
                        controlName = "PART_CustomSixHGrid";
                    }
                    break;
                default:
                    return null;
            }
            // The lookup is limited to the chosen grid, and the ellipse name is the grid name with
            // "Grid" replaced, for example PART_CustomTwoVGrid becomes PART_CustomTwoVEllipse.
            Grid txtBlockGrid = FindControl(baseGrid, controlName) as Grid;
            string elipControlName = controlName.Replace("Grid", "Ellipse");
            return FindControl(txtBlockGrid, elipControlName) as Ellipse;
        }

        /// <summary>
        /// テキストブロック群を取得する
        /// </summary>
        private List<TextBlock> GetTextBlocktList() {
            if (baseGrid == null) {
                baseGrid = FindControl(CustomStampControl, "PART_CustomBaseGrid") as Grid;
            }
            string controlName = null;
            // This name table has to stay identical to the one in GetEllipse, or the ellipse and
            // the text blocks would come from different grids.
            switch (DisplayText.Length) {
                case 1:
                    controlName = "PART_CustomOneGrid";
                    break;
                case 2:
                    if (IsVertical) {
                        controlName = "PART_CustomTwoVGrid";
                    } else {
                        controlName = "PART_CustomTwoHGrid";
                    }
                    break;
                case 3:
                    if (IsVertical) {
                        controlName = "PART_CustomThreeVGrid";
                    } else {
                        controlName = "PART_CustomThreeHGrid";
                    }
                    break;
                case 4:
                    controlName = "PART_CustomFourGrid";
                    break;
                case 5:
                    if (IsVertical) {
                        controlName = "PART_CustomFiveVGrid";
                    } else {
                        controlName = "PART_CustomFiveHGrid";
                    }
                    break;
                case 6:
                    if (IsVertical) {
                        controlName = "PART_CustomSixVGrid";
                    } else {
                        controlName = "PART_CustomSixHGrid";
                    }
                    break;
                default:
                    return null;
            }
            Grid txtBlockGrid = FindControl(baseGrid, controlName) as Grid;
            string txtControlName = null;
            List<TextBlock> txtBlocklist = new List<TextBlock>();
            // Block names are numbered from 1, for example PART_CustomThreeHTextBlock1 to 3; a
            // name that is not found adds a null entry at that position.
            for (int i = 1; i <= DisplayText.Length; i++) {
                txtControlName = controlName.Replace("Grid", "TextBlock") + i.ToString();
                txtBlocklist.Add(FindControl(txtBlockGrid, txtControlName) as TextBlock);
            }
            return txtBlocklist;
        }

        /// <summary>
        /// 指定した子コントロールを取得する
        /// </summary>
        private static FrameworkElement FindControl(DependencyObject item, string ctlName) {
            // Depth-first search: each child is checked by Name before its own subtree, and the
            // whole subtree is searched before the next sibling, so the first match in that order
            // wins; children that are not FrameworkElements are still searched into.
            for (int i = 0; i < VisualTreeHelper.GetChildrenCount(item); i++) {
                FrameworkElement ctl = VisualTreeHelper.GetChild(item, i) as FrameworkElement;
                if (ctl != null && ctl.Name == ctlName) return ctl;
                ctl = FindControl(VisualTreeHelper.GetChild(item, i), ctlName);
                if (ctl != null) return ctl;
            }
            return null;
        }
    }
}
