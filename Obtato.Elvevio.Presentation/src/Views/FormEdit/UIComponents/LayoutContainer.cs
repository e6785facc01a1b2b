/*
 * Defines a layout item that can hold other layout items and has a resizable flag that defaults to
 * true. Its child list is built on each read by a depth-first walk of the visual tree below the
 * container. The walk collects every LayoutContainerItem it finds, including ones nested inside
 * other items.
 */
using System.Collections.Generic;
using System.Windows;
using System.Windows.Media;

namespace Obtato.Elvevio.Presentation.Views.FormEdit.UIComponents
{
    public class LayoutContainer : LayoutItem
    {
        static LayoutContainer()
        {
            IsResizableProperty = DependencyProperty.Register("IsResizable", typeof(bool), typeof(LayoutContainer), new UIPropertyMetadata(true));
            DefaultStyleKeyProperty.OverrideMetadata(typeof(LayoutContainer),
                                                     new FrameworkPropertyMetadata(typeof(LayoutContainer)));
        }
        /// <summary>
        /// 下位にあるLayoutContainerItemを全て取得
        /// </summary>
        public IList<LayoutContainerItem> ChildLayoutItems
        {
            // Builds a new list on every read, so callers get a snapshot. Before the template has
            // created visual children the walk finds nothing and the list is empty.
            get { return FindChildLayoutItems(this); }
        }

        /// <summary>
        /// 下位にあるLayoutContainerItemを全て取得
        /// </summary>
        /// <param name="current"></param>
        /// <returns></returns>
        private static List<LayoutContainerItem> FindChildLayoutItems(FrameworkElement current)
        {
            List<LayoutContainerItem> list = new();
            FindChildLayoutItemsSub(list, current);
            return list;
        }

        private static void FindChildLayoutItemsSub(List<LayoutContainerItem> list, DependencyObject current)
        {
            if (current is null)
            {
                return;
            }
            if (current is LayoutContainerItem)
            {
                list.Add(current as LayoutContainerItem);
            }
            // Recursion goes on after a match, so items nested inside an item are also collected,
            // in pre-order.
            int childCount = VisualTreeHelper.GetChildrenCount(current);
            for (int i = 0; i < childCount; i++)
            {
                DependencyObject child = VisualTreeHelper.GetChild(current, i);
                FindChildLayoutItemsSub(list, child);
            }
        }

        public static readonly DependencyProperty IsResizableProperty;

        public bool IsResizable
        {
            get => (bool)GetValue(IsResizableProperty);
            set => SetValue(IsResizableProperty, value);
        }
    }
}
