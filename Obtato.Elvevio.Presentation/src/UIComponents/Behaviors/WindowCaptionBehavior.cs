/*
 * Hides parts of a window's caption, chosen by flags in the attached property Target. The Icon
 * flag removes the title bar icon through native calls, and the Title flag sets Title to an empty
 * string. Both need the native window handle; while it is still zero, the work is deferred to a
 * SourceInitialized handler that removes itself and then tries once more. Removing the icon adds a
 * dialog-frame extended style, clears both icon sizes by message, and then forces the frame to be
 * redrawn. Each flag is tested on its own, so a value with both bits does both.
 */
using System;
using System.Runtime.InteropServices;
using System.Windows;
using Forms = System.Windows.Forms;


namespace Obtato.Elvevio.Presentation.UIComponents.Behaviors
{
    /// <summary>
    /// Windows Captionのアイコンを非表示にするBehavior
    /// </summary>
    public class WindowCaptionBehavior
    {
        /// <summary>
        /// 非表示にするものを決める
        /// </summary>
        public static readonly DependencyProperty TargetProperty =
            DependencyProperty.RegisterAttached("Target", typeof(HiddenTarget), typeof(WindowCaptionBehavior)
                , new UIPropertyMetadata(HiddenTarget.None, OnTragetChanged)
            );

        /// <summary>
        /// Target変更イベント
        /// </summary>
        /// <param name="depObj">該当エレメント</param>
        /// <param name="e">変更イベント</param>
        private static void OnTragetChanged(DependencyObject depObj, DependencyPropertyChangedEventArgs e)
        {
            Window w = depObj as Window;
            // Non-Window targets and values of other types are ignored.
            if (w == null || !(e.NewValue is HiddenTarget))
                return;

            // For example, Icon | Title passes both tests below and runs both helpers, while None
            // passes neither. Clearing a flag later restores nothing.
            HiddenTarget target = (HiddenTarget)e.NewValue;

            // アイコンの削除
            if ((target & HiddenTarget.Icon) == HiddenTarget.Icon)
                SetupIcon(w);

            // タイトルの削除
            if ((target & HiddenTarget.Title) == HiddenTarget.Title)
                SetUpTitle(w);

        }

        /// <summary>
        /// タイトルの初期化
        /// </summary>
        /// <param name="window">対象の画面</param>
        private static void SetUpTitle(Window window)
        {
            // A zero handle means the window has no native source yet.
            if (IconHelper.GetWindowHandle(window) == IntPtr.Zero)
            {
                // ウィンドウが初期化されてないと、ハンドルが受け取れない
                window.SourceInitialized += new EventHandler(SetDialogTitlevisibilityEvent);
            }
            else
            {
                // The handle already exists, so the title is emptied at once.
                window.Title = string.Empty;
            }
        }

        /// <summary>
        /// タイトルの再取得イベント
        /// </summary>
        /// <param name="sender">送信者</param>
        /// <param name="e">イベントソース</param>
        private static void SetDialogTitlevisibilityEvent(object sender, EventArgs e)
        {
            Window w = sender as Window;
            if (w == null)
                return;

            // The handler removes itself before acting, so it runs once for each subscription.
            w.SourceInitialized -= new EventHandler(SetDialogTitlevisibilityEvent);
            // The handle is checked again; if it is still zero nothing happens and no further
            // retry is scheduled.
            if (IconHelper.GetWindowHandle(w) != IntPtr.Zero)
                w.Title = string.Empty;
        }

        /// <summary>
        /// アイコンのセットアップ
        /// </summary>
        /// <param name="window">対象のウィンドウ</param>
        private static void SetupIcon(Window window)
        {
            // Same deferral as for the title: with no handle yet, the work waits for
            // SourceInitialized.
            if (IconHelper.GetWindowHandle(window) == IntPtr.Zero)
            {
                // ウィンドウが初期化されてないと、ハンドルが受け取れない
                window.SourceInitialized += new EventHandler(SetIconVisibilityEvent);
            }
            else
            {
                // SetIconVisibility reads Target from the window again rather than trusting the
                // flag that led here.
                SetIconVisibility(window);
            }
        }

        /// <summary>
        /// アイコン表示のイベントを再取得
        /// </summary>
        /// <param name="sender">送信者</param>
        /// <param name="e">イベントソース</param>
        private static void SetIconVisibilityEvent(object sender, EventArgs e)
        {
            Window w = sender as Window;
            if (w == null)
                return;

            // The handler removes itself before acting, so it runs once for each subscription.
            w.SourceInitialized -= new EventHandler(SetIconVisibilityEvent);
            // If the handle is still zero, the icon stays and no further retry is scheduled.
            if (IconHelper.GetWindowHandle(w) != IntPtr.Zero)
                SetIconVisibility(w);
        }

        /// <summary>
        /// 取得判定プロパティ
        /// </summary>
        /// <param name="window">対象のウィンドウ</param>
        /// <returns>プロパティ値</returns>
        public static HiddenTarget GetTarget(Window window)
        {
            return (HiddenTarget)window.GetValue(TargetProperty);
        }

