/*
 * Draws a configurable rounded frame on a templated Canvas and lays a collection of items out in
 * equal columns inside it, with optional vertical dividers between the columns. Each dependency
 * property's change callback calls DisplayLine and then raises a bubbling routed event carrying
 * the old and new values. OnRender and collection-change notifications from InnerContents also
 * call DisplayLine. DisplayLine first derives the shared cornerSize, then removes every canvas
 * child except the content presenter, sizes and clips that presenter, and refills it with a column
 * Grid. It then adds background, border and divider Path shapes to the canvas. The canvas and
 * presenter come from the template in OnApplyTemplate, so nothing is drawn until a template
 * supplying them has been applied.
 */
using System;
using System.Collections;
using System.Collections.Specialized;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Media;
using System.Windows.Shapes;
using Obtato.Elvevio.Domain.Model;
using Obtato.Elvevio.Presentation.UIComponents.Temp;
using Obtato.Elvevio.Presentation.ViewModels.FormEdit.Common.UIComponents;
using Obtato.Elvevio.Presentation.Utility;

namespace Obtato.Elvevio.Presentation.UIComponents
{
	/// <summary>
	/// Each side and corner has its own brush and LineType, so the frame is drawn as separate Path
	/// pieces rather than one stroked outline. A corner whose style is None becomes square, which
	/// also moves where the adjoining sides and the fill and clip outline start and end.
	/// </summary>
	public class StampBorder : Control
	{
		#region メンバー

		/// <summary>
		/// Radius of every corner arc and the inset used for content in the default fitting mode.
		/// SetInitSize recomputes it at the start of each DisplayLine, and every geometry method
		/// reads it, so their results only make sense after that call.
		/// </summary>
		private double cornerSize;
		/// <summary>
		/// Drawing surface taken from the template part PART_CustomCanvas. It is null before
		/// OnApplyTemplate, or when the template has no Canvas of that name, and in that case
		/// DisplayLine draws nothing.
		/// </summary>
		private Canvas baseCanvas;
		/// <summary>
		/// Presenter from PART_CustomContent that hosts the column Grid. SetInitContent keeps it on
		/// the canvas while removing every other child, and resizes, offsets and clips it on each
		/// redraw.
		/// </summary>
		private ContentPresenter baseContent;

		#endregion メンバー

		/// <summary>
		/// Stroke for the top-left corner arc. The default is null, and a Path with a null Stroke
		/// paints no line, so the arc stays invisible until a brush is set, even though
		/// TopLeftCornerStyle defaults to Thin.
		/// </summary>
		public Brush TopLeftCornerBrush
		{
			get { return (Brush)GetValue(TopLeftCornerBrushProperty); }
			set { SetValue(TopLeftCornerBrushProperty, value); }
		}
		public static readonly DependencyProperty TopLeftCornerBrushProperty =
			DependencyProperty.Register(
				"TopLeftCornerBrush",
				typeof(Brush),
				typeof(StampBorder),
				new FrameworkPropertyMetadata(
					null,
					new PropertyChangedCallback(OnTopLeftCornerBrushChanged)
				)
			);
		/// <summary>
		/// Bubbling routed event, so a container higher in the tree can listen for this change on
		/// any StampBorder inside it. Handlers receive the old and new brush.
		/// </summary>
		public static readonly RoutedEvent TopLeftCornerBrushChangedEvent = EventManager.RegisterRoutedEvent(
			"TopLeftCornerBrushChanged",
			RoutingStrategy.Bubble,
			typeof(RoutedPropertyChangedEventHandler<Brush>),
			typeof(StampBorder)
		);
		/// <summary>
		/// WPF calls this only when the effective value actually changes. The redraw happens before
		/// the event is raised, so handlers already see the updated frame. The event args are built
		/// from the raw old and new values.
		/// </summary>
		private static void OnTopLeftCornerBrushChanged(DependencyObject sender, DependencyPropertyChangedEventArgs args)
		{
			StampBorder control = (StampBorder)sender;

			// コントロールにより変更要求された枠線情報に基づいて、表示する枠線の修正を実施する
			control.DisplayLine();

			RoutedPropertyChangedEventArgs<Brush> e = new RoutedPropertyChangedEventArgs<Brush>((Brush)args.OldValue, (Brush)args.NewValue, TopLeftCornerBrushChangedEvent);
			control.OnTopLeftCornerBrushChanged(e);

		}
		public event RoutedPropertyChangedEventHandler<Brush> TopLeftCornerBrushChanged
		{
			add { AddHandler(TopLeftCornerBrushChangedEvent, value); }
			remove { RemoveHandler(TopLeftCornerBrushChangedEvent, value); }
		}
		/// <summary>
		/// Subclasses can override this to react before the event is raised. An override that does
		/// not call the base method suppresses the routed event entirely.
		/// </summary>
		protected virtual void OnTopLeftCornerBrushChanged(RoutedPropertyChangedEventArgs<Brush> args)
		{
			RaiseEvent(args);
		}


		/// <summary>
		/// Stroke for the straight top edge between the two top corners. CreateTopPath uses it only
		/// when TopLineStyle is not None.
		/// </summary>
		public Brush TopLineBrush
		{
			get { return (Brush)GetValue(TopLineBrushProperty); }
			set { SetValue(TopLineBrushProperty, value); }
		}
		public static readonly DependencyProperty TopLineBrushProperty =
			DependencyProperty.Register(
				"TopLineBrush",
				typeof(Brush),
				typeof(StampBorder),
				new FrameworkPropertyMetadata(
					null,
					new PropertyChangedCallback(OnTopLineBrushChanged)
				)
			);
		public static readonly RoutedEvent TopLineBrushChangedEvent = EventManager.RegisterRoutedEvent(
			"TopLineBrushChanged",
			RoutingStrategy.Bubble,
			typeof(RoutedPropertyChangedEventHandler<Brush>),
			typeof(StampBorder)
		);
		private static void OnTopLineBrushChanged(DependencyObject sender, DependencyPropertyChangedEventArgs args)
		{
			StampBorder control = (StampBorder)sender;

			// コントロールにより変更要求された枠線情報に基づいて、表示する枠線の修正を実施する
			control.DisplayLine();

			RoutedPropertyChangedEventArgs<Brush> e = new RoutedPropertyChangedEventArgs<Brush>((Brush)args.OldValue, (Brush)args.NewValue, TopLineBrushChangedEvent);
			control.OnTopLineBrushChanged(e);

		}
		public event RoutedPropertyChangedEventHandler<Brush> TopLineBrushChanged
		{
			add { AddHandler(TopLineBrushChangedEvent, value); }
			remove { RemoveHandler(TopLineBrushChangedEvent, value); }
		}
		protected virtual void OnTopLineBrushChanged(RoutedPropertyChangedEventArgs<Brush> args)
		{
			RaiseEvent(args);
		}


		/// <summary>
		/// Stroke for the top-right corner arc, which CreateTopRightPath draws from (ActualWidth -
		/// cornerSize, 0) to (ActualWidth, cornerSize).
		/// </summary>
		public Brush TopRightCornerBrush
		{
			get { return (Brush)GetValue(TopRightCornerBrushProperty); }
			set { SetValue(TopRightCornerBrushProperty, value); }
		}
		public static readonly DependencyProperty TopRightCornerBrushProperty =
			DependencyProperty.Register(
				"TopRightCornerBrush",
				typeof(Brush),
				typeof(StampBorder),
				new FrameworkPropertyMetadata(
					null,
					new PropertyChangedCallback(OnTopRightCornerBrushChanged)
				)
			);
		public static readonly RoutedEvent TopRightCornerBrushChangedEvent = EventManager.RegisterRoutedEvent(
			"TopRightCornerBrushChanged",
			RoutingStrategy.Bubble,
			typeof(RoutedPropertyChangedEventHandler<Brush>),
			typeof(StampBorder)
		);
		private static void OnTopRightCornerBrushChanged(DependencyObject sender, DependencyPropertyChangedEventArgs args)
		{
			StampBorder control = (StampBorder)sender;

			// コントロールにより変更要求された枠線情報に基づいて、表示する枠線の修正を実施する
			control.DisplayLine();

			RoutedPropertyChangedEventArgs<Brush> e = new RoutedPropertyChangedEventArgs<Brush>((Brush)args.OldValue, (Brush)args.NewValue, TopRightCornerBrushChangedEvent);
			control.OnTopRightCornerBrushChanged(e);

		}
		public event RoutedPropertyChangedEventHandler<Brush> TopRightCornerBrushChanged
		{
			add { AddHandler(TopRightCornerBrushChangedEvent, value); }
			remove { RemoveHandler(TopRightCornerBrushChangedEvent, value); }
		}
		protected virtual void OnTopRightCornerBrushChanged(RoutedPropertyChangedEventArgs<Brush> args)
		{
			RaiseEvent(args);
		}


		/// <summary>
		/// Stroke for the left edge, which CreateLeftPath draws from its bottom end upward.
		/// </summary>
		public Brush LeftLineBrush
		{
			get { return (Brush)GetValue(LeftLineBrushProperty); }
			set { SetValue(LeftLineBrushProperty, value); }
		}
		public static readonly DependencyProperty LeftLineBrushProperty =
			DependencyProperty.Register(
				"LeftLineBrush",
				typeof(Brush),
				typeof(StampBorder),
				new FrameworkPropertyMetadata(
					null,
					new PropertyChangedCallback(OnLeftLineBrushChanged)
				)
			);
		public static readonly RoutedEvent LeftLineBrushChangedEvent = EventManager.RegisterRoutedEvent(
			"LeftLineBrushChanged",
			RoutingStrategy.Bubble,
			typeof(RoutedPropertyChangedEventHandler<Brush>),
			typeof(StampBorder)
		);
		private static void OnLeftLineBrushChanged(DependencyObject sender, DependencyPropertyChangedEventArgs args)
		{
			StampBorder control = (StampBorder)sender;

			// コントロールにより変更要求された枠線情報に基づいて、表示する枠線の修正を実施する
			control.DisplayLine();

			RoutedPropertyChangedEventArgs<Brush> e = new RoutedPropertyChangedEventArgs<Brush>((Brush)args.OldValue, (Brush)args.NewValue, LeftLineBrushChangedEvent);
			control.OnLeftLineBrushChanged(e);

		}
		public event RoutedPropertyChangedEventHandler<Brush> LeftLineBrushChanged
		{
			add { AddHandler(LeftLineBrushChangedEvent, value); }
			remove { RemoveHandler(LeftLineBrushChangedEvent, value); }
		}
		protected virtual void OnLeftLineBrushChanged(RoutedPropertyChangedEventArgs<Brush> args)
		{
			RaiseEvent(args);
		}


