/*
 * Draws one string directly in OnRender, fitted into the control's area minus TextMargin. Each
 * render paints the background and then picks one of three paths: character-spaced justification
 * when Justify is set and the text fits, plain aligned drawing when it fits, or a wrap-or-shrink
 * path that can also compress lines horizontally. Text, both alignments, TextMargin, IsWrap and
 * IsUnderLine each call InvalidateVisual through a change callback once the control is loaded, and
 * the Loaded handler triggers the first render. DisplayFontSize is state shared by all the drawing
 * methods: zero means use FontSize, and the shrink path sets it while measuring and resets it to
 * zero when it finishes.
 */
using System;
using System.Windows;
using System.Windows.Media;
using HorizontalAlignment = Obtato.Elvevio.Domain.Model.HorizontalAlignment;
using VerticalAlignment = Obtato.Elvevio.Domain.Model.VerticalAlignment;

namespace Obtato.Elvevio.Presentation.UIComponents.Temp
{
    /// <summary>
    /// AdjustText.xaml の相互作用ロジック
    /// </summary>
    public sealed partial class AdjustText
    {
        // Unloaded handler named in the XAML.
        private void ReleaseChiledItemsCommon(object sender, RoutedEventArgs e)
        {
            Obtato.Elvevio.Presentation.Utility.WindowResouceHelper.ReleaseChiledItemsCommon(this);
        }

        #region 依存関係プロパティ
        /// <summary>
        /// Defaults to null. Null or empty text draws only the background.
        /// </summary>
        public static readonly DependencyProperty TextProperty =
            DependencyProperty.Register("Text",
                                         typeof(string),
                                         typeof(AdjustText),
                                         new FrameworkPropertyMetadata(null, OnTextPropertyChanged));

        public string Text
        {
            get { return (string)GetValue(TextProperty); }
            set { SetValue(TextProperty, value); }
        }
        /// <summary>
        /// The same pattern is used by every callback below. Before Loaded nothing is invalidated,
        /// because the Loaded handler renders with whatever values are set by then.
        /// </summary>
        public static void OnTextPropertyChanged(DependencyObject source, DependencyPropertyChangedEventArgs e)
        {
            var owner = source as AdjustText;
            if (owner.IsLoaded)
            {
                owner.InvalidateVisual();
            }
        }

        /// <summary>
        /// No change callback is registered for this brush. It fills ActualWidth × ActualHeight on
        /// every render. A Transparent fill, unlike a null brush, still makes the whole area
        /// hit-testable.
        /// </summary>
        public static readonly DependencyProperty DrawingBackgroundProperty =
         DependencyProperty.Register("DrawingBackground",
                                         typeof(Brush),
                                         typeof(AdjustText),
                                         new UIPropertyMetadata(Brushes.Transparent));

        public Brush DrawingBackground
        {
            get { return (Brush)GetValue(DrawingBackgroundProperty); }
            set { SetValue(DrawingBackgroundProperty, value); }
        }

        /// <summary>
        /// This is the domain HorizontalAlignment, which includes Justify, and not the WPF enum. It
        /// defaults to Left.
        /// </summary>
        public static readonly DependencyProperty TextHorizontalAlignmentProperty =
        DependencyProperty.Register("TextHorizontalAlignment",
                           typeof(HorizontalAlignment),
                           typeof(AdjustText),
                           new FrameworkPropertyMetadata(Domain.Model.HorizontalAlignment.Left, OnTextHorizontalAlignmentChanged));

        public HorizontalAlignment TextHorizontalAlignment
        {
            get { return (HorizontalAlignment)GetValue(TextHorizontalAlignmentProperty); }
            set { SetValue(TextHorizontalAlignmentProperty, value); }
        }
        private static void OnTextHorizontalAlignmentChanged(DependencyObject sender, DependencyPropertyChangedEventArgs args)
        {
            var owner = sender as AdjustText;
            if (owner.IsLoaded)
            {
                owner.InvalidateVisual();
            }
        }


        /// <summary>
        /// This is the domain VerticalAlignment, which includes Justify, and it defaults to Top. On
        /// single-line paths Justify is treated like Center; only the wrap path spreads lines
        /// apart.
        /// </summary>
        public static readonly DependencyProperty TextVerticalAlignmentProperty =
        DependencyProperty.Register("TextVerticalAlignment",
                           typeof(VerticalAlignment),
                           typeof(AdjustText),
                           new FrameworkPropertyMetadata(Domain.Model.VerticalAlignment.Top, OnTextVerticalAlignmentChanged));

