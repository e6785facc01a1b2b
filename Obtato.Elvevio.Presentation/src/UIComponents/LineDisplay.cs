/*
 * Draws one horizontal rule across the middle of the control's laid-out area. Its colour and
 * stroke pattern come from two dependency properties. A change to either property follows the same
 * chain: the static change callback invalidates the visual so OnRender runs again, wraps the old
 * and new values in routed-event arguments, and passes them to an overridable method that raises a
 * bubbling routed event. On each render GetPen builds a fresh pen from the current LineBrush and
 * LineStyle, and DrawingLine strokes it from the left edge to the right edge at half the height.
 */
using System.Windows;
using System.Windows.Controls;
using System.Windows.Markup;
using System.Windows.Media;
using System.Windows.Media.Animation;

using Obtato.Elvevio.Domain.Model;

namespace Obtato.Elvevio.Presentation.UIComponents
{
    /// <summary>
    /// 棚割内の線を表現するコンポーネントです。
    /// </summary>
    public class LineDisplay : Control
    {
        /// <summary>
        /// 線の色を表現する依存プロパティです。
        /// </summary>
        public static readonly DependencyProperty LineBrushProperty
            = DependencyProperty.Register
            (
                "LineBrush",
                typeof(Brush),
                typeof(LineDisplay),
                new FrameworkPropertyMetadata
                (
                    Brushes.Black,
                    new PropertyChangedCallback(OnLineBrushChanged)
                )
            );
        /// <summary>
        /// 線色の依存プロパティが変更された時に発生するイベントを表現する依存関係イベントです。
        /// </summary>
        public static readonly RoutedEvent LineBrushChangedEvent
            = EventManager.RegisterRoutedEvent
            (
                "LineBrushChanged",
                RoutingStrategy.Bubble,
                typeof(RoutedPropertyChangedEventHandler<Brush>),
                typeof(LineDisplay)
            );
        /// <summary>
        /// 線色を表現するインスタンスを取得または設定します。
        /// </summary>
        public Brush LineBrush
        {
            get { return (Brush)GetValue(LineBrushProperty); }
            set { SetValue(LineBrushProperty, value); }
        }
        /// <summary>
        /// 線色を表現する依存プロパティが変更された時に発生するハンドラです。
        /// </summary>
        /// <param name="sender">プロパティ値が変更された依存関係オブジェクトを表現するインスタンスです。</param>
        /// <param name="args">プロパティの変更に対する情報を表現するインスタンスです。</param>
        private static void OnLineBrushChanged(DependencyObject sender, DependencyPropertyChangedEventArgs args)
        {
            // The callback is registered for LineDisplay, so every sender here is a LineDisplay or
            // a subclass of it and the cast holds.
            var c = (LineDisplay)sender;
            
            // The property metadata sets no render flag, so this call is what makes OnRender run
            // again and pick up the new brush. Without it the line would keep its old colour until
            // some other change caused a redraw.
            c.InvalidateVisual();

            // Old and new values come straight from the property system, and a null brush is
            // passed through as it is.
            var e = new RoutedPropertyChangedEventArgs<Brush>
            (
                (Brush)args.OldValue,
                (Brush)args.NewValue,
                LineBrushChangedEvent
            );

            // Goes through the virtual method, so a subclass can react to the change, or suppress
            // the event by overriding it without calling the base.
            c.OnLineBrushChanged(e);
        }
        /// <summary>
        /// 線色を表現する依存プロパティの値が変更した時に発生するイベントです。
        /// </summary>
        public event RoutedPropertyChangedEventHandler<Brush> LineBrushChanged
        {
            // The event keeps no delegate field. Handlers go into the element's routed-event
            // store, so a handler here also receives the event bubbling up from a nested
            // LineDisplay.
            add { AddHandler(LineBrushChangedEvent, value); }
            remove { RemoveHandler(LineBrushChangedEvent, value); }
        }
        /// <summary>
        /// 線色の依存関係プロパティの値が変更された時の処理を行うメソッドです。
        /// </summary>
        /// <param name="args">ルーティングイベントに対する情報を表現するインスタンスです。</param>
        protected virtual void OnLineBrushChanged(RoutedPropertyChangedEventArgs<Brush> args)
        {
            // Raised on this element first. Because the strategy is Bubble, ancestors with
            // handlers for LineBrushChangedEvent receive it afterwards unless a handler marks it
            // handled.
            RaiseEvent(args);
        }
        /// <summary>
        /// 罫線のスタイルを表現する依存プロパティです。
        /// </summary>
        public static readonly DependencyProperty LineStyleProperty
            = DependencyProperty.Register
            (
                "LineStyle",
                typeof(LineType),
                typeof(LineDisplay),
                new FrameworkPropertyMetadata
                (
                    LineType.Thin,
                    new PropertyChangedCallback(OnLineStyleChanged)
                )
            );
        /// <summary>
        /// 罫線スタイルの依存プロパティが変更された時に発生するイベントを表現する依存関係イベントです。
        /// </summary>
        public static readonly RoutedEvent LineStyleChangedEvent
            = EventManager.RegisterRoutedEvent
            (
                "LineStyleChanged",
                RoutingStrategy.Bubble,
                typeof(RoutedPropertyChangedEventHandler<LineType>),
                typeof(LineDisplay)
            );
        /// <summary>
        /// 罫線のスタイルを表現するインスタンスを取得または設定します。
        /// </summary>
        public LineType LineStyle
        {
            get { return (LineType)GetValue(LineStyleProperty); }
            set { SetValue(LineStyleProperty, value); }
        }
        /// <summary>
        /// 罫線のスタイルを表現する依存プロパティが変更された時に発生するハンドラです。
        /// </summary>
        /// <param name="sender">プロパティ値が変更された依存関係オブジェクトを表現するインスタンスです。</param>
        /// <param name="args">プロパティの変更に対する情報を表現するインスタンスです。</param>
        private static void OnLineStyleChanged(DependencyObject sender, DependencyPropertyChangedEventArgs args)
        {
            var c = (LineDisplay)sender;

            // As with the brush, without this call a new style would not be drawn until the next
            // unrelated redraw.
            c.InvalidateVisual();

            var e = new RoutedPropertyChangedEventArgs<LineType>
            (
                (LineType)args.OldValue,
                (LineType)args.NewValue,
                LineStyleChangedEvent
            );

            // Same routing as the brush change, so subclasses can override OnLineStyleChanged to
            // add handling or to keep the event from being raised.
            c.OnLineStyleChanged(e);
        }
        /// <summary>
        /// 罫線のスタイルを表現する依存プロパティの値が変更した時に発生するイベントです。
        /// </summary>
        public event RoutedPropertyChangedEventHandler<LineType> LineStyleChanged
        {
            add { AddHandler(LineStyleChangedEvent, value); }
            remove { RemoveHandler(LineStyleChangedEvent, value); }
        }
        /// <summary>
        /// 罫線スタイルの依存関係プロパティの値が変更された時の処理を行うメソッドです。
        /// </summary>
        /// <param name="args">ルーティングイベントに対する情報を表現するインスタンスです。</param>
        protected virtual void OnLineStyleChanged(RoutedPropertyChangedEventArgs<LineType> args)
        {
            RaiseEvent(args);
        }

