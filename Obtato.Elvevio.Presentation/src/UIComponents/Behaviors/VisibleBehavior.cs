/*
 * Copies a UIElement's IsVisible into the attached property IsVisible so that it can be read or
 * bound. Setting IsMonitoringVisiblity to true subscribes to the element's IsVisibleChanged event,
 * and each change writes the new visibility into IsVisible. Setting it back to false unsubscribes.
 * IsVisible starts at false and is only written on a visibility change, so an element that is
 * already visible when monitoring starts reads false until its visibility next changes.
 */
using System.Windows;

namespace Obtato.Elvevio.Presentation.UIComponents.Behaviors
{
    /// <summary>
    /// 可視状態で監視するBehavior
    /// </summary>
    public class VisibleBehavior
    {
        /// <summary>
        /// 該当UIElementを監視するプロパティ
        /// </summary>
        public static readonly DependencyProperty IsMonitoringVisiblityProperty =
            DependencyProperty.RegisterAttached("IsMonitoringVisiblity", typeof(bool), typeof(VisibleBehavior)
            , new UIPropertyMetadata(false, OnIsMonitoringVisiblity)
            );

        /// <summary>
        /// 表示プロパティ
        /// </summary>
        public static readonly DependencyProperty IsVisibleProperty =
            DependencyProperty.RegisterAttached("IsVisible", typeof(bool), typeof(VisibleBehavior)
                , new UIPropertyMetadata(false)
            );

        /// <summary>
        /// 可視状態に変更されているかどうかの状態か取得する
        /// </summary>
        /// <param name="depObj">該当のオブジェクト</param>
        /// <param name="e">イベントソース</param>
        private static void OnIsMonitoringVisiblity(DependencyObject depObj, DependencyPropertyChangedEventArgs e)
        {
            // Values other than bool are ignored. For a bool, the branch below chooses between
            // subscribing and unsubscribing.
            if (!(e.NewValue is bool))
                return;

            // Only a UIElement raises IsVisibleChanged; other targets are ignored.
            if (depObj is UIElement)
            {
                // The callback runs only when the value changes, so true and false alternate and
                // the handler is added at most once per element.
                if ((bool)e.NewValue)
                    ((UIElement)depObj).IsVisibleChanged += new DependencyPropertyChangedEventHandler(UIElement_IsVisibleChanged);
                else
                    ((UIElement)depObj).IsVisibleChanged -= new DependencyPropertyChangedEventHandler(UIElement_IsVisibleChanged);
            }
        }

        /// <summary>
        /// 可視状態を監視するプロパティの取得
        /// </summary>
        /// <param name="depObj">該当のオブジェクト</param>
        /// <returns>監視状態</returns>
        public static bool GetIsMonitoringVisiblity(DependencyObject depObj)
        {
            return (bool)depObj.GetValue(IsMonitoringVisiblityProperty);
        }

        /// <summary>
        /// 該当UIElementを監視するプロパティ
        /// </summary>
        /// <param name="depObj">該当のオブジェクト</param>
        /// <param name="value">監視状態</param>
        public static void SetIsMonitoringVisiblity(DependencyObject depObj, bool value)
        {
            depObj.SetValue(IsMonitoringVisiblityProperty, value);
        }


        /// <summary>
        /// 表示プロパティの取得
        /// </summary>
        /// <param name="depObj">該当のオブジェクト</param>
        /// <returns>監視状態</returns>
        public static bool GetIsVisible(DependencyObject depObj)
        {
            // Reads false until the first IsVisibleChanged event has been handled.
            return (bool)depObj.GetValue(IsVisibleProperty);
        }

        /// <summary>
        /// 表示プロパティの設定
        /// </summary>
        /// <param name="depObj">該当のオブジェクト</param>
        /// <param name="value">表示状態</param>
        public static void SetIsVisible(DependencyObject depObj, bool value)
        {
            depObj.SetValue(IsVisibleProperty, value);
        }

        /// <summary>
        /// IsVisible変更イベント
        /// </summary>
        /// <param name="sender">イベント送信者</param>
        /// <param name="e">イベントソース</param>
        private static void UIElement_IsVisibleChanged(object sender, DependencyPropertyChangedEventArgs e)
        {
            // sender is the element whose visibility changed, and it is also the element the value
            // is stored on.
            UIElement u = sender as UIElement;
            if (u == null)
                return;

            // Uses the element's current IsVisible rather than e.NewValue; both report the
            // visibility that was just reached.
            SetIsVisible(u, u.IsVisible);
        }
    }
}