        public VerticalAlignment TextVerticalAlignment
        {
            get { return (VerticalAlignment)GetValue(TextVerticalAlignmentProperty); }
            set { SetValue(TextVerticalAlignmentProperty, value); }
        }
        private static void OnTextVerticalAlignmentChanged(DependencyObject sender, DependencyPropertyChangedEventArgs args)
        {
            var owner = sender as AdjustText;
            if (owner.IsLoaded)
            {
                owner.InvalidateVisual();
            }
        }


        /// <summary>
        /// Inner padding subtracted from ActualWidth and ActualHeight to get the drawing area. For
        /// example, ActualWidth 100 with Left 5 and Right 5 leaves 90 for the text.
        /// </summary>
        public static readonly DependencyProperty TextMarginProperty =
        DependencyProperty.Register("TextMargin",
                           typeof(Thickness),
                           typeof(AdjustText),
                           new FrameworkPropertyMetadata(new Thickness(0), OnTextMarginChanged));
        public Thickness TextMargin
        {
            get { return (Thickness)GetValue(TextMarginProperty); }
            set { SetValue(TextMarginProperty, value); }
        }
        private static void OnTextMarginChanged(DependencyObject sender, DependencyPropertyChangedEventArgs args)
        {
            var owner = sender as AdjustText;
            if (owner.IsLoaded)
            {
                owner.InvalidateVisual();
            }
        }


        /// <summary>
        /// Read only on the shrink path. When false, or when the computed line count is 1, the text
        /// stays on one line and is shrunk instead of wrapped.
        /// </summary>
        public static readonly DependencyProperty IsWrapProperty =
      DependencyProperty.Register("IsWrap",
                typeof(bool),
                typeof(AdjustText),
                new FrameworkPropertyMetadata(false, OnIsWrapPropertyChanged));

        public bool IsWrap
        {
            get { return (bool)GetValue(IsWrapProperty); }
            set { SetValue(IsWrapProperty, value); }
        }

        public static void OnIsWrapPropertyChanged(DependencyObject source, DependencyPropertyChangedEventArgs e)
        {
            var owner = source as AdjustText;
            if (owner.IsLoaded)
            {
                owner.InvalidateVisual();
            }
        }


        /// <summary>
        /// Underline thickness is (Height - Baseline) / 4 of the formatted text, times 1.5 when
        /// FontWeight is Bold. For example, height 20 and baseline 16 give 1, or 1.5 in bold. The
        /// line is drawn at top + Height, the bottom of the line box.
        /// </summary>
        public static readonly DependencyProperty IsUnderLineProperty =
        DependencyProperty.Register("IsUnderLine",
                typeof(bool),
                typeof(AdjustText),
                new FrameworkPropertyMetadata(false, OnIsUnderLinePropertyChanged));

        public bool IsUnderLine
        {
            get { return (bool)GetValue(IsUnderLineProperty); }
            set { SetValue(IsUnderLineProperty, value); }
        }

        public static void OnIsUnderLinePropertyChanged(DependencyObject source, DependencyPropertyChangedEventArgs e)
        {
            var owner = source as AdjustText;
            if (owner.IsLoaded)
            {
                owner.InvalidateVisual();
            }
        }
        #endregion
        //画面に表示されているテキストのサイズ
        private double DisplayFontSize { get; set; }

        public AdjustText()
        {
            InitializeComponent();

            this.Loaded += AdjustText_Loaded;
        }

        /// <summary>
        /// ロード時に現在のサイズで描画を行う
        /// </summary>
        /// <remarks>
        /// VisualのRenderは初回は行われるが二回目以降遅延されると聞いた
        /// 二回目を遅延させないためInvalidVisual()を実行する
        /// </remarks>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        void AdjustText_Loaded(object sender, System.Windows.RoutedEventArgs e)
        {
            this.InvalidateVisual();
        }

