using System.Runtime.InteropServices;

namespace Obtato.Invoice.Proxy.DataDef.Structs
{
    /// <summary>
    /// 登録された弥生BIZIDの情報を定義する
    /// </summary>
    [StructLayout(LayoutKind.Sequential, Pack = 1)]
    [ComVisible(true)]
    [Guid("A1C6F3E8-753C-4947-809E-0CA8F2F8812B")]
    public struct PeppolIDExistenceResult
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

        #region 以下、正常終了だったときに参照される要素
        /// <summary>
        /// 弥生BIZID存在判定
        /// </summary>
        [MarshalAs(UnmanagedType.Bool)]
        public bool IsExist;

        /// <summary>
        /// 弥生BIZID文書タイプ
        /// </summary>
        [MarshalAs(UnmanagedType.BStr)]
        public string DocumentTypes;
        #endregion
    }
}
