/*
 * Draws a frame with rounded or square corners around a ContentControl's content by rebuilding WPF
 * Path shapes inside a Canvas taken from the control template. Eight brush and eight LineType
 * dependency properties describe the four corners and four edges. Each property change callback
 * first calls DisplayLine and then raises a bubbling routed event carrying the old and new values.
 * DisplayLine also runs on Loaded, SizeChanged, OnRenderSizeChanged and OnRender. It computes the
 * shared cornerSize field, clears the canvas apart from the content presenter, sizes and clips
 * that presenter, and adds a background path plus the border paths. Nothing is drawn until
 * OnApplyTemplate has found the canvas.
 */
using Obtato.Elvevio.Domain.Model;
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;
using System.Windows.Shapes;

namespace Obtato.Elvevio.Presentation.UIComponents.Temp.RichBorder
{
    /// <summary>
    /// PART_CustomCanvasの名前を持つCanvasを定義する TemplatePart 属性を追加。
    /// PART_CustomContentの名前を持つContentPresenterを定義する TemplatePart 属性を追加。
    /// </summary>
    [TemplatePart(Name = "PART_CustomCanvas", Type = typeof(Canvas))]
    [TemplatePart(Name = "PART_CustomContent", Type = typeof(ContentPresenter))]
    public class RichBorder : ContentControl
    {
        #region メンバ変数　ここから
        /// <summary>
        /// Radius of every corner arc and the inset used for the content. SetInitSize recomputes it
        /// at the start of each DisplayLine call, and every segment and path builder reads it
        /// afterwards, so it must be set before any of them run.
        /// </summary>
        private double cornerSize;
        /// <summary>
        /// Canvas named PART_CustomCanvas, looked up in OnApplyTemplate. It stays null until a
        /// template is applied, or if the part is missing or is not a Canvas. While it is null,
        /// DisplayLine returns before touching anything.
        /// </summary>
        private Canvas baseCanvas;
        /// <summary>
        /// Presenter named PART_CustomContent from the template. SetInitContent keeps it on the
        /// canvas when clearing old shapes, and on every rebuild resizes it, clips it and hands it
        /// the control's Content.
        /// </summary>
        private ContentPresenter baseContent;
        #endregion
        #region プロパティ（閉塞）　ここから

        #region 左上角の枠線の色
        /// <summary>
        /// 左上角の枠線の色を識別する依存関係プロパティ。
        /// </summary>
        public static readonly DependencyProperty TopLeftCornerBrushProperty =
            DependencyProperty.Register("TopLeftCornerBrush", typeof(Brush), typeof(RichBorder), new FrameworkPropertyMetadata(null, OnTopLeftCornerBrushChanged));

        /// <summary>
        /// 左上角の枠線の色を変更ルーティングイベント。
        /// </summary>
        public static readonly RoutedEvent TopLeftCornerBrushChangedEvent = EventManager.RegisterRoutedEvent(
            "TopLeftCornerBrushChanged", RoutingStrategy.Bubble, typeof(RoutedPropertyChangedEventHandler<Brush>), typeof(RichBorder));

        /// <summary>
        /// 左上角の枠線の色を取得または設定。
        /// </summary>
        public Brush TopLeftCornerBrush
        {
            // Brush for the top-left arc drawn by CreateTopLeftPath. The registered default is
            // null, so an arc whose brush was never set is still added as a Path but strokes with
            // no brush and shows nothing.
            get { return (Brush)GetValue(TopLeftCornerBrushProperty); }
            set { SetValue(TopLeftCornerBrushProperty, value); }
        }

        /// <summary>
        /// 左上角の枠線の色が変更の場合に呼び出されるメソッド。
        /// </summary>
        private static void OnTopLeftCornerBrushChanged(DependencyObject sender, DependencyPropertyChangedEventArgs args)
        {
            // The cast cannot fail here because the property was registered with RichBorder as its
            // owner type. WPF calls this only when the effective value changes, so assigning the
            // same brush instance again causes no redraw.
            RichBorder owner = (RichBorder)sender;
            // The whole frame is rebuilt before listeners hear of the change, so handlers of the
            // routed event already find the new shapes on the canvas.
            owner.DisplayLine();
            // Old and new values arrive from the property system as object and are cast back to
            // Brush. Either one may be null, since null is the registered default.
            RoutedPropertyChangedEventArgs<Brush> arg = new RoutedPropertyChangedEventArgs<Brush>((Brush)args.OldValue, (Brush)args.NewValue, TopLeftCornerBrushChangedEvent);
            owner.OnTopLeftCornerBrushChanged(arg);
        }

        /// <summary>
        /// 左上角の枠線の色の変更ルーティングイベント。
        /// </summary>
        public event RoutedPropertyChangedEventHandler<Brush> TopLeftCornerBrushChanged
        {
            // Handlers go into the element's routed-event store rather than a delegate field.
            // Because the event bubbles, an ancestor can also subscribe to
            // TopLeftCornerBrushChangedEvent and receive it.
            add { AddHandler(TopLeftCornerBrushChangedEvent, value); }
            remove { RemoveHandler(TopLeftCornerBrushChangedEvent, value); }
        }

        /// <summary>
        /// 左上角の枠線の色の変更ルーティングイベント発生する。
        /// </summary>
        protected virtual void OnTopLeftCornerBrushChanged(RoutedPropertyChangedEventArgs<Brush> args)
        {
            // Protected virtual so a subclass can react to the change. An override that skips this
            // call stops the routed event from being raised at all.
            RaiseEvent(args);
        }
        #endregion

        #region 上横辺の枠線の色
        /// <summary>
        /// 上横辺の枠線の色を識別する依存関係プロパティ。
        /// </summary>
        public static readonly DependencyProperty TopLineBrushProperty =
            DependencyProperty.Register("TopLineBrush", typeof(Brush), typeof(RichBorder), new FrameworkPropertyMetadata(null, OnTopLineBrushChanged));

        /// <summary>
        /// 上横辺の枠線の色を変更ルーティングイベント。
        /// </summary>
        public static readonly RoutedEvent TopLineBrushChangedEvent = EventManager.RegisterRoutedEvent(
            "TopLineBrushChanged", RoutingStrategy.Bubble, typeof(RoutedPropertyChangedEventHandler<Brush>), typeof(RichBorder));

        /// <summary>
        /// 上横辺の枠線の色を取得または設定。
        /// </summary>
        public Brush TopLineBrush
        {
            // Brush for the straight top edge drawn by CreateTopPath. Its thickness and dash
            // pattern come from TopLineStyle, not from this brush.
            get { return (Brush)GetValue(TopLineBrushProperty); }
            set { SetValue(TopLineBrushProperty, value); }
        }

        /// <summary>
        /// 上横辺の枠線の色が変更の場合に呼び出されるメソッド。
        /// </summary>
        private static void OnTopLineBrushChanged(DependencyObject sender, DependencyPropertyChangedEventArgs args)
        {
            RichBorder owner = (RichBorder)sender;
            // Every property callback follows this same order: redraw first, then raise the event.
            // A handler that sets another of these properties therefore triggers a further full
            // rebuild from inside this one.
            owner.DisplayLine();
            RoutedPropertyChangedEventArgs<Brush> arg = new RoutedPropertyChangedEventArgs<Brush>((Brush)args.OldValue, (Brush)args.NewValue, TopLineBrushChangedEvent);
            // The event carries the Brush values, not the drawn Path, so handlers that need the
            // shape must look at the canvas.
            owner.OnTopLineBrushChanged(arg);
        }

        /// <summary>
        /// 上横辺の枠線の色の変更ルーティングイベント。
        /// </summary>
        public event RoutedPropertyChangedEventHandler<Brush> TopLineBrushChanged
        {
            add { AddHandler(TopLineBrushChangedEvent, value); }
            remove { RemoveHandler(TopLineBrushChangedEvent, value); }
        }

        /// <summary>
        /// 上横辺の枠線の色の変更ルーティングイベント発生する。
        /// </summary>
        protected virtual void OnTopLineBrushChanged(RoutedPropertyChangedEventArgs<Brush> args)
        {
            // Runs after DisplayLine has already rebuilt the frame, so handlers that read the
            // canvas see the new top edge.
            RaiseEvent(args);
        }
        #endregion

        #region 右上角の枠線の色
        /// <summary>
        /// 右上角の枠線の色を識別する依存関係プロパティ。
        /// </summary>
        public static readonly DependencyProperty TopRightCornerBrushProperty =
            DependencyProperty.Register("TopRightCornerBrush", typeof(Brush), typeof(RichBorder), new FrameworkPropertyMetadata(null, OnTopRightCornerBrushChanged));

        /// <summary>
        /// 右上角の枠線の色を変更ルーティングイベント。
        /// </summary>
        public static readonly RoutedEvent TopRightCornerBrushChangedEvent = EventManager.RegisterRoutedEvent(
            "TopRightCornerBrushChanged", RoutingStrategy.Bubble, typeof(RoutedPropertyChangedEventHandler<Brush>), typeof(RichBorder));

        /// <summary>
        /// 右上角の枠線の色を取得または設定。
        /// </summary>
        public Brush TopRightCornerBrush
        {
            // Brush for the top-right arc. It is used only when TopRightCornerStyle is not None,
            // because CreateTopRightPath returns before reading it otherwise.
            get { return (Brush)GetValue(TopRightCornerBrushProperty); }
            set { SetValue(TopRightCornerBrushProperty, value); }
        }

        /// <summary>
        /// 右上角の枠線の色が変更の場合に呼び出されるメソッド。
        /// </summary>
        private static void OnTopRightCornerBrushChanged(DependencyObject sender, DependencyPropertyChangedEventArgs args)
        {
            RichBorder owner = (RichBorder)sender;
            // A brush change on one corner still clears and recreates every shape, not just this
            // arc, because DisplayLine has no partial update.
            owner.DisplayLine();
            RoutedPropertyChangedEventArgs<Brush> arg = new RoutedPropertyChangedEventArgs<Brush>((Brush)args.OldValue, (Brush)args.NewValue, TopRightCornerBrushChangedEvent);
            owner.OnTopRightCornerBrushChanged(arg);
        }

        /// <summary>
        /// 右上角の枠線の色の変更ルーティングイベント。
        /// </summary>
        public event RoutedPropertyChangedEventHandler<Brush> TopRightCornerBrushChanged
        {
            // Subscribers receive RoutedPropertyChangedEventArgs<Brush>, matching the handler type
            // given when the event was registered.
            add { AddHandler(TopRightCornerBrushChangedEvent, value); }
            remove { RemoveHandler(TopRightCornerBrushChangedEvent, value); }
        }

        /// <summary>
        /// 右上角の枠線の色の変更ルーティングイベント発生する。
        /// </summary>
        protected virtual void OnTopRightCornerBrushChanged(RoutedPropertyChangedEventArgs<Brush> args)
        {
            RaiseEvent(args);
        }
        #endregion

        #region 左横辺の枠線の色
        /// <summary>
        /// 左横辺の枠線の色を識別する依存関係プロパティ。
        /// </summary>
        public static readonly DependencyProperty LeftLineBrushProperty =
            DependencyProperty.Register("LeftLineBrush", typeof(Brush), typeof(RichBorder), new FrameworkPropertyMetadata(null, OnLeftLineBrushChanged));

        /// <summary>
        /// 左横辺の枠線の色を変更ルーティングイベント。
        /// </summary>
        public static readonly RoutedEvent LeftLineBrushChangedEvent = EventManager.RegisterRoutedEvent(
            "LeftLineBrushChanged", RoutingStrategy.Bubble, typeof(RoutedPropertyChangedEventHandler<Brush>), typeof(RichBorder));

