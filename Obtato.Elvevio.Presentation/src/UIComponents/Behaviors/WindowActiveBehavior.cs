/*
 * Provides a one-shot attached property on Window. Setting IsActivated to true brings the window
 * to the front and activates it through native calls on its handle, then queues a reset to false.
 * The window is made topmost, shown and given the foreground, and then its topmost flag is
 * removed, so it ends in the normal z-order. The reset is queued on the dispatcher, so it runs
 * after the current change completes, and the next true is again a change.
 */
using System;
using System.Windows;
using System.Windows.Interop;

namespace Obtato.Elvevio.Presentation.UIComponents.Behaviors
{
    /// <summary>
    /// ウィンドウのActive判定を適切に行えるし、IsActivePropertyを使って一瞬ウィンドウのタブからの切り替えを実現する
    /// </summary>
    public class WindowActiveBehavior   
    {
        /// <summary>
        /// タブから一瞬アクティブ状態にするかどうかの判定プロパティ
        /// </summary>
        public static readonly DependencyProperty IsActivatedProperty =
            DependencyProperty.RegisterAttached
                ("IsActivated"
                , typeof(bool)
                , typeof(WindowActiveBehavior)
                , new UIPropertyMetadata(false, OnIsActivatedChanged)
            );

        /// <summary>
        /// IsActivated変更用プロパティ
        /// </summary>
        /// <param name="depObj">該当エレメント</param>
        /// <param name="e">変更イベント</param>
        private static void OnIsActivatedChanged(DependencyObject depObj, DependencyPropertyChangedEventArgs e)
        {
            // A false value returns here, including the one written by the queued reset.
            if (!(e.NewValue is bool) || !(bool)e.NewValue)
                return;

            // Non-Window targets are ignored, because the native calls need a window handle.
            Window window = depObj as Window;
            if (window == null)
                return;

            // Handle is the window's native handle. It is zero if the window has no native source
            // yet.
            var helper = new WindowInteropHelper(window);
            var hwnd = helper.Handle;
            // ウィンドウを一番上に持っていく
            NativeMethods.SetWindowPos(hwnd, (IntPtr)NativeMethods.HWND_TOPMOST, 0, 0, 0, 0
                , NativeMethods.SWP_NOSIZE | NativeMethods.SWP_NOMOVE
            );

            // ウィンドウを有効化し、タブからのWindowsの表示とActive状態にする。
            NativeMethods.ShowWindow(hwnd, NativeMethods.SW_SHOW);
            // アクティブにする
            NativeMethods.SetForegroundWindow(hwnd);
            // 通常の状態に戻す
            NativeMethods.SetWindowPos(hwnd, (IntPtr)NativeMethods.HWND_NOTOPMOST, 0, 0, 0, 0
                , NativeMethods.SWP_NOSIZE | NativeMethods.SWP_NOMOVE);

            // 即座に戻さないと、他の処理で影響を与える。
            // シフトキーとやってもダメ
            depObj.Dispatcher.BeginInvoke(
                new Action(() => SetIsActivated(depObj, false))
            );
        }

        /// <summary>
        /// タブから一瞬アクティブ状態にするかどうかの判定プロパティの取得
        /// </summary>
        /// <param name="depObj">該当エレメント</param>
        /// <returns>プロパティ値</returns>
        public static bool GetIsActivated(DependencyObject depObj)
        {
            // Between requests this reads false, because each activation queues a reset.
            return (bool)depObj.GetValue(IsActivatedProperty);
        }

        /// <summary>
        /// タブから一瞬アクティブ状態にするかどうかの判定プロパティの取得
        /// </summary>
        /// <param name="depObj">該当エレメント</param>
        /// <param name="value">プロパティ値</param>
        public static void SetIsActivated(DependencyObject depObj, bool value)
        {
            depObj.SetValue(IsActivatedProperty, value);
        }
    }
}
