/*
 * Single-method contract: link using a parent window, office name and data identification key,
 * reporting the outcome in a LinkingResult.
 */
using System;
using Obtato.Invoice.Proxy.DataDef.Structs;

namespace Obtato.Invoice.Proxy.Interface
{
    public interface ILinkingWorkflow
    {
        /// <summary>
        /// ユーザー情報の取得およびお客様番号の紐づけを行う
        /// </summary>
        /// <param name="hWnd">親ウィンドウ</param>
        /// <returns>結果</returns>
        LinkingResult Execute(IntPtr hWnd, string officeName, string dataIdentificationKey);
    }
}
