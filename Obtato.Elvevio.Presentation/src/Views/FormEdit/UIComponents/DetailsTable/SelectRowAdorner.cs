/*
 * Highlights a selected row by filling the adorned element's whole area with light pink at half
 * opacity, without an outline.
 */
using System.Windows;
using System.Windows.Documents;
using System.Windows.Media;

namespace Obtato.Elvevio.Presentation.Views.FormEdit.UIComponents.DetailsTable
{
    public class SelectRowAdorner : Adorner
    {
        public SelectRowAdorner(UIElement adornedElement) : base(adornedElement)
        { }

        protected override void OnRender(DrawingContext drawingContext)
        {
            var backgroundBrush = new SolidColorBrush((Color)ColorConverter.ConvertFromString("#FFFFB6C1"));
            // Half opacity lets the row's content show through; the brush is created anew on every
            // render.
            backgroundBrush.Opacity = 0.5;
            drawingContext.DrawRectangle(backgroundBrush, null, new Rect(0, 0, AdornedElement.RenderSize.Width, AdornedElement.RenderSize.Height));
        }
    }
}
