/*
 * Provides UploadWorkflowBase with the label "控え保存" and an upload step that sends the stream
 * through UploadCopyVoucherWithoutTaxFileData. The IUserInfoCheckAuth given to the constructor is
 * handed straight to the base.
 */
using Obtato.Invoice.Proxy.Interface;

namespace Obtato.Invoice.Proxy.Impl
{
    /// <summary>
    /// 控え保存アップロード処理の実装クラス
    /// </summary>
    internal class UploadCopyVoucherWithoutTaxWorkflow : UploadWorkflowBase
    {
        /// <summary>
        /// コンストラクタ
        /// </summary>
        /// <param name="userInfoAuthUpload">ユーザ情報の認可確認用</param>
        public UploadCopyVoucherWithoutTaxWorkflow(IUserInfoCheckAuth userInfoAuthUpload) : base(userInfoAuthUpload)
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
            var apiInvoker = new Communicate.UploadCopyVoucherWithoutTaxFileData();

            // The InvoiceResponse is returned unchanged; no result check happens here.
            return apiInvoker.Execute(accessToken, fs);
        }
    }
}
