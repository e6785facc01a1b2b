using System.Runtime.InteropServices;

namespace Obtato.Invoice.Proxy.DataDef.Structs
{
    /// <summary>
    /// アップロードする情報を定義する
    /// </summary>
    [StructLayout(LayoutKind.Sequential, Pack = 1)]
    [ComVisible(true)]
    [Guid("BDFB690A-6B7D-4C9B-BE65-C17DA97592AB")]
    public struct UploadResult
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