        /// <summary>
        /// 左横辺の枠線の色を取得または設定。
        /// </summary>
        public Brush LeftLineBrush
        {
            // Stroke brush for the left edge. CreateLeftPath is the first border builder called,
            // so at equal ZIndex the corner arcs drawn after it lie over its ends.
            get { return (Brush)GetValue(LeftLineBrushProperty); }
            set { SetValue(LeftLineBrushProperty, value); }
        }

        /// <summary>
        /// 左横辺の枠線の色が変更の場合に呼び出されるメソッド。
        /// </summary>
        private static void OnLeftLineBrushChanged(DependencyObject sender, DependencyPropertyChangedEventArgs args)
        {
            RichBorder owner = (RichBorder)sender;
            // The left edge reads TopLeftCornerStyle and BottomLeftCornerStyle for its endpoints,
            // so a full rebuild keeps it matched with the corners.
            owner.DisplayLine();
            RoutedPropertyChangedEventArgs<Brush> arg = new RoutedPropertyChangedEventArgs<Brush>((Brush)args.OldValue, (Brush)args.NewValue, LeftLineBrushChangedEvent);
            owner.OnLeftLineBrushChanged(arg);
        }

        /// <summary>
        /// 左横辺の枠線の色の変更ルーティングイベント。
        /// </summary>
        public event RoutedPropertyChangedEventHandler<Brush> LeftLineBrushChanged
        {
            add { AddHandler(LeftLineBrushChangedEvent, value); }
            remove { RemoveHandler(LeftLineBrushChangedEvent, value); }
        }

        /// <summary>
        /// 左横辺の枠線の色の変更ルーティングイベント発生する。
        /// </summary>
        protected virtual void OnLeftLineBrushChanged(RoutedPropertyChangedEventArgs<Brush> args)
        {
            // Reached only through the static callback above, after the redraw.
            RaiseEvent(args);
        }
        #endregion

        #region 右横辺の枠線の色
        /// <summary>
        /// 右横辺の枠線の色を識別する依存関係プロパティ。
        /// </summary>
        public static readonly DependencyProperty RightLineBrushProperty =
            DependencyProperty.Register("RightLineBrush", typeof(Brush), typeof(RichBorder), new FrameworkPropertyMetadata(null, OnRightLineBrushChanged));

        /// <summary>
        /// 右横辺の枠線の色を変更ルーティングイベント。
        /// </summary>
        public static readonly RoutedEvent RightLineBrushChangedEvent = EventManager.RegisterRoutedEvent(
            "RightLineBrushChanged", RoutingStrategy.Bubble, typeof(RoutedPropertyChangedEventHandler<Brush>), typeof(RichBorder));

        /// <summary>
        /// 右横辺の枠線の色を取得または設定。
        /// </summary>
        public Brush RightLineBrush
        {
            // Stroke brush for the right edge, which is drawn along x equal to ActualWidth, so
            // half of its stroke width lies outside the control's bounds.
            get { return (Brush)GetValue(RightLineBrushProperty); }
            set { SetValue(RightLineBrushProperty, value); }
        }

        /// <summary>
        /// 右横辺の枠線の色が変更の場合に呼び出されるメソッド。
        /// </summary>
        private static void OnRightLineBrushChanged(DependencyObject sender, DependencyPropertyChangedEventArgs args)
        {
            RichBorder owner = (RichBorder)sender;
            // The redraw reads the current ActualWidth and ActualHeight, so a brush change made
            // before the first layout pass draws nothing until Loaded or a resize calls
            // DisplayLine again.
            owner.DisplayLine();
            RoutedPropertyChangedEventArgs<Brush> arg = new RoutedPropertyChangedEventArgs<Brush>((Brush)args.OldValue, (Brush)args.NewValue, RightLineBrushChangedEvent);
            owner.OnRightLineBrushChanged(arg);
        }

        /// <summary>
        /// 右横辺の枠線の色の変更ルーティングイベント。
        /// </summary>
        public event RoutedPropertyChangedEventHandler<Brush> RightLineBrushChanged
        {
            add { AddHandler(RightLineBrushChangedEvent, value); }
            remove { RemoveHandler(RightLineBrushChangedEvent, value); }
        }

        /// <summary>
        /// 右横辺の枠線の色の変更ルーティングイベント発生する。
        /// </summary>
        protected virtual void OnRightLineBrushChanged(RoutedPropertyChangedEventArgs<Brush> args)
        {
            RaiseEvent(args);
        }
        #endregion

        #region 左下角の枠線の色
        /// <summary>
        /// 左下角の枠線の色を識別する依存関係プロパティ。
        /// </summary>
        public static readonly DependencyProperty BottomLeftCornerBrushProperty =
            DependencyProperty.Register("BottomLeftCornerBrush", typeof(Brush), typeof(RichBorder), new FrameworkPropertyMetadata(null, OnBottomLeftCornerBrushChanged));

        /// <summary>
        /// 左下角の枠線の色を変更ルーティングイベント。
        /// </summary>
        public static readonly RoutedEvent BottomLeftCornerBrushChangedEvent = EventManager.RegisterRoutedEvent(
            "BottomLeftCornerBrushChanged", RoutingStrategy.Bubble, typeof(RoutedPropertyChangedEventHandler<Brush>), typeof(RichBorder));

        /// <summary>
        /// 左下角の枠線の色を取得または設定。
        /// </summary>
        public Brush BottomLeftCornerBrush
        {
            // Brush for the bottom-left arc. CreateBorderPath adds it last, so it paints over
            // every other border piece sharing ZIndex 40.
            get { return (Brush)GetValue(BottomLeftCornerBrushProperty); }
            set { SetValue(BottomLeftCornerBrushProperty, value); }
        }

        /// <summary>
        /// 左下角の枠線の色が変更の場合に呼び出されるメソッド。
        /// </summary>
        private static void OnBottomLeftCornerBrushChanged(DependencyObject sender, DependencyPropertyChangedEventArgs args)
        {
            RichBorder owner = (RichBorder)sender;
            // Changing the brush also rebuilds the background fill and the content clip, although
            // neither of them reads this brush.
            owner.DisplayLine();
            RoutedPropertyChangedEventArgs<Brush> arg = new RoutedPropertyChangedEventArgs<Brush>((Brush)args.OldValue, (Brush)args.NewValue, BottomLeftCornerBrushChangedEvent);
            owner.OnBottomLeftCornerBrushChanged(arg);
        }

        /// <summary>
        /// 左下角の枠線の色の変更ルーティングイベント。
        /// </summary>
        public event RoutedPropertyChangedEventHandler<Brush> BottomLeftCornerBrushChanged
        {
            add { AddHandler(BottomLeftCornerBrushChangedEvent, value); }
            remove { RemoveHandler(BottomLeftCornerBrushChangedEvent, value); }
        }

        /// <summary>
        /// 左下角の枠線の色の変更ルーティングイベント発生する。
        /// </summary>
        protected virtual void OnBottomLeftCornerBrushChanged(RoutedPropertyChangedEventArgs<Brush> args)
        {
            RaiseEvent(args);
        }
        #endregion

        #region 下横辺の枠線の色
        /// <summary>
        /// 下横辺の枠線の色を識別する依存関係プロパティ。
        /// </summary>
        public static readonly DependencyProperty BottomLineBrushProperty =
            DependencyProperty.Register("BottomLineBrush", typeof(Brush), typeof(RichBorder), new FrameworkPropertyMetadata(null, OnBottomLineBrushChanged));

        /// <summary>
        /// 下横辺の枠線の色を変更ルーティングイベント。
        /// </summary>
        public static readonly RoutedEvent BottomLineBrushChangedEvent = EventManager.RegisterRoutedEvent(
            "BottomLineBrushChanged", RoutingStrategy.Bubble, typeof(RoutedPropertyChangedEventHandler<Brush>), typeof(RichBorder));

        /// <summary>
        /// 下横辺の枠線の色を取得または設定。
        /// </summary>
        public Brush BottomLineBrush
        {
            // Brush for the bottom edge, which CreateBottomPath draws from right to left along y
            // equal to ActualHeight.
            get { return (Brush)GetValue(BottomLineBrushProperty); }
            set { SetValue(BottomLineBrushProperty, value); }
        }

        /// <summary>
        /// 下横辺の枠線の色が変更の場合に呼び出されるメソッド。
        /// </summary>
        private static void OnBottomLineBrushChanged(DependencyObject sender, DependencyPropertyChangedEventArgs args)
        {
            RichBorder owner = (RichBorder)sender;
            // As with every callback, the redraw happens only if DisplayLine gets past its size
            // check. Otherwise the old bottom edge with its old brush stays on the canvas.
            owner.DisplayLine();
            RoutedPropertyChangedEventArgs<Brush> arg = new RoutedPropertyChangedEventArgs<Brush>((Brush)args.OldValue, (Brush)args.NewValue, BottomLineBrushChangedEvent);
            owner.OnBottomLineBrushChanged(arg);
        }

        /// <summary>
        /// 下横辺の枠線の色の変更ルーティングイベント。
        /// </summary>
        public event RoutedPropertyChangedEventHandler<Brush> BottomLineBrushChanged
        {
            add { AddHandler(BottomLineBrushChangedEvent, value); }
            remove { RemoveHandler(BottomLineBrushChangedEvent, value); }
        }

        /// <summary>
        /// 下横辺の枠線の色の変更ルーティングイベント発生する。
        /// </summary>
        protected virtual void OnBottomLineBrushChanged(RoutedPropertyChangedEventArgs<Brush> args)
        {
            RaiseEvent(args);
        }
        #endregion

        #region 右下角の枠線の色
        /// <summary>
        /// 右下角の枠線の色を識別する依存関係プロパティ。
        /// </summary>
        public static readonly DependencyProperty BottomRightCornerBrushProperty =
            DependencyProperty.Register("BottomRightCornerBrush", typeof(Brush), typeof(RichBorder), new FrameworkPropertyMetadata(null, OnBottomRightCornerBrushChanged));

        /// <summary>
        /// 右下角の枠線の色を変更ルーティングイベント。
        /// </summary>
        public static readonly RoutedEvent BottomRightCornerBrushChangedEvent = EventManager.RegisterRoutedEvent(
            "BottomRightCornerBrushChanged", RoutingStrategy.Bubble, typeof(RoutedPropertyChangedEventHandler<Brush>), typeof(RichBorder));

        /// <summary>
        /// 右下角の枠線の色を取得または設定。
        /// </summary>
        public Brush BottomRightCornerBrush
        {
            // Brush for the bottom-right arc, which runs from the right edge to the bottom edge
            // when BottomRightCornerStyle is not None.
            get { return (Brush)GetValue(BottomRightCornerBrushProperty); }
            set { SetValue(BottomRightCornerBrushProperty, value); }
        }

        /// <summary>
        /// 右下角の枠線の色が変更の場合に呼び出されるメソッド。
        /// </summary>
        private static void OnBottomRightCornerBrushChanged(DependencyObject sender, DependencyPropertyChangedEventArgs args)
        {
            RichBorder owner = (RichBorder)sender;
            // The redraw and the routed event run on the thread that set the property, as every
            // dependency property callback does.
            owner.DisplayLine();
            RoutedPropertyChangedEventArgs<Brush> arg = new RoutedPropertyChangedEventArgs<Brush>((Brush)args.OldValue, (Brush)args.NewValue, BottomRightCornerBrushChangedEvent);
            owner.OnBottomRightCornerBrushChanged(arg);
        }

