/*
 * Gives UploadFileDataBase the URLManager.DeliveryURL target, so the shared buffered POST of the
 * stream goes there with the base class's reply mapping.
 */
using Obtato.Invoice.Proxy.Util;

namespace Obtato.Invoice.Proxy.Communicate
{
    /// <summary>
    /// ファイルデータのアップロード処理　納品書
    /// </summary>
    class UploadDeliveryFileData : UploadFileDataBase
    {
        /// <summary>
        /// ServiceURLを取得する
        /// </summary>
        protected override string ServiceURL
        {
            get
            {
                return URLManager.DeliveryURL;
            }
        }
    }
}
