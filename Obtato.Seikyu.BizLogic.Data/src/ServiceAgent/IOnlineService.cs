namespace Obtato.Seikyu.BizLogic.Data.ServiceAgent
{
    /// <summary>
    /// オンライン及びオンラインサービスに対する情報の操作を定義するインターフェース
    /// </summary>
    public interface IOnlineService
    {
        /// <summary>
        /// Must run before the other licensing or update calls; the path given is the executable to
        /// register.
        /// </summary>
        void InitializeStartupProxy(string exePath);

        /// <summary>
        /// 認証プロセス開始。
        /// </summary>
        /// <param name="args">認証に必要なコマンドライン引数</param>
        void StartAuthProcess(string args);

        /// <summary>
        /// ライセンス認証されているかを判定する
        /// </summary>
        /// <returns>ライセンス認証されていればtrue</returns>
        bool IsLicenceAuth();

        /// <summary>
        /// お客様番号サービスID変更プロセス起動
        /// </summary>
        void StartUserUpdateProcess();

        /// <summary>
        /// 自動更新を行います。
        /// </summary>
        void StartAutoUpdateProcess();

        /// <summary>
        /// バージョン情報の表示
        /// </summary>
        void LaunchVersionInfo();

        /// <summary>
        /// URLを開く。
        /// </summary>
        /// <param name="url"></param>
        void OpenUrl(string url);
        /// <summary>
        /// Starts the user registration and change flow.
        /// </summary>
        void UserRegistrationAndChange();
    }
}
