using System;
using Obtato.Invoice.Proxy.DataDef.Structs;

namespace Obtato.Invoice.Proxy.Interface
{
    /// <summary>
    /// This interface is internal, so COM callers reach uploads only through the IInvoiceProxy
    /// methods. Errors are returned in UploadResult.
    /// </summary>
    interface IUploadWorkflow
    {
        /// <summary>
        /// アップロード処理を行う
        /// </summary>
        /// <param name="hWnd">親ウィンドウのハンドル</param>
        /// <param name="filePath">アップロードするファイルのパス</param>
        /// <returns>結果</returns>
        UploadResult Execute(IntPtr hWnd, string filePath);
    }
}
