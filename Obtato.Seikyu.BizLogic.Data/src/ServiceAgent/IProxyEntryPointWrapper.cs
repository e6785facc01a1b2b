namespace Obtato.Seikyu.BizLogic.Data.ServiceAgent
{
    /// <summary>
    /// The numeric values are fixed, and Failed is negative, so callers can tell a failed lookup
    /// apart from an authentication result.
    /// </summary>
    public enum LicenceAuthReturn
    {
        /// <summary>
        /// C0000：認証
        /// </summary>
        Auth = 0,

        /// <summary>
        /// C0010：猶予
        /// </summary>
        Grace = 1,

        /// <summary>
        /// C1001：未認証
        /// </summary>
        NonAuth = 2,

        /// <summary>
        /// -1：取得失敗
        /// </summary>
        Failed = -1,
    }

    /// <summary>
    /// Wraps the licensing entry point; call InitializeStartupProxy first.
    /// </summary>
    public interface IProxyEntryPointWrapper
    {
        /// <summary>
        /// The executable path identifies the product being licensed.
        /// </summary>
        void InitializeStartupProxy(string exePath);

        /// <summary>
        /// ライセンス認証処理
        /// </summary>
        /// <param name="args">認証に必要なコマンドライン引数</param>
        /// <returns>認証処理の結果。<see cref="LicenceAuthReturn"/>を参照ください</returns>
        LicenceAuthReturn DoLicenseAuth(string args);

        /// <summary>
        /// インストール情報を取得
        /// </summary>
        /// <returns>認証処理の結果。<see cref="LicenceAuthReturn"/>を参照ください</returns>
        LicenceAuthReturn GetActivateInfo();

        /// <summary>
        /// インストールした製品のバージョン情報を表示する
        /// </summary>
        /// <param name="semmicolonConnectedPath">セミコロンでつないだパス。</param>
        void ViewVersionInfo(string[] semmicolonConnectedPath);

        /// <summary>
        /// 更新プロセス開始。
        /// </summary>
        void UserUpdateProcess();

        /// <summary>
        /// 自動更新を行います。
        /// </summary>
        void AutoUpdateProcess();

        /// <summary>
        /// Starts the user registration and change flow.
        /// </summary>
        void UserRegistrationAndChange();
    }
}
