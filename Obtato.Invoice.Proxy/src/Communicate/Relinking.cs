/*
 * Aims the inherited LinkingBase JSON PUT at URLManager.RelinkingURL, while request building and
 * reply mapping stay in the base class.
 */
using Obtato.Invoice.Proxy.Util;

namespace Obtato.Invoice.Proxy.Communicate
{
    class Relinking : LinkingBase
    {
        /// <summary>
        /// ServiceURLを取得する
        /// </summary>
        protected override string ServiceURL
        {
            get
            {
                return URLManager.RelinkingURL;
            }
        }
    }
}