        /// <summary>
        /// 右下角の枠線の色の変更ルーティングイベント。
        /// </summary>
        public event RoutedPropertyChangedEventHandler<Brush> BottomRightCornerBrushChanged
        {
            add { AddHandler(BottomRightCornerBrushChangedEvent, value); }
            remove { RemoveHandler(BottomRightCornerBrushChangedEvent, value); }
        }

        /// <summary>
        /// 右下角の枠線の色の変更ルーティングイベント発生する。
        /// </summary>
        protected virtual void OnBottomRightCornerBrushChanged(RoutedPropertyChangedEventArgs<Brush> args)
        {
            RaiseEvent(args);
        }
        #endregion
        #endregion

        #region プロパティ（非閉塞）　ここから

        #region 左上角の枠線の種類
        /// <summary>
        /// 左上角の枠線の種類を識別する依存関係プロパティ。
        /// </summary>
        public static readonly DependencyProperty TopLeftCornerStyleProperty =
            DependencyProperty.Register("TopLeftCornerStyle", typeof(LineType), typeof(RichBorder), new FrameworkPropertyMetadata(LineType.Thin, OnTopLeftCornerStyleChanged));

        /// <summary>
        /// 左上角の枠線の種類を変更ルーティングイベント。
        /// </summary>
        public static readonly RoutedEvent TopLeftCornerStyleChangedEvent = EventManager.RegisterRoutedEvent(
            "TopLeftCornerStyleChanged", RoutingStrategy.Bubble, typeof(RoutedPropertyChangedEventHandler<LineType>), typeof(RichBorder));

        /// <summary>
        /// 左上角の枠線の種類を取得または設定。
        /// </summary>
        public LineType TopLeftCornerStyle
        {
            // Defaults to LineType.Thin, so a new control already has four rounded corners.
            // Setting None makes the clip, background and border meet square at this corner and
            // drops its arc.
            get { return (LineType)GetValue(TopLeftCornerStyleProperty); }
            set { SetValue(TopLeftCornerStyleProperty, value); }
        }

        /// <summary>
        /// 左上角の枠線の種類が変更の場合に呼び出されるメソッド。
        /// </summary>
        private static void OnTopLeftCornerStyleChanged(DependencyObject sender, DependencyPropertyChangedEventArgs args)
        {
            RichBorder owner = (RichBorder)sender;
            // A style change alters geometry, not only appearance. CreateClipPath,
            // CreateBackgroundPath and the neighbouring edges all read the corner styles, so the
            // whole frame must be rebuilt.
            owner.DisplayLine();
            // LineType is an enum, so the values are unboxed here and can never be null. Unboxing
            // needs the exact boxed type, which the registration guarantees.
            RoutedPropertyChangedEventArgs<LineType> arg = new RoutedPropertyChangedEventArgs<LineType>((LineType)args.OldValue, (LineType)args.NewValue, TopLeftCornerStyleChangedEvent);
            owner.OnTopLeftCornerStyleChanged(arg);
        }

        /// <summary>
        /// 左上角の枠線の種類の変更ルーティングイベント。
        /// </summary>
        public event RoutedPropertyChangedEventHandler<LineType> TopLeftCornerStyleChanged
        {
            // The handler type is RoutedPropertyChangedEventHandler<LineType>, so subscribers
            // receive the enum values directly.
            add { AddHandler(TopLeftCornerStyleChangedEvent, value); }
            remove { RemoveHandler(TopLeftCornerStyleChangedEvent, value); }
        }

        /// <summary>
        /// 左上角の枠線の種類の変更ルーティングイベント発生する。
        /// </summary>
        protected virtual void OnTopLeftCornerStyleChanged(RoutedPropertyChangedEventArgs<LineType> args)
        {
            RaiseEvent(args);
        }
        #endregion

        #region 上横辺の枠線の種類
        /// <summary>
        /// 上横辺の枠線の種類を識別する依存関係プロパティ。
        /// </summary>
        public static readonly DependencyProperty TopLineStyleProperty =
            DependencyProperty.Register("TopLineStyle", typeof(LineType), typeof(RichBorder), new FrameworkPropertyMetadata(LineType.Thin, OnTopLineStyleChanged));

        /// <summary>
        /// 上横辺の枠線の種類を変更ルーティングイベント。
        /// </summary>
        public static readonly RoutedEvent TopLineStyleChangedEvent = EventManager.RegisterRoutedEvent(
            "TopLineStyleChanged", RoutingStrategy.Bubble, typeof(RoutedPropertyChangedEventHandler<LineType>), typeof(RichBorder));

        /// <summary>
        /// 上横辺の枠線の種類を取得または設定。
        /// </summary>
        public LineType TopLineStyle
        {
            // Only decides whether and how the top edge is stroked. Unlike the corner styles it
            // has no effect on the clip or background outline, which always runs along the top
            // edge.
            get { return (LineType)GetValue(TopLineStyleProperty); }
            set { SetValue(TopLineStyleProperty, value); }
        }

        /// <summary>
        /// 上横辺の枠線の種類が変更の場合に呼び出されるメソッド。
        /// </summary>
        private static void OnTopLineStyleChanged(DependencyObject sender, DependencyPropertyChangedEventArgs args)
        {
            RichBorder owner = (RichBorder)sender;
            // The top edge's endpoints depend on the two top corner styles, but this style only
            // changes the edge's dash pattern and thickness, or whether it is drawn at all.
            owner.DisplayLine();
            RoutedPropertyChangedEventArgs<LineType> arg = new RoutedPropertyChangedEventArgs<LineType>((LineType)args.OldValue, (LineType)args.NewValue, TopLineStyleChangedEvent);
            owner.OnTopLineStyleChanged(arg);
        }

        /// <summary>
        /// 上横辺の枠線の種類の変更ルーティングイベント。
        /// </summary>
        public event RoutedPropertyChangedEventHandler<LineType> TopLineStyleChanged
        {
            add { AddHandler(TopLineStyleChangedEvent, value); }
            remove { RemoveHandler(TopLineStyleChangedEvent, value); }
        }

        /// <summary>
        /// 上横辺の枠線の種類の変更ルーティングイベント発生する。
        /// </summary>
        protected virtual void OnTopLineStyleChanged(RoutedPropertyChangedEventArgs<LineType> args)
        {
            RaiseEvent(args);
        }
        #endregion

        #region 右上角の枠線の種類
        /// <summary>
        /// 右上角の枠線の種類を識別する依存関係プロパティ。
        /// </summary>
        public static readonly DependencyProperty TopRightCornerStyleProperty =
            DependencyProperty.Register("TopRightCornerStyle", typeof(LineType), typeof(RichBorder), new FrameworkPropertyMetadata(LineType.Thin, OnTopRightCornerStyleChanged));

        /// <summary>
        /// 右上角の枠線の種類を変更ルーティングイベント。
        /// </summary>
        public static readonly RoutedEvent TopRightCornerStyleChangedEvent = EventManager.RegisterRoutedEvent(
            "TopRightCornerStyleChanged", RoutingStrategy.Bubble, typeof(RoutedPropertyChangedEventHandler<LineType>), typeof(RichBorder));

        /// <summary>
        /// 右上角の枠線の種類を取得または設定。
        /// </summary>
        public LineType TopRightCornerStyle
        {
            // None moves the top and right edges out to the corner point (ActualWidth, 0) and
            // drops the top-right arc from the clip, the background and the border.
            get { return (LineType)GetValue(TopRightCornerStyleProperty); }
            set { SetValue(TopRightCornerStyleProperty, value); }
        }

        /// <summary>
        /// 右上角の枠線の種類が変更の場合に呼び出されるメソッド。
        /// </summary>
        private static void OnTopRightCornerStyleChanged(DependencyObject sender, DependencyPropertyChangedEventArgs args)
        {
            RichBorder owner = (RichBorder)sender;
            // Both CreateTopSegment and CreateTopRightSegment read this style, so the background
            // and clip outlines change together with the border.
            owner.DisplayLine();
            RoutedPropertyChangedEventArgs<LineType> arg = new RoutedPropertyChangedEventArgs<LineType>((LineType)args.OldValue, (LineType)args.NewValue, TopRightCornerStyleChangedEvent);
            owner.OnTopRightCornerStyleChanged(arg);
        }

        /// <summary>
        /// 右上角の枠線の種類の変更ルーティングイベント。
        /// </summary>
        public event RoutedPropertyChangedEventHandler<LineType> TopRightCornerStyleChanged
        {
            add { AddHandler(TopRightCornerStyleChangedEvent, value); }
            remove { RemoveHandler(TopRightCornerStyleChangedEvent, value); }
        }

        /// <summary>
        /// 右上角の枠線の種類の変更ルーティングイベント発生する。
        /// </summary>
        protected virtual void OnTopRightCornerStyleChanged(RoutedPropertyChangedEventArgs<LineType> args)
        {
            RaiseEvent(args);
        }
        #endregion

        #region 左横辺の枠線の種類
        /// <summary>
        /// 左横辺の枠線の種類を識別する依存関係プロパティ。
        /// </summary>
        public static readonly DependencyProperty LeftLineStyleProperty =
            DependencyProperty.Register("LeftLineStyle", typeof(LineType), typeof(RichBorder), new FrameworkPropertyMetadata(LineType.Thin, OnLeftLineStyleChanged));

        /// <summary>
        /// 左横辺の枠線の種類を変更ルーティングイベント。
        /// </summary>
        public static readonly RoutedEvent LeftLineStyleChangedEvent = EventManager.RegisterRoutedEvent(
            "LeftLineStyleChanged", RoutingStrategy.Bubble, typeof(RoutedPropertyChangedEventHandler<LineType>), typeof(RichBorder));

        /// <summary>
        /// 左横辺の枠線の種類を取得または設定。
        /// </summary>
        public LineType LeftLineStyle
        {
            // None skips CreateLeftPath entirely. The left corner arcs are separate paths and are
            // still drawn according to their own styles.
            get { return (LineType)GetValue(LeftLineStyleProperty); }
            set { SetValue(LeftLineStyleProperty, value); }
        }

        /// <summary>
        /// 左横辺の枠線の種類が変更の場合に呼び出されるメソッド。
        /// </summary>
        private static void OnLeftLineStyleChanged(DependencyObject sender, DependencyPropertyChangedEventArgs args)
        {
            RichBorder owner = (RichBorder)sender;
            // The left edge style has no effect on the clip or background outline, so only the
            // stroked path differs after this rebuild.
            owner.DisplayLine();
            RoutedPropertyChangedEventArgs<LineType> arg = new RoutedPropertyChangedEventArgs<LineType>((LineType)args.OldValue, (LineType)args.NewValue, LeftLineStyleChangedEvent);
            owner.OnLeftLineStyleChanged(arg);
        }

        /// <summary>
        /// 左横辺の枠線の種類の変更ルーティングイベント。
        /// </summary>
        public event RoutedPropertyChangedEventHandler<LineType> LeftLineStyleChanged
        {
            add { AddHandler(LeftLineStyleChangedEvent, value); }
            remove { RemoveHandler(LeftLineStyleChangedEvent, value); }
        }

        /// <summary>
        /// 左横辺の枠線の種類の変更ルーティングイベント発生する。
        /// </summary>
        protected virtual void OnLeftLineStyleChanged(RoutedPropertyChangedEventArgs<LineType> args)
        {
            RaiseEvent(args);
        }
        #endregion

        #region 右横辺の枠線の種類
        /// <summary>
        /// 右横辺の枠線の種類を識別する依存関係プロパティ。
        /// </summary>
        public static readonly DependencyProperty RightLineStyleProperty =
            DependencyProperty.Register("RightLineStyle", typeof(LineType), typeof(RichBorder), new FrameworkPropertyMetadata(LineType.Thin, OnRightLineStyleChanged));

