/*
 * Points the inherited UploadFileDataBase POST at URLManager.CopyURL, and takes stream buffering,
 * sending and reply mapping from the base class.
 */
using Obtato.Invoice.Proxy.Util;

namespace Obtato.Invoice.Proxy.Communicate
{
    /// <summary>
    /// ファイルデータのアップロード処理
    /// </summary>
    class UploadCopyFileData : UploadFileDataBase
    {
        /// <summary>
        /// ServiceURLを取得する
        /// </summary>
        protected override string ServiceURL
        {
            get
            {
                return URLManager.CopyURL;
            }
        }
    }
}
