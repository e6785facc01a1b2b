using System;
using System.Windows;
using System.Windows.Interop;

namespace Obtato.Invoice.Proxy.UI.Manager
{
    /// <summary>
    /// 進捗画面の親と親の親を解放すると待機しているのでダミーで親の親のハンドルを保持する
    /// </summary>
    internal class DummyWindowManager : IDisposable
    {
        private IntPtr hParentWnd;

        private IntPtr hWnd;

        public IntPtr Handle { get { return hWnd; } }

        private Window dummyWnd;

        private bool _disposed;

        public DummyWindowManager(IntPtr parent)
        {
            CreateWindow(parent);
        }

        ~DummyWindowManager()
        {
            // The finalizer does not close the window, because WPF windows must be closed on their
            // own thread.
            Dispose(false);
        }

        public void Dispose()
        {
            Dispose(true);
            GC.SuppressFinalize(this);
        }

        protected virtual void Dispose(bool disposing)
        {
            if (!_disposed)
            {
                if (disposing)
                {
                    CloseWindow();
                }
                _disposed = true;
            }
        }

        /// <summary>
        /// ウィンドウを作る
        /// </summary>
        /// <param name="parent"></param>
        /// <returns></returns>
        private bool CreateWindow(IntPtr parent)
        {
            try
            {
                this.hParentWnd = parent;

                //ダミーのウィンドウ
                this.dummyWnd = new Window();

                //プロパティ設定
                WindowInteropHelper wih = new WindowInteropHelper(dummyWnd);
                wih.Owner = this.hParentWnd;

                // ダミーのウィンドウの設計
                this.dummyWnd.BeginInit();
                //ウィンドウの表示位置を指定
                dummyWnd.WindowStartupLocation = WindowStartupLocation.CenterScreen;
                //タイトルバー非表示
                dummyWnd.WindowStyle = WindowStyle.None;
                //サイズ変更ハンドルなし
                dummyWnd.ResizeMode = ResizeMode.NoResize;
                // Transparency with zero opacity and size keeps the window invisible while it
                // still has a real handle.
                dummyWnd.AllowsTransparency = true;
                dummyWnd.Opacity = 0;
                dummyWnd.Width = 0;
                dummyWnd.Height = 0;
                dummyWnd.ShowInTaskbar = false;
                // Properties are set between BeginInit and EndInit so the window applies them
                // together before Show.
                dummyWnd.EndInit();
                dummyWnd.Show();
                this.hWnd = new WindowInteropHelper(dummyWnd).Handle;

                return true;
            }
            catch
            {
                //例外が起こっても終了できるようにダミーには何もいれない。
                CloseWindow();
                // On failure the parent handle is handed out instead, so callers still get a
                // usable owner.
                this.hWnd = parent;

                return false;
            }
        }

        /// <summary>
        /// 閉じる
        /// </summary>
        private void CloseWindow()
        {
            try
            {
                if (dummyWnd != null)
                {
                    dummyWnd.Close();
                    dummyWnd = null;
                    // Handle returns zero after close, so it must not be used as an owner
                    // afterwards.
                    this.hWnd = IntPtr.Zero;
                }
            }
            catch
            {
            }
        }
    }
}
