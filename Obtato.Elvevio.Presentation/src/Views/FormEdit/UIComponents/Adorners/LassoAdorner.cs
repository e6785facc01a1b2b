namespace Obtato.Elvevio.Presentation.Views.FormEdit.UIComponents.Adorners
{
	using System;
	using System.Windows;
	using System.Windows.Controls;
	using System.Windows.Documents;
	using System.Windows.Input;
	using System.Windows.Media;
	using System.Windows.Shapes;
	using System.Windows.Ink;


	/// <summary>This adorner allows the user to draw a selection lasso around the designer items.</summary>
	public class LassoAdorner : Adorner
	{
		private static readonly SolidColorBrush _selectBorderBrush = new SolidColorBrush(Color.FromRgb(255, 147, 162));
		private Point? _start;
		private Point? _end;
		private Rectangle _lasso;
		private LayoutCanvas _canvas;
		private readonly VisualCollection _visuals;
		private readonly Canvas _adornerCanvas;

		static LassoAdorner()
		{
			// The brush is shared by every instance through a static field, so it is frozen once
			// here and can no longer be changed by any lasso.
			_selectBorderBrush.Freeze();
		}

		/// <summary>Initializes a new instance of the LassoAdorner class.</summary>
		/// <param name="canvas">The canvas.</param>
		/// <param name="dragStart">The drag start.</param>
		public LassoAdorner(LayoutCanvas canvas, Point? dragStart)
			: base(canvas)
		{
			_canvas = canvas;
			_start = dragStart;

			_adornerCanvas = new Canvas();
			// A transparent background makes the whole adorner area hit-testable, so mouse moves
			// over empty canvas space still reach this adorner.
			_adornerCanvas.Background = Brushes.Transparent;
			// The canvas lives in a VisualCollection owned by this adorner, so it must be reported
			// through VisualChildrenCount and GetVisualChild to be drawn and hit-tested.
			_visuals = new VisualCollection(this);

			_visuals.Add(_adornerCanvas);

			_lasso = new Rectangle()
			{
				Stroke = _selectBorderBrush,
				StrokeThickness = 1,
				StrokeDashArray = new DoubleCollection() { 2 },
			};

			_adornerCanvas.Children.Add(_lasso);

		}

		/// <summary>Gets the number of visual child elements within this element.</summary>
		/// <returns>The number of visual child elements for this element.</returns>
		protected override int VisualChildrenCount
		{
			get { return _visuals.Count; }
		}

		/// <summary>Returns a child at the specified index from a collection of child elements.</summary>
		/// <param name="index">The zero-based index of the requested child element in the collection.</param>
		/// <returns>The requested child element. This should not return null; if the provided index is out of range, an exception is thrown.</returns>
		protected override Visual GetVisualChild(int index)
		{
			return _visuals[index];
		}

		/// <summary>When overridden in a derived class, positions child elements and determines a size for a <see cref="T:System.Windows.FrameworkElement"/> derived class.</summary>
		/// <param name="finalSize">The final area within the parent that this object should use to arrange itself and its children.</param>
		/// <returns>The actual size that is used after the element is arranged in layout.</returns>
		protected override Size ArrangeOverride(Size finalSize)
		{
			// The inner canvas takes the full adorner size, so lasso coordinates match positions
			// taken relative to this adorner.
			_adornerCanvas.Arrange(new Rect(finalSize));
			return finalSize;
		}

		/// <summary>Invoked when an unhandled <see cref="E:System.Windows.Input.Mouse.MouseMove"/> attached event reaches an element in its route that is derived from this class. Implement this method to add class handling for this event.</summary>
		/// <param name="e">The <see cref="T:System.Windows.Input.MouseEventArgs"/> that contains the event data.</param>
		protected override void OnMouseMove(MouseEventArgs e)
		{
			if (e.LeftButton == MouseButtonState.Pressed)
			{
				// Capturing on the first drag move keeps mouse events coming here while the
				// pointer leaves the adorner, until OnMouseUp releases it.
				if (!IsMouseCaptured)
				{
					CaptureMouse();
				}
				// The end point is taken relative to this adorner, the same space as the start
				// point passed in, so both can form one rectangle.
				_end = e.GetPosition(this);
				UpdateLasso();
				// Selection is refreshed on every move, so items enter and leave the selection
				// live while dragging.
				UpdateSelection();
				e.Handled = true;
			}
		}

		/// <summary>Invoked when an unhandled <see cref="E:System.Windows.Input.Mouse.MouseUp"/> routed event is raised on this element. Implement this method to add class handling for this event.</summary>
		/// <param name="e">The <see cref="T:System.Windows.Input.MouseButtonEventArgs"/> that contains the event data. The event data reports that the mouse button was released.</param>
		protected override void OnMouseUp(MouseButtonEventArgs e)
		{
			if (IsMouseCaptured)
			{
				ReleaseMouseCapture();
			}

			var layer = this.Parent as AdornerLayer;
			if (layer != null)
			{
				// The lasso removes itself from its layer when the button is released, so each
				// drag needs a new instance.
				layer.Remove(this);
			}
		}

		/// <summary>Updates the selection.</summary>
		private void UpdateSelection()
		{
			var rubberBand = new Rect(_start.Value, _end.Value);
			_canvas.SelectWithinRect(rubberBand);
		}

		/// <summary>Updates the lasso.</summary>
		private void UpdateLasso()
		{
			// Min and Abs normalise the rectangle so dragging up or left works; for example, start
			// (50,40) and end (10,60) give left 10, top 40, width 40, height 20.
			var left = Math.Min(_start.Value.X, _end.Value.X);
			var top = Math.Min(_start.Value.Y, _end.Value.Y);

			var width = Math.Abs(_start.Value.X - _end.Value.X);
			var height = Math.Abs(_start.Value.Y - _end.Value.Y);

			_lasso.Width = width;
			_lasso.Height = height;

			Canvas.SetLeft(_lasso, left);
			Canvas.SetTop(_lasso, top);
		}
	}
}
