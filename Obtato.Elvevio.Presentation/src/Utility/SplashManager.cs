using System;
using System.Threading;
using Obtato.Elvevio.Presentation.Helpers;

namespace Obtato.Elvevio.Presentation.Utility
{
    /// <summary>
    /// WaitWindowを実現するクラスです。
    /// </summary>
    public class SplashManager : ISplashManager
    {
        /// <summary>
        /// WaitWindow終了時のイベントです。
        /// </summary>
        public event Action Finishied;

        /// <summary>
        /// WatiWindow表示時に処理を行うデリゲートを設定します。
        /// </summary>
        public event Action Worker;

        /// <summary>
        /// スプラッシュ画面を表示します。
        /// </summary>
        public void Show()
        {
            //処理は別スレッドで実行する。
            Thread thDialog = new Thread(ThreadMethod);
            // Show returns at once. Worker and Finishied run on this new thread, not on the UI
            // thread.
            thDialog.Priority = ThreadPriority.AboveNormal;
            thDialog.Start(this);
        }

        /// <summary>
        /// モーダル状態にして登録された処理を実行します。
        /// </summary>
        /// <param name="managerObj"></param>
        [System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Reliability", "CA2000:スコープを失う前にオブジェクトを破棄")]
        private static void ThreadMethod(object managerObj)
        {
            SplashManager manager = managerObj as SplashManager;
            // Modal state is set before Worker runs and cleared after Finishied returns or the work fails.
            Mediator.Instance.NotifyColleagues("SetModalStateMessage", true);
            // Both events may have no subscriber. The reset below runs even if Worker throws.
            try
            {
                manager.Worker?.Invoke();
                manager.Finishied?.Invoke();
            }
            catch (Exception ex)
            {
                System.Diagnostics.Trace.WriteLine(ex);
            }
            finally
            {
                Mediator.Instance.NotifyColleagues("SetModalStateMessage", false);
            }
        }
    }
}
