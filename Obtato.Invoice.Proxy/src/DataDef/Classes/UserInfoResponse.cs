namespace Obtato.Invoice.Proxy.DataDef.Classes
{
    /// <summary>
    /// ユーザー・アクセス権取得結果クラス
    /// </summary>
    class UserInfoResponse : ResponseBase
    {
        /// <summary>
        /// ユーザー・アクセス権取得結果クラス
        /// </summary>
        public UserInfoAccessRight UserInfoAR { get; set; }
    }
}
