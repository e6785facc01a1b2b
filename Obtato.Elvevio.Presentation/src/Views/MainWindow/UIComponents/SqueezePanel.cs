/*
 * Lays out children left to right at their desired widths. When the total width is too large, each
 * child is re-measured to an equal slot, and no slot is narrower than MinimamItemWidth.
 */
using System;
using System.Windows;
using System.Windows.Controls;

namespace Obtato.Elvevio.Presentation.Views.MainWindow.UIComponents
{
    public class SqueezePanel : Panel
    {
        public double MinimamItemWidth { get; set; }
        
        protected override Size MeasureOverride(Size availableSize)
        {
            var desiredHeight = 0.0;
            var desiredWidth = 0.0;

            Size desiredSize;

            foreach (UIElement child in this.Children)
            {
                child.Measure(availableSize);

                desiredSize = child.DesiredSize;

                // A child narrower than the minimum is measured again with the minimum as its
                // limit, though it may still ask for less.
                if (desiredSize.Width < this.MinimamItemWidth)
                {
                    child.Measure(new Size(this.MinimamItemWidth, availableSize.Height));
                }

                desiredSize = child.DesiredSize;

                desiredHeight = Math.Max(desiredHeight, desiredSize.Height);

                desiredWidth += desiredSize.Width;
            }

            if (desiredWidth > availableSize.Width)
            {
                desiredWidth = 0;

                // Example: 600 available, 4 children, minimum 200: the slot of 150 is raised to
                // 200, so the panel asks for up to 800. With no children, this branch is never
                // reached.
                var itemWidth = availableSize.Width / this.Children.Count;

                itemWidth = itemWidth < this.MinimamItemWidth ? this.MinimamItemWidth : itemWidth;

                foreach (UIElement child in Children)
                {
                    child.Measure(new Size(itemWidth, availableSize.Height));

                    desiredWidth += child.DesiredSize.Width;
                }
            }

            return new Size(desiredWidth, desiredHeight);
        }

        protected override Size ArrangeOverride(Size finalSize)
        {
            var point = new Point();

            foreach (UIElement child in this.Children)
            {
                // Children get exactly their desired sizes at a running x offset; finalSize plays
                // no part in their positions.
                child.Arrange(new Rect(point, child.DesiredSize));
                point.X += child.DesiredSize.Width;
            }

            return finalSize;
        }
    }
}