        /// <summary>
        /// 右横辺の枠線の種類を変更ルーティングイベント。
        /// </summary>
        public static readonly RoutedEvent RightLineStyleChangedEvent = EventManager.RegisterRoutedEvent(
            "RightLineStyleChanged", RoutingStrategy.Bubble, typeof(RoutedPropertyChangedEventHandler<LineType>), typeof(RichBorder));

        /// <summary>
        /// 右横辺の枠線の種類を取得または設定。
        /// </summary>
        public LineType RightLineStyle
        {
            // With Thick the right edge is 3 units wide, and because it is centred on x =
            // ActualWidth, 1.5 units of it fall outside the control's right edge.
            get { return (LineType)GetValue(RightLineStyleProperty); }
            set { SetValue(RightLineStyleProperty, value); }
        }

        /// <summary>
        /// 右横辺の枠線の種類が変更の場合に呼び出されるメソッド。
        /// </summary>
        private static void OnRightLineStyleChanged(DependencyObject sender, DependencyPropertyChangedEventArgs args)
        {
            RichBorder owner = (RichBorder)sender;
            // CreateRightPath reads this style through SetLineStyle, which also fixes
            // StrokeThickness before the endpoints use it.
            owner.DisplayLine();
            RoutedPropertyChangedEventArgs<LineType> arg = new RoutedPropertyChangedEventArgs<LineType>((LineType)args.OldValue, (LineType)args.NewValue, RightLineStyleChangedEvent);
            owner.OnRightLineStyleChanged(arg);
        }

        /// <summary>
        /// 右横辺の枠線の種類の変更ルーティングイベント。
        /// </summary>
        public event RoutedPropertyChangedEventHandler<LineType> RightLineStyleChanged
        {
            add { AddHandler(RightLineStyleChangedEvent, value); }
            remove { RemoveHandler(RightLineStyleChangedEvent, value); }
        }

        /// <summary>
        /// 右横辺の枠線の種類の変更ルーティングイベント発生する。
        /// </summary>
        protected virtual void OnRightLineStyleChanged(RoutedPropertyChangedEventArgs<LineType> args)
        {
            RaiseEvent(args);
        }
        #endregion

        #region 左下角の枠線の種類
        /// <summary>
        /// 左下角の枠線の種類を識別する依存関係プロパティ。
        /// </summary>
        public static readonly DependencyProperty BottomLeftCornerStyleProperty =
            DependencyProperty.Register("BottomLeftCornerStyle", typeof(LineType), typeof(RichBorder), new FrameworkPropertyMetadata(LineType.Thin, OnBottomLeftCornerStyleChanged));

        /// <summary>
        /// 左下角の枠線の種類を変更ルーティングイベント。
        /// </summary>
        public static readonly RoutedEvent BottomLeftCornerStyleChangedEvent = EventManager.RegisterRoutedEvent(
            "BottomLeftCornerStyleChanged", RoutingStrategy.Bubble, typeof(RoutedPropertyChangedEventHandler<LineType>), typeof(RichBorder));

        /// <summary>
        /// 左下角の枠線の種類を取得または設定。
        /// </summary>
        public LineType BottomLeftCornerStyle
        {
            // Read by CreateBottomSegment, CreateBottomLeftSegment, CreateBottomPath,
            // CreateLeftPath and CreateBottomLeftPath, so changing it reshapes the bottom-left
            // area in the clip, the background and the border together.
            get { return (LineType)GetValue(BottomLeftCornerStyleProperty); }
            set { SetValue(BottomLeftCornerStyleProperty, value); }
        }

        /// <summary>
        /// 左下角の枠線の種類が変更の場合に呼び出されるメソッド。
        /// </summary>
        private static void OnBottomLeftCornerStyleChanged(DependencyObject sender, DependencyPropertyChangedEventArgs args)
        {
            RichBorder owner = (RichBorder)sender;
            // Going from Thin to None removes the arc and makes the bottom and left edges run to
            // the corner point (0, ActualHeight), each overhanging by half its stroke.
            owner.DisplayLine();
            RoutedPropertyChangedEventArgs<LineType> arg = new RoutedPropertyChangedEventArgs<LineType>((LineType)args.OldValue, (LineType)args.NewValue, BottomLeftCornerStyleChangedEvent);
            owner.OnBottomLeftCornerStyleChanged(arg);
        }

        /// <summary>
        /// 左下角の枠線の種類の変更ルーティングイベント。
        /// </summary>
        public event RoutedPropertyChangedEventHandler<LineType> BottomLeftCornerStyleChanged
        {
            add { AddHandler(BottomLeftCornerStyleChangedEvent, value); }
            remove { RemoveHandler(BottomLeftCornerStyleChangedEvent, value); }
        }

        /// <summary>
        /// 左下角の枠線の種類の変更ルーティングイベント発生する。
        /// </summary>
        protected virtual void OnBottomLeftCornerStyleChanged(RoutedPropertyChangedEventArgs<LineType> args)
        {
            RaiseEvent(args);
        }
        #endregion

        #region 下横辺の枠線の種類
        /// <summary>
        /// 下横辺の枠線の種類を識別する依存関係プロパティ。
        /// </summary>
        public static readonly DependencyProperty BottomLineStyleProperty =
            DependencyProperty.Register("BottomLineStyle", typeof(LineType), typeof(RichBorder), new FrameworkPropertyMetadata(LineType.Thin, OnBottomLineStyleChanged));

        /// <summary>
        /// 下横辺の枠線の種類を変更ルーティングイベント。
        /// </summary>
        public static readonly RoutedEvent BottomLineStyleChangedEvent = EventManager.RegisterRoutedEvent(
            "BottomLineStyleChanged", RoutingStrategy.Bubble, typeof(RoutedPropertyChangedEventHandler<LineType>), typeof(RichBorder));

        /// <summary>
        /// 下横辺の枠線の種類を取得または設定。
        /// </summary>
        public LineType BottomLineStyle
        {
            // Affects only the stroked bottom edge. Its endpoints come from the two bottom corner
            // styles.
            get { return (LineType)GetValue(BottomLineStyleProperty); }
            set { SetValue(BottomLineStyleProperty, value); }
        }

        /// <summary>
        /// 下横辺の枠線の種類が変更の場合に呼び出されるメソッド。
        /// </summary>
        private static void OnBottomLineStyleChanged(DependencyObject sender, DependencyPropertyChangedEventArgs args)
        {
            RichBorder owner = (RichBorder)sender;
            // With None the bottom edge disappears, but the background still fills up to y =
            // ActualHeight.
            owner.DisplayLine();
            RoutedPropertyChangedEventArgs<LineType> arg = new RoutedPropertyChangedEventArgs<LineType>((LineType)args.OldValue, (LineType)args.NewValue, BottomLineStyleChangedEvent);
            owner.OnBottomLineStyleChanged(arg);
        }

        /// <summary>
        /// 下横辺の枠線の種類の変更ルーティングイベント。
        /// </summary>
        public event RoutedPropertyChangedEventHandler<LineType> BottomLineStyleChanged
        {
            add { AddHandler(BottomLineStyleChangedEvent, value); }
            remove { RemoveHandler(BottomLineStyleChangedEvent, value); }
        }

        /// <summary>
        /// 下横辺の枠線の種類の変更ルーティングイベント発生する。
        /// </summary>
        protected virtual void OnBottomLineStyleChanged(RoutedPropertyChangedEventArgs<LineType> args)
        {
            RaiseEvent(args);
        }
        #endregion

        #region 右下角の枠線の種類
        /// <summary>
        /// 右下角の枠線の種類を識別する依存関係プロパティ。
        /// </summary>
        public static readonly DependencyProperty BottomRightCornerStyleProperty =
            DependencyProperty.Register("BottomRightCornerStyle", typeof(LineType), typeof(RichBorder), new FrameworkPropertyMetadata(LineType.Thin, OnBottomRightCornerStyleChanged));

        /// <summary>
        /// 右下角の枠線の種類を変更ルーティングイベント。
        /// </summary>
        public static readonly RoutedEvent BottomRightCornerStyleChangedEvent = EventManager.RegisterRoutedEvent(
            "BottomRightCornerStyleChanged", RoutingStrategy.Bubble, typeof(RoutedPropertyChangedEventHandler<LineType>), typeof(RichBorder));

        /// <summary>
        /// 右下角の枠線の種類を取得または設定。
        /// </summary>
        public LineType BottomRightCornerStyle
        {
            // None makes the right edge and the bottom edge reach (ActualWidth, ActualHeight) and
            // removes the bottom-right arc from the clip, the background and the border.
            get { return (LineType)GetValue(BottomRightCornerStyleProperty); }
            set { SetValue(BottomRightCornerStyleProperty, value); }
        }

        /// <summary>
        /// 右下角の枠線の種類が変更の場合に呼び出されるメソッド。
        /// </summary>
        private static void OnBottomRightCornerStyleChanged(DependencyObject sender, DependencyPropertyChangedEventArgs args)
        {
            RichBorder owner = (RichBorder)sender;
            // Read by CreateRightSegment, CreateBottomRightSegment, CreateRightPath,
            // CreateBottomRightPath and CreateBottomPath, so a full rebuild is the simplest way to
            // keep them consistent.
            owner.DisplayLine();
            RoutedPropertyChangedEventArgs<LineType> arg = new RoutedPropertyChangedEventArgs<LineType>((LineType)args.OldValue, (LineType)args.NewValue, BottomRightCornerStyleChangedEvent);
            owner.OnBottomRightCornerStyleChanged(arg);
        }

        /// <summary>
        /// 右下角の枠線の種類の変更ルーティングイベント。
        /// </summary>
        public event RoutedPropertyChangedEventHandler<LineType> BottomRightCornerStyleChanged
        {
            add { AddHandler(BottomRightCornerStyleChangedEvent, value); }
            remove { RemoveHandler(BottomRightCornerStyleChangedEvent, value); }
        }

        /// <summary>
        /// 右下角の枠線の種類の変更ルーティングイベント発生する。
        /// </summary>
        protected virtual void OnBottomRightCornerStyleChanged(RoutedPropertyChangedEventArgs<LineType> args)
        {
            RaiseEvent(args);
        }
        #endregion

        #region 内部領域の背景色
        /// <summary>
        /// 内部領域の背景色を識別する依存関係プロパティ。
        /// </summary>
        public static readonly DependencyProperty InnergroundProperty =
            DependencyProperty.Register("Innerground", typeof(Brush), typeof(RichBorder), new FrameworkPropertyMetadata(null, OnInnergroundChanged));

        /// <summary>
        /// 内部領域の背景色を変更ルーティングイベント。
        /// </summary>
        public static readonly RoutedEvent InnergroundChangedEvent = EventManager.RegisterRoutedEvent(
            "InnergroundChanged", RoutingStrategy.Bubble, typeof(RoutedPropertyChangedEventHandler<Brush>), typeof(RichBorder));

        /// <summary>
        /// 内部領域の背景色を取得または設定。
        /// </summary>
        public Brush Innerground
        {
            // Fill for the background path at ZIndex 10. It is null by default, which leaves that
            // path unfilled, while the content is still clipped to the rounded outline.
            get { return (Brush)GetValue(InnergroundProperty); }
            set { SetValue(InnergroundProperty, value); }
        }

        /// <summary>
        /// 内部領域の背景色が変更の場合に呼び出されるメソッド。
        /// </summary>
        private static void OnInnergroundChanged(DependencyObject sender, DependencyPropertyChangedEventArgs args)
        {
            RichBorder owner = (RichBorder)sender;
            // Even a background change rebuilds every border path as well, because DisplayLine has
            // no partial update.
            owner.DisplayLine();
            RoutedPropertyChangedEventArgs<Brush> arg = new RoutedPropertyChangedEventArgs<Brush>((Brush)args.OldValue, (Brush)args.NewValue, InnergroundChangedEvent);
            // Brush is a reference type, so the old value may be null on the first assignment when
            // no value was set before.
            owner.OnInnergroundChanged(arg);
        }

