using System;
using System.Runtime.InteropServices;

namespace Obtato.Invoice.Proxy.DataDef.Enums
{
    /// <summary>
    /// 正常取得失敗を扱う要素を定義する
    /// </summary>
    [ComVisible(true)]
    [Guid("675CA613-F897-46AB-BADE-43D3FDE56F90")]
    public enum CommonResultEnum
    {
        /// <summary>
        /// 正常終了
        /// </summary>
        Success = 1,
        /// <summary>
        /// 異常終了
        /// </summary>
        Failure = 2
    }
}