        /// <summary>
        /// 描画
        /// </summary>
        /// <param name="dc"></param>
        protected override void OnRender(System.Windows.Media.DrawingContext dc)
        {
            //背景を描画
            dc.DrawRectangle(this.DrawingBackground, null, new Rect(0, 0, this.ActualWidth, this.ActualHeight));

            //Text空白の場合は背景だけ描画して終了
            if (string.IsNullOrEmpty(this.Text))
            {
                // Returning here also keeps DrawEqualityString and DrawReductionString from
                // dividing by a Text.Length of zero.
                return;
            }

            // Order matters. Justification is tried first because CanNormalDisplay would also
            // accept justified text that fits. Text that does not fit falls through to
            // DrawReductionString whatever its alignment.
            if (this.CanEqualityDisplay())
            {
                //均等揃え
                this.DrawEqualityString(dc);
            }
            else if (this.CanNormalDisplay())
            {
                //通常
                this.DrawNormalyString(dc);
            }
            else
            {
                //折り返しもしくは縮小
                this.DrawReductionString(dc);
            }
        }

        /// <summary>
        /// FormattedTextインスタンスを作成する
        /// </summary>
        /// <param name="text"></param>
        /// <returns></returns>
        private FormattedText GetFormattedText(string text)
        {
            // A DisplayFontSize of 0 means use FontSize, and a negative value is clamped to 1
            // here. Every FormattedText in this class is built here, so a nonzero DisplayFontSize
            // affects all measuring and drawing until it is reset.
            if (DisplayFontSize < 0)
            {
                DisplayFontSize = 1;
            }

            // Pixels-per-dip is fixed at 1, and flow is always left to right.
            return new FormattedText(text, System.Globalization.CultureInfo.CurrentCulture,
                                       System.Windows.FlowDirection.LeftToRight,
                                       new Typeface(this.FontFamily, this.FontStyle, this.FontWeight, this.FontStretch),
                                       this.DisplayFontSize == 0 ? this.FontSize : this.DisplayFontSize,
                                       this.Foreground,
                                       1);
        }

        /// <summary>
        /// 均等表示が可能か
        /// </summary>
        /// <returns></returns>
        private bool CanEqualityDisplay()
        {
            var formatTxt = this.GetFormattedText(this.Text);
            if (this.TextHorizontalAlignment == Domain.Model.HorizontalAlignment.Justify)
            {
                var height = this.ActualHeight - this.TextMargin.Top - this.TextMargin.Bottom;
                var width = this.ActualWidth - this.TextMargin.Left - this.TextMargin.Right;

                // Uses Width, which ignores trailing whitespace, with strict comparisons. Text
                // exactly as tall or as wide as the area is not justified; for example, a 90×20
                // area with text 60 wide and 20 tall fails because the height is not greater.
                return height > formatTxt.Height && width > formatTxt.Width;
            }
            else
            {
                return false;
            }
        }

        /// <summary>
        /// 通常描画が可能か
        /// </summary>
        /// <returns></returns>
        private bool CanNormalDisplay()
        {
            var formatTxt = this.GetFormattedText(this.Text);
            var height = this.ActualHeight - this.TextMargin.Top - this.TextMargin.Bottom;
            var width = this.ActualWidth - this.TextMargin.Left - this.TextMargin.Right;

            // Unlike CanEqualityDisplay, trailing whitespace counts toward the width here.
            return height > formatTxt.Height && width > formatTxt.WidthIncludingTrailingWhitespace;
        }

		/// <summary>
		/// All glyph drawing passes through here, with pos as the top-left corner of the formatted
		/// text.
		/// </summary>
		private static void DrawGeometryText(DrawingContext dc, FormattedText txt, Point pos)
        {
            dc.DrawText(txt, pos);
        }

