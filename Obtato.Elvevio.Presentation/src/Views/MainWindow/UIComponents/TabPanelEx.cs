/*
 * A header panel with four slots chosen by the attached Dock property: tab strip at the left,
 * new-tab after it, remnant after that, and help at the right edge. Measuring serves new-tab and
 * help first. The tab strip then gets the remaining width, and the remnant gets whatever is left
 * after that.
 */
using System;
using System.Collections.Generic;
using System.Windows;
using System.Windows.Controls;

namespace Obtato.Elvevio.Presentation.Views.MainWindow.UIComponents
{
    public class TabPanelEx : Panel
    {
        public static readonly DependencyProperty DockProperty =
            DependencyProperty.RegisterAttached("Dock", typeof(TabPanelDock), typeof(TabPanelEx));

        public static TabPanelDock GetDock(UIElement element)
        {
            return (TabPanelDock)element.GetValue(DockProperty);
        }

        public static void SetDock(UIElement element, TabPanelDock value)
        {
            element.SetValue(DockProperty, value);
        }

        protected override Size MeasureOverride(Size availableSize)
        {
            var newTabElement = this.GetElementByDock(TabPanelDock.NewTab);

            newTabElement.Measure(availableSize);

            var helpElement = this.GetElementByDock(TabPanelDock.Help);

            helpElement.Measure(availableSize);

            var desiredWidth = newTabElement.DesiredSize.Width + helpElement.DesiredSize.Width;

            var tabElement = this.GetElementByDock(TabPanelDock.Tab);

            // Example: width 800, new-tab 40, help 30: the tabs are offered 730, and if they take
            // 500, the remnant is offered 230. Math.Max keeps each offer from going negative.
            tabElement.Measure(new Size(Math.Max(0, availableSize.Width - desiredWidth), availableSize.Height));

            desiredWidth += tabElement.DesiredSize.Width;

            var remnantElement = this.GetElementByDock(TabPanelDock.Remnant);

            remnantElement.Measure(new Size(Math.Max(0, availableSize.Width - desiredWidth), availableSize.Height));

            desiredWidth += remnantElement.DesiredSize.Width;

            var desiredHeight =
                Math.Max(
                    tabElement.DesiredSize.Height,
                    Math.Max(
                        newTabElement.DesiredSize.Height,
                        helpElement.DesiredSize.Height));

            // The panel claims the full available width unless it is infinite, in which case it
            // returns the summed widths; the remnant's height is not counted.
            return new Size(
                (availableSize.Width == double.PositiveInfinity) ? desiredWidth : availableSize.Width,
                desiredHeight);
        }

        protected override Size ArrangeOverride(Size finalSize)
        {
            var tabElement = this.GetElementByDock(TabPanelDock.Tab);

            tabElement.Arrange(CreateRect(0, tabElement.DesiredSize));

            var newTabElement = this.GetElementByDock(TabPanelDock.NewTab);

            newTabElement.Arrange(CreateRect(tabElement.DesiredSize.Width, newTabElement.DesiredSize));

            var remnantElement = this.GetElementByDock(TabPanelDock.Remnant);

            remnantElement.Arrange(
                CreateRect(tabElement.DesiredSize.Width + newTabElement.DesiredSize.Width, remnantElement.DesiredSize));

            var helpElement = this.GetElementByDock(TabPanelDock.Help);

            // Help is placed from the right edge of finalSize, so it can overlap the remnant or
            // tabs when the panel is narrower than their total width.
            helpElement.Arrange(CreateRect(finalSize.Width - helpElement.DesiredSize.Width, helpElement.DesiredSize));

            return finalSize;
        }

        /// <summary>
        /// 指定されたDockの子要素を探して返します。
        /// </summary>
        private UIElement GetElementByDock(TabPanelDock dock)
        {
            // Only the first child with a given Dock is used, and any slot with no child throws
            // during layout.
            foreach (UIElement child in Children)
            {
                if (GetDock(child) == dock)
                {
                    return child;
                }
            }

            throw new KeyNotFoundException("TabPanelDockが指定されていません。");
        }

        private static Rect CreateRect(double x, Size size)
        {
            return new Rect(x, 0, size.Width, size.Height);
        }
    }
}