		/// <summary>
		/// Stroke for the right edge, drawn along x = ActualWidth between the two right-hand
		/// corners.
		/// </summary>
		public Brush RightLineBrush
		{
			get { return (Brush)GetValue(RightLineBrushProperty); }
			set { SetValue(RightLineBrushProperty, value); }
		}
		public static readonly DependencyProperty RightLineBrushProperty =
			DependencyProperty.Register(
				"RightLineBrush",
				typeof(Brush),
				typeof(StampBorder),
				new FrameworkPropertyMetadata(
					null,
					new PropertyChangedCallback(OnRightLineBrushChanged)
				)
			);
		public static readonly RoutedEvent RightLineBrushChangedEvent = EventManager.RegisterRoutedEvent(
			"RightLineBrushChanged",
			RoutingStrategy.Bubble,
			typeof(RoutedPropertyChangedEventHandler<Brush>),
			typeof(StampBorder)
		);
		private static void OnRightLineBrushChanged(DependencyObject sender, DependencyPropertyChangedEventArgs args)
		{
			StampBorder control = (StampBorder)sender;

			// コントロールにより変更要求された枠線情報に基づいて、表示する枠線の修正を実施する
			control.DisplayLine();

			RoutedPropertyChangedEventArgs<Brush> e = new RoutedPropertyChangedEventArgs<Brush>((Brush)args.OldValue, (Brush)args.NewValue, RightLineBrushChangedEvent);
			control.OnRightLineBrushChanged(e);

		}
		public event RoutedPropertyChangedEventHandler<Brush> RightLineBrushChanged
		{
			add { AddHandler(RightLineBrushChangedEvent, value); }
			remove { RemoveHandler(RightLineBrushChangedEvent, value); }
		}
		protected virtual void OnRightLineBrushChanged(RoutedPropertyChangedEventArgs<Brush> args)
		{
			RaiseEvent(args);
		}


		/// <summary>
		/// Stroke for the bottom-left corner arc, which runs from (cornerSize, ActualHeight) up to
		/// (0, ActualHeight - cornerSize).
		/// </summary>
		public Brush BottomLeftCornerBrush
		{
			get { return (Brush)GetValue(BottomLeftCornerBrushProperty); }
			set { SetValue(BottomLeftCornerBrushProperty, value); }
		}
		public static readonly DependencyProperty BottomLeftCornerBrushProperty =
			DependencyProperty.Register(
				"BottomLeftCornerBrush",
				typeof(Brush),
				typeof(StampBorder),
				new FrameworkPropertyMetadata(
					null,
					new PropertyChangedCallback(OnBottomLeftCornerBrushChanged)
				)
			);
		public static readonly RoutedEvent BottomLeftCornerBrushChangedEvent = EventManager.RegisterRoutedEvent(
			"BottomLeftCornerBrushChanged",
			RoutingStrategy.Bubble,
			typeof(RoutedPropertyChangedEventHandler<Brush>),
			typeof(StampBorder)
		);
		private static void OnBottomLeftCornerBrushChanged(DependencyObject sender, DependencyPropertyChangedEventArgs args)
		{
			StampBorder control = (StampBorder)sender;

			// コントロールにより変更要求された枠線情報に基づいて、表示する枠線の修正を実施する
			control.DisplayLine();

			RoutedPropertyChangedEventArgs<Brush> e = new RoutedPropertyChangedEventArgs<Brush>((Brush)args.OldValue, (Brush)args.NewValue, BottomLeftCornerBrushChangedEvent);
			control.OnBottomLeftCornerBrushChanged(e);

		}
		public event RoutedPropertyChangedEventHandler<Brush> BottomLeftCornerBrushChanged
		{
			add { AddHandler(BottomLeftCornerBrushChangedEvent, value); }
			remove { RemoveHandler(BottomLeftCornerBrushChangedEvent, value); }
		}
		protected virtual void OnBottomLeftCornerBrushChanged(RoutedPropertyChangedEventArgs<Brush> args)
		{
			RaiseEvent(args);
		}


		/// <summary>
		/// Stroke for the bottom edge, drawn from right to left along y = ActualHeight.
		/// </summary>
		public Brush BottomLineBrush
		{
			get { return (Brush)GetValue(BottomLineBrushProperty); }
			set { SetValue(BottomLineBrushProperty, value); }
		}
		public static readonly DependencyProperty BottomLineBrushProperty =
			DependencyProperty.Register(
				"BottomLineBrush",
				typeof(Brush),
				typeof(StampBorder),
				new FrameworkPropertyMetadata(
					null,
					new PropertyChangedCallback(OnBottomLineBrushChanged)
				)
			);
		public static readonly RoutedEvent BottomLineBrushChangedEvent = EventManager.RegisterRoutedEvent(
			"BottomLineBrushChanged",
			RoutingStrategy.Bubble,
			typeof(RoutedPropertyChangedEventHandler<Brush>),
			typeof(StampBorder)
		);
		private static void OnBottomLineBrushChanged(DependencyObject sender, DependencyPropertyChangedEventArgs args)
		{
			StampBorder control = (StampBorder)sender;

			// コントロールにより変更要求された枠線情報に基づいて、表示する枠線の修正を実施する
			control.DisplayLine();

			RoutedPropertyChangedEventArgs<Brush> e = new RoutedPropertyChangedEventArgs<Brush>((Brush)args.OldValue, (Brush)args.NewValue, BottomLineBrushChangedEvent);
			control.OnBottomLineBrushChanged(e);

		}
		public event RoutedPropertyChangedEventHandler<Brush> BottomLineBrushChanged
		{
			add { AddHandler(BottomLineBrushChangedEvent, value); }
			remove { RemoveHandler(BottomLineBrushChangedEvent, value); }
		}
		protected virtual void OnBottomLineBrushChanged(RoutedPropertyChangedEventArgs<Brush> args)
		{
			RaiseEvent(args);
		}


		/// <summary>
		/// Stroke for the bottom-right corner arc, which runs from (ActualWidth, ActualHeight -
		/// cornerSize) to (ActualWidth - cornerSize, ActualHeight).
		/// </summary>
		public Brush BottomRightCornerBrush
		{
			get { return (Brush)GetValue(BottomRightCornerBrushProperty); }
			set { SetValue(BottomRightCornerBrushProperty, value); }
		}
		public static readonly DependencyProperty BottomRightCornerBrushProperty =
			DependencyProperty.Register(
				"BottomRightCornerBrush",
				typeof(Brush),
				typeof(StampBorder),
				new FrameworkPropertyMetadata(
					null,
					new PropertyChangedCallback(OnBottomRightCornerBrushChanged)
				)
			);
		public static readonly RoutedEvent BottomRightCornerBrushChangedEvent = EventManager.RegisterRoutedEvent(
			"BottomRightCornerBrushChanged",
			RoutingStrategy.Bubble,
			typeof(RoutedPropertyChangedEventHandler<Brush>),
			typeof(StampBorder)
		);
		private static void OnBottomRightCornerBrushChanged(DependencyObject sender, DependencyPropertyChangedEventArgs args)
		{
			StampBorder control = (StampBorder)sender;

			// コントロールにより変更要求された枠線情報に基づいて、表示する枠線の修正を実施する
			control.DisplayLine();

			RoutedPropertyChangedEventArgs<Brush> e = new RoutedPropertyChangedEventArgs<Brush>((Brush)args.OldValue, (Brush)args.NewValue, BottomRightCornerBrushChangedEvent);
			control.OnBottomRightCornerBrushChanged(e);

		}
		public event RoutedPropertyChangedEventHandler<Brush> BottomRightCornerBrushChanged
		{
			add { AddHandler(BottomRightCornerBrushChangedEvent, value); }
			remove { RemoveHandler(BottomRightCornerBrushChangedEvent, value); }
		}
		protected virtual void OnBottomRightCornerBrushChanged(RoutedPropertyChangedEventArgs<Brush> args)
		{
			RaiseEvent(args);
		}


		/// <summary>
		/// Stroke shared by every vertical divider between columns. It is only used when
		/// InnerLineStyle is not None and ColumnsCount is at least 2.
		/// </summary>
		public Brush InnerLineBrush
		{
			get { return (Brush)GetValue(InnerLineBrushProperty); }
			set { SetValue(InnerLineBrushProperty, value); }
		}
		public static readonly DependencyProperty InnerLineBrushProperty =
			DependencyProperty.Register(
				"InnerLineBrush",
				typeof(Brush),
				typeof(StampBorder),
				new FrameworkPropertyMetadata(
					null,
					new PropertyChangedCallback(OnInnerLineBrushChanged)
				)
			);
		public static readonly RoutedEvent InnerLineBrushChangedEvent = EventManager.RegisterRoutedEvent(
			"InnerLineBrushChanged",
			RoutingStrategy.Bubble,
			typeof(RoutedPropertyChangedEventHandler<Brush>),
			typeof(StampBorder)
		);
		private static void OnInnerLineBrushChanged(DependencyObject sender, DependencyPropertyChangedEventArgs args)
		{
			StampBorder control = (StampBorder)sender;

			// コントロールにより変更要求された枠線情報に基づいて、表示する枠線の修正を実施する
			control.DisplayLine();

			RoutedPropertyChangedEventArgs<Brush> e = new RoutedPropertyChangedEventArgs<Brush>((Brush)args.OldValue, (Brush)args.NewValue, InnerLineBrushChangedEvent);
			control.OnInnerLineBrushChanged(e);

		}
		public event RoutedPropertyChangedEventHandler<Brush> InnerLineBrushChanged
		{
			add { AddHandler(InnerLineBrushChangedEvent, value); }
			remove { RemoveHandler(InnerLineBrushChangedEvent, value); }
		}
		protected virtual void OnInnerLineBrushChanged(RoutedPropertyChangedEventArgs<Brush> args)
		{
			RaiseEvent(args);
		}