        /// <summary>
        /// 通常の描画を行う
        /// 普通に描画してはみ出す部分が無かった場合のみ実行
        /// </summary>
        /// <param name="dc"></param>
        private void DrawNormalyString(DrawingContext dc)
        {
            double top = this.TextMargin.Top;
            double left = this.TextMargin.Left;
            var formatTxt = this.GetFormattedText(this.Text);

            //文字位置の調整
            if (this.TextVerticalAlignment == Domain.Model.VerticalAlignment.Center || this.TextVerticalAlignment == Domain.Model.VerticalAlignment.Justify)
            {
                // Center and Justify both center over the full ActualHeight, not the
                // margin-reduced height. Top keeps TextMargin.Top.
                top = (this.ActualHeight - formatTxt.Height) / 2;
            }
            else if (this.TextVerticalAlignment == Domain.Model.VerticalAlignment.Bottom)
            {
                top = this.ActualHeight - formatTxt.Height - this.TextMargin.Bottom;
            }

            if (this.TextHorizontalAlignment == Domain.Model.HorizontalAlignment.Center || this.TextHorizontalAlignment == Domain.Model.HorizontalAlignment.Justify)
            {
                // Centering uses the full ActualWidth and the width including trailing spaces.
                // Right alignment uses Width, so the visible glyphs end at the right margin and
                // any trailing spaces lie beyond it.
                left = (this.ActualWidth - formatTxt.WidthIncludingTrailingWhitespace) / 2;
            }
            else if (this.TextHorizontalAlignment == Domain.Model.HorizontalAlignment.Right)
            {
                left = this.ActualWidth - formatTxt.Width - this.TextMargin.Right;
            }

            DrawGeometryText(dc, formatTxt, new Point(left, top));

            if (this.IsUnderLine)
            {
                var thickness = (formatTxt.Height - formatTxt.Baseline) / 4 * (this.FontWeight == FontWeights.Bold ? 1.5 : 1);
                var bottom = top + formatTxt.Height;
                // The underline starts at left and spans the width including trailing spaces.
                dc.DrawLine(new Pen(this.Foreground, thickness), new Point(left, bottom), new Point(left + formatTxt.WidthIncludingTrailingWhitespace, bottom));
            }
        }

        /// <summary>
        /// 均等揃えの描画を行う
        /// </summary>
        /// <param name="dc"></param>
        private void DrawEqualityString(DrawingContext dc)
        {
            // Characters are placed one by one. The leftover width is split into Text.Length equal
            // gaps: half a gap goes before the first character and a full gap after each one.
            var width = this.ActualWidth - this.TextMargin.Left - this.TextMargin.Right;
            var height = this.ActualHeight - this.TextMargin.Top - this.TextMargin.Bottom;
            var top = this.TextMargin.Top;
            var left = this.TextMargin.Left;

            var formatTxt = this.GetFormattedText(this.Text);

            if (this.TextVerticalAlignment == Domain.Model.VerticalAlignment.Center || this.TextVerticalAlignment == Domain.Model.VerticalAlignment.Justify)
            {
                if (height > formatTxt.Height)
                {
                    top = (height - formatTxt.Height) / 2;
                }
            }
            else if (this.TextVerticalAlignment == Domain.Model.VerticalAlignment.Bottom)
            {
                top = this.ActualHeight - formatTxt.Height - this.TextMargin.Bottom;
            }

            var txtWidth = formatTxt.WidthIncludingTrailingWhitespace;
            // Example: width 100, text 40 wide and 4 characters give a space of 15. The first
            // character starts 7.5 in, and 7.5 of slack remains after the last glyph, so the gaps
            // are even and the text is centered.
            var space = (width - txtWidth) / this.Text.Length;
            left = left + space / 2;    //最初の文字の分タブをとる
            for (var i = 0; i < this.Text.Length; i++)
            {
                // Each character is measured on its own, so each step advances by that character's
                // own width.
                formatTxt = this.GetFormattedText(this.Text.Substring(i, 1));
				DrawGeometryText(dc, formatTxt, new Point(left, top));
                left = left + formatTxt.WidthIncludingTrailingWhitespace + space;
            }

            //下線
            if (this.IsUnderLine && this.Text.Length > 1)
            {
                // formatTxt now holds the last character, so the underline sits at that
                // character's height. In the example above it ends at left - space, 92.5 from the
                // margin.
                var bottom = top + formatTxt.Height; //ループの残骸
                // Single-character text gets no underline on this path.
                var thickness = (formatTxt.Height - formatTxt.Baseline) / 4 * (this.FontWeight == FontWeights.Bold ? 1.5 : 1);
                dc.DrawLine(new Pen(this.Foreground, thickness), new Point(this.TextMargin.Left + space / 2, bottom), new Point(left - space, bottom));
            }
        }


