/*
 * Single-method contract: given a parent window handle, return a StatusResult, whose only fields
 * are an error code and message.
 */
using System;
using Obtato.Invoice.Proxy.DataDef.Structs;

namespace Obtato.Invoice.Proxy.Interface
{
    public interface IGetPeppolStatusWorkflowBase
    {
        /// <summary>
        /// 弥生BIZIDの登録状態を取得します
        /// </summary>
        /// <param name="hWnd">親ウィンドウのハンドル</param>
        /// <returns>結果</returns>
        StatusResult Execute(IntPtr hWnd);
    }
}
