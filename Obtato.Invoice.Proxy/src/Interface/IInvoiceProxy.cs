using System;
using System.Runtime.InteropServices;
using Obtato.Invoice.Proxy.DataDef.Enums;
using Obtato.Invoice.Proxy.DataDef.Structs;

namespace Obtato.Invoice.Proxy.Interface
{
    /// <summary>
    /// API Proxy にて公開するメソッドを定義する
    /// </summary>
    [ComVisible(true)]
    [Guid("D03EA662-F4EB-4085-9761-946EF9AD56C7")]
    public interface IInvoiceProxy
    {
        #region 初期登録に関連する処理を定義する要素
        /// <summary>
        /// 【初期登録】ユーザー情報の取得およびお客様番号の紐づけを行う
        /// </summary>
        /// <param name="hWnd">親ウィンドウ</param>
        /// <returns>結果</returns>
        LinkingResult Linking(IntPtr hWnd, [MarshalAs(UnmanagedType.BStr)] string officeName, [MarshalAs(UnmanagedType.BStr)]string key);
        #endregion

        #region アップロードに関する処理を定義する要素
        /// <summary>
        /// 納品データをアップロードする
        /// </summary>
        /// <param name="hWnd">親ウィンドウのハンドル</param>
        /// <param name="filePath">アップロードするファイルのパス</param>
        /// <returns>結果</returns>
        UploadResult UploadDeliveryFile(IntPtr hWnd, [MarshalAs(UnmanagedType.BStr)] string filePath);

        /// <summary>
        /// 写真帳アップロード
        /// </summary>
        /// <param name="hWnd">親ウィンドウのハンドル</param>
        /// <param name="filePath">アップロードするファイルのパス</param>
        /// <returns>アップロード結果</returns>
        UploadResult UploadCopyFile(IntPtr hWnd, [MarshalAs(UnmanagedType.BStr)] string filePath);

        /// <summary>
        /// 【税額がない場合のみ】納品データをアップロードする
        /// </summary>
        /// <param name="hWnd">親ウィンドウのハンドル</param>
        /// <param name="filePath">アップロードするファイルのパス</param>
        /// <returns>結果</returns>
        UploadResult UploadDeliveryVoucherWithoutTaxFile(IntPtr hWnd, [MarshalAs(UnmanagedType.BStr)] string filePath);

        /// <summary>
        /// 【税額がない場合のみ】写真帳アップロード
        /// </summary>
        /// <param name="hWnd">親ウィンドウのハンドル</param>
        /// <param name="filePath">アップロードするファイルのパス</param>
        /// <returns>アップロード結果</returns>
        UploadResult UploadCopyVoucherWithoutTaxFile(IntPtr hWnd, [MarshalAs(UnmanagedType.BStr)] string filePath);
        #endregion

        /// <summary>
        /// ロガー設定
        /// </summary>
        /// <param name="logger">設定するロガー</param>
        CommonResult SetLogger(ILogger logger);

        /// <summary>
        /// スマート証憑管理紹介ページを起動する
        /// </summary>
        /// <param name="hWnd">親ウィンドウのハンドル</param>
        CommonResult ShowVouchersService(IntPtr hWnd);

        /// <summary>
        /// Peppol送信データ一覧ページを表示する
        /// </summary>
        /// <param name="hWnd">親ウィンドウのハンドル</param>
        /// <returns>結果</returns>
        CommonResult ShowPeppolSentDataList(IntPtr hWnd);

        /// <summary>
        /// 弥生BIZID登録 ※令和10月開始予定
        /// </summary>
        /// <param name="hWnd">親ウィンドウのハンドル</param>
        /// <returns>結果</returns>
        /// <remarks>
        /// Peppol ID登録ページを表示する
        /// </remarks>
        CommonResult ShowPeppolIDRegistration(IntPtr hWnd);

        #region アップロードに関する処理を定義する要素
        /// <summary>
        /// Peppol請求書データをアップロードする
        /// </summary>
        /// <param name="hWnd">親ウィンドウのハンドル</param>
        /// <param name="filePath">アップロードするファイルのパス</param>
        /// <returns>結果</returns>
        UploadResult UploadPeppolInvoiceFile(IntPtr hWnd, [MarshalAs(UnmanagedType.BStr)] string filePath);
        #endregion

        /// <summary>
        /// 弥生BIZID登録状態の取得 ※令和10月開始予定
        /// </summary>
        /// <param name="hWnd">親ウィンドウのハンドル</param>
        /// <returns>結果。弥生BIZID登録状態</returns>
        StatusResult GetParticipantPeppolIDStatus(IntPtr hWnd);

        /// <summary>
        /// 指定された弥生BIZIDサービス提供会社登録用IDに登録された弥生BIZID文書タイプを取得する ※令和10月開始予定
        /// </summary>
        /// <param name="hWnd">親ウィンドウのハンドル</param>
        /// <param name="peppol_ID">弥生BIZID(弥生BIZIDサービス提供会社登録用の弥生BIZID)</param>
        /// <returns>結果</returns>
        PeppolIDExistenceResult GetExistsPeppolIDWithDocumentTypes(IntPtr hWnd, [MarshalAs(UnmanagedType.BStr)] string peppol_ID);
    }
}