		/// <summary>
		/// Besides choosing how the top-left arc is stroked, None removes that arc from the fill
		/// and clip outline. The outline then starts at (0, 0) instead of (0, cornerSize), and the
		/// top and left edges run all the way to the corner point.
		/// </summary>
		public LineType TopLeftCornerStyle
		{
			get { return (LineType)GetValue(TopLeftCornerStyleProperty); }
			set { SetValue(TopLeftCornerStyleProperty, value); }
		}
		/// <summary>
		/// Thin is the default for every corner and side, so a fresh control has an outline with
		/// all four arcs.
		/// </summary>
		public static readonly DependencyProperty TopLeftCornerStyleProperty =
			DependencyProperty.Register(
				"TopLeftCornerStyle",
				typeof(LineType),
				typeof(StampBorder),
				new FrameworkPropertyMetadata(
					LineType.Thin,
					new PropertyChangedCallback(OnTopLeftCornerStyleChanged)
				)
			);
		public static readonly RoutedEvent TopLeftCornerStyleChangedEvent = EventManager.RegisterRoutedEvent(
			"TopLeftCornerStyleChanged",
			RoutingStrategy.Bubble,
			typeof(RoutedPropertyChangedEventHandler<LineType>),
			typeof(StampBorder)
		);
		private static void OnTopLeftCornerStyleChanged(DependencyObject sender, DependencyPropertyChangedEventArgs args)
		{
			StampBorder control = (StampBorder)sender;

			// コントロールにより変更要求された枠線情報に基づいて、表示する枠線の修正を実施する
			control.DisplayLine();

			RoutedPropertyChangedEventArgs<LineType> e = new RoutedPropertyChangedEventArgs<LineType>((LineType)args.OldValue, (LineType)args.NewValue, TopLeftCornerStyleChangedEvent);
			control.OnTopLeftCornerStyleChanged(e);

		}
		public event RoutedPropertyChangedEventHandler<LineType> TopLeftCornerStyleChanged
		{
			add { AddHandler(TopLeftCornerStyleChangedEvent, value); }
			remove { RemoveHandler(TopLeftCornerStyleChangedEvent, value); }
		}
		protected virtual void OnTopLeftCornerStyleChanged(RoutedPropertyChangedEventArgs<LineType> args)
		{
			RaiseEvent(args);
		}


		/// <summary>
		/// None skips only the top edge stroke. The background fill and the clip still follow the
		/// top edge, because their outline depends on the corner styles alone. CreateInnerLine also
		/// reads this value: a Thick top edge starts the dividers 1.5 units above y = 0 instead of
		/// 0.5.
		/// </summary>
		public LineType TopLineStyle
		{
			get { return (LineType)GetValue(TopLineStyleProperty); }
			set { SetValue(TopLineStyleProperty, value); }
		}
		public static readonly DependencyProperty TopLineStyleProperty =
			DependencyProperty.Register(
				"TopLineStyle",
				typeof(LineType),
				typeof(StampBorder),
				new FrameworkPropertyMetadata(
					LineType.Thin,
					new PropertyChangedCallback(OnTopLineStyleChanged)
				)
			);
		public static readonly RoutedEvent TopLineStyleChangedEvent = EventManager.RegisterRoutedEvent(
			"TopLineStyleChanged",
			RoutingStrategy.Bubble,
			typeof(RoutedPropertyChangedEventHandler<LineType>),
			typeof(StampBorder)
		);
		private static void OnTopLineStyleChanged(DependencyObject sender, DependencyPropertyChangedEventArgs args)
		{
			StampBorder control = (StampBorder)sender;

			// コントロールにより変更要求された枠線情報に基づいて、表示する枠線の修正を実施する
			control.DisplayLine();

			RoutedPropertyChangedEventArgs<LineType> e = new RoutedPropertyChangedEventArgs<LineType>((LineType)args.OldValue, (LineType)args.NewValue, TopLineStyleChangedEvent);
			control.OnTopLineStyleChanged(e);

		}
		public event RoutedPropertyChangedEventHandler<LineType> TopLineStyleChanged
		{
			add { AddHandler(TopLineStyleChangedEvent, value); }
			remove { RemoveHandler(TopLineStyleChangedEvent, value); }
		}
		protected virtual void OnTopLineStyleChanged(RoutedPropertyChangedEventArgs<LineType> args)
		{
			RaiseEvent(args);
		}


		/// <summary>
		/// None makes both the top edge and the right edge reach the top-right corner point, and
		/// removes the arc there from the fill and clip outline.
		/// </summary>
		public LineType TopRightCornerStyle
		{
			get { return (LineType)GetValue(TopRightCornerStyleProperty); }
			set { SetValue(TopRightCornerStyleProperty, value); }
		}
		public static readonly DependencyProperty TopRightCornerStyleProperty =
			DependencyProperty.Register(
				"TopRightCornerStyle",
				typeof(LineType),
				typeof(StampBorder),
				new FrameworkPropertyMetadata(
					LineType.Thin,
					new PropertyChangedCallback(OnTopRightCornerStyleChanged)
				)
			);
		public static readonly RoutedEvent TopRightCornerStyleChangedEvent = EventManager.RegisterRoutedEvent(
			"TopRightCornerStyleChanged",
			RoutingStrategy.Bubble,
			typeof(RoutedPropertyChangedEventHandler<LineType>),
			typeof(StampBorder)
		);
		private static void OnTopRightCornerStyleChanged(DependencyObject sender, DependencyPropertyChangedEventArgs args)
		{
			StampBorder control = (StampBorder)sender;

			// コントロールにより変更要求された枠線情報に基づいて、表示する枠線の修正を実施する
			control.DisplayLine();

			RoutedPropertyChangedEventArgs<LineType> e = new RoutedPropertyChangedEventArgs<LineType>((LineType)args.OldValue, (LineType)args.NewValue, TopRightCornerStyleChangedEvent);
			control.OnTopRightCornerStyleChanged(e);

		}
		public event RoutedPropertyChangedEventHandler<LineType> TopRightCornerStyleChanged
		{
			add { AddHandler(TopRightCornerStyleChangedEvent, value); }
			remove { RemoveHandler(TopRightCornerStyleChangedEvent, value); }
		}
		protected virtual void OnTopRightCornerStyleChanged(RoutedPropertyChangedEventArgs<LineType> args)
		{
			RaiseEvent(args);
		}


		public LineType LeftLineStyle
		{
			get { return (LineType)GetValue(LeftLineStyleProperty); }
			set { SetValue(LeftLineStyleProperty, value); }
		}
		public static readonly DependencyProperty LeftLineStyleProperty =
			DependencyProperty.Register(
				"LeftLineStyle",
				typeof(LineType),
				typeof(StampBorder),
				new FrameworkPropertyMetadata(
					LineType.Thin,
					new PropertyChangedCallback(OnLeftLineStyleChanged)
				)
			);
		public static readonly RoutedEvent LeftLineStyleChangedEvent = EventManager.RegisterRoutedEvent(
			"LeftLineStyleChanged",
			RoutingStrategy.Bubble,
			typeof(RoutedPropertyChangedEventHandler<LineType>),
			typeof(StampBorder)
		);
		private static void OnLeftLineStyleChanged(DependencyObject sender, DependencyPropertyChangedEventArgs args)
		{
			StampBorder control = (StampBorder)sender;

			// コントロールにより変更要求された枠線情報に基づいて、表示する枠線の修正を実施する
			control.DisplayLine();

			RoutedPropertyChangedEventArgs<LineType> e = new RoutedPropertyChangedEventArgs<LineType>((LineType)args.OldValue, (LineType)args.NewValue, LeftLineStyleChangedEvent);
			control.OnLeftLineStyleChanged(e);

		}
		public event RoutedPropertyChangedEventHandler<LineType> LeftLineStyleChanged
		{
			add { AddHandler(LeftLineStyleChangedEvent, value); }
			remove { RemoveHandler(LeftLineStyleChangedEvent, value); }
		}
		protected virtual void OnLeftLineStyleChanged(RoutedPropertyChangedEventArgs<LineType> args)
		{
			RaiseEvent(args);
		}


		/// <summary>
		/// Controls only the right edge stroke. Where the right edge ends is decided by
		/// TopRightCornerStyle and BottomRightCornerStyle, not by this value.
		/// </summary>
		public LineType RightLineStyle
		{
			get { return (LineType)GetValue(RightLineStyleProperty); }
			set { SetValue(RightLineStyleProperty, value); }
		}
		public static readonly DependencyProperty RightLineStyleProperty =
			DependencyProperty.Register(
				"RightLineStyle",
				typeof(LineType),
				typeof(StampBorder),
				new FrameworkPropertyMetadata(
					LineType.Thin,
					new PropertyChangedCallback(OnRightLineStyleChanged)
				)
			);
		public static readonly RoutedEvent RightLineStyleChangedEvent = EventManager.RegisterRoutedEvent(
			"RightLineStyleChanged",
			RoutingStrategy.Bubble,
			typeof(RoutedPropertyChangedEventHandler<LineType>),
			typeof(StampBorder)
		);
		private static void OnRightLineStyleChanged(DependencyObject sender, DependencyPropertyChangedEventArgs args)
		{
			StampBorder control = (StampBorder)sender;

			// コントロールにより変更要求された枠線情報に基づいて、表示する枠線の修正を実施する
			control.DisplayLine();

			RoutedPropertyChangedEventArgs<LineType> e = new RoutedPropertyChangedEventArgs<LineType>((LineType)args.OldValue, (LineType)args.NewValue, RightLineStyleChangedEvent);
			control.OnRightLineStyleChanged(e);

		}
		public event RoutedPropertyChangedEventHandler<LineType> RightLineStyleChanged
		{
			add { AddHandler(RightLineStyleChangedEvent, value); }
			remove { RemoveHandler(RightLineStyleChangedEvent, value); }
		}
		protected virtual void OnRightLineStyleChanged(RoutedPropertyChangedEventArgs<LineType> args)
		{
			RaiseEvent(args);
		}