        /// <summary>
        /// 内部領域の背景色の変更ルーティングイベント。
        /// </summary>
        public event RoutedPropertyChangedEventHandler<Brush> InnergroundChanged
        {
            add { AddHandler(InnergroundChangedEvent, value); }
            remove { RemoveHandler(InnergroundChangedEvent, value); }
        }

        /// <summary>
        /// 内部領域の背景色の変更ルーティングイベント発生する。
        /// </summary>
        protected virtual void OnInnergroundChanged(RoutedPropertyChangedEventArgs<Brush> args)
        {
            RaiseEvent(args);
        }
        #endregion

        #region コンテント枠の調整方法
        /// <summary>
        /// 内部のコンテント枠の調整方法を識別する依存関係プロパティ。
        /// </summary>
        public static readonly DependencyProperty ContentFittingProperty =
            DependencyProperty.Register("ContentFitting", typeof(AdjustMode), typeof(RichBorder), new FrameworkPropertyMetadata(AdjustMode.Default, OnContentFittingChanged));

        /// <summary>
        /// 内部のコンテント枠の調整方法を変更ルーティングイベント。
        /// </summary>
        public static readonly RoutedEvent ContentFittingChangedEvent = EventManager.RegisterRoutedEvent(
            "ContentFittingChanged", RoutingStrategy.Bubble, typeof(RoutedPropertyChangedEventHandler<AdjustMode>), typeof(RichBorder));

        /// <summary>
        /// 内部のコンテント枠の調整方法を取得または設定。
        /// </summary>
        public AdjustMode ContentFitting
        {
            // The default AdjustMode.Default falls to the else branch of SetInitContent, which
            // insets the content by cornerSize on each side. Justify and Maximum are the only
            // values checked separately.
            get { return (AdjustMode)GetValue(ContentFittingProperty); }
            set { SetValue(ContentFittingProperty, value); }
        }

        /// <summary>
        /// 内部のコンテント枠の調整方法が変更の場合に呼び出されるメソッド。
        /// </summary>
        private static void OnContentFittingChanged(DependencyObject sender, DependencyPropertyChangedEventArgs args)
        {
            RichBorder owner = (RichBorder)sender;
            // The content is resized and its clip replaced during this redraw, so a change of
            // fitting mode moves the content immediately, provided the size check passes.
            owner.DisplayLine();
            RoutedPropertyChangedEventArgs<AdjustMode> arg = new RoutedPropertyChangedEventArgs<AdjustMode>((AdjustMode)args.OldValue, (AdjustMode)args.NewValue, ContentFittingChangedEvent);
            owner.OnContentFittingChanged(arg);
        }

        /// <summary>
        /// 内部のコンテント枠の調整方法の変更ルーティングイベント。
        /// </summary>
        public event RoutedPropertyChangedEventHandler<AdjustMode> ContentFittingChanged
        {
            add { AddHandler(ContentFittingChangedEvent, value); }
            remove { RemoveHandler(ContentFittingChangedEvent, value); }
        }

        /// <summary>
        /// 内部のコンテント枠の調整方法の変更ルーティングイベント発生する。
        /// </summary>
        protected virtual void OnContentFittingChanged(RoutedPropertyChangedEventArgs<AdjustMode> args)
        {
            RaiseEvent(args);
        }
        #endregion

        #region 最小の角の尺寸
        /// <summary>
        /// 最小の角枠の尺寸を識別する依存関係プロパティ。
        /// </summary>
        public static readonly DependencyProperty MinCornerSizeProperty =
            DependencyProperty.Register("MinCornerSize", typeof(double), typeof(RichBorder), new FrameworkPropertyMetadata(8.0, OnMinCornerSizeChanged));

        /// <summary>
        /// 最小の角枠の尺寸を変更ルーティングイベント。
        /// </summary>
        public static readonly RoutedEvent MinCornerSizeChangedEvent = EventManager.RegisterRoutedEvent(
            "MinCornerSizeChanged", RoutingStrategy.Bubble, typeof(RoutedPropertyChangedEventHandler<double>), typeof(RichBorder));

        /// <summary>
        /// 最小の角枠の尺寸を取得または設定。
        /// </summary>
        public double MinCornerSize
        {
            // Lower bound on cornerSize, default 8.0. It wins over both FixedCornerSize and the
            // 20% rule whenever it is larger.
            get { return (double)GetValue(MinCornerSizeProperty); }
            // No coercion or validation is registered, so zero and negative values are accepted.
            // With a negative MinCornerSize the 20% rule alone decides cornerSize in automatic
            // mode.
            set { SetValue(MinCornerSizeProperty, value); }
        }

        /// <summary>
        /// 最小の角枠の尺寸が変更の場合に呼び出されるメソッド。
        /// </summary>
        private static void OnMinCornerSizeChanged(DependencyObject sender, DependencyPropertyChangedEventArgs args)
        {
            RichBorder owner = (RichBorder)sender;
            owner.DisplayLine();
            RoutedPropertyChangedEventArgs<double> arg = new RoutedPropertyChangedEventArgs<double>((double)args.OldValue, (double)args.NewValue, MinCornerSizeChangedEvent);
            // The event is raised even when cornerSize does not change. For example, raising
            // MinCornerSize from 8 to 9 on a control whose 20% value is 24 leaves cornerSize at
            // 24.
            owner.OnMinCornerSizeChanged(arg);
        }

        /// <summary>
        /// 最小の角枠の尺寸の変更ルーティングイベント。
        /// </summary>
        public event RoutedPropertyChangedEventHandler<double> MinCornerSizeChanged
        {
            add { AddHandler(MinCornerSizeChangedEvent, value); }
            remove { RemoveHandler(MinCornerSizeChangedEvent, value); }
        }

        /// <summary>
        /// 最小の角枠の尺寸の変更ルーティングイベント発生する。
        /// </summary>
        protected virtual void OnMinCornerSizeChanged(RoutedPropertyChangedEventArgs<double> args)
        {
            RaiseEvent(args);
        }
        #endregion

        #region 固定の角の尺寸
        /// <summary>
        /// 固定の角の尺寸を識別する依存関係プロパティ。
        /// </summary>
        public static readonly DependencyProperty FixedCornerSizeProperty =
            DependencyProperty.Register("FixedCornerSize", typeof(double), typeof(RichBorder), new FrameworkPropertyMetadata(0.0, OnFixedCornerSizeChanged));

        /// <summary>
        /// 固定の角の尺寸を変更ルーティングイベント。
        /// </summary>
        public static readonly RoutedEvent FixedCornerSizeChangedEvent = EventManager.RegisterRoutedEvent(
            "FixedCornerSizeChanged", RoutingStrategy.Bubble, typeof(RoutedPropertyChangedEventHandler<double>), typeof(RichBorder));

        /// <summary>
        /// 固定の角の尺寸を取得または設定。
        /// </summary>
        public double FixedCornerSize
        {
            // Zero, the default, means automatic sizing from 20% of the shorter side. Any other
            // value, negative ones included, switches SetInitSize to the larger of MinCornerSize
            // and FixedCornerSize.
            get { return (double)GetValue(FixedCornerSizeProperty); }
            // A FixedCornerSize below MinCornerSize is raised to it: 5 with the default 8 gives a
            // cornerSize of 8.
            set { SetValue(FixedCornerSizeProperty, value); }
        }

        /// <summary>
        /// 固定の角の尺寸が変更の場合に呼び出されるメソッド。
        /// </summary>
        private static void OnFixedCornerSizeChanged(DependencyObject sender, DependencyPropertyChangedEventArgs args)
        {
            RichBorder owner = (RichBorder)sender;
            owner.DisplayLine();
            RoutedPropertyChangedEventArgs<double> arg = new RoutedPropertyChangedEventArgs<double>((double)args.OldValue, (double)args.NewValue, FixedCornerSizeChangedEvent);
            // Handlers receive the property values, not the resulting cornerSize, which may differ
            // because of MinCornerSize.
            owner.OnFixedCornerSizeChanged(arg);
        }

        /// <summary>
        /// 固定の角の尺寸の変更ルーティングイベント。
        /// </summary>
        public event RoutedPropertyChangedEventHandler<double> FixedCornerSizeChanged
        {
            add { AddHandler(FixedCornerSizeChangedEvent, value); }
            remove { RemoveHandler(FixedCornerSizeChangedEvent, value); }
        }

        /// <summary>
        /// 固定の角の尺寸の変更ルーティングイベント発生する。
        /// </summary>
        protected virtual void OnFixedCornerSizeChanged(RoutedPropertyChangedEventArgs<double> args)
        {
            RaiseEvent(args);
        }
        #endregion

        #region 枠線を非表示
        /// <summary>
        /// 枠線を非表示を識別する依存関係プロパティ。
        /// </summary>
        public static readonly DependencyProperty IsDisplayHideProperty =
            DependencyProperty.Register("IsDisplayHide", typeof(bool), typeof(RichBorder), new FrameworkPropertyMetadata(false, OnIsDisplayHideChanged));

        /// <summary>
        /// 枠線を非表示を変更ルーティングイベント。
        /// </summary>
        public static readonly RoutedEvent IsDisplayHideChangedEvent = EventManager.RegisterRoutedEvent(
            "IsDisplayHideChanged", RoutingStrategy.Bubble, typeof(RoutedPropertyChangedEventHandler<bool>), typeof(RichBorder));

        /// <summary>
        /// 枠線を非表示を取得または設定。
        /// </summary>
        public bool IsDisplayHide
        {
            // When true, only the border paths are skipped. The background fill, the content
            // sizing and the clip are still rebuilt.
            get { return (bool)GetValue(IsDisplayHideProperty); }
            set { SetValue(IsDisplayHideProperty, value); }
        }

        /// <summary>
        /// 枠線を非表示が変更の場合に呼び出されるメソッド。
        /// </summary>
        private static void OnIsDisplayHideChanged(DependencyObject sender, DependencyPropertyChangedEventArgs args)
        {
            RichBorder owner = (RichBorder)sender;
            // Turning the flag on removes the existing border, because SetInitContent has already
            // cleared the old paths before CreateBorderPath is skipped. This holds only when
            // DisplayLine gets past its size check.
            owner.DisplayLine();
            RoutedPropertyChangedEventArgs<bool> arg = new RoutedPropertyChangedEventArgs<bool>((bool)args.OldValue, (bool)args.NewValue, IsDisplayHideChangedEvent);
            owner.OnIsDisplayHideChanged(arg);
        }

        /// <summary>
        /// 枠線を非表示を更ルーティングイベント。
        /// </summary>
        public event RoutedPropertyChangedEventHandler<bool> IsDisplayHideChanged
        {
            // Subscribers get the bool before and after the change as OldValue and NewValue.
            add { AddHandler(IsDisplayHideChangedEvent, value); }
            remove { RemoveHandler(IsDisplayHideChangedEvent, value); }
        }

        /// <summary>
        /// 枠線を非表示を更ルーティングイベント発生する。
        /// </summary>
        protected virtual void OnIsDisplayHideChanged(RoutedPropertyChangedEventArgs<bool> args)
        {
            RaiseEvent(args);
        }
        #endregion
        #endregion

        #region 静的コンストラクタ
        /// <summary>
        /// 静的コンストラクタ。
        /// </summary>


