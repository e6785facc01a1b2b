/*
 * Overlays a light grey grid of 0.5-unit lines on the adorned element, spaced by the step sizes on
 * LayoutCanvas.
 */
using System.Windows;
using System.Windows.Documents;
using System.Windows.Media;

namespace Obtato.Elvevio.Presentation.Views.FormEdit.UIComponents.Adorners
{
    public class GridLineAdorner : Adorner
    {
        public GridLineAdorner(UIElement adornedELement) : base(adornedELement)
        {
        }

        protected override void OnRender(DrawingContext drawingContext)
        {
            base.OnRender(drawingContext);
            Pen pen = new Pen(Brushes.LightGray, 0.5);
            var h = 0d;
            // Lines start at 0 and stop before the edge: a height of 100 with a step of 30 gives
            // lines at 0, 30, 60 and 90. The step must be positive for the loop to end.
            while (h < ActualHeight)
            {
                drawingContext.DrawLine(pen, new Point(0, h), new Point(ActualWidth, h));

                h += LayoutCanvas.GridLineUnitY;
            }

            var w = 0d;
            while (w < ActualWidth)
            {
                drawingContext.DrawLine(pen, new Point(w, 0), new Point(w, ActualHeight));

                w += LayoutCanvas.GridLineUnitX;
            }
        }
    }
}
