/*
 * Provides UploadWorkflowBase with the label "控え保存" and an upload step that sends the stream
 * through UploadCopyFileData. The constructor only forwards its IUserInfoCheckAuth to the base,
 * and this class keeps no state of its own.
 */
using System.Windows;
using Obtato.Invoice.Proxy.Communicate;
using Obtato.Invoice.Proxy.DataDef.Classes;
using Obtato.Invoice.Proxy.DataDef.Enums;
using Obtato.Invoice.Proxy.DataDef.Structs;
using Obtato.Invoice.Proxy.Exceptions;
using Obtato.Invoice.Proxy.Interface;
using Obtato.Invoice.Proxy.Log;
using Obtato.Invoice.Proxy.Util;
using Obtato.Invoice.Proxy.MMF;
using Obtato.Invoice.Proxy.UI.Manager;

namespace Obtato.Invoice.Proxy.Impl
{
    /// <summary>
    /// 控え保存アップロード処理の実装クラス
    /// </summary>
    internal class UploadCopyWorkflow : UploadWorkflowBase
    {
        /// <summary>
        /// コンストラクタ
        /// </summary>
        /// <param name="userInfoAuthUpload">ユーザ情報の認可確認用</param>
        public UploadCopyWorkflow(IUserInfoCheckAuth userInfoAuthUpload) : base(userInfoAuthUpload)
        {
        }

        /// <summary>
        /// アップロード名
        /// </summary>
        protected override string UploadName => "控え保存";

        /// <summary>
        /// アップロードAPI
        /// </summary>
        /// <param name="accessToken">アクセストークン</param>
        /// <param name="fs">保存先ファイルストリーム</param>
        /// <returns>レスポンスオブジェクト</returns>
        protected override Obtato.Invoice.Proxy.DataDef.Classes.InvoiceResponse UploadAPI(string accessToken, System.IO.Stream fs)
        {
            // A fresh invoker is created for each upload call.
            var uploadCopyInvoker = new Communicate.UploadCopyFileData();

            // The response is returned as is, and the stream is neither read nor closed in this
            // method.
            return uploadCopyInvoker.Execute(accessToken, fs);
        }
    }
}
