using System.Runtime.InteropServices;

namespace Obtato.Invoice.Proxy.DataDef.Structs
{
    /// <summary>
    /// 弥生BIZIDの登録状態を定義する
    /// </summary>
    [StructLayout(LayoutKind.Sequential, Pack = 1)]
    [ComVisible(true)]
    [Guid("767D4800-F714-4551-87E0-F88DFBC09CC4")]
    public struct StatusResult
    {
        #region 以下、異常終了だったときに参照される要素
        /// <summary>
        /// エラーコード
        /// </summary>
        [MarshalAs(UnmanagedType.BStr)]
        public string ErrorCode;

        /// <summary>
        /// エラーメッセージ
        /// </summary>
        [MarshalAs(UnmanagedType.BStr)]
        public string ErrorMessage;
        #endregion
    }
}