        static RichBorder()
        {
            // Points DefaultStyleKey at RichBorder so that WPF looks up the theme style keyed by
            // this type. That style has to supply a template with the two named parts; until one
            // is applied, baseCanvas stays null and nothing is drawn.
            DefaultStyleKeyProperty.OverrideMetadata(typeof(RichBorder), new FrameworkPropertyMetadata(typeof(RichBorder)));
        }
        #endregion

        #region コンストラクタ
        /// <summary>
        /// コンストラクタ。
        /// </summary>
        public RichBorder()
        {
            // Loaded gives the first draw, once the template is in place and layout has produced
            // ActualWidth and ActualHeight.
            Loaded += new RoutedEventHandler(RichBorder_Loaded);
            // SizeChanged is raised from the base OnRenderSizeChanged, which the override below
            // also uses to call DisplayLine, so one resize runs DisplayLine twice with the same
            // sizes.
            SizeChanged += new SizeChangedEventHandler(RichBorder_SizeChanged);
        }
        #endregion

        #region イベント処理メソッド
        /// <summary>
        /// ロードの発生で作動するメソッド。
        /// </summary>
        private void RichBorder_Loaded(object sender, RoutedEventArgs e)
        {
            // Property changes made before loading usually meet a null baseCanvas or zero sizes
            // and return early, so this call draws the frame with whatever values were set by
            // then.
            DisplayLine();
        }

        /// <summary>
        /// 大きさの変更で作動するメソッド。
        /// </summary>
        private void RichBorder_SizeChanged(object sender, SizeChangedEventArgs e)
        {
            // Reads ActualWidth and ActualHeight through DisplayLine rather than e.NewSize. Both
            // are already updated when this event is raised.
            DisplayLine();
        }
        #endregion

        #region オーバーライド実現メソッド
        /// <summary>
        /// テンプレート構成プロセスの実行の終了前に作動するメソッドをオーバーライドし、
        /// コア機能の実行を降ろした後、テンプレートが準備完了するイベントを発行する。
        /// </summary>
        public override void OnApplyTemplate()
        {
            // The base call comes first, so the template's visual tree exists before the named
            // parts are looked up.
            base.OnApplyTemplate();
            // The as cast leaves the field null instead of throwing when the part is missing or of
            // another type. DisplayLine checks only baseCanvas for null, so a template that has
            // the canvas must also have the presenter.
            baseCanvas = GetTemplateChild("PART_CustomCanvas") as Canvas;
            // The presenter is expected to sit on the canvas, since SetInitContent keeps it there
            // while removing every other child.
            baseContent = GetTemplateChild("PART_CustomContent") as ContentPresenter;
        }

        /// <summary>
        /// 大きさの変更プロセスで作動するメソッドをオーバーライドし、
        /// コア機能の実行を降ろした後、大きさの変更イベントを発行する。
        /// </summary>
        protected override void OnRenderSizeChanged(SizeChangedInfo sizeInfo)
        {
            // DisplayLine runs before the base call, which is where SizeChanged is raised, so the
            // frame is rebuilt before any SizeChanged handler runs, including
            // RichBorder_SizeChanged.
            DisplayLine();
            base.OnRenderSizeChanged(sizeInfo);
        }

        /// <summary>
        /// レンダリング過程で作動するメソッドをオーバーライドし、
        /// コア機能の実行を降ろした後、レンダリング実施イベントを発行する。
        /// </summary>
        protected override void OnRender(DrawingContext drawingContext)
        {
            // Nothing is drawn into drawingContext here. The visible frame is made entirely of the
            // canvas's Path children, which this call rebuilds on each render pass.
            DisplayLine();
            base.OnRender(drawingContext);
        }
        #endregion

        #region 線図実現メソッド
        /// <summary>
        /// 線図を実現するメソッド。
        /// </summary>
        public void DisplayLine()
        {
            // cornerSize is computed first because the size check just below compares the
            // control's sides against twice its value.
            SetInitSize();
            // With defaults, a 200x30 control gets a cornerSize of max(8, round(6)) = 8 and
            // passes, since 30 >= 16. A 200x12 control also gets 8 and returns, since 12 < 16. An
            // early return leaves the previous shapes, clip and content size as they were, because
            // clearing happens only in SetInitContent.
            if (baseCanvas == null || ActualHeight < MinHeight || ActualHeight < cornerSize * 2 || ActualWidth < MinWidth || ActualWidth < cornerSize * 2)
            {
                return;
            }
            // Clears the old shapes and sizes the content first, so the new background and border
            // paths are added to a canvas holding only the presenter.
            SetInitContent();
            // The background is rebuilt even when IsDisplayHide is set.
            CreateBackgroundPath();
            if (!IsDisplayHide)
            {
                CreateBorderPath();
            }

        }

        /// <summary>
        /// 図の角の大きさを設置するメソッド。
        /// </summary>
        private void SetInitSize()
        {
            // Only exactly zero selects automatic sizing. The fixed branch does not round, so a
            // FixedCornerSize of 10.5 is used as it is when it exceeds MinCornerSize.
            if (FixedCornerSize != 0)
            {
                cornerSize = (MinCornerSize) > FixedCornerSize ? (MinCornerSize) : FixedCornerSize;
            }
            else
            {
                // Takes 20% of the shorter side. For 300x120 the else branch uses 120 * .2 = 24,
                // and for 80x300 this branch uses 80 * .2 = 16. A square control goes to the else
                // branch and uses its height.
                if (ActualHeight > ActualWidth)
                {
                    cornerSize = (MinCornerSize) > ActualWidth * .2 ? (MinCornerSize) : ActualWidth * .2;
                    // Math.Round with no mode rounds midpoints to the even integer, and it runs
                    // after the MinCornerSize comparison, so a MinCornerSize of 8.4 that wins
                    // becomes 8.
                    cornerSize = Math.Round(cornerSize, 0);
                }
                else
                {
                    cornerSize = (MinCornerSize) > ActualHeight * .2 ? (MinCornerSize) : ActualHeight * .2;
                    cornerSize = Math.Round(cornerSize, 0);
                }
            }
        }

        /// <summary>
        /// 初期コンテントを設置するメソッド。
        /// </summary>
        private void SetInitContent()
        {
            // Walks backwards so that RemoveAt does not shift the indices still to be visited.
            // Every child other than baseContent is removed, including any other element the
            // template placed on the canvas.
            for (int i = baseCanvas.Children.Count - 1; i >= 0; i--)
            {
                if (baseCanvas.Children[i] != baseContent)
                {
                    baseCanvas.Children.RemoveAt(i);
                }
            }
            // Justify shrinks the content by cornerSize/√2 overall and splits that as half on each
            // side. With cornerSize 20 and a 200x100 control, r ≈ 14.14, the content becomes
            // 185.86x85.86 and the margin is about 7.07 all round.
            if (ContentFitting == AdjustMode.Justify)
            {
                double rCornerSize = cornerSize / Math.Sqrt(2);
                baseContent.Height = ActualHeight - rCornerSize;
                baseContent.Width = ActualWidth - rCornerSize;
                // Halved only after Height and Width have used the full value, so the margins on
                // both sides add back up to exactly rCornerSize.
                rCornerSize /= 2;
                baseContent.Margin = new Thickness(rCornerSize, rCornerSize, rCornerSize, rCornerSize);
            }
            else if (ContentFitting == AdjustMode.Maximum)
            {
                // Maximum gives the content the whole control with no inset. The clip still trims
                // the content to the outline, which here shares the presenter's coordinates.
                baseContent.Height = ActualHeight;
                baseContent.Width = ActualWidth;
                baseContent.Margin = new Thickness(0, 0, 0, 0);
            }
            else
            {
                // Default, and any other value, insets by a full corner on every side: a 200x100
                // control with cornerSize 20 leaves 160x60 at margin 20. DisplayLine's guard
                // ensures both sides are at least 2 * cornerSize, so these sizes are never
                // negative.
                baseContent.Height = ActualHeight - cornerSize * 2;
                baseContent.Width = ActualWidth - cornerSize * 2;
                baseContent.Margin = new Thickness(cornerSize, cornerSize, cornerSize, cornerSize);
            }
            // コンテントが FrameworkElement を継承していれば、
            // そのコンテントの高さと幅も、
            // ContentPresenter の高さと幅に合わせて調整する。
            FrameworkElement contentElement = this.Content as FrameworkElement;
            // Overwrites any Width and Height the content had, on every rebuild. Content that is
            // not a FrameworkElement, such as a plain string, is left for the presenter to size.
            if (contentElement != null)
            {
                contentElement.Height = baseContent.Height;
                contentElement.Width = baseContent.Width;
            }
            // The clip is applied in the presenter's own coordinate space but sized from the
            // control's ActualWidth, ActualHeight and cornerSize. The two spaces coincide in
            // Maximum mode.
            baseContent.Clip = CreateClipPath();
            // The control's Content is handed to the presenter after its size and clip are set.
            baseContent.Content = Content;
        }

        /// <summary>
        /// 図形を修正するメソッド。
        /// </summary>
        private PathGeometry CreateClipPath()
        {
            // ContentPresenter コントロールの修正枠図形パスを作成する。
            PathGeometry clip = new PathGeometry();

            // 新しい図形を作成する。
            PathFigure clipFigure = new PathFigure();

            // 左上角の状態
            if (TopLeftCornerStyle == LineType.None)
            {
                // A None top-left corner starts the outline at the true corner (0, 0). Otherwise
                // it starts at (0, cornerSize), where the top-left arc begins.
                clipFigure.StartPoint = new Point(0, 0);
            }
            else
            {
                clipFigure.StartPoint = new Point(0, cornerSize);
            }

            // 各状態部分片を作成し、
            // 図形に追加する。
            PathSegment pathSegment = null;
            // Segments run clockwise: a corner arc, skipped when null for a None corner, then the
            // straight edge to the next corner, four times. Each edge builder already aims at the
            // right endpoint for a square or rounded next corner.
            pathSegment = CreateTopLeftSegment();
            if (pathSegment != null) clipFigure.Segments.Add(pathSegment);
            // The straight-edge builders never return null, so their segments are added without a
            // check.
            clipFigure.Segments.Add(CreateTopSegment());
            pathSegment = CreateTopRightSegment();
            if (pathSegment != null) clipFigure.Segments.Add(pathSegment);
            clipFigure.Segments.Add(CreateRightSegment());
            pathSegment = CreateBottomRightSegment();
            if (pathSegment != null) clipFigure.Segments.Add(pathSegment);
            clipFigure.Segments.Add(CreateBottomSegment());
            pathSegment = CreateBottomLeftSegment();
            if (pathSegment != null) clipFigure.Segments.Add(pathSegment);
            // The final left segment returns to the start point. The figure is not marked closed,
            // but a clip uses the geometry's filled area, which closes the figure implicitly.
            clipFigure.Segments.Add(CreateLeftSegment());
            // 図形の追加を終了する。
            clip.Figures.Add(clipFigure);

            // ContentPresenter 修正枠図形パスを返す。
            return clip;
        }

