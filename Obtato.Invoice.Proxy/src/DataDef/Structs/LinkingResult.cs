using System.Runtime.InteropServices;

namespace Obtato.Invoice.Proxy.DataDef.Structs
{
    /// <summary>
    /// 紐づけ結果に関する情報を定義する
    /// </summary>
    [StructLayout(LayoutKind.Sequential, Pack = 1)]
    [ComVisible(true)]
    [Guid("2EC6189A-7767-42CF-82BD-F78CB3360C20")]
    public struct LinkingResult
    {
        /// <summary>
        /// 結果
        /// </summary>
        public Enums.CommonResultEnum Result;

        #region 以下、異常終了だったときに参照される要素
        /// <summary>
        /// 事業所データ識別キー
        /// </summary>
        [MarshalAs(UnmanagedType.BStr)]
        public string DataIdentificationKey;

        /// <summary>
        /// エラーコード
        /// </summary>
        [MarshalAs(UnmanagedType.BStr)]
        public string ErrorCode;
        #endregion
    }
}