        /// <summary>
        /// 判定プロパティ
        /// </summary>
        /// <param name="window">対象のウィンドウ</param>
        /// <param name="value">プロパティ値</param>
        public static void SetTarget(Window window, HiddenTarget value)
        {
            window.SetValue(TargetProperty, value);
        }

        /// <summary>
        /// アイコンの表示判定
        /// </summary>
        /// <param name="window">対象のウィンドウ</param>
        private static void SetIconVisibility(Window window)
        {
            // Reads the current Target. If the Icon flag was cleared before SourceInitialized
            // fired, the deferred call does nothing.
            if ((GetTarget(window) & HiddenTarget.Icon) == HiddenTarget.Icon)
                IconHelper.RemoveIcon(window);
        }

        #region 非表示用ヘルパー

        /// <summary>
        /// アイコン取得用のヘルパー
        /// </summary>
        private static class IconHelper
        {
            /// <summary>
            /// アイコンの非表示
            /// </summary>
            /// <param name="window">対象のウィンドウ</param>
            public static void RemoveIcon(Window window)
            {
                // Callers reach this point only with a non-zero handle.
                var hWnd = GetWindowHandle(window);

                // オリジナルのウィンドウスタイルを取得
                int originalValue = NativeMethods.GetWindowLong(hWnd, NativeMethods.GWL_EXSTYLE);

                // ウィンドウスタイルに、WS_EX_DLGMODALFRAME（ダイアログ枠）を追加する
                NativeMethods.SetWindowLong(hWnd, NativeMethods.GWL_EXSTYLE, originalValue | NativeMethods.WS_EX_DLGMODALFRAME);

                // ウィンドウに対して、WM_SETICONを送ってアイコンを非表示
                NativeMethods.SendMessage(hWnd, NativeMethods.WM_SETICON, (IntPtr)NativeMethods.ICON_SMALL, IntPtr.Zero);
                // The big icon is cleared as well, so neither size stays set; an lParam of zero
                // passes no icon handle.
                NativeMethods.SendMessage(hWnd, NativeMethods.WM_SETICON, (IntPtr)NativeMethods.ICON_BIG, IntPtr.Zero);

                // SetWindowPosを呼んで、タイトルバーを再描画
                NativeMethods.SetWindowPos(hWnd, IntPtr.Zero, 0, 0, 0, 0, NativeMethods.SWP_NOSIZE
                    | NativeMethods.SWP_NOMOVE
                    | NativeMethods.SWP_NOZORDER
                    | NativeMethods.SWP_FRAMECHANGED);
            }

            /// <summary>
            /// ウィンドウハンドルの取得
            /// </summary>
            /// <param name="window">対象のウィンドウ</param>
            /// <returns>ハンドル値</returns>
            public static IntPtr GetWindowHandle(Window window)
            {
                // A new helper on each call reads the handle as it is at that moment, which is
                // zero before the native source exists.
                return new System.Windows.Interop.WindowInteropHelper(window).Handle;
            }
        }


        /// <summary>
        /// WindowsAPI呼び出し用クラス
        /// </summary>
        internal class NativeMethods
        {
            /// <summary>
            /// GWL_EXSTYLE selects the extended style value that GetWindowLong reads and
            /// SetWindowLong writes.
            /// </summary>
            internal const int GWL_EXSTYLE = -20;
            /// <summary>
            /// RemoveIcon ORs this extended style into the existing style value, so the other style
            /// bits are kept.
            /// </summary>
            internal const int WS_EX_DLGMODALFRAME = 0x0001;
            /// <summary>
            /// RemoveIcon combines these SetWindowPos flags so that the call does not move, resize
            /// or reorder the window and only makes the frame be recalculated.
            /// </summary>
            internal const int SWP_NOSIZE = 0x0001;
            internal const int SWP_NOMOVE = 0x0002;
            internal const int SWP_NOZORDER = 0x0004;
            internal const int SWP_FRAMECHANGED = 0x0020;
            /// <summary>
            /// The message and its two wParam selectors that RemoveIcon uses to clear the small and
            /// big icons.
            /// </summary>
            internal const uint WM_SETICON = 0x0080;
            internal const int ICON_SMALL = 0;
            internal const int ICON_BIG = 1;

            /// <summary>
            /// GetWindowLong and SetWindowLong are declared here with int values, so they read and
            /// write the style as a 32-bit number.
            /// </summary>
            [DllImport("user32.dll")]
            internal static extern int GetWindowLong(IntPtr hwnd, int index);

            [DllImport("user32.dll")]
            internal static extern int SetWindowLong(IntPtr hwnd, int index, int newStyle);

            [DllImport("user32.dll")]
            internal static extern bool SetWindowPos(IntPtr hwnd, IntPtr hwndInsertAfter, int x, int y, int width, int height, uint flags);

            [DllImport("user32.dll")]
            internal static extern IntPtr SendMessage(IntPtr hwnd, uint msg, IntPtr wParam, IntPtr lParam);
        }

        #endregion
    }
}
