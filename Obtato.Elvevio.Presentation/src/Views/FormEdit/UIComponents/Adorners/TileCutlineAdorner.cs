/*
 * Draws dashed lines over an adorned element to show its area split into a grid of Cols by Rows
 * tiles. Both counts are dependency properties that default to 1, which draws no lines at all.
 */
namespace Obtato.Elvevio.Presentation.Views.FormEdit.UIComponents.Adorners
{
	using System.Windows;
	using System.Windows.Documents;
	using System.Windows.Media;

	/// <summary>タイルされた領域とその境界の切り口を描画する Adorner</summary>
	/// <remarks>幅、高さは外側のUIElementから得ること。</remarks>
	public class TileCutlineAdorner : Adorner
	{
		/// <summary>既定のコンストラクタ</summary>
		/// <param name="adornedELement"></param>
		public TileCutlineAdorner(UIElement adornedELement) : base(adornedELement) { }
		
		/// <summary>
		/// Column count, read on every render.
		/// </summary>
		public int Cols
		{
			get { return (int)GetValue(ColsProperty); }
			set { SetValue(ColsProperty, value); }
		}

		/// <summary>Cols依存プロパティ</summary>
		public static readonly DependencyProperty ColsProperty =
			DependencyProperty.Register("Cols", typeof(int), typeof(TileCutlineAdorner), new UIPropertyMetadata(1));

		/// <summary>行数</summary>
		public int Rows
		{
			get { return (int)GetValue(RowsProperty); }
			set { SetValue(RowsProperty, value); }
		}

		/// <summary>Rows依存プロパティ</summary>
		public static readonly DependencyProperty RowsProperty =
			DependencyProperty.Register("Rows", typeof(int), typeof(TileCutlineAdorner), new UIPropertyMetadata(1));

		protected override void OnRender(DrawingContext drawingContext)
		{
			base.OnRender(drawingContext);
			var pen = new Pen(Brushes.Black, 1);
			pen.DashStyle = DashStyles.Dash;

			// Example: ActualWidth 300 with Cols 3 gives 100, so lines are drawn at x = 100 and
			// 200.
			var colwidth = this.ActualWidth / Cols;
			var rowheight = this.ActualHeight / Rows;


			// Starting at 1 and stopping before Cols draws only the interior boundaries, never the
			// outer edges.
			for (int c = 1; c < Cols; c++)
			{
				var x = colwidth * c;
				drawingContext.DrawLine(pen, new Point(x, 0), new Point(x, this.ActualHeight));
			}


			for (int r = 1; r < Rows; r++)
			{
				var y = rowheight * r;
				drawingContext.DrawLine(pen, new Point(0, y), new Point(this.ActualWidth, y));
			}
		}
	}
}
