/*
 * Points the shared LinkingBase JSON PUT at URLManager.CheckLinkingURL, and inherits all request
 * building and reply mapping unchanged.
 */
using Obtato.Invoice.Proxy.Util;

namespace Obtato.Invoice.Proxy.Communicate
{
    /// <summary>
    /// 連携疎通確認 通信クラス
    /// </summary>
    class CheckLinking : LinkingBase
    {
        /// <summary>
        /// ServiceURLを取得する
        /// </summary>
        protected override string ServiceURL
        {
            get
            {
                return URLManager.CheckLinkingURL;
            }
        }
    }
}
