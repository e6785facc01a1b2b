/*
 * Launches the SupportHelper.exe program through a process proxy and reports any failure as a
 * logged DataServiceException.
 */
using System;
using System.Diagnostics;
using Slf;
using Obtato.Common.Core;
using Obtato.Seikyu.BizLogic.Data.Properties;
using Unity;

namespace Obtato.Seikyu.BizLogic.Data.ServiceAgent
{
    /// <summary>
    /// SupportHelper用のService
    /// </summary>
    [CoverageExclusive("サポ問だから")]
    public class SupportHelperService : ISupportHelperService
    {
        /// <summary>
        /// ロガー
        /// </summary>
        [Dependency]
        public ILogger Logger { get; set; }

        /// <summary>
        /// プロセスプロキシ
        /// </summary>
        [Dependency]
        public IProcessProxy ProcessProxy { get; set; }

        /// <summary>
        /// SupportHelper を起動する
        /// </summary>
        public void Start()
        {
            try
            {
                // Setting ErrorDialog to false asks the system not to show its own error dialog
                // when the program cannot start, which leaves the failure to the catch below.
                var startInfo = new ProcessStartInfo("SupportHelper.exe")
                {
                    ErrorDialog = false
                };

                // Disposing the Process object after Start releases its handle but does not end
                // the launched program.
                using (var p = new Process()) 
                {
                    p.StartInfo = startInfo;
                    ProcessProxy.Start(p);
                }
            }
            catch (Exception ex)
            {
                Logger.Error(ex, Resources.Log_LaunchSupportFailure);
                // Every failure, including one from the proxy, becomes a DataServiceException with
                // the original message.
                throw new DataServiceException(ex.Message, ex);
            }
        }
    }
}