		/// <summary>
		/// None squares off the bottom-left corner for the fill, the clip, the bottom edge and the
		/// left edge alike.
		/// </summary>
		public LineType BottomLeftCornerStyle
		{
			get { return (LineType)GetValue(BottomLeftCornerStyleProperty); }
			set { SetValue(BottomLeftCornerStyleProperty, value); }
		}
		public static readonly DependencyProperty BottomLeftCornerStyleProperty =
			DependencyProperty.Register(
				"BottomLeftCornerStyle",
				typeof(LineType),
				typeof(StampBorder),
				new FrameworkPropertyMetadata(
					LineType.Thin,
					new PropertyChangedCallback(OnBottomLeftCornerStyleChanged)
				)
			);
		public static readonly RoutedEvent BottomLeftCornerStyleChangedEvent = EventManager.RegisterRoutedEvent(
			"BottomLeftCornerStyleChanged",
			RoutingStrategy.Bubble,
			typeof(RoutedPropertyChangedEventHandler<LineType>),
			typeof(StampBorder)
		);
		private static void OnBottomLeftCornerStyleChanged(DependencyObject sender, DependencyPropertyChangedEventArgs args)
		{
			StampBorder control = (StampBorder)sender;

			// コントロールにより変更要求された枠線情報に基づいて、表示する枠線の修正を実施する
			control.DisplayLine();

			RoutedPropertyChangedEventArgs<LineType> e = new RoutedPropertyChangedEventArgs<LineType>((LineType)args.OldValue, (LineType)args.NewValue, BottomLeftCornerStyleChangedEvent);
			control.OnBottomLeftCornerStyleChanged(e);

		}
		public event RoutedPropertyChangedEventHandler<LineType> BottomLeftCornerStyleChanged
		{
			add { AddHandler(BottomLeftCornerStyleChangedEvent, value); }
			remove { RemoveHandler(BottomLeftCornerStyleChangedEvent, value); }
		}
		protected virtual void OnBottomLeftCornerStyleChanged(RoutedPropertyChangedEventArgs<LineType> args)
		{
			RaiseEvent(args);
		}


		/// <summary>
		/// CreateInnerLine also reads this value: a Thick bottom edge makes the dividers end 1.5
		/// units below ActualHeight instead of 0.5, reaching the outer edge of that 3-unit stroke.
		/// </summary>
		public LineType BottomLineStyle
		{
			get { return (LineType)GetValue(BottomLineStyleProperty); }
			set { SetValue(BottomLineStyleProperty, value); }
		}
		public static readonly DependencyProperty BottomLineStyleProperty =
			DependencyProperty.Register(
				"BottomLineStyle",
				typeof(LineType),
				typeof(StampBorder),
				new FrameworkPropertyMetadata(
					LineType.Thin,
					new PropertyChangedCallback(OnBottomLineStyleChanged)
				)
			);
		public static readonly RoutedEvent BottomLineStyleChangedEvent = EventManager.RegisterRoutedEvent(
			"BottomLineStyleChanged",
			RoutingStrategy.Bubble,
			typeof(RoutedPropertyChangedEventHandler<LineType>),
			typeof(StampBorder)
		);
		private static void OnBottomLineStyleChanged(DependencyObject sender, DependencyPropertyChangedEventArgs args)
		{
			StampBorder control = (StampBorder)sender;

			// コントロールにより変更要求された枠線情報に基づいて、表示する枠線の修正を実施する
			control.DisplayLine();

			RoutedPropertyChangedEventArgs<LineType> e = new RoutedPropertyChangedEventArgs<LineType>((LineType)args.OldValue, (LineType)args.NewValue, BottomLineStyleChangedEvent);
			control.OnBottomLineStyleChanged(e);

		}
		public event RoutedPropertyChangedEventHandler<LineType> BottomLineStyleChanged
		{
			add { AddHandler(BottomLineStyleChangedEvent, value); }
			remove { RemoveHandler(BottomLineStyleChangedEvent, value); }
		}
		protected virtual void OnBottomLineStyleChanged(RoutedPropertyChangedEventArgs<LineType> args)
		{
			RaiseEvent(args);
		}


		/// <summary>
		/// None removes the bottom-right arc and extends both the right edge and the bottom edge to
		/// (ActualWidth, ActualHeight).
		/// </summary>
		public LineType BottomRightCornerStyle
		{
			get { return (LineType)GetValue(BottomRightCornerStyleProperty); }
			set { SetValue(BottomRightCornerStyleProperty, value); }
		}
		public static readonly DependencyProperty BottomRightCornerStyleProperty =
			DependencyProperty.Register(
				"BottomRightCornerStyle",
				typeof(LineType),
				typeof(StampBorder),
				new FrameworkPropertyMetadata(
					LineType.Thin,
					new PropertyChangedCallback(OnBottomRightCornerStyleChanged)
				)
			);
		public static readonly RoutedEvent BottomRightCornerStyleChangedEvent = EventManager.RegisterRoutedEvent(
			"BottomRightCornerStyleChanged",
			RoutingStrategy.Bubble,
			typeof(RoutedPropertyChangedEventHandler<LineType>),
			typeof(StampBorder)
		);
		private static void OnBottomRightCornerStyleChanged(DependencyObject sender, DependencyPropertyChangedEventArgs args)
		{
			StampBorder control = (StampBorder)sender;

			// コントロールにより変更要求された枠線情報に基づいて、表示する枠線の修正を実施する
			control.DisplayLine();

			RoutedPropertyChangedEventArgs<LineType> e = new RoutedPropertyChangedEventArgs<LineType>((LineType)args.OldValue, (LineType)args.NewValue, BottomRightCornerStyleChangedEvent);
			control.OnBottomRightCornerStyleChanged(e);

		}
		public event RoutedPropertyChangedEventHandler<LineType> BottomRightCornerStyleChanged
		{
			add { AddHandler(BottomRightCornerStyleChangedEvent, value); }
			remove { RemoveHandler(BottomRightCornerStyleChangedEvent, value); }
		}
		protected virtual void OnBottomRightCornerStyleChanged(RoutedPropertyChangedEventArgs<LineType> args)
		{
			RaiseEvent(args);
		}


		/// <summary>
		/// Unlike the other styles, this one defaults to None, so no column dividers are drawn
		/// unless a style is set.
		/// </summary>
		public LineType InnerLineStyle
		{
			get { return (LineType)GetValue(InnerLineStyleProperty); }
			set { SetValue(InnerLineStyleProperty, value); }
		}
		public static readonly DependencyProperty InnerLineStyleProperty =
			DependencyProperty.Register(
				"InnerLineStyle",
				typeof(LineType),
				typeof(StampBorder),
				new FrameworkPropertyMetadata(
					LineType.None,
					new PropertyChangedCallback(OnInnerLineStyleChanged)
				)
			);
		public static readonly RoutedEvent InnerLineStyleChangedEvent = EventManager.RegisterRoutedEvent(
			"InnerLineStyleChanged",
			RoutingStrategy.Bubble,
			typeof(RoutedPropertyChangedEventHandler<LineType>),
			typeof(StampBorder)
		);
		private static void OnInnerLineStyleChanged(DependencyObject sender, DependencyPropertyChangedEventArgs args)
		{
			StampBorder control = (StampBorder)sender;

			// コントロールにより変更要求された枠線情報に基づいて、表示する枠線の修正を実施する
			control.DisplayLine();

			RoutedPropertyChangedEventArgs<LineType> e = new RoutedPropertyChangedEventArgs<LineType>((LineType)args.OldValue, (LineType)args.NewValue, InnerLineStyleChangedEvent);
			control.OnInnerLineStyleChanged(e);

		}
		public event RoutedPropertyChangedEventHandler<LineType> InnerLineStyleChanged
		{
			add { AddHandler(InnerLineStyleChangedEvent, value); }
			remove { RemoveHandler(InnerLineStyleChangedEvent, value); }
		}
		protected virtual void OnInnerLineStyleChanged(RoutedPropertyChangedEventArgs<LineType> args)
		{
			RaiseEvent(args);
		}

		/// <summary>
		/// Fill of the background Path, which follows the same outline as the content clip. Null
		/// leaves the inside unpainted.
		/// </summary>
		public Brush Innerground
		{
			get { return (Brush)GetValue(InnergroundProperty); }
			set { SetValue(InnergroundProperty, value); }
		}
		public static readonly DependencyProperty InnergroundProperty =
			DependencyProperty.Register(
				"Innerground",
				typeof(Brush),
				typeof(StampBorder),
				new FrameworkPropertyMetadata(
					null,
					new PropertyChangedCallback(OnInnergroundChanged)
				)
			);
		public static readonly RoutedEvent InnergroundChangedEvent = EventManager.RegisterRoutedEvent(
			"InnergroundChanged",
			RoutingStrategy.Bubble,
			typeof(RoutedPropertyChangedEventHandler<Brush>),
			typeof(StampBorder)
		);
		private static void OnInnergroundChanged(DependencyObject sender, DependencyPropertyChangedEventArgs args)
		{
			StampBorder control = (StampBorder)sender;

			// コントロールにより変更要求された枠線情報に基づいて、表示する枠線の修正を実施する
			control.DisplayLine();

			RoutedPropertyChangedEventArgs<Brush> e = new RoutedPropertyChangedEventArgs<Brush>((Brush)args.OldValue, (Brush)args.NewValue, InnergroundChangedEvent);
			control.OnInnergroundChanged(e);

		}
		public event RoutedPropertyChangedEventHandler<Brush> InnergroundChanged
		{
			add { AddHandler(InnergroundChangedEvent, value); }
			remove { RemoveHandler(InnergroundChangedEvent, value); }
		}
		protected virtual void OnInnergroundChanged(RoutedPropertyChangedEventArgs<Brush> args)
		{
			RaiseEvent(args);
		}

