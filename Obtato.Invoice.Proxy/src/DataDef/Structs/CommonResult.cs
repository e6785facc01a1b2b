using System.Runtime.InteropServices;

namespace Obtato.Invoice.Proxy.DataDef.Structs
{
    /// <summary>
    /// 共通の結果に関する情報を定義する
    /// </summary>
    [StructLayout(LayoutKind.Sequential, Pack = 1)]
    [ComVisible(true)]
    [Guid("8AC90BB9-F110-4A8C-B474-99F712AB42C3")]
    public struct CommonResult
    {
        /// <summary>
        /// 結果
        /// </summary>
        public Enums.CommonResultEnum Result;

        #region 以下、異常終了だったときに参照される要素
        /// <summary>
        /// エラーコード
        /// </summary>
        [MarshalAs(UnmanagedType.BStr)]
        public string ErrorCode;
        #endregion
    }
}