        /// <summary>
        /// 背景色図形メソッド。
        /// </summary>
        private void CreateBackgroundPath()
        {
            // 背景色を作成し、図形を設定する。
            Path backgroundPath = new Path();
            // 背景色を設定する。
            backgroundPath.Fill = Innerground;

            // Path コントロールの背景色図形パスを作成する。
            PathGeometry backgroundGeometry = new PathGeometry();
            // 新しい図形を作成する。
            PathFigure backGroundFigure = new PathFigure();

            // 左上角の状態
            if (TopLeftCornerStyle == LineType.None)
            {
                // Uses the same start point and segment sequence as CreateClipPath, so the fill
                // and the clipped content share one outline. The sequence is written out in both
                // methods, so an edit to one has to be copied to the other.
                backGroundFigure.StartPoint = new Point(0, 0);
            }
            else
            {
                backGroundFigure.StartPoint = new Point(0, cornerSize);
            }

            // 各状態部分片を作成し、
            // 背景色図形に追加する。
            PathSegment pathSegment = null;
            // All segments are created with isStroked false and the path has no Stroke, so this
            // shape only fills. The border comes from separate Paths at ZIndex 40.
            pathSegment = CreateTopLeftSegment();
            if (pathSegment != null) backGroundFigure.Segments.Add(pathSegment);
            backGroundFigure.Segments.Add(CreateTopSegment());
            pathSegment = CreateTopRightSegment();
            if (pathSegment != null) backGroundFigure.Segments.Add(pathSegment);
            backGroundFigure.Segments.Add(CreateRightSegment());
            pathSegment = CreateBottomRightSegment();
            if (pathSegment != null) backGroundFigure.Segments.Add(pathSegment);
            backGroundFigure.Segments.Add(CreateBottomSegment());
            pathSegment = CreateBottomLeftSegment();
            if (pathSegment != null) backGroundFigure.Segments.Add(pathSegment);
            backGroundFigure.Segments.Add(CreateLeftSegment());
            // 背景色図形メソッドの追加を終了する。
            backgroundGeometry.Figures.Add(backGroundFigure);

            // 背景色図形メソッドを背景色図形に設定する。
            backgroundPath.Data = backgroundGeometry;
            // Z に、背景色図形は最も奥にいてほしいので、数を少なく設置する。
            Panel.SetZIndex(backgroundPath, 10);
            // Canvas 領域に背景色図形を追加する。
            baseCanvas.Children.Add(backgroundPath);
        }

        /// <summary>
        /// 左上角の状態の部分片を作るメソッド。
        /// </summary>
        private ArcSegment CreateTopLeftSegment()
        {
            // Null stands for a square corner. Callers skip it, so the preceding point runs
            // straight on into the next edge.
            if (TopLeftCornerStyle == LineType.None)
            {
                return null;
            }
            else
            {
                // Arc of radius cornerSize from (0, cornerSize) to (cornerSize, 0), using the
                // small arc clockwise, so it bulges outward around the centre (cornerSize,
                // cornerSize). The last false leaves it unstroked.
                return new ArcSegment(new Point(cornerSize, 0), new Size(cornerSize, cornerSize), 0, false, SweepDirection.Clockwise, false);
            }
        }

        /// <summary>
        /// 上横辺の状態の部分片を作るメソッド。
        /// </summary>
        private LineSegment CreateTopSegment()
        {
            // Ends at the top-right corner point itself when that corner is None, otherwise where
            // the top-right arc starts. With width 200 and cornerSize 20 that is x = 180.
            return new LineSegment(new Point(TopRightCornerStyle == LineType.None ? ActualWidth : ActualWidth - cornerSize, 0), false);
        }

        /// <summary>
        /// 右上角の状態の部分片を作るメソッド。
        /// </summary>
        private ArcSegment CreateTopRightSegment()
        {
            if (TopRightCornerStyle == LineType.None)
            {
                return null;
            }
            else
            {
                // Runs from (ActualWidth - cornerSize, 0) to (ActualWidth, cornerSize), clockwise
                // around the centre (ActualWidth - cornerSize, cornerSize).
                return new ArcSegment(new Point(ActualWidth, cornerSize), new Size(cornerSize, cornerSize), 0, false, SweepDirection.Clockwise, false);
            }
        }

        /// <summary>
        /// 右横辺の状態の部分片を作るメソッド。
        /// </summary>
        private LineSegment CreateRightSegment()
        {
            // Stops where the bottom-right arc begins, for example y = 80 for height 100 and
            // cornerSize 20, or runs on to ActualHeight when that corner is square.
            double height = BottomRightCornerStyle == LineType.None ? ActualHeight : (ActualHeight - cornerSize);
            return new LineSegment(new Point(ActualWidth, height), false);
        }

        /// <summary>
        /// 右下角の状態の部分片を作るメソッド。
        /// </summary>
        private ArcSegment CreateBottomRightSegment()
        {
            if (BottomRightCornerStyle == LineType.None)
            {
                return null;
            }
            else
            {
                // Ends on the bottom edge at x = ActualWidth - cornerSize. Starting from the right
                // edge's endpoint, the arc's centre is (ActualWidth - cornerSize, ActualHeight -
                // cornerSize).
                return new ArcSegment(new Point(ActualWidth - cornerSize, ActualHeight), new Size(cornerSize, cornerSize), 0, false, SweepDirection.Clockwise, false);
            }
        }

        /// <summary>
        /// 下横辺の状態の部分片を作るメソッド。
        /// </summary>
        private LineSegment CreateBottomSegment()
        {
            // Targets x = cornerSize, where the bottom-left arc starts, or x = 0 when that corner
            // is square.
            return new LineSegment(new Point(BottomLeftCornerStyle == LineType.None ? 0 : cornerSize, ActualHeight), false);
        }

        /// <summary>
        /// 左下角の状態の部分片を作るメソッド。
        /// </summary>
        private ArcSegment CreateBottomLeftSegment()
        {
            if (BottomLeftCornerStyle == LineType.None)
            {
                return null;
            }
            else
            {
                // Ends on the left edge, one corner radius above the bottom, ready for the left
                // edge segment.
                double y = (ActualHeight - cornerSize);
                return new ArcSegment(new Point(0, y), new Size(cornerSize, cornerSize), 0, false, SweepDirection.Clockwise, false);
            }
        }

        /// <summary>
        /// 左横辺の状態の部分片を作るメソッド。
        /// </summary>
        private LineSegment CreateLeftSegment()
        {
            // Returns to the start point chosen in CreateClipPath and CreateBackgroundPath, which
            // also depends on TopLeftCornerStyle, so the two checks must stay in step.
            double y = TopLeftCornerStyle == LineType.None ? 0 : cornerSize;
            return new LineSegment(new Point(0, y), false);
        }

        /// <summary>
        /// 枠線図形を作るメソッド。
        /// </summary>
        private void CreateBorderPath()
        {
            // Order matters only where pieces overlap. All border paths share ZIndex 40, so later
            // ones, ending with the bottom-left corner, paint over earlier ones, starting with the
            // left edge.
            CreateLeftPath();
            CreateTopLeftPath();
            CreateTopPath();
            CreateTopRightPath();
            CreateRightPath();
            CreateBottomRightPath();
            CreateBottomPath();
            CreateBottomLeftPath();
        }

        /// <summary>
        /// 左上角図形を作るメソッド。
        /// </summary>
        private void CreateTopLeftPath()
        {
            // An arc is drawn only for a rounded corner. A square corner gets no path of its own
            // and relies on the adjacent edges reaching the corner point.
            if (TopLeftCornerStyle == LineType.None)
            {
                return;
            }

            // 枠線を作成し、枠線の形状と図形を設定する。
            Path topLeftCornerBorderPath = new Path();
            // Applies the brush, thickness and dash pattern for TopLeftCornerStyle, the same
            // property that decided this corner is rounded.
            SetLineStyle(topLeftCornerBorderPath, TopLeftCornerBrush, TopLeftCornerStyle);

            // Path コントロールの枠線図形パスを作成する。
            PathGeometry topLeftCornerBorderGeometry = new PathGeometry();
            // 新しい図形を作成する。
            PathFigure topLeftCornerBorderFigure = new PathFigure();
            topLeftCornerBorderFigure.StartPoint = new Point(0, cornerSize);
            // Same arc as CreateTopLeftSegment but with isStroked true, so this one is actually
            // drawn.
            topLeftCornerBorderFigure.Segments.Add(new ArcSegment(new Point(cornerSize, 0), new Size(cornerSize, cornerSize), 0, false, SweepDirection.Clockwise, true));
            // 図形の追加を終了する。
            topLeftCornerBorderGeometry.Figures.Add(topLeftCornerBorderFigure);

            // 枠線図形を枠線に設定する。
            topLeftCornerBorderPath.Data = topLeftCornerBorderGeometry;
            // Z に、枠線図形は最も上にいてほしいので、数を多く設置する。
            Panel.SetZIndex(topLeftCornerBorderPath, 40);
            // Canvas 領域に枠線図形を追加する。
            baseCanvas.Children.Add(topLeftCornerBorderPath);
        }

        /// <summary>
        /// 上横辺図形を作るメソッド。
        /// </summary>
        private void CreateTopPath()
        {
            // Only LineType.None hides the edge. A null brush still adds a path, which draws
            // nothing.
            if (TopLineStyle == LineType.None)
            {
                return;
            }

            // 枠線を作成し、枠線の形状と図形を設定する。
            Path topBorderPath = new Path();
            SetLineStyle(topBorderPath, TopLineBrush, TopLineStyle);

            // Against a square neighbour the line reaches half a stroke beyond the control's edge,
            // so it also covers the square where it crosses the perpendicular edge's stroke.
            // Thick, with width 3, gives leftX = -1.5.
            double leftX = TopLeftCornerStyle == LineType.None ? -topBorderPath.StrokeThickness / 2 : cornerSize;
            // Mirrors leftX on the right: ActualWidth + StrokeThickness / 2 for a square top-right
            // corner, otherwise the arc start ActualWidth - cornerSize.
            double rightX = TopRightCornerStyle == LineType.None ? ActualWidth + topBorderPath.StrokeThickness / 2 : (ActualWidth - cornerSize);

            // Path コントロールのの枠線図形パスを作成する。
            PathGeometry TopBorderGeometry = new PathGeometry();
            // 新しい図形を作成する。
            PathFigure TopBorderFigure = new PathFigure();
            TopBorderFigure.StartPoint = new Point(leftX, 0);
            // Stroked line along y = 0, so half of its thickness lies above the control's top
            // edge.
            TopBorderFigure.Segments.Add(new LineSegment(new Point(rightX, 0), true));
            // 図形の追加を終了する。
            TopBorderGeometry.Figures.Add(TopBorderFigure);

            // 枠線図形を枠線に設定する。
            topBorderPath.Data = TopBorderGeometry;
            // Z に、枠線図形は最も上にいてほしいので、数を多く設置する。
            Panel.SetZIndex(topBorderPath, 40);
            // Canvas 領域に枠線図形を追加する。
            baseCanvas.Children.Add(topBorderPath);
        }

        /// <summary>
        /// 右上角図形を作るメソッド。
        /// </summary>
        private void CreateTopRightPath()
        {
            if (TopRightCornerStyle == LineType.None)
            {
                return;
            }

            // Start of the top-right arc on the top edge, the same x at which CreateTopPath stops
            // when this corner is rounded.
            double rightX = ActualWidth - cornerSize;
            // 枠線を作成し、枠線の形状と図形を設定する。
            Path topRightCornerBorderPath = new Path();
            SetLineStyle(topRightCornerBorderPath, TopRightCornerBrush, TopRightCornerStyle);

            // Path コントロールの枠線図形パスを作成する。
            PathGeometry topRightCornerBorderGeometry = new PathGeometry();
            // 新しい図形を作成する。
            PathFigure topRightCornerBorderFigure = new PathFigure();
            topRightCornerBorderFigure.StartPoint = new Point(rightX, 0);
            // Ends at (ActualWidth, cornerSize), where CreateRightPath starts when this corner is
            // rounded.
            topRightCornerBorderFigure.Segments.Add(new ArcSegment(new Point(ActualWidth, cornerSize), new Size(cornerSize, cornerSize), 0, false, SweepDirection.Clockwise, true));
            // 図形の追加を終了する。
            topRightCornerBorderGeometry.Figures.Add(topRightCornerBorderFigure);

            // 枠線図形を枠線に設定する。
            topRightCornerBorderPath.Data = topRightCornerBorderGeometry;
            // Z に、枠線図形は最も上にいてほしいので、数を多く設置する。
            Panel.SetZIndex(topRightCornerBorderPath, 40);
            // Canvas 領域に枠線図形を追加する。
            baseCanvas.Children.Add(topRightCornerBorderPath);
        }