        /// <summary>
        /// 折り返しか縮小描画を行う
        /// いっち文字ずつ折り返したり
        /// 普通に描画すると横にはみ出してしまう
        /// </summary>
        /// <param name="dc"></param>
        private void DrawReductionString(DrawingContext dc)
        {
            // Last-resort path, used when the text fits neither normally nor justified. weareCount
            // is the number of lines to aim for.
            var width = this.ActualWidth - this.TextMargin.Left - this.TextMargin.Right;
            var height = this.ActualHeight - this.TextMargin.Top - this.TextMargin.Bottom;
            double top = this.TextMargin.Top;
            double left = this.TextMargin.Left;
            var formatTxt = this.GetFormattedText(this.Text);

            // The smaller of how many lines fit vertically and how many the width needs, but at
            // least 1. Example: height 50 and line height 20 give 2; text 250 wide in width 100
            // needs ceil(2.5) = 3; the result is 2.
            var weareCount = Math.Max(1, Math.Min((int)(height / formatTxt.Height), (int)Math.Ceiling(formatTxt.WidthIncludingTrailingWhitespace / width)));

            //すべて折り返した文ことを想定した横幅を取得
            var fullWrapWidth = Math.Max(width, (formatTxt.WidthIncludingTrailingWhitespace / this.Text.Length) * ((this.Text.Length / weareCount) + 1));
            // fullWrapWidth above is the line-break threshold: average character width × (Length /
            // weareCount + 1), using integer division, but never below width. Continuing the
            // example with 10 characters gives 25 × (5 + 1) = 150, so lines may run wider than the
            // area; DrawAdjustText then compresses them.
            if (!this.IsWrap || weareCount == 1)
            {
                //一行表示

                //文が表示より大きいか
                if (height < formatTxt.Height)
                {
                    //文字サイズの縮小
                    this.DisplayFontSize = this.FontSize;
                    // The size search starts from FontSize, even if an earlier render shrank the
                    // text.
                    formatTxt = GetFormattedText(this.Text);

                    // Lowers the size by 1 until the line is shorter than the area or the size
                    // reaches 1.
                    while (formatTxt.Height >= height && this.DisplayFontSize > 1)
                    {
                        this.DisplayFontSize -= 1;
                        formatTxt = GetFormattedText(this.Text);
                    }
                }

                //文字位置の調整
                if (this.TextVerticalAlignment == Domain.Model.VerticalAlignment.Center || this.TextVerticalAlignment == Domain.Model.VerticalAlignment.Justify)
                {
                    top = (height - formatTxt.Height) / 2;
                }
                else if (this.TextVerticalAlignment == Domain.Model.VerticalAlignment.Bottom)
                {
                    top = this.ActualHeight - formatTxt.Height - this.TextMargin.Bottom;
                }

                // A justified line that fits after shrinking goes through DrawEqualityString. That
                // method measures at the shrunk DisplayFontSize, because the size is only reset at
                // the end of this method.
                if (this.TextHorizontalAlignment == Domain.Model.HorizontalAlignment.Justify && formatTxt.WidthIncludingTrailingWhitespace < width)
                {
                    this.DrawEqualityString(dc);
                }
                else
                {
                    // Otherwise the single line is drawn, compressed horizontally if it is still
                    // too wide.
                    this.DrawAdjustText(dc, formatTxt, left, top, width);
                }
            }
            else
            {
                //折り返し
                double addHeight = 0;

                //文字位置の調整
                if (this.TextVerticalAlignment == Domain.Model.VerticalAlignment.Center)
                {
                    // Centering uses the total height of weareCount lines.
                    top = (height - (formatTxt.Height * weareCount)) / 2;
                }
                else if (this.TextVerticalAlignment == Domain.Model.VerticalAlignment.Justify)
                {
                    // The spare height divided by the line count goes after each line, with half
                    // of it above the first. For example, height 50 and two lines of 20 give
                    // addHeight 5 and top 2.5.
                    addHeight = (height - (formatTxt.Height * weareCount)) / weareCount;
                    top = addHeight / 2;
                }
                else if (this.TextVerticalAlignment == Domain.Model.VerticalAlignment.Bottom)
                {
                    top = this.ActualHeight - (formatTxt.Height * weareCount) - this.TextMargin.Bottom;
                }

                // cnt is the start index of the current line; wrapWidth is the width accumulated
                // on it.
                var cnt = 0;
                var wrapWidth = 0.0;

                for (var i = 0; i < this.Text.Length; i++)
                {
                    formatTxt = this.GetFormattedText(this.Text.Substring(i, 1));
                    wrapWidth += formatTxt.WidthIncludingTrailingWhitespace;
                    // When character i pushes the line past fullWrapWidth, the range [cnt, i) is
                    // drawn and character i starts the next line. Each line goes through
                    // DrawAdjustText, so alignment or compression is applied per line.
                    if (wrapWidth > fullWrapWidth)
                    {
                        //ワープ
                        wrapWidth = formatTxt.WidthIncludingTrailingWhitespace;
                        //行数を増やさないように親文の一部の文字列作る
                        formatTxt = GetFormattedText(this.Text.Substring(cnt, i - cnt));
                        this.DrawAdjustText(dc, formatTxt, left, top, width);
                        top += formatTxt.Height + addHeight;
                        cnt = i;
                    }
                }

                // Draws the remaining characters as the last line.
                if (cnt < this.Text.Length)
                {
                    formatTxt = this.GetFormattedText(this.Text.Substring(cnt));
                    this.DrawAdjustText(dc, formatTxt, left, top, width);
                }
            }
            // Resets the shrunk size so the next render, on any path, measures at FontSize again.
            this.DisplayFontSize = 0;
        }

