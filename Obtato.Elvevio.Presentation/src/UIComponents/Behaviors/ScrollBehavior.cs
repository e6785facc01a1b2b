/*
 * Provides two attached properties that move content into view. Any change of
 * BringIntoViewOnPropertyChange, whatever the new value, asks a FrameworkElement to bring itself
 * into view within its scrolling parents. Binding it to a value that changes therefore scrolls
 * once on each change. IsScrollCenterOnLoaded on a ScrollViewer attaches a Loaded handler that
 * scrolls horizontally to the middle of the scrollable width, and detaches that handler when set
 * back to false.
 */
using System.Windows;
using System.Windows.Controls;

namespace Obtato.Elvevio.Presentation.UIComponents.Behaviors
{
    /// <summary>
    /// スクロールBehavior
    /// </summary>
    public class ScrollBehavior
    {
        /// <summary>
        /// フォーカスセット
        /// </summary>
        public static readonly DependencyProperty BringIntoViewOnPropertyChangeProperty =
            DependencyProperty.RegisterAttached("BringIntoViewOnPropertyChange", typeof(object), typeof(ScrollBehavior)
            , new UIPropertyMetadata(null, OnBringIntoViewOnPropertyChange));

        /// <summary>
        /// センター開始用プロパティ
        /// </summary>
        public static readonly DependencyProperty IsScrollCenterOnLoadedProperty =
            DependencyProperty.RegisterAttached("IsScrollCenterOnLoaded", typeof(bool), typeof(ScrollBehavior)
            , new UIPropertyMetadata(false, OnIsScrollCenterOnLoaded));

        /// <summary>
        /// フォーカスセットプロパティ
        /// </summary>
        /// <param name="obj">プロパティセットコントロール</param>
        /// <returns>プロパティ値</returns>
        public static object GetBringIntoViewOnPropertyChange(DependencyObject obj)
        {
            return obj.GetValue(BringIntoViewOnPropertyChangeProperty);
        }

        /// <summary>
        /// フォーカスセットプロパティ
        /// </summary>
        /// <param name="obj">プロパティセットコントロール</param>
        /// <param name="value">プロパティの値</param>
        public static void SetBringIntoViewOnPropertyChange(DependencyObject obj, object value)
        {
            obj.SetValue(BringIntoViewOnPropertyChangeProperty, value);
        }

        /// <summary>
        /// フォーカスセットイベント
        /// </summary>
        /// <param name="depObj">該当部品</param>
        /// <param name="e">イベント</param>
        private static void OnBringIntoViewOnPropertyChange(DependencyObject depObj, DependencyPropertyChangedEventArgs e)
        {
            // A null object cannot be scrolled, so the callback does nothing.
            if (depObj == null)
            {
                return;
            }

            // Other targets are ignored, since BringIntoView is defined on FrameworkElement.
            FrameworkElement o = depObj as FrameworkElement;
            if (o == null)
            {
                return;
            }

            // The new value itself is never read. Any change, including one to null, scrolls,
            // while setting the same value again raises no change and does not scroll.
            o.BringIntoView();
        }

        /// <summary>
        /// センター開始用プロパティ
        /// </summary>
        /// <param name="obj">プロパティセットコントロール</param>
        /// <returns>プロパティ値</returns>
        public static bool GetIsScrollCenterOnLoaded(DependencyObject obj)
        {
            return (bool)obj.GetValue(IsScrollCenterOnLoadedProperty);
        }

        /// <summary>
        /// センター開始用プロパティ
        /// </summary>
        /// <param name="obj">プロパティセットコントロール</param>
        /// <param name="value">プロパティの値</param>
        public static void SetIsScrollCenterOnLoaded(DependencyObject obj, bool value)
        {
            obj.SetValue(IsScrollCenterOnLoadedProperty, value);
        }

        /// <summary>
        /// センター開始イベント
        /// </summary>
        /// <param name="depObj">該当部品</param>
        /// <param name="e">イベント</param>
        private static void OnIsScrollCenterOnLoaded(DependencyObject depObj, DependencyPropertyChangedEventArgs e)
        {
            if (depObj == null)
            {
                return;
            }

            // Only a ScrollViewer gets the Loaded hook.
            ScrollViewer o = depObj as ScrollViewer;
            if (o == null)
            {
                return;
            }

            // The callback runs only on an actual change from the default of false, so subscribe
            // and unsubscribe alternate and the handler is attached at most once per viewer.
            if ((bool)e.NewValue)
            {
                // On Loaded the viewer scrolls to half of ScrollableWidth. For example, content
                // 1000 wide in a 600 wide viewport gives a ScrollableWidth of 400 and a horizontal
                // offset of 200, which centres the content.
                o.Loaded += new RoutedEventHandler(sv_Loaded);
            }
            else
            {
                // A new delegate over the same static method matches the one added above, so this
                // removes it.
                o.Loaded -= new RoutedEventHandler(sv_Loaded);
            }
        }

        /// <summary>
        /// センター開始イベント
        /// </summary>
        /// <param name="sender">送信者</param>
        /// <param name="e">発生イベント</param>
        private static void sv_Loaded(object sender, RoutedEventArgs e)
        {
            (sender as ScrollViewer).ScrollToHorizontalOffset((sender as ScrollViewer).ScrollableWidth / 2);
        }
    }
}
