/*
 * Walks up the WPF visual or logical tree from a starting element to find the nearest ancestor, or
 * the element itself, that has a given type or whose DataContext has a given type. GetParentObject
 * joins the two walks: a content element first climbs the logical tree to a FrameworkElement, and
 * the visual walk starts from there.
 */
using System.Windows;
using System.Windows.Media;

namespace Obtato.Elvevio.Presentation.Helpers
{
    /// <summary> 
    /// DependencyObjectに対する拡張メソッドを提供します。
    /// </summary>
    public static class DependencyObjectHelper
    {
        /// <summary>
        /// 目的のVisualタイプを持つ最初の親を返します。
        /// </summary>
        public static T? GetVisualObject<T>(DependencyObject depObj)
            where T : class
        {
            // The starting node itself counts as a match. Reaching null past the root ends the
            // recursion and returns null.
            if (depObj is T || depObj == null)
            {
                return depObj as T;
            }
            return GetVisualObject<T>(VisualTreeHelper.GetParent(depObj));
        }

        /// <summary>
        /// 目的のタイプを持つ最初の親を返します。
        /// </summary>
        public static T? GetLogicalObject<T>(DependencyObject depObj)
            where T : class
        {
            if (depObj is T || depObj == null)
            {
                return depObj as T;
            }
            return GetLogicalObject<T>(LogicalTreeHelper.GetParent(depObj));
        }

        /// <summary>
        /// 子孫要素に目的のタイプを持つ最初の親を返します。
        /// </summary>
        public static T? GetParentObject<T>(DependencyObject depObj)
            where T : class
        {
            FrameworkElement? element = null;
            // A FrameworkContentElement is not a Visual, so the visual walk cannot start from it
            // directly.
            var contentElement = depObj as FrameworkContentElement;

            if (contentElement != null)
            {
                element = GetLogicalObject<FrameworkElement>(contentElement);

                if (element != null)
                {
                    return GetVisualObject<T>(element);
                }
            }

            element = depObj as FrameworkElement;

            if (element != null)
            {
                return GetVisualObject<T>(element);
            }

            // Any other DependencyObject, and null, gives null.
            return null;
        }

        /// <summary>
        /// 目的のTypeのDataContextを持つ最も近い親を返します。
        /// </summary>
        public static FrameworkElement? GetParentHavingDataContext<T>(DependencyObject current)
        {
            var parent = current as FrameworkElement;
            // The walk stops at the first ancestor that is not a FrameworkElement, as well as at
            // the root.
            if (parent == null)
            {
                return null;
            }
            // DataContext is inherited, so the starting element itself often matches rather than
            // the element that set the value.
            if (parent.DataContext is T)
            {
                return parent;
            }

            return GetParentHavingDataContext<T>(VisualTreeHelper.GetParent(current));
        }
    }
}
