using System;
using System.Windows;

namespace Obtato.Invoice.Proxy.UI.Manager
{
    /// <summary>
    /// 進捗画面コントロール
    /// </summary>
    internal class ProgressManager
    {
        /// <summary>
        /// 自分自身（進捗ウィンドウ）のUIの参照を保持するフィールド
        /// </summary>
        private readonly Window _window;

        /// <summary>
        /// 通知のためのアクションを保持するフィールド
        /// </summary>
        private readonly Action<string> _notifyAction;

        /// <summary>
        /// コンストラクタ
        /// </summary>
        /// <param name="window">自分自身（進捗ウィンドウ）のUIの参照</param>
        /// <param name="action">通知用のアクション</param>
        public ProgressManager(Window window, Action<string> action)
        {
            _window = window;
            _notifyAction = action;
        }

        /// <summary>
        /// 通知ウィンドウに対しメッセージを通知する
        /// </summary>
        /// <param name="message"></param>
        public void NotifyMessage(string message)
        {
            // Runs on the caller's thread. The action itself must move work to the UI thread if
            // needed.
            _notifyAction.Invoke(message);
        }

        /// <summary>
        /// 指定した関数をUIのDispatcherを経由して実行する
        /// </summary>
        /// <typeparam name="T">関数の戻り値の型</typeparam>
        /// <param name="func">関数</param>
        /// <returns>関数の戻り値</returns>
        public T InvokeDispatcherFunction<T>(Func<T> func)
        {
            // Dispatcher.Invoke is synchronous, so the caller blocks until the UI thread runs
            // func. Calling it from a thread that is waiting on the UI thread would deadlock.
            return _window.Dispatcher.Invoke(func);
        }

        /// <summary>
        /// 指定したアクションをUIのDispatcherを経由して実行する
        /// </summary>
        /// <param name="act">アクション</param>
        public void InvokeDispatcherAction(Action act)
        {
            _window.Dispatcher.Invoke(act);
        }
    }
}
