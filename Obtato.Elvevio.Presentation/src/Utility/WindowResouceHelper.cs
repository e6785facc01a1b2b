/*
 * Tears down a window or user control when it unloads, so that the view and its models drop their
 * references to each other. It walks the visual tree with FindVisualChilds and clears the binding
 * on each locally set property that EnumChildsBindings reports, along with each element's
 * DataContext. RemoveChildren then recursively empties panels, items controls and content, and
 * finally the root's DataContext is nulled. Failures of single removals are swallowed so that
 * teardown continues.
 */
using System.Collections.Generic;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;
using System.Windows.Data;
using System.Windows.Media;

namespace Obtato.Elvevio.Presentation.Utility
{
    /// <summary>
    /// WindowのUnloadedにてはっておくと、リソースリークを抑えることが可能です。
    /// </summary>
    public static class WindowResouceHelper
    {
        /// <summary>
        /// Has a handler-shaped signature so it can be called from an Unloaded handler. sender and
        /// e are ignored.
        /// </summary>
        public static void ReleaseChiledItemsCommon(this Window window, object sender, RoutedEventArgs e)
        {
            WindowResouceHelper.ReleaseChiledItemsCommon(window);
        }

        public static void ReleaseChiledItemsCommon(this UserControl control, object sender, RoutedEventArgs e)
        {
            WindowResouceHelper.ReleaseChiledItemsCommon(control);
        }

        /// <summary>
        /// Bindings are cleared before children are removed, because removal takes elements out of
        /// the visual tree that the walk follows.
        /// </summary>
        public static void ReleaseChiledItemsCommon(FrameworkElement obj)
        {
            // Visual-Childのbinding/Panel, ItemsControlのItemを取り除く
            WindowResouceHelper.RemoveChildsBindings<DependencyObject>(obj);
            WindowResouceHelper.RemoveChildren(obj);

            //obj.Bindingはどうしようもないので DataContext をクリアしておく
            obj.DataContext = null;
        }

        /// <summary>
        /// to Search visual tree for child controls.
        /// see. http://msdn.microsoft.com/ja-jp/library/cc265310.aspx
        /// </summary>
        public static IEnumerable<T> FindVisualChilds<T>(DependencyObject obj) where T : DependencyObject
        {
            // Yields lazily and depth first, parent before children. The root itself is included
            // when it is a T.
            if (obj is T)
            {
                yield return obj as T;
            }

            for (int i = 0; i < VisualTreeHelper.GetChildrenCount(obj); i++)
            {
                DependencyObject child = VisualTreeHelper.GetChild(obj, i);
                foreach (T item in FindVisualChilds<T>(child))
                {
                    yield return item;
                }
            }
        }

        public static IEnumerable<KeyValuePair<T, DependencyProperty>> EnumChildsBindings<T>(DependencyObject root) where T : DependencyObject
        {
            foreach (var item in FindVisualChilds<T>(root))
            {
                // GetLocalValueEnumerator lists only values set locally, bindings among them.
                // Inherited or styled values are not visited.
                var localvalues = item.GetLocalValueEnumerator();

                while (localvalues.MoveNext())
                {
                    yield return new KeyValuePair<T, DependencyProperty>(item, localvalues.Current.Property);
                }
            }
        }

        public static void RemoveChildsBindings<T>(DependencyObject root) where T : DependencyObject
        {
            //引数チェック
            if (root == null)
                return;

            //Windowを開いて閉じてのループでリークはしない
            //Windowのツリー下にあるUIEleemntを対象に
            //BindingやControlTemplateの削除をおこなう
            //これでほぼ問題は解消する。
            foreach (var item in EnumChildsBindings<T>(root))
            {
                // ClearBinding leaves a property without a binding unchanged, so plain local
                // values stay.
                BindingOperations.ClearBinding(item.Key, item.Value);

                //FrameworkElementならDataContextにはってあるモデルとViewの関連をはがす
                if (item.Key is FrameworkElement)
                {
                    // This runs once per local property of a FrameworkElement; repeating it does
                    // no harm.
                    try
                    {
                        (item.Key as FrameworkElement).DataContext = null;
                    }
                    catch { }
                }
            }
        }

        /// <summary>
        /// Descendants are emptied before their container. An item that is not a DependencyObject
        /// becomes null in the recursive call and matches none of the type tests.
        /// </summary>
        public static void RemoveChildren(DependencyObject root)
        {
            var panel = root as Panel;

            if (panel is Panel)
            {
                foreach (var item in panel.Children)
                {
                    RemoveChildren(item as DependencyObject);
                }

                if (panel.Children != null && panel.Children.Count > 0)
                {
                    try
                    {
                        // Removes every child in one range call.
                        panel.Children.RemoveRange(0, panel.Children.Count);
                    }
                    catch { }
                }
            }

            var itemsControl = root as ItemsControl;

            if (itemsControl is ItemsControl)
            {
                foreach (var item in itemsControl.Items)
                {
                    RemoveChildren(item as DependencyObject);
                }

                //一応クリアタスク追加
                try
                {
                    // Items.Clear throws while ItemsSource is in use, so the fallback detaches
                    // ItemsSource instead.
                    itemsControl.Items.Clear();
                }
                catch
                {
                    try
                    {
                        itemsControl.ItemsSource = null;
                    }
                    catch { }
                }
            }

            var contentControl = root as ContentControl;

            if (contentControl is ContentControl)
            {
                RemoveChildren(contentControl.Content as DependencyObject);
            }

            // A HeaderedContentControl also passed the ContentControl test above, so both its
            // Content and its Header are walked.
            var headControl = root as HeaderedContentControl;

            if (headControl is HeaderedContentControl)
            {
                RemoveChildren(headControl.Header as DependencyObject);
            }
        }
    }
}
