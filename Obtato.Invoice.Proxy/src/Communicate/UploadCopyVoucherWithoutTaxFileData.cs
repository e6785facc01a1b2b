/*
 * Sends the inherited UploadFileDataBase POST to URLManager.CopyVoucherWithoutTaxURL instead, with
 * stream buffering, the request and reply mapping unchanged from the base class.
 */
using Obtato.Invoice.Proxy.Util;

namespace Obtato.Invoice.Proxy.Communicate
{
    /// <summary>
    ///  インボイス制度対応:仮払消費税等が発生しない請求書書面取得用
    /// </summary>
    class UploadCopyVoucherWithoutTaxFileData : UploadFileDataBase
    {
        /// <summary>
        /// ServiceURLを取得する
        /// </summary>
        protected override string ServiceURL
        {
            get
            {
                return URLManager.CopyVoucherWithoutTaxURL;
            }
        }
    }
}