		/// <summary>
		/// Chooses how PART_CustomContent is sized inside the frame in SetInitContent. Justify and
		/// Maximum have their own branches, and any other value, including the default, insets the
		/// content by cornerSize on every side.
		/// </summary>
		public Temp.RichBorder.AdjustMode ContentFitting
		{
			get { return (Temp.RichBorder.AdjustMode)GetValue(ContentFittingProperty); }
			set { SetValue(ContentFittingProperty, value); }
		}
		public static readonly DependencyProperty ContentFittingProperty =
			DependencyProperty.Register(
				"ContentFitting",
				typeof(Temp.RichBorder.AdjustMode),
				typeof(StampBorder),
				new FrameworkPropertyMetadata(
					Temp.RichBorder.AdjustMode.Default,
					new PropertyChangedCallback(OnContentFittingChanged)
				)
			);
		public static readonly RoutedEvent ContentFittingChangedEvent = EventManager.RegisterRoutedEvent(
			"ContentFittingChanged",
			RoutingStrategy.Bubble,
			typeof(RoutedPropertyChangedEventHandler<Temp.RichBorder.AdjustMode>),
			typeof(StampBorder)
		);
		private static void OnContentFittingChanged(DependencyObject sender, DependencyPropertyChangedEventArgs args)
		{
			StampBorder control = (StampBorder)sender;

			// コントロールにより変更要求された枠線情報に基づいて、表示する枠線の修正を実施する
			control.DisplayLine();

			RoutedPropertyChangedEventArgs<Temp.RichBorder.AdjustMode> e = new RoutedPropertyChangedEventArgs<Temp.RichBorder.AdjustMode>((Temp.RichBorder.AdjustMode)args.OldValue, (Temp.RichBorder.AdjustMode)args.NewValue, ContentFittingChangedEvent);
			control.OnContentFittingChanged(e);

		}
		public event RoutedPropertyChangedEventHandler<Temp.RichBorder.AdjustMode> ContentFittingChanged
		{
			add { AddHandler(ContentFittingChangedEvent, value); }
			remove { RemoveHandler(ContentFittingChangedEvent, value); }
		}
		protected virtual void OnContentFittingChanged(RoutedPropertyChangedEventArgs<Temp.RichBorder.AdjustMode> args)
		{
			RaiseEvent(args);
		}

		/// <summary>
		/// Lower bound for cornerSize. With the default 8.0, a control whose shorter side is under
		/// 40 still gets 8-unit corners: for a 30 x 30 control, 20% of 30 is 6, which is raised to
		/// 8.
		/// </summary>
		public double MinCornerSize
		{
			get { return (double)GetValue(MinCornerSizeProperty); }
			set { SetValue(MinCornerSizeProperty, value); }
		}
		public static readonly DependencyProperty MinCornerSizeProperty =
			DependencyProperty.Register(
				"MinCornerSize",
				typeof(double),
				typeof(StampBorder),
				new FrameworkPropertyMetadata(
					8.0,
					new PropertyChangedCallback(OnMinCornerSizeChanged)
				)
			);
		public static readonly RoutedEvent MinCornerSizeChangedEvent = EventManager.RegisterRoutedEvent(
			"MinCornerSizeChanged",
			RoutingStrategy.Bubble,
			typeof(RoutedPropertyChangedEventHandler<double>),
			typeof(StampBorder)
		);
		private static void OnMinCornerSizeChanged(DependencyObject sender, DependencyPropertyChangedEventArgs args)
		{
			StampBorder control = (StampBorder)sender;

			// コントロールにより変更要求された枠線情報に基づいて、表示する枠線の修正を実施する
			control.DisplayLine();

			RoutedPropertyChangedEventArgs<double> e = new RoutedPropertyChangedEventArgs<double>((double)args.OldValue, (double)args.NewValue, MinCornerSizeChangedEvent);
			control.OnMinCornerSizeChanged(e);

		}
		public event RoutedPropertyChangedEventHandler<double> MinCornerSizeChanged
		{
			add { AddHandler(MinCornerSizeChangedEvent, value); }
			remove { RemoveHandler(MinCornerSizeChangedEvent, value); }
		}
		protected virtual void OnMinCornerSizeChanged(RoutedPropertyChangedEventArgs<double> args)
		{
			RaiseEvent(args);
		}

		/// <summary>
		/// Zero, the default, means the corner size is derived from the control's size. Any
		/// non-zero value is used directly, never below MinCornerSize, and it is not rounded.
		/// </summary>
		public double FixedCornerSize
		{
			get { return (double)GetValue(FixedCornerSizeProperty); }
			set { SetValue(FixedCornerSizeProperty, value); }
		}
		public static readonly DependencyProperty FixedCornerSizeProperty =
			DependencyProperty.Register(
				"FixedCornerSize",
				typeof(double),
				typeof(StampBorder),
				new FrameworkPropertyMetadata(
					0.0,
					new PropertyChangedCallback(OnFixedCornerSizeChanged)
				)
			);
		public static readonly RoutedEvent FixedCornerSizeChangedEvent = EventManager.RegisterRoutedEvent(
			"FixedCornerSizeChanged",
			RoutingStrategy.Bubble,
			typeof(RoutedPropertyChangedEventHandler<double>),
			typeof(StampBorder)
		);
		private static void OnFixedCornerSizeChanged(DependencyObject sender, DependencyPropertyChangedEventArgs args)
		{
			StampBorder control = (StampBorder)sender;

			// コントロールにより変更要求された枠線情報に基づいて、表示する枠線の修正を実施する
			control.DisplayLine();

			RoutedPropertyChangedEventArgs<double> e = new RoutedPropertyChangedEventArgs<double>((double)args.OldValue, (double)args.NewValue, FixedCornerSizeChangedEvent);
			control.OnFixedCornerSizeChanged(e);

		}
		public event RoutedPropertyChangedEventHandler<double> FixedCornerSizeChanged
		{
			add { AddHandler(FixedCornerSizeChangedEvent, value); }
			remove { RemoveHandler(FixedCornerSizeChangedEvent, value); }
		}
		protected virtual void OnFixedCornerSizeChanged(RoutedPropertyChangedEventArgs<double> args)
		{
			RaiseEvent(args);
		}

		/// <summary>
		/// Number of columns. DisplayLine stops before touching the canvas when this is below 1 or
		/// above 10, so the previous drawing stays as it was.
		/// </summary>
		public int ColumnsCount
		{
			get { return (int)GetValue(ColumnsCountProperty); }
			set { SetValue(ColumnsCountProperty, value); }
		}
		public static readonly DependencyProperty ColumnsCountProperty =
			DependencyProperty.Register(
				"ColumnsCount",
				typeof(int),
				typeof(StampBorder),
				new FrameworkPropertyMetadata(
					1,
					new PropertyChangedCallback(OnColumnsCountChanged)
				)
			);
		public static readonly RoutedEvent ColumnsCountChangedEvent = EventManager.RegisterRoutedEvent(
			"ColumnsCountChanged",
			RoutingStrategy.Bubble,
			typeof(RoutedPropertyChangedEventHandler<int>),
			typeof(StampBorder)
		);
		private static void OnColumnsCountChanged(DependencyObject sender, DependencyPropertyChangedEventArgs args)
		{
			StampBorder control = (StampBorder)sender;

			// コントロールにより変更要求された枠線情報に基づいて、表示する枠線の修正を実施する
			control.DisplayLine();

			RoutedPropertyChangedEventArgs<int> e = new RoutedPropertyChangedEventArgs<int>((int)args.OldValue, (int)args.NewValue, ColumnsCountChangedEvent);
			control.OnColumnsCountChanged(e);

		}
		public event RoutedPropertyChangedEventHandler<int> ColumnsCountChanged
		{
			add { AddHandler(ColumnsCountChangedEvent, value); }
			remove { RemoveHandler(ColumnsCountChangedEvent, value); }
		}
		protected virtual void OnColumnsCountChanged(RoutedPropertyChangedEventArgs<int> args)
		{
			RaiseEvent(args);
		}

		/// <summary>
		/// Items shown one per column, in enumeration order. Items beyond ColumnsCount are not
		/// shown, and columns beyond the item count hold an empty ContentControl.
		/// </summary>
		public IEnumerable InnerContents
		{
			get { return (IEnumerable)GetValue(InnerContentsProperty); }
			set { SetValue(InnerContentsProperty, value); }
		}
		public static readonly DependencyProperty InnerContentsProperty =
			DependencyProperty.Register(
				"InnerContents",
				typeof(IEnumerable),
				typeof(StampBorder),
				new FrameworkPropertyMetadata(
					null,
					new PropertyChangedCallback(OnInnerContentsChanged)
				)
			);
		public static readonly RoutedEvent InnerContentsChangedEvent = EventManager.RegisterRoutedEvent(
			"InnerContentsChanged",
			RoutingStrategy.Bubble,
			typeof(RoutedPropertyChangedEventHandler<IEnumerable>),
			typeof(StampBorder)
		);
		/// <summary>
		/// Besides redrawing, this moves the collection-change subscription from the old collection
		/// to the new one. Adding, removing or replacing items in an observable collection then
		/// triggers a redraw. A plain IEnumerable is only read again when a redraw happens for
		/// another reason, such as a render pass.
		/// </summary>
		private static void OnInnerContentsChanged(DependencyObject sender, DependencyPropertyChangedEventArgs args)
		{
			StampBorder control = (StampBorder)sender;

			// コントロールにより変更要求された枠線情報に基づいて、表示する枠線の修正を実施する
			control.DisplayLine();

			// コンテンツが変更された場合には、コンテンツ内の要素が変更されたときに備えて、
			// 変更通知の再設定を行う
			var oldNotify = args.OldValue as INotifyCollectionChanged;
			if (oldNotify != null)
			{
				// Detaching from the replaced collection stops it from redrawing this control and
				// from keeping a reference to it through the delegate.
				oldNotify.CollectionChanged -= control.InnerContents_CollectionChanged;
			}
			var newNotify = args.NewValue as INotifyCollectionChanged;
			if (newNotify != null)
			{
				newNotify.CollectionChanged += control.InnerContents_CollectionChanged;
			}

			RoutedPropertyChangedEventArgs<IEnumerable> e = new RoutedPropertyChangedEventArgs<IEnumerable>((IEnumerable)args.OldValue, (IEnumerable)args.NewValue, InnerContentsChangedEvent);
			control.OnInnerContentsChanged(e);

		}
		/// <summary>
		/// Any kind of collection change rebuilds every column rather than updating only the
		/// affected item.
		/// </summary>
		private void InnerContents_CollectionChanged(object sender, NotifyCollectionChangedEventArgs e)
		{
			this.DisplayLine();
		}
		public event RoutedPropertyChangedEventHandler<IEnumerable> InnerContentsChanged
		{
			add { AddHandler(InnerContentsChangedEvent, value); }
			remove { RemoveHandler(InnerContentsChangedEvent, value); }
		}
		protected virtual void OnInnerContentsChanged(RoutedPropertyChangedEventArgs<IEnumerable> args)
		{
			RaiseEvent(args);
		}


