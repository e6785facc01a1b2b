/*
 * Aims the inherited LinkingBase JSON PUT at URLManager.LinkingURL, and leaves everything else to
 * the base class.
 */
using Obtato.Invoice.Proxy.Util;

namespace Obtato.Invoice.Proxy.Communicate
{
    class Linking : LinkingBase
    {
        /// <summary>
        /// ServiceURLを取得する
        /// </summary>
        protected override string ServiceURL
        {
            get
            {
                return URLManager.LinkingURL;
            }
        }
    }
}
