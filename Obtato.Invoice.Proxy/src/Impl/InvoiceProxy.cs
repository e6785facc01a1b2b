/*
 * Exposes the invoice operations to COM callers under a fixed class GUID. Each public method is a
 * thin entry point that builds a new workflow object for that one call and returns the workflow's
 * Execute result unchanged. The class keeps no fields, so no state carries over between calls on
 * the same instance. The upload and PEPPOL ID workflows receive the shared
 * UserInfoCheckAuth.Instance, while the linking and window-display workflows are built without it.
 * SetLogger is the one method that does its own work: it registers a logger with the shared
 * LoggerModel singleton.
 */
using System;
using System.Runtime.InteropServices;
using System.Windows;
using Microsoft.Win32;
using Obtato.Invoice.Proxy.Interface;
using Obtato.Invoice.Proxy.DataDef.Structs;
using Obtato.Invoice.Proxy.DataDef.Enums;
using Obtato.Invoice.Proxy.Util;
using Obtato.Invoice.Proxy.DataDef.Classes;
using Obtato.Invoice.Proxy.Log;

namespace Obtato.Invoice.Proxy.Impl
{
    /// <summary>
    /// 請求書ソフトのプロキシ
    /// </summary>
    [ComVisible(true), Guid("0BBC557E-1D87-4A71-BE4E-DEA9C855AA65")]
    public class InvoiceProxy : IInvoiceProxy
    {
        /// <summary>
        /// メッセージボックスを表示する
        /// </summary>
        /// <param name="hWnd">親ウインドウのハンドル</param>
        /// <param name="text">メッセージ</param>
        /// <param name="caption">タイトル</param>
        private static uint ShowMessageBox(IntPtr hWnd, string text, string caption)
        {
            // Combines the OK-button and information-icon flags with a bitwise OR and returns the
            // MessageBox result as is, so the caller gets the native button code.
            return Win32.MessageBox(hWnd, text, caption, Win32.MB_OK | Win32.MB_ICONINFO);
        }

        /// <summary>
        /// 納品書・見積書からの連動
        /// </summary>
        public LinkingResult Linking(IntPtr hWnd,
            [MarshalAs(UnmanagedType.BStr)] string officeName,
            [MarshalAs(UnmanagedType.BStr)] string key)
        {
            // A new workflow is created on every call, so nothing from an earlier linking call
            // carries into this one; officeName and key are forwarded untouched.
            LinkingWorkflow workflow = new LinkingWorkflow();
            return workflow.Execute(hWnd, officeName, key);
        }

        /// <summary>
        /// 納品書アップロード
        /// </summary>
        public UploadResult UploadDeliveryFile(IntPtr hWnd,
            [MarshalAs(UnmanagedType.BStr)] string filePath)
        {
            // The UserInfoCheckAuth singleton is passed in rather than created here, so every
            // upload workflow shares the same instance.
            UploadDeliveryWorkflow workflow = new UploadDeliveryWorkflow(UserInfoCheckAuth.Instance);
            return workflow.Execute(hWnd, filePath);
        }

        /// <summary>
        /// 控えアップロード
        /// </summary>
        public UploadResult UploadCopyFile(IntPtr hWnd,
            [MarshalAs(UnmanagedType.BStr)] string filePath)
        {
            UploadCopyWorkflow workflow = new UploadCopyWorkflow(UserInfoCheckAuth.Instance);
            return workflow.Execute(hWnd, filePath);
        }

        /// <summary>
        /// 納品書（税抜）ファイルアップロード
        /// </summary>
        public UploadResult UploadDeliveryVoucherWithoutTaxFile(IntPtr hWnd,
            [MarshalAs(UnmanagedType.BStr)] string filePath)
        {
            UploadDeliveryVoucherWithoutTaxWorkflow workflow = new UploadDeliveryVoucherWithoutTaxWorkflow(UserInfoCheckAuth.Instance);
            return workflow.Execute(hWnd, filePath);
        }