		/// <summary>
		/// Overriding the default style key makes WPF look up the theme style keyed by StampBorder.
		/// Its template is expected to supply PART_CustomCanvas and PART_CustomContent.
		/// </summary>
		static StampBorder()
		{
			DefaultStyleKeyProperty.OverrideMetadata(typeof(StampBorder), new FrameworkPropertyMetadata(typeof(StampBorder)));
		}
		/// <summary>
		/// 初期化
		/// </summary>
		public StampBorder()
		{
			// お子様要素参照のBindingのソース参照先を切っておく。
			this.Unloaded += StampBorder_Unloaded;
		}

		/// <summary>
		/// The handler detaches itself first, so it runs once per instance. The constructor is the
		/// only place that attaches it, so a control that is loaded again after unloading does not
		/// pass through this cleanup a second time.
		/// </summary>
		private void StampBorder_Unloaded(object sender, RoutedEventArgs e)
		{
			this.Unloaded -= StampBorder_Unloaded;
			WindowResouceHelper.RemoveChildsBindings<DependencyObject>(this);
			WindowResouceHelper.RemoveChildren(this);
			// Descendants that inherit DataContext lose it once it is set to null here.
			this.DataContext = null;
		}

		/// <summary>
		/// The as-casts yield null for a missing or mismatched part instead of throwing.
		/// DisplayLine then returns early when it finds the canvas missing.
		/// </summary>
		public override void OnApplyTemplate()
		{
			base.OnApplyTemplate();
			baseCanvas = this.GetTemplateChild("PART_CustomCanvas") as Canvas;
			baseContent = this.GetTemplateChild("PART_CustomContent") as ContentPresenter;
		}

		/// <summary>
		/// The frame is rebuilt on each render pass, so changes to ActualWidth or ActualHeight
		/// after layout are picked up without any property change.
		/// </summary>
		protected override void OnRender(DrawingContext drawingContext)
		{
			this.DisplayLine();
			base.OnRender(drawingContext);
		}

		/// <summary>
		/// Rebuilds the whole drawing from scratch. The step order matters: SetInitSize must set
		/// cornerSize before everything else, and SetInitContent sizes baseContent, which
		/// SetInnerContent and CreateInnerLine then read.
		/// </summary>
		private void DisplayLine()
		{
			// 描画エリアのセット
			this.SetInitSize();

			// コントロールが持つcanvasによる描画エリアが存在しない場合は処理を抜ける
			// コントロールの大きさが角丸に沿った枠線の描画厚より小さい場合はメモ枠の描画が意図しない形となるため処理を抜ける
			if (this.baseCanvas == null 
					|| this.ActualHeight < this.MinHeight 
					|| this.ActualHeight < this.cornerSize * 2
					|| this.ActualWidth < this.MinWidth 
					|| this.ActualWidth < this.cornerSize * 2)
			{
				// Example: a 200 x 100 control with default settings gets cornerSize 20, so it
				// must be at least 40 in each direction. An early return leaves whatever was drawn
				// before untouched on the canvas.
				return;
			}

			// This range check comes after cornerSize is updated but before anything is removed
			// from the canvas.
			if (this.ColumnsCount < 1 || 10 < this.ColumnsCount)
			{
				return;
			}

			this.SetInitContent();
			this.SetInnerContent();
			// Stacking comes from the ZIndex set on each Path (background 10, borders 40, dividers
			// 50), not from the order in which these calls add children.
			this.CreateBackgroundPath();
			this.CreateBorderPath();
			this.CreateInnerLine();
		}

		/// <summary>
		/// 描画エリアのセット
		/// </summary>
		private void SetInitSize()
		{
			// A non-zero fixed size skips the proportional rule: a fixed size of 5 with the
			// default minimum gives 8, and a fixed size of 12.5 stays 12.5.
			if (this.FixedCornerSize != 0)
			{
				this.cornerSize = this.MinCornerSize > this.FixedCornerSize ? this.MinCornerSize : this.FixedCornerSize;
				return;
			}

			// The proportional size always uses the shorter side. A 100 wide, 300 high control
			// gets 20% of 100, which is 20.
			if (this.ActualHeight > this.ActualWidth)
			{
				this.cornerSize = this.MinCornerSize > (this.ActualWidth * 0.20) ? this.MinCornerSize : (this.ActualWidth * 0.20);
				this.cornerSize = Math.Round(this.cornerSize, 0);
				return;
			}

			// Example: 200 x 100 gives 20% of the height, 20. Math.Round without a mode rounds
			// midpoints to even, so 12.5 becomes 12 and 13.5 becomes 14.
			this.cornerSize = (this.MinCornerSize > this.ActualHeight * 0.20) ? this.MinCornerSize : this.ActualHeight * 0.20;
			this.cornerSize = Math.Round(this.cornerSize, 0);
		}

		/// <summary>
		/// コンテンツの再描画
		/// </summary>
		private void SetInitContent()
		{
			// Iterating backwards keeps the remaining indexes valid while children are removed.
			// Only the presenter survives; every earlier background, border and divider Path is
			// dropped.
			for (int i = this.baseCanvas.Children.Count - 1; i >= 0; i--)
			{
				if (this.baseCanvas.Children[i] != this.baseContent)
				{
					this.baseCanvas.Children.RemoveAt(i);
				}
			}

			// Only a Grid built by an earlier SetInnerContent is expected here. Each item is
			// detached from its old ContentControl before the grid is emptied, so the item can be
			// placed in a new host on this pass.
			if (this.baseContent.Content is Grid grid)
			{
				foreach (var item in grid.Children)
				{
					// A direct cast works because SetInnerContent adds nothing but ContentControls
					// to this grid.
					var contentControl = (ContentControl)item;
					contentControl.Content = null;
				}

				for (int j = grid.Children.Count - 1; j >= 0; j--)
				{
					grid.Children.RemoveAt(j);
				}
			}

			// Justify insets by cornerSize divided by √2. With cornerSize 20 that is about 14.14,
			// so a 200 x 100 control gets content of about 185.86 x 85.86 with a margin of about
			// 7.07 on each side.
			if (this.ContentFitting == Temp.RichBorder.AdjustMode.Justify)
			{
				var cornerShortSize = this.cornerSize / Math.Sqrt(2);
				this.baseContent.Height = this.ActualHeight - cornerShortSize;
				this.baseContent.Width = this.ActualWidth - cornerShortSize;
				cornerShortSize = cornerShortSize / 2;
				this.baseContent.Margin = new Thickness(cornerShortSize, cornerShortSize, cornerShortSize, cornerShortSize);
			}
			else if (this.ContentFitting == Temp.RichBorder.AdjustMode.Maximum)
			{
				// Maximum lets the content cover the whole control, so only the clip trims it at
				// the rounded corners.
				this.baseContent.Height = this.ActualHeight;
				this.baseContent.Width = this.ActualWidth;
				this.baseContent.Margin = new Thickness(0, 0, 0, 0);
			}
			else
			{
				// Default fitting example: 200 x 100 with cornerSize 20 gives content of 160 x 60,
				// offset 20 from each edge. The size guard in DisplayLine keeps these values from
				// going negative.
				this.baseContent.Height = this.ActualHeight - this.cornerSize * 2;
				this.baseContent.Width = this.ActualWidth - this.cornerSize * 2;
				this.baseContent.Margin = new Thickness(this.cornerSize, this.cornerSize, this.cornerSize, this.cornerSize);
			}

			// The clip is the same outline as the background, rebuilt on each call, so it follows
			// the current corner styles.
			var clipPath = this.CreateClipPath();
			this.baseContent.Clip = clipPath;
		}

		/// <summary>
		/// コンテンツの再描画
		/// </summary>
		private void SetInnerContent()
		{
			// 初期化
			var contentGrid = new Grid();
			Panel.SetZIndex(contentGrid, 20);
			// The grid takes the presenter's size as just set by SetInitContent, so the columns
			// share exactly that width.
			contentGrid.Height = this.baseContent.Height;
			contentGrid.Width = this.baseContent.Width;

			// A single Auto row holds every column's host.
			var innerRow = new RowDefinition();
			innerRow.Height = GridLength.Auto;
			contentGrid.RowDefinitions.Add(innerRow);

			// The enumerator stays null when there are no contents. MoveNext below is guarded by
			// the same null test on InnerContents.
			IEnumerator contentEnumerator = null;
			if (this.InnerContents != null)
			{
				contentEnumerator = this.InnerContents.GetEnumerator();
			}

			// Every column gets the same star weight, 1 / ColumnsCount, so the columns share the
			// width equally; for 4 columns each gets 0.25*. Math.Min here always returns
			// ColumnsCount, because DisplayLine has already returned for values above 10.
			var columnWidth = (100.0 / Math.Min(10, this.ColumnsCount)) / 100.0;
			for (int i = 0; i < Math.Min(10, this.ColumnsCount); i++)
			{
				// 表示アイテム数用の列を追加する
				var contentColumn = new ColumnDefinition();
				contentColumn.Width = new GridLength(columnWidth, GridUnitType.Star);
				contentGrid.ColumnDefinitions.Add(contentColumn);

				// 列に表示するコンテンツを挿入する
				var contentControl = new ContentControl();
				// These three settings keep the column hosts out of Tab navigation and keyboard
				// focus.
				contentControl.IsTabStop = false;
				KeyboardNavigation.SetIsTabStop(contentControl, false);
				contentControl.Focusable = false;
				Panel.SetZIndex(contentControl, 30);
				if (this.InnerContents != null && contentEnumerator.MoveNext())
				{
					// イテレーターを進めたものは親要素をセットアップする
					var viewModel = contentEnumerator.Current as SalesPersonSealViewModel;
					// A parent that is already set is kept. When DataContext is not a
					// SalesPersonSealsViewModel, the as-cast yields null and Parent simply stays
					// null.
					if (viewModel != null && viewModel.Parent == null)
					{
						viewModel.Parent = this.DataContext as SalesPersonSealsViewModel;
					}

					contentControl.Content = contentEnumerator.Current;
					contentControl.Height = this.baseContent.Height;
					// The explicit width matches the star share: for a 160 wide presenter and 4
					// columns, each host is 40 wide.
					contentControl.Width = this.baseContent.Width / this.ColumnsCount;
				}
				contentGrid.Children.Add(contentControl);
				Grid.SetColumn(contentControl, i);
				Grid.SetRow(contentControl, 0);
			}
			// Replacing Content discards the previous grid, which SetInitContent has already
			// emptied.
			this.baseContent.Content = contentGrid;
		}
		/// <summary>
		/// コンテンツのクリップ領域を作成
		/// </summary>
		/// <returns></returns>
		private PathGeometry CreateClipPath()
		{
			// Traces the outline clockwise, starting on the left edge. Its segments are created
			// unstroked, since the geometry is only used as a clip. A corner whose style is None
			// gets no arc, and the neighbouring straight segments run to the corner point instead.
			var clipgeoMetry = new PathGeometry();
			var figure = new PathFigure();
			if (this.TopLeftCornerStyle == LineType.None)
			{
				// With a square top-left corner the outline starts at the corner itself. Otherwise
				// it starts at the lower end of the arc, so that CreateLeftSegment returns to this
				// same point.
				figure.StartPoint = new Point(0, 0);
			}
			else
			{
				figure.StartPoint = new Point(0, this.cornerSize);
			}
			PathSegment segment;
			segment = this.CreateTopLeftSegment();
			if (segment != null)
			{
				figure.Segments.Add(segment);
			}

			figure.Segments.Add(this.CreateTopSegment());

			segment = this.CreateTopRightSegment();
			if (segment != null)
			{
				figure.Segments.Add(segment);
			}

			figure.Segments.Add(this.CreateRightSegment());

			segment = this.CreateBottomRightSegment();
			if (segment != null)
			{
				figure.Segments.Add(segment);
			}

			figure.Segments.Add(this.CreateBottomSegment());

			segment = this.CreateBottomLeftSegment();
			if (segment != null)
			{
				figure.Segments.Add(segment);
			}

			figure.Segments.Add(this.CreateLeftSegment());
			clipgeoMetry.Figures.Add(figure);
			return clipgeoMetry;
		}