        /// <summary>
        /// 静的コンストラクタです。
        /// </summary>
        static LineDisplay()
        {
            // Makes the framework look up the default style keyed by the LineDisplay type instead
            // of Control's, so a theme style for this type supplies the template. It runs once,
            // before any instance is created.
            DefaultStyleKeyProperty.OverrideMetadata
            (
                typeof(LineDisplay),
                new FrameworkPropertyMetadata(typeof(LineDisplay))
            );
        }
        /// <summary>
        /// コンストラクタです。
        /// </summary>
        public LineDisplay()
            : base()
        {
        }

        #region Drawing

        /// <summary>
        /// 線を描画します。
        /// </summary>
        /// <param name="drawingContext">描画の内容を保持する<see cref="DrawingContext"/>インスタンスです。</param>
        protected override void OnRender(DrawingContext drawingContext)
        {
            // The line is drawn first, and then the base render runs with the same context.
            DrawingLine(drawingContext);

            base.OnRender(drawingContext);
        }
        /// <summary>
        /// 引数で指定されたコンテキストに線を描画します。
        /// </summary>
        /// <param name="drawingContext">描画の内容を保持するインスタンスです。</param>
        private void DrawingLine(DrawingContext drawingContext)
        {
            // Both ends sit at half the actual height, so the line is horizontal and vertically
            // centred. For a 100 by 10 layout it runs from (0,5) to (100,5); before layout both
            // sizes are zero and the line has no length.
            var leftPoint = new Point(0, this.ActualHeight / 2);
            // The right end uses ActualWidth, so the line spans the laid-out width even when Width
            // is unset.
            var rightPoint = new Point(this.ActualWidth, this.ActualHeight / 2);

            drawingContext.DrawLine(GetPen(), leftPoint, rightPoint);
        }
        /// <summary>
        /// 罫線を表現する<see cref="Pen"/>インスタンスを生成して返します。
        /// </summary>
        /// <returns>罫線を表現する<see cref="Pen"/>インスタンスを返します。</returns>
        private Pen GetPen()
        {
            // A new pen is built on every render, so a changed LineBrush or LineStyle takes effect
            // on the next OnRender with no cached state to reset.
            var pen = new Pen();

            pen.Brush = LineBrush;

            switch (LineStyle)
            {
                // Dash lengths are multiples of the pen thickness. With thickness 1 the pattern is
                // 5 units drawn, then 5 skipped, starting at offset 0.
                case LineType.Dot:
                    pen.Thickness = 1;
                    pen.DashStyle = new DashStyle
                        (
                            new DoubleCollection() { 5, 5, },
                            0
                        );
                    break;
                // With thickness 1 this repeats 2 units drawn and 2 skipped, a finer pattern than
                // the Dot case.
                case LineType.Dash:
                    pen.Thickness = 1;
                    pen.DashStyle = new DashStyle
                        (
                            new DoubleCollection() { 2, 2, },
                            0
                        );
                    break;
                // Thick gives a solid line three units wide with no dash style.
                case LineType.Thick:
                    pen.Thickness = 3;
                    break;
                // Thin and any other LineType value land here and give a solid line one unit wide,
                // which is also what the default of Thin draws.
                default:
                    pen.Thickness = 1;
                    break;
            }

            return pen;
        }

        #endregion
    }
}
