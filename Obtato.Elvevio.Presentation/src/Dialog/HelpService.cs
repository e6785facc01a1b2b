/*
 * Opens help for a topic: it logs the request, runs CCProxySetup, then asks ShowWebHelp to display
 * the topic. Any exception from these steps is logged as an error and not rethrown, so callers
 * never see a failure.
 */
using System;
using System.Diagnostics;
using System.Windows.Forms;
using Obtato.CommonApp.CCProxy;
using Unity;
using Slf;
using Obtato.Seikyu.BizLogic.DI;
using Obtato.Elvevio.Presentation.Utility;

namespace Obtato.Elvevio.Presentation.Dialog
{
    public class HelpService : IHelpService
    {
        /// <summary>
        /// ヘルプ表示
        /// </summary>
        /// <param name="topic"></param>
        public void ShowHelp(HelpTopic topic)
        {
            var logger = UnitySingleton.Container.Resolve<ILogger>();
            logger.Info("ヘルプメニューの呼び出し");

            using (Control ctrl = new Control()) // 親WindowIDを取得するため、dummyで作成。処理終了後、削除。
            {
                try
                {
                    CCProxySetup stp = new CCProxySetup();
                    stp.Setup();

                    ShowWebHelp showWebHelp = new ShowWebHelp();
                    // The process's main window handle, a file path from FileNameUtility and the
                    // topic's numeric enum value are passed on.
                    showWebHelp.Execute(
                        System.Diagnostics.Process.GetCurrentProcess().MainWindowHandle,
                        FileNameUtility.GetHanbaiFilePath(),
                        (int)topic);
                }
                catch (Exception ex)
                {
                    logger.Error(ex, "ヘルプの表示に失敗しました。");
                }
            }
        }
    }
}
