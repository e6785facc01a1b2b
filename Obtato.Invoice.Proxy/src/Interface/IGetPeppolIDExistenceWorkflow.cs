/*
 * Single-method contract: given a parent window handle, return a PeppolIDExistenceResult holding
 * either error fields or the existence flag and document types.
 */
using System;
using Obtato.Invoice.Proxy.DataDef.Structs;

namespace Obtato.Invoice.Proxy.Interface
{
    public interface IGetPeppolIDExistenceWorkflow
    {
        /// <summary>
        /// 指定された弥生BIZIDサービス提供会社登録用IDに登録された弥生BIZID文書タイプを取得する
        /// </summary>
        /// <param name="hWnd">親ウィンドウのハンドル</param>
        /// <returns>結果</returns>
        PeppolIDExistenceResult Execute(IntPtr hWnd);
    }
}
