/*
 * Watches a registry subtree through WMI RegistryTreeChangeEvent in root\default and raises
 * RegistryTreeChanged once for each burst of changes. The constructor connects the scope. Start
 * builds the query, subscribes and starts the watcher, and records success in IsActive. When a
 * notification arrives and a handler is attached, a flag checked under a lock lets only the first
 * one through; it runs InvokeEvent on the thread pool, which waits ten seconds before calling the
 * handlers. The completion callback re-arms the flag, so notifications that arrive during the wait
 * or the handler call are dropped. Stop and Dispose stop and release the watcher.
 */
using System;
using System.Management;
using System.Runtime.Remoting.Messaging;
using System.Threading;

namespace Obtato.MessageCenter.Client
{
    /// <summary>
    /// ツリー構造のレジストリ階層が変更……って。
    /// （登録しているイベントハンドラを呼び出します）
    /// </summary>
    class RegTreeWatcher : IDisposable
    {
        #region メンバ変数
        /// <summary>
        /// マネジメント パス。
        /// </summary>
        private const string ManagementPath = @"root\default";
        /// <summary>
        /// スコープ
        /// </summary>
        private ManagementScope scope = null;
        /// <summary>
        /// WMIイベントのウォッチャー。
        /// </summary>
        private ManagementEventWatcher watcher = null;
        #endregion

        #region イベント
        /// <summary>
        /// 変更されたら来るイベントの宣言。
        /// </summary>
        public event EventHandler RegistryTreeChanged;
        #endregion

        #region コンストラクタ＆デストラクタ
        /// <summary>
        /// コンストラクタ
        /// </summary>
        public RegTreeWatcher()
        {
            // スコープ。
            this.scope = new ManagementScope(ManagementPath);
            if (this.scope.IsConnected == false)
            {
                // No exception is caught here, so a failure to connect propagates out of the
                // constructor.
                this.scope.Connect();
            }
        }
        #endregion

        #region メソッド
        /// <summary>
        /// ウォッチャーを起動させます。
        /// </summary>
        /// <param name="hive">監視を開始するハイブ名。</param>
        /// <param name="rootPath">監視を開始するレジストリの始端パス</param>
        public void Start(string hive, string rootPath)
        {
            // The properties are stored before the query is built, so they reflect the latest
            // Start call even when starting fails.
            this.Hive = hive;
            this.RootPath = rootPath;

            System.Text.StringBuilder ev = new System.Text.StringBuilder();
            {
                ev.Append("SELECT * FROM RegistryTreeChangeEvent WHERE ");
                // Values are quoted as WQL string literals; for example, the hive value a'b
                // becomes a\'b.
                ev.AppendFormat("Hive='{0}' AND ", EscapeQuote(this.Hive));
                ev.AppendFormat("RootPath='{0}'", EscapeQuote(this.RootPath));
            }

            WqlEventQuery query = new WqlEventQuery(ev.ToString());

            this.watcher = new ManagementEventWatcher(
                this.scope,
                query);
            // The handler runs on the watcher's WMI delivery thread, not on the thread that called
            // Start.
            this.watcher.EventArrived += new EventArrivedEventHandler(Watcher_EventArrived);

            try
            {
                // If Start throws, IsActive stays false but the watcher remains assigned, so Stop
                // still disposes it.
                this.watcher.Start();
                this.IsActive = true;
            }
            catch
            {
                this.IsActive = false;
            }
        }

        /// <summary>
        /// WQL の文字列リテラル用に単一引用符をエスケープします。
        /// </summary>
        /// <param name="value">対象文字列。</param>
        /// <returns>エスケープ後の文字列。</returns>
        private static string EscapeQuote(string value)
        {
            return value == null ? value : value.Replace("'", "\\'");
        }

        /// <summary>
        /// ウォッチャーを停止させます。
        /// </summary>
        public void Stop()
        {
            if (this.IsActive == true)
            {
                // The watcher is only stopped when Start succeeded; disposal below does not depend
                // on IsActive.
                this.watcher.Stop();
                this.IsActive = false;
            }

            if (watcher != null)
            {
                watcher.Dispose();
                // Clearing the field makes repeated Stop or Dispose calls do nothing.
                watcher = null;
            }
        }

        /// <summary>
        /// IDisposable.Dispose
        /// </summary>
        public void Dispose()
        {
            this.Stop();
        }

        /// <summary>
        /// イベントが来た時に呼ばれる/呼ぶ。
        /// </summary>
        /// <param name="sender">送信者。</param>
        /// <param name="e">イベントパラメータ。</param>
        private void Watcher_EventArrived(
            object                  sender,
            EventArrivedEventArgs   e)
        {
            /*-----------------------------------------------------
                イベントを予約している間は、
                連続する通知を落とす。
            -----------------------------------------------------*/
            if (this.RegistryTreeChanged != null)
            {
                bool isFirstSet = false;
                // The test and the clear happen together under the lock, so when notifications
                // arrive on several threads, exactly one wins until the flag is re-armed.
                lock (this.lockObject)
                {
                    if (this.canScheduleEvent == true)
                    {
                        isFirstSet = true;
                        this.canScheduleEvent = false;
                    }
                }

                if (isFirstSet == true)
                {
                    Action<EventArgs> action = this.InvokeEvent;
                    AsyncCallback callback = new AsyncCallback(this.InvokeEventCallback);

                    // BeginInvoke requires a matching EndInvoke, which the callback supplies; the
                    // handlers receive the EventArrivedEventArgs of the notification that won.
                    action.BeginInvoke(e, callback, null);
                }
            }
        }

        private object lockObject = new object();
        /// <summary>
        /// True when no delayed delivery is pending; it is cleared by Watcher_EventArrived and set
        /// again by InvokeEventCallback.
        /// </summary>
        private bool canScheduleEvent = true;

        /// <summary>
        /// 変更されたイベントを実行する為のラッパーメソッド
        /// 10秒待機してからイベントを発行します。
        /// </summary>
        /// <param name="e">引数パラメータ。</param>
        private void InvokeEvent(EventArgs e)
        {
            // The ten-second wait lets a burst of changes settle. Example: changes at t=0, 3 and 8
            // give a single handler call at about t=10, and a change after that call returns
            // schedules a new one.
            Thread.Sleep(1000*10);
            // Copying the delegate to a local keeps an unsubscribe between the check and the call
            // from leaving a null to invoke.
            EventHandler handler = this.RegistryTreeChanged;
            if (handler != null)
            {
                handler(this, e);
            }
        }

        /// <summary>
        /// ラッパー メソッドの呼び出し元に戻す。
        /// </summary>
        private void InvokeEventCallback(IAsyncResult ar)
        {
            Action<EventArgs> proc
                = ((ar as AsyncResult).AsyncDelegate as Action<EventArgs>);

            // The flag is reset only after EndInvoke completes, so new notifications are accepted
            // only once the handler has finished.
            try
            {
                // EndInvoke rethrows any exception raised by a handler; it is discarded here, and
                // the finally block still re-arms the flag.
                proc.EndInvoke(ar);
            }
            catch
            {
            }
            finally
            {
                lock (this.lockObject)
                {
                    this.canScheduleEvent = true;
                }
            }
        }
        #endregion

        #region プロパティ
        /// <summary>
        /// 監視ハイブ名。
        /// </summary>
        public string Hive { get; private set; }
        /// <summary>
        /// 監視始端パス。
        /// </summary>
        public string RootPath { get; private set; }
        /// <summary>
        /// 監視中ならTrue。
        /// </summary>
        public bool IsActive { get; private set; }
        #endregion
    }
}