		#region 背景線作成用

		/// <summary>
		/// 背景用の矩形の作成
		/// </summary>
		private void CreateBackgroundPath()
		{
			// Builds the same outline as CreateClipPath, as a separate geometry object, and fills
			// it with Innerground; nothing is stroked.
			var background = new Path();
			background.Fill = this.Innerground;

			var backgroundGeomentry = new PathGeometry();
			var figure = new PathFigure();
			if (this.TopLeftCornerStyle == LineType.None)
			{
				figure.StartPoint = new Point(0, 0);
			}
			else
			{
				figure.StartPoint = new Point(0, this.cornerSize);
			}
			PathSegment segment;
			segment = this.CreateTopLeftSegment();
			if (segment != null)
			{
				figure.Segments.Add(segment);
			}

			figure.Segments.Add(this.CreateTopSegment());

			segment = this.CreateTopRightSegment();
			if (segment != null)
			{
				figure.Segments.Add(segment);
			}

			figure.Segments.Add(this.CreateRightSegment());

			segment = this.CreateBottomRightSegment();

			if (segment != null)
			{
				figure.Segments.Add(segment);
			}

			figure.Segments.Add(this.CreateBottomSegment());

			segment = this.CreateBottomLeftSegment();
			if (segment != null)
			{
				figure.Segments.Add(segment);
			}

			figure.Segments.Add(this.CreateLeftSegment());
			backgroundGeomentry.Figures.Add(figure);
			background.Data = backgroundGeomentry;
			// ZIndex 10 is the lowest of the Paths added to the canvas, so borders and dividers
			// paint over the fill.
			Panel.SetZIndex(background, 10);

			this.baseCanvas.Children.Add(background);
		}

		/// <summary>
		/// 左上隅の線分を作成
		/// </summary>
		/// <returns></returns>
		private ArcSegment CreateTopLeftSegment()
		{
			// Returns null for None so the caller adds nothing. The arc arguments are end point,
			// radii, rotation 0, small arc, clockwise, and unstroked.
			if (this.TopLeftCornerStyle == LineType.None)
			{
				return null;
			}

			return new ArcSegment(new Point(this.cornerSize, 0), new Size(this.cornerSize, this.cornerSize), 0, false, SweepDirection.Clockwise, false);
		}

		/// <summary>
		/// 上辺の線分を作成
		/// </summary>
		/// <returns></returns>
		private LineSegment CreateTopSegment()
		{
			// The top segment ends where the top-right arc begins, or at the corner point when
			// that arc is absent.
			return new LineSegment(new Point(
				this.TopRightCornerStyle == LineType.None ? this.ActualWidth : this.ActualWidth - this.cornerSize,
				0), false);
		}

		/// <summary>
		/// 右上隅の線分を作成
		/// </summary>
		/// <returns></returns>
		private ArcSegment CreateTopRightSegment()
		{
			if (this.TopRightCornerStyle == LineType.None)
			{
				return null;
			}

			// Ends at the top of the right edge, one radius below the top.
			return new ArcSegment(new Point(this.ActualWidth, this.cornerSize), new Size(this.cornerSize, this.cornerSize), 0, false, SweepDirection.Clockwise, false);
		}

		/// <summary>
		/// 右辺の線分を作成
		/// </summary>
		/// <returns></returns>
		private LineSegment CreateRightSegment()
		{
			// The right segment stops one radius above the bottom when a bottom-right arc follows.
			var height = this.BottomRightCornerStyle == LineType.None ? this.ActualHeight : this.ActualHeight - this.cornerSize;
			return new LineSegment(new Point(this.ActualWidth, height), false);
		}

		/// <summary>
		/// 右下隅の線分を作成
		/// </summary>
		/// <returns></returns>
		private ArcSegment CreateBottomRightSegment()
		{
			if (this.BottomRightCornerStyle == LineType.None)
			{
				return null;
			}

			// The arc ends one radius left of the bottom-right corner on the bottom edge.
			return new ArcSegment(new Point((this.ActualWidth - this.cornerSize), this.ActualHeight), new Size(this.cornerSize, this.cornerSize), 0, false, SweepDirection.Clockwise, false);
		}

		/// <summary>
		/// 下辺の作成
		/// </summary>
		/// <returns></returns>
		private LineSegment CreateBottomSegment()
		{
			// The bottom segment runs leftward to where the bottom-left arc begins, or to x = 0
			// for a square corner.
			var left = this.BottomLeftCornerStyle == LineType.None ? 0 : this.cornerSize;
			return new LineSegment(new Point(left, this.ActualHeight), false);
		}

		/// <summary>
		/// 左下隅の線分を生成
		/// </summary>
		/// <returns></returns>
		private ArcSegment CreateBottomLeftSegment()
		{
			if (this.BottomLeftCornerStyle == LineType.None)
			{
				return null;
			}

			// The bottom-left arc ends on the left edge, one radius above the bottom.
			var height = this.ActualHeight - this.cornerSize;
			return new ArcSegment(new Point(0, height), new Size(this.cornerSize, this.cornerSize), 0, false, SweepDirection.Clockwise, false);
		}

		/// <summary>
		/// 左辺の作成
		/// </summary>
		/// <returns></returns>
		private LineSegment CreateLeftSegment()
		{
			// The left segment closes the outline back at the figure's start point, which also
			// depends on TopLeftCornerStyle.
			var top = this.TopLeftCornerStyle == LineType.None ? 0 : this.cornerSize;
			return new LineSegment(new Point(0, top), false);
		}

		#endregion 背景線作成用

		#region 罫線作成用

		/// <summary>
		/// 罫線作成処理
		/// </summary>
		private void CreateBorderPath()
		{
			// Each of the eight pieces is its own Path with its own brush and style, and each
			// method returns without adding anything when its own style is None.
			this.CreateLeftPath();
			this.CreateTopLeftPath();
			this.CreateTopPath();
			this.CreateTopRightPath();
			this.CreateRightPath();
			this.CreateBottomRightPath();
			this.CreateBottomPath();
			this.CreateBottomLeftPath();
		}

		/// <summary>
		/// 左上隅の罫線作成
		/// </summary>
		private void CreateTopLeftPath()
		{
			if (this.TopLeftCornerStyle == LineType.None)
			{
				return;
			}

			var path = new Path();
			SetLineStyle(path, this.TopLeftCornerBrush, this.TopLeftCornerStyle);

			var topleftGeomentry = new PathGeometry();

			var lineFigure = new PathFigure();
			// The stroked arc matches the unstroked one in CreateTopLeftSegment, so the border
			// lies exactly on the edge of the fill and clip.
			lineFigure.StartPoint = new Point(0, this.cornerSize);
			lineFigure.Segments.Add(new ArcSegment(new Point(this.cornerSize, 0), new Size(this.cornerSize, this.cornerSize), 0, false, SweepDirection.Clockwise, true));

			topleftGeomentry.Figures.Add(lineFigure);
			path.Data = topleftGeomentry;

			Panel.SetZIndex(path, 40);
			this.baseCanvas.Children.Add(path);
		}

		/// <summary>
		/// 上辺の罫線作成
		/// </summary>
		private void CreateTopPath()
		{
			if (this.TopLineStyle == LineType.None)
			{
				return;
			}

			var path = new Path();
			SetLineStyle(path, this.TopLineBrush, this.TopLineStyle);
			// When an adjacent corner is square, the edge is extended by half its own thickness
			// past the corner point; a Thick edge (3) runs from -1.5 to ActualWidth + 1.5. Because
			// the stroke is centred on the line, this fills the square corner instead of leaving a
			// notch.
			var start = this.TopLeftCornerStyle == LineType.None ? -path.StrokeThickness / 2 : this.cornerSize;
			var end = this.TopRightCornerStyle == LineType.None ? this.ActualWidth + path.StrokeThickness / 2 : this.ActualWidth - this.cornerSize;

			var topGeomentry = new PathGeometry();

			var topFigure = new PathFigure();
			topFigure.StartPoint = new Point(start, 0);
			topFigure.Segments.Add(new LineSegment(new Point(end, 0), true));

			topGeomentry.Figures.Add(topFigure);
			path.Data = topGeomentry;

			Panel.SetZIndex(path, 40);
			this.baseCanvas.Children.Add(path);
		}