        /// <summary>
        /// 右横辺図形を作るメソッド。
        /// </summary>
        private void CreateRightPath()
        {
            if (RightLineStyle == LineType.None)
            {
                return;
            }

            // 枠線を作成し、枠線の形状と図形を設定する。
            Path rightBorderPath = new Path();
            SetLineStyle(rightBorderPath, RightLineBrush, RightLineStyle);

            // Top end: half a stroke above y = 0 for a square top-right corner, otherwise
            // cornerSize, where the arc ends.
            double topY = TopRightCornerStyle == LineType.None ? -rightBorderPath.StrokeThickness / 2 : cornerSize;
            // For height 100, cornerSize 20 and a rounded bottom-right corner this is 80. For a
            // square bottom-right corner with the Thick style it is 101.5.
            double bottomY = BottomRightCornerStyle == LineType.None ? ActualHeight + rightBorderPath.StrokeThickness / 2 : (ActualHeight - cornerSize);

            // Path コントロールの枠線図形パスを作成する。
            PathGeometry rightBorderGeometry = new PathGeometry();
            // 新しい図形を作成する。
            PathFigure rightBorderFigure = new PathFigure();
            rightBorderFigure.StartPoint = new Point(ActualWidth, topY);
            // Drawn downward along x = ActualWidth, so the dash pattern starts at the top end.
            rightBorderFigure.Segments.Add(new LineSegment(new Point(ActualWidth, bottomY), true));
            // 図形の追加を終了する。
            rightBorderGeometry.Figures.Add(rightBorderFigure);

            // 枠線図形を枠線に設定する。
            rightBorderPath.Data = rightBorderGeometry;
            // Z に、枠線図形は最も上にいてほしいので、数を多く設置する。
            Panel.SetZIndex(rightBorderPath, 40);
            // Canvas 領域に枠線図形を追加する。
            baseCanvas.Children.Add(rightBorderPath);
        }

        /// <summary>
        /// 右下角図形を作るメソッド。
        /// </summary>
        private void CreateBottomRightPath()
        {
            if (BottomRightCornerStyle == LineType.None)
            {
                return;
            }

            // Arc start on the right edge and arc end on the bottom edge. For a 200x100 control
            // with cornerSize 20 the arc runs from (200, 80) to (180, 100).
            double bottomY = (ActualHeight - cornerSize);
            double rightX = (ActualWidth - cornerSize);

            // 枠線を作成し、枠線の形状と図形を設定する。
            Path bottomRightCornerBorderPath = new Path();
            SetLineStyle(bottomRightCornerBorderPath, BottomRightCornerBrush, BottomRightCornerStyle);

            // Path コントロールの枠線図形パスを作成する。
            PathGeometry bottomRightCornerBorderGeometry = new PathGeometry();
            // 新しい図形を作成する。
            PathFigure bottomRightCornerBorderFigure = new PathFigure();
            bottomRightCornerBorderFigure.StartPoint = new Point(ActualWidth, bottomY);
            // Radius cornerSize with the small clockwise arc, matching CreateBottomRightSegment
            // except that this one is stroked.
            bottomRightCornerBorderFigure.Segments.Add(new ArcSegment(new Point(rightX, ActualHeight), new Size(cornerSize, cornerSize), 0, false, SweepDirection.Clockwise, true));
            // 図形の追加を終了する。
            bottomRightCornerBorderGeometry.Figures.Add(bottomRightCornerBorderFigure);

            // 枠線図形を枠線に設定する。
            bottomRightCornerBorderPath.Data = bottomRightCornerBorderGeometry;
            // Z に、枠線図形は最も上にいてほしいので、数を多く設置する。
            Panel.SetZIndex(bottomRightCornerBorderPath, 40);
            // Canvas 領域に枠線図形を追加する。
            baseCanvas.Children.Add(bottomRightCornerBorderPath);
        }

        /// <summary>
        /// 下横辺図形を作るメソッド。
        /// </summary>
        private void CreateBottomPath()
        {
            if (BottomLineStyle == LineType.None)
            {
                return;
            }

            // 枠線を作成し、枠線の形状と図形を設定する。
            Path bottomBorderPath = new Path();
            SetLineStyle(bottomBorderPath, BottomLineBrush, BottomLineStyle);

            // The endpoints follow the same rule as the top edge: half a stroke past the corner
            // point for a square corner, otherwise the arc's end.
            double rightX = BottomRightCornerStyle == LineType.None ? ActualWidth + bottomBorderPath.StrokeThickness / 2 : (ActualWidth - cornerSize);
            double leftX = BottomLeftCornerStyle == LineType.None ? -bottomBorderPath.StrokeThickness / 2 : cornerSize;

            // Path コントロールの枠線図形パスを作成する。
            PathGeometry bottomBorderGeometry = new PathGeometry();
            // 新しい図形を作成する。
            PathFigure bottomBorderFigure = new PathFigure();
            // The start point sets where the dash pattern begins, so drawing right to left puts
            // the dash phase at the bottom-right end, in the clockwise direction of the outline.
            bottomBorderFigure.StartPoint = new Point(rightX, ActualHeight);
            bottomBorderFigure.Segments.Add(new LineSegment(new Point(leftX, ActualHeight), true));
            // 図形の追加を終了する。
            bottomBorderGeometry.Figures.Add(bottomBorderFigure);

            // 枠線図形を枠線に設定する。
            bottomBorderPath.Data = bottomBorderGeometry;
            // Z に、枠線図形は最も上にいてほしいので、数を多く設置する。
            Panel.SetZIndex(bottomBorderPath, 40);
            // Canvas 領域に枠線図形を追加する。
            baseCanvas.Children.Add(bottomBorderPath);
        }

        /// <summary>
        /// 左下角図形を作るメソッド。
        /// </summary>
        private void CreateBottomLeftPath()
        {
            if (BottomLeftCornerStyle == LineType.None)
            {
                return;
            }

            // rightY holds ActualHeight - cornerSize, the point where this arc meets the left
            // edge.
            double rightY = (ActualHeight - cornerSize);
            // 枠線を作成し、枠線の形状と図形を設定する。
            Path bottomLeftCornerBorderPath = new Path();
            SetLineStyle(bottomLeftCornerBorderPath, BottomLeftCornerBrush, BottomLeftCornerStyle);

            // Path コントロールの枠線図形パスを作成する。
            PathGeometry bottomLeftCornerBorderGeometry = new PathGeometry();
            // 新しい図形を作成する。
            PathFigure bottomLeftCornerBorderFigure = new PathFigure();
            bottomLeftCornerBorderFigure.StartPoint = new Point(cornerSize, ActualHeight);
            // Arc from (cornerSize, ActualHeight) up to (0, ActualHeight - cornerSize), clockwise
            // around (cornerSize, ActualHeight - cornerSize).
            bottomLeftCornerBorderFigure.Segments.Add(new ArcSegment(new Point(0, rightY), new Size(cornerSize, cornerSize), 0, false, SweepDirection.Clockwise, true));
            // 図形の追加を終了する。
            bottomLeftCornerBorderGeometry.Figures.Add(bottomLeftCornerBorderFigure);

            // 枠線図形を枠線に設定する。
            bottomLeftCornerBorderPath.Data = bottomLeftCornerBorderGeometry;
            // Z に、枠線図形は最も上にいてほしいので、数を多く設置する。
            Panel.SetZIndex(bottomLeftCornerBorderPath, 40);
            // Canvas 領域に枠線図形を追加する。
            baseCanvas.Children.Add(bottomLeftCornerBorderPath);
        }

        /// <summary>
        /// 左横辺図形を作るメソッド。
        /// </summary>
        private void CreateLeftPath()
        {
            // A None left edge is skipped even though CreateBorderPath calls this method first.
            // The corner arcs are unaffected.
            if (LeftLineStyle == LineType.None)
            {
                return;
            }

            // 枠線を作成し、枠線の形状と図形を設定する。
            Path leftBorderPath = new Path();
            SetLineStyle(leftBorderPath, LeftLineBrush, LeftLineStyle);

            double topY = TopLeftCornerStyle == LineType.None ? leftBorderPath.StrokeThickness / 2 : cornerSize;
            // The bottom end reaches half a stroke below ActualHeight when the bottom-left corner
            // is square, otherwise it stops at the arc's start, ActualHeight - cornerSize.
            double bottomY = BottomLeftCornerStyle == LineType.None ? ActualHeight + leftBorderPath.StrokeThickness / 2 : (ActualHeight - cornerSize);

            // Path コントロールの枠線図形パスを作成する。
            PathGeometry leftBorderGeometry = new PathGeometry();
            // 新しい図形を作成する。
            PathFigure leftBorderFigure = new PathFigure();
            // Drawn upward from bottomY to topY, following the clockwise outline, so the dash
            // pattern starts at the bottom end.
            leftBorderFigure.StartPoint = new Point(0, bottomY);
            leftBorderFigure.Segments.Add(new LineSegment(new Point(0, topY), true));
            // 図形の追加を終了する。
            leftBorderGeometry.Figures.Add(leftBorderFigure);

            // 枠線図形を枠線に設定する。
            leftBorderPath.Data = leftBorderGeometry;
            // Z に、枠線図形は最も上にいてほしいので、数を多く設置する。
            Panel.SetZIndex(leftBorderPath, 40);
            // Canvas 領域に枠線図形を追加する。
            baseCanvas.Children.Add(leftBorderPath);
        }

        /// <summary>
        /// 枠線別の枠線の種類を設置するメソッド。
        /// </summary>
        private static void SetLineStyle(Shape shape, Brush stroke, LineType style)
        {
            // Only the stroke is meant to be seen; the fill is transparent.
            shape.Fill = Brushes.Transparent;
            shape.Stroke = stroke;
            // Static and stateless: each call configures one freshly created Path, so adding to
            // StrokeDashArray starts from the default empty pattern.
            switch (style)
            {
                case LineType.Dot:
                    shape.StrokeThickness = 1;
                    // Dash and gap lengths are multiples of StrokeThickness. With a thickness of 1
                    // this is 5 on and 5 off before caps are added.
                    shape.StrokeDashArray.Add(5);
                    shape.StrokeDashArray.Add(5);
                    // Square dash caps extend each dash by half the thickness at both ends, so the
                    // visible pattern is about 6 on and 4 off.
                    shape.StrokeDashCap = PenLineCap.Square;
                    break;

                case LineType.Thin:
                    shape.StrokeThickness = 1;
                    // Thin is also dashed: 2 on and 2 off, which the square caps turn into roughly
                    // 3 on and 1 off, giving a fine broken line rather than a solid one.
                    shape.StrokeDashArray.Add(2);
                    shape.StrokeDashArray.Add(2);
                    shape.StrokeDashCap = PenLineCap.Square;
                    break;

                case LineType.Thick:
                    // Thick is the only style with a width other than 1, and it is solid. Its 3
                    // units widen the overhang at square corners to 1.5.
                    shape.StrokeThickness = 3;
                    break;

                default:
                    // Any other LineType value gets a solid line of width 1. None never reaches
                    // this point, because every caller returns earlier for it.
                    shape.StrokeThickness = 1;
                    break;
            }
        }
        #endregion
    }
}
