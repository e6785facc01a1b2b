/*
 * Forwards preference dialog requests to the injected IUserAuthWrapper; the download wrapper
 * arrives through the constructor and is kept in a public property.
 */
using Unity;
using Obtato.Common.Core;

namespace Obtato.Seikyu.BizLogic.Data.ServiceAgent
{
    [CoverageExclusive("ライセンス認証モジュールのラッパークラスのため")]
    public sealed class CenterService : ICenterService
    {
        /// <summary>
        /// Set by Unity property injection after construction, so LaunchPrefUI relies on it having
        /// been assigned.
        /// </summary>
        [Dependency]
        public IUserAuthWrapper UserAuthWrapper { get; set; }

        public IDownloadFileWrapper DownloadFileWrapper { get; set; }

        public CenterService(
            [Dependency] IDownloadFileWrapper downloadFile)
        {
            DownloadFileWrapper = downloadFile;
        }

        public void LaunchPrefUI(string helpPath, uint contextID)
        {
            UserAuthWrapper.PrefUI(helpPath, contextID);
        }
    }
}