		/// <summary>
		/// 右上隅の罫線作成
		/// </summary>
		private void CreateTopRightPath()
		{
			if (this.TopRightCornerStyle == LineType.None)
			{
				return;
			}

			// The arc starts where the top edge ends when that corner is rounded.
			var right = this.ActualWidth - this.cornerSize;
			var path = new Path();
			SetLineStyle(path, this.TopRightCornerBrush, this.TopRightCornerStyle);
			var topGeomentry = new PathGeometry();

			var topFigure = new PathFigure();
			topFigure.StartPoint = new Point(right, 0);
			topFigure.Segments.Add(new ArcSegment(new Point(this.ActualWidth, this.cornerSize), new Size(this.cornerSize, this.cornerSize), 0, false, SweepDirection.Clockwise, true));

			topGeomentry.Figures.Add(topFigure);
			path.Data = topGeomentry;

			Panel.SetZIndex(path, 40);
			this.baseCanvas.Children.Add(path);
		}

		/// <summary>
		/// 右辺の罫線作成
		/// </summary>
		private void CreateRightPath()
		{
			if (this.RightLineStyle == LineType.None)
			{
				return;
			}

			var path = new Path();
			SetLineStyle(path, this.RightLineBrush, this.RightLineStyle);
			// The right edge uses the same half-thickness extension at any square corner it meets.
			var top = this.TopRightCornerStyle == LineType.None ? -path.StrokeThickness / 2 : this.cornerSize;
			var bottom = this.BottomRightCornerStyle == LineType.None ? this.ActualHeight + path.StrokeThickness / 2 : this.ActualHeight - this.cornerSize;

			var RightGeomentry = new PathGeometry();

			var RightFigure = new PathFigure();
			RightFigure.StartPoint = new Point(this.ActualWidth, top);
			RightFigure.Segments.Add(new LineSegment(new Point(this.ActualWidth, bottom), true));

			RightGeomentry.Figures.Add(RightFigure);
			path.Data = RightGeomentry;

			Panel.SetZIndex(path, 40);
			this.baseCanvas.Children.Add(path);
		}

		/// <summary>
		/// 右下隅の罫線作成
		/// </summary>
		private void CreateBottomRightPath()
		{
			if (this.BottomRightCornerStyle == LineType.None)
			{
				return;
			}

			// Start and end points are the reverse of the outline's right-hand segments, so the
			// arc's clockwise sweep matches the fill.
			var bottom = this.ActualHeight - this.cornerSize;
			var right = this.ActualWidth - this.cornerSize;

			var path = new Path();
			SetLineStyle(path, this.BottomRightCornerBrush, this.BottomRightCornerStyle);
			var bottomGeomentry = new PathGeometry();

			var bottomFigure = new PathFigure();
			bottomFigure.StartPoint = new Point(this.ActualWidth, bottom);
			bottomFigure.Segments.Add(new ArcSegment(new Point(right, this.ActualHeight), new Size(this.cornerSize, this.cornerSize), 0, false, SweepDirection.Clockwise, true));

			bottomGeomentry.Figures.Add(bottomFigure);
			path.Data = bottomGeomentry;

			Panel.SetZIndex(path, 40);
			this.baseCanvas.Children.Add(path);
		}

		/// <summary>
		/// 下辺の罫線作成
		/// </summary>
		private void CreateBottomPath()
		{
			if (this.BottomLineStyle == LineType.None)
			{
				return;
			}

			var path = new Path();
			SetLineStyle(path, this.BottomLineBrush, this.BottomLineStyle);
			// Drawn from right to left, so a Dash or Dot pattern starts at the right-hand end.
			var start = this.BottomRightCornerStyle == LineType.None ? (this.ActualWidth + path.StrokeThickness / 2) : this.ActualWidth - this.cornerSize;
			var end = this.BottomLeftCornerStyle == LineType.None ? -path.StrokeThickness / 2 : this.cornerSize;

			var topGeomentry = new PathGeometry();

			var topFigure = new PathFigure();
			topFigure.StartPoint = new Point(start, this.ActualHeight);
			topFigure.Segments.Add(new LineSegment(new Point(end, this.ActualHeight), true));

			topGeomentry.Figures.Add(topFigure);
			path.Data = topGeomentry;

			Panel.SetZIndex(path, 40);
			this.baseCanvas.Children.Add(path);
		}

		/// <summary>
		/// 左下隅の罫線作成
		/// </summary>
		private void CreateBottomLeftPath()
		{
			if (this.BottomLeftCornerStyle == LineType.None)
			{
				return;
			}

			// The arc goes from the bottom edge up to the left edge, matching
			// CreateBottomLeftSegment.
			var bottom = this.ActualHeight - this.cornerSize;
			var path = new Path();
			SetLineStyle(path, this.BottomLeftCornerBrush, this.BottomLeftCornerStyle);
			var bottomLeftGeomentry = new PathGeometry();

			var bottomLeftFigure = new PathFigure();
			bottomLeftFigure.StartPoint = new Point(this.cornerSize, this.ActualHeight);
			bottomLeftFigure.Segments.Add(new ArcSegment(new Point(0, bottom), new Size(this.cornerSize, this.cornerSize), 0, false, SweepDirection.Clockwise, true));

			bottomLeftGeomentry.Figures.Add(bottomLeftFigure);
			path.Data = bottomLeftGeomentry;

			Panel.SetZIndex(path, 40);
			this.baseCanvas.Children.Add(path);
		}

		/// <summary>
		/// 左辺の罫線作成
		/// </summary>
		private void CreateLeftPath()
		{
			if (this.LeftLineStyle == LineType.None)
			{
				return;
			}

			var path = new Path();
			SetLineStyle(path, this.LeftLineBrush, this.LeftLineStyle);
			var top = this.TopLeftCornerStyle == LineType.None ? path.StrokeThickness / 2 : this.cornerSize;
			// A square bottom-left corner extends the left edge half its thickness below
			// ActualHeight, to meet the bottom edge.
			var bottom = this.BottomLeftCornerStyle == LineType.None ? this.ActualHeight + path.StrokeThickness / 2 : this.ActualHeight - this.cornerSize;

			var rightGeomentry = new PathGeometry();

			var rightFigure = new PathFigure();
			// Drawn from bottom to top, so a Dash or Dot pattern starts at the bottom end.
			rightFigure.StartPoint = new Point(0, bottom);
			rightFigure.Segments.Add(new LineSegment(new Point(0, top), true));

			rightGeomentry.Figures.Add(rightFigure);
			path.Data = rightGeomentry;

			Panel.SetZIndex(path, 40);
			this.baseCanvas.Children.Add(path);
		}

		/// <summary>
		/// 内部縦線罫線作成
		/// </summary>
		private void CreateInnerPath(double left, double top, double bottom)
		{
			// Draws a single divider at x = left between the given y values. ZIndex 50 puts
			// dividers above the border pieces at 40.
			if (this.InnerLineStyle == LineType.None)
			{
				return;
			}

			var path = new Path();
			SetLineStyle(path, this.InnerLineBrush, this.InnerLineStyle);
			var rightGeomentry = new PathGeometry();

			var rightFigure = new PathFigure();
			rightFigure.StartPoint = new Point(left, top);
			rightFigure.Segments.Add(new LineSegment(new Point(left, bottom), true));

			rightGeomentry.Figures.Add(rightFigure);
			path.Data = rightGeomentry;

			Panel.SetZIndex(path, 50);
			this.baseCanvas.Children.Add(path);
		}

		private void CreateInnerLine()
		{
			if (this.InnerLineStyle != LineType.None)
			{
				// The 3.0 and 1.0 match the thicknesses SetLineStyle gives Thick and every other
				// style. The divider therefore starts at the outer edge of the top stroke: -1.5
				// for Thick, -0.5 otherwise.
				var top = -(this.TopLineStyle == LineType.Thick ? 3.0 : 1.0) / 2;
				// Assumes the presenter is horizontally centred. Default fitting with 200 width
				// and cornerSize 20 gives (200 - 160) / 2 = 20.
				var marginleft = (this.ActualWidth - this.baseContent.Width) / 2;
				var baseColumnWidth = this.baseContent.Width / Math.Min(10, this.ColumnsCount);
				var bottom = this.ActualHeight + (this.BottomLineStyle == LineType.Thick ? 3.0 : 1.0) / 2;
				// Starting at 1 gives ColumnsCount - 1 dividers and none for a single column.
				// Example: 4 columns of 40 with a margin of 20 put dividers at x = 60, 100 and
				// 140.
				for (int i = 1; i < Math.Min(10, this.ColumnsCount); i++)
				{
					this.CreateInnerPath(marginleft + (baseColumnWidth * i), top, bottom);
				}
			}
		}

		/// <summary>
		/// 罫線スタイルをセットする
		/// </summary>
		/// <param name="shape">図形</param>
		/// <param name="stroke">罫線色</param>
		/// <param name="style">罫線スタイル</param>
		private static void SetLineStyle(Shape shape, Brush stroke, LineType style)
		{
			// A Transparent fill paints nothing visible, but unlike a null fill it makes the
			// shape's interior take part in hit testing.
			shape.Fill = Brushes.Transparent;
			shape.Stroke = stroke;

			switch (style)
			{
				// Dash array values are in multiples of the stroke thickness. Square caps add half
				// a thickness at both ends of each dash, so at thickness 1 the 5/5 pattern shows
				// dashes about 6 long with gaps about 4.
				case LineType.Dash:
					shape.StrokeThickness = 1;
					shape.StrokeDashArray.Add(5);
					shape.StrokeDashArray.Add(5);
					shape.StrokeDashCap = PenLineCap.Square;
					break;

				// The same cap rule turns the 2/2 pattern into dots about 3 long with gaps about
				// 1.
				case LineType.Dot:
					shape.StrokeThickness = 1;
					shape.StrokeDashArray.Add(2);
					shape.StrokeDashArray.Add(2);
					shape.StrokeDashCap = PenLineCap.Square;
					break;

				case LineType.Thick:
					// This 3-unit width is the same value CreateInnerLine assumes for a Thick top
					// or bottom edge.
					shape.StrokeThickness = 3;
					break;

				// Covers Thin and any other value. None never reaches this method, because every
				// caller returns first for None.
				default:
					shape.StrokeThickness = 1;
					break;
			}
		}

		#endregion 罫線作成用
	}
}
