using System;
using Obtato.Invoice.Proxy.DataDef.Structs;

namespace Obtato.Invoice.Proxy.Interface
{
    /// <summary>
    /// 対象ページの起動処理を定義する
    /// </summary>
    public interface IShowPeppolSentDataListWorkflow
    {
        /// <summary>
        /// Peppol送信データ一覧ページを表示する
        /// </summary>
        /// <param name="hWnd">親ウィンドウのハンドル</param>
        /// <returns>結果</returns>
        CommonResult Execute(IntPtr hWnd);
    }
}
