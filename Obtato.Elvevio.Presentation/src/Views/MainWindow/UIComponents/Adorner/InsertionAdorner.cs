/*
 * Draws a 2-pixel gray line on one edge of an element to mark where a dragged item would be
 * inserted. It adds itself to the given adorner layer when built and leaves the layer on Detach.
 * The line's orientation is fixed per instance, while IsInFirstHalf can change; OnRender chooses
 * the edge from both.
 */
using System.Windows;
using System.Windows.Documents;
using System.Windows.Media;

namespace Obtato.Elvevio.Presentation.Views.MainWindow.UIComponents.Adorner
{
    /// <summary>
    /// Draws the insertion mark before (first half) or after the adorned item.
    /// </summary>
    public class InsertionAdorner : System.Windows.Documents.Adorner
    {
        /// <summary>
        /// One frozen pen is shared by every instance; freezing makes it immutable, so all renders
        /// can use it without copying.
        /// </summary>
        private static readonly Pen MarkPen = CreatePen();

        private readonly bool _isSeparatorHorizontal;
        private readonly AdornerLayer _adornerLayer;

        public InsertionAdorner(bool isSeparatorHorizontal, bool isInFirstHalf, UIElement adornedElement, AdornerLayer adornerLayer)
            : base(adornedElement)
        {
            _isSeparatorHorizontal = isSeparatorHorizontal;
            IsInFirstHalf = isInFirstHalf;
            _adornerLayer = adornerLayer;
            IsHitTestVisible = false;
            _adornerLayer.Add(this);
        }

        public bool IsInFirstHalf { get; set; }

        protected override void OnRender(DrawingContext drawingContext)
        {
            Size size = AdornedElement.RenderSize;
            Point start;
            Point end;
            // A horizontal line spans the full width at the top edge (first half) or the bottom
            // edge. For a 200×30 element with IsInFirstHalf false, it runs from (0,30) to
            // (200,30).
            if (_isSeparatorHorizontal)
            {
                double y = IsInFirstHalf ? 0 : size.Height;
                start = new Point(0, y);
                end = new Point(size.Width, y);
            }
            else
            {
                // Otherwise the line spans the full height at the left edge (first half) or the
                // right edge.
                double x = IsInFirstHalf ? 0 : size.Width;
                start = new Point(x, 0);
                end = new Point(x, size.Height);
            }
            drawingContext.DrawLine(MarkPen, start, end);
        }

        public void Detach()
        {
            _adornerLayer.Remove(this);
        }

        private static Pen CreatePen()
        {
            var pen = new Pen(Brushes.Gray, 2);
            pen.Freeze();
            return pen;
        }
    }
}