        private void DrawAdjustText(DrawingContext dc, FormattedText formatTxt, double left, double top, double width)
        {
            var rate = 1.0;
            if (formatTxt.WidthIncludingTrailingWhitespace > width)
            {
                rate = width / formatTxt.WidthIncludingTrailingWhitespace;
            }
            // The scale is about the origin, so the left coordinate is scaled along with the
            // glyphs. The transform stays pushed until the Pop at the end of this method.
            dc.PushTransform(new ScaleTransform(rate, 1));

            // Aligned positions are computed only at full scale. A compressed line starts at the
            // left that was passed in.
            if (rate == 1) //縮小されていないときだけ位置調整OK
            {
                if (this.TextHorizontalAlignment == Domain.Model.HorizontalAlignment.Center || this.TextHorizontalAlignment == Domain.Model.HorizontalAlignment.Justify)
                {
                    left = (width - formatTxt.WidthIncludingTrailingWhitespace) / 2;
                }
                else if (this.TextHorizontalAlignment == Domain.Model.HorizontalAlignment.Right)
                {
                    left = this.ActualWidth - formatTxt.WidthIncludingTrailingWhitespace - this.TextMargin.Right;
                }
            }

            // Justify at full scale takes the per-character branch below. Every other case draws
            // the line whole.
            if (rate != 1 || this.TextHorizontalAlignment != Domain.Model.HorizontalAlignment.Justify) //縮小されているか均等を使っていない
            {
				DrawGeometryText(dc, formatTxt, new Point(left, top));

                if (this.IsUnderLine)
                {
                    var bottom = top + formatTxt.Height;
                    var thickness = (formatTxt.Height - formatTxt.Baseline) / 4 * (this.FontWeight == FontWeights.Bold ? 1.5 : 1);
                    dc.DrawLine(new Pen(this.Foreground, thickness), new Point(left, bottom), new Point(formatTxt.WidthIncludingTrailingWhitespace + left, bottom));
                }
            }
            else
            {
                var text = formatTxt.Text;
                var txtWidth = formatTxt.WidthIncludingTrailingWhitespace;
                var space = (width - txtWidth) / text.Length;
                // Uses the same spacing as DrawEqualityString, but starts at TextMargin.Left and
                // spreads the line passed in rather than Text.
                left = this.TextMargin.Left + (space / 2);    //最初の文字の分タブをとる
                for (var i = 0; i < text.Length; i++)
                {
                    formatTxt = this.GetFormattedText(text.Substring(i, 1));
                    DrawGeometryText(dc, formatTxt, new Point(left, top));
                    left = left + formatTxt.WidthIncludingTrailingWhitespace + space;
                }

                //下線
                if (this.IsUnderLine && text.Length > 1)
                {
                    var bottom = top + formatTxt.Height; //ループの残骸
                    var thickness = (formatTxt.Height - formatTxt.Baseline) / 4 * (this.FontWeight == FontWeights.Bold ? 1.5 : 1);
                    dc.DrawLine(new Pen(this.Foreground, thickness), new Point(this.TextMargin.Left + space / 2, bottom), new Point(left - space, bottom));
                }
            }
            // Balances the PushTransform above. Without it, everything drawn later in this render
            // would stay scaled.
            dc.Pop();
        }
    }
}