        /// <summary>
        /// 控え（税抜）ファイルアップロード
        /// </summary>
        public UploadResult UploadCopyVoucherWithoutTaxFile(IntPtr hWnd,
            [MarshalAs(UnmanagedType.BStr)] string filePath)
        {
            UploadCopyVoucherWithoutTaxWorkflow workflow = new UploadCopyVoucherWithoutTaxWorkflow(UserInfoCheckAuth.Instance);
            return workflow.Execute(hWnd, filePath);
        }

        /// <summary>
        /// ロガーを設定する(ネイティブ時使用)
        /// </summary>
        public CommonResult SetLogger(ILogger logger)
        {
            // Any exception from setting the logger or from the first log write is caught and
            // reported as Failure, so COM callers receive a result value instead of an error.
            try
            {
                LoggerModel.Instance.SetNativeLogger(logger);
                // This runs only after SetNativeLogger returns without throwing; if this write
                // throws, Failure is returned even though the logger was already set.
                LoggerModel.Instance.WriteInfo("ロガーの設定が完了しました");
                return new CommonResult { Result = CommonResultEnum.Success };
            }
            catch
            {
                return new CommonResult { Result = CommonResultEnum.Failure };
            }
        }

        /// <summary>
        /// サービス一覧を表示
        /// </summary>
        public CommonResult ShowVouchersService(IntPtr hWnd)
        {
            // The display workflows take no auth object and receive only the parent window handle.
            var wk = new ShowVouchersServiceWorkflow();
            return wk.Execute(hWnd);
        }

        /// <summary>
        /// PEPPOL送受信ステータスウィンドウ
        /// </summary>
        /// <param name="hWnd">子ウィンドウの親となるウィンドウのハンドル</param>
        public CommonResult ShowPeppolSentDataList(IntPtr hWnd)
        {
            var wk = new ShowPeppolSentDataListWorkflow();
            return wk.Execute(hWnd);
        }

        /// <summary>
        /// PEPPOL ID登録
        /// </summary>
        /// <param name="hWnd">子ウィンドウの親となるウィンドウのハンドル</param>
        public CommonResult ShowPeppolIDRegistration(IntPtr hWnd)
        {
            var workflow = new ShowPeppolIDRegistrationWorkflow();
            return workflow.Execute(hWnd);
        }

        /// <summary>
        /// PEPPOL請求書ファイルアップロード
        /// </summary>
        /// <param name="hWnd">親ウインドウのハンドル</param>
        /// <param name="filePath">アップロード対象ファイルパス</param>
        public UploadResult UploadPeppolInvoiceFile(IntPtr hWnd,
            [MarshalAs(UnmanagedType.BStr)] string filePath)
        {
            // The PEPPOL upload follows the same pattern as the other uploads: a new workflow
            // built with the shared UserInfoCheckAuth instance, given the handle and file path.
            var workflow = new UploadPeppolInvoiceWorkflow(UserInfoCheckAuth.Instance);
            return workflow.Execute(hWnd, filePath);
        }

        /// <summary>
        /// PEPPOL IDステータスの取得
        /// </summary>
        /// <param name="hWnd">親ウインドウのハンドル</param>
        public StatusResult GetParticipantPeppolIDStatus(IntPtr hWnd)
        {
            var workflow = new GetParticipantPeppolIDWorkflow(UserInfoCheckAuth.Instance);
            return workflow.Execute(hWnd);
        }

        /// <summary>
        /// Peppol Doc判定
        /// </summary>
        public PeppolIDExistenceResult GetExistsPeppolIDWithDocumentTypes(IntPtr hWnd,
            [MarshalAs(UnmanagedType.BStr)] string peppol_ID)
        {
            // Unlike the other workflows, this one takes the PEPPOL ID to check in its
            // constructor, and Execute receives only the window handle.
            var workflow = new GetPeppolIDExistenceWithDocumentTypesWorkflow(UserInfoCheckAuth.Instance, peppol_ID);
            return workflow.Execute(hWnd);
        }
    }
}
