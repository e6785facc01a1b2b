/*
 * Backs the simplified Accounting Eye tab. The constructor reads nine page URLs from the main view
 * model's UrlManager into read-only properties and wraps two private handlers in string-parameter
 * commands for the view to bind. Both handlers look the clicked URL up in GetUrlAndLogTarget,
 * which pairs each of those nine properties with an operation-log code, and write an operation log
 * on a match. ExecAEService then opens the URL through ShowWebUtility. MyPageCommand_Execute falls
 * back to the my-page URL for an empty parameter and picks an authenticated or plain browser
 * launch by login state.
 */
namespace Obtato.MessageCenter.Client
{
    using System;
    using System.Collections.Generic;
    using System.ComponentModel;
    using System.Linq;
    using Obtato.CommonApp.CCProxy.Communication;
    using Obtato.MessageCenter.Client.Log;
    using Obtato.MessageCenter.Client.Properties;
    using Obtato.MessageCenter.Client.WebService;
    using Obtato.MessageCenter.Client.Ymc.OpeLog;

    /// <summary>
    /// Accounting Eye簡易タブのビューモデル。
    /// </summary>
    internal class AEServiceViewModel : INotifyPropertyChanged
    {
        /// <summary>
        /// Accounting Eye簡易タブのビューモデルを初期化する。
        /// </summary>
        public AEServiceViewModel()
        {
        }

        /// <summary>
        /// Accounting Eye簡易タブのビューモデルを初期化する。
        /// </summary>
        /// <param name="mainViewModel">メインビューモデル</param>
        public AEServiceViewModel(InformationWindowViewModel mainViewModel)
        {
            // Must be non-null: the URL reads below dereference it, and MyPageCommand_Execute
            // later reaches UrlManager, ShowWebWithAuth and Host through it.
            this.MainViewModel = mainViewModel;

            // The one-argument DelegateCommand constructor supplies a canExecute of p => true, so
            // the command is always enabled and its string parameter reaches MyPageCommand_Execute
            // unchanged.
            this.MypageCommand = new DelegateCommand<string>(this.MyPageCommand_Execute);

            // Same always-enabled command shape; the bound parameter is the URL to open.
            this.ExecAEServiceCommand = new DelegateCommand<string>(this.ExecAEService);

            // クラウド版Accounting Eye用のURLを外部クラスから取得して取得
            this.ObtatoPapPageURL = this.MainViewModel.UrlManager.ObtatoPapPageURL;
            // The URLs are read once here, and GetUrlAndLogTarget compares clicked URLs against
            // these values, so a button bound to any other string still opens but writes no
            // operation log.
            this.RegInfoChangePageURL = this.MainViewModel.UrlManager.RegInfoChangePageURL;
            this.CommonDataPageURL = this.MainViewModel.UrlManager.CommonDataPageURL;
            this.OpEfficiencyPageURL = this.MainViewModel.UrlManager.OpEfficiencyPageURL;
            this.AcquisitionSupportPageURL = this.MainViewModel.UrlManager.AcquisitionSupportPageURL;
            this.AddedValueURL = this.MainViewModel.UrlManager.AddedValueURL;
            this.ProductSeminarURL = this.MainViewModel.UrlManager.ProductSeminarURL;
            this.SuppliesPurchaseURL = this.MainViewModel.UrlManager.SuppliesPurchaseURL;
            this.ProductIntroURL = this.MainViewModel.UrlManager.ProductIntroURL;
        }
        #region プロパティ

        /// <summary>
        /// メインビューモデルを取得する。
        /// </summary>
        protected InformationWindowViewModel MainViewModel { get; private set; }

        /// <summary>
        /// 「マイページ」ボタンクリック時のコマンドを取得する。
        /// </summary>
        public DelegateCommand<string> MypageCommand { get; private set; }

        /// <summary>
        /// Accounting Eyeのサービス実行時のコマンドを取得する。
        /// </summary>
        public DelegateCommand<string> ExecAEServiceCommand { get; private set; }

        /// <summary>
        /// クラウド版Accounting Eyeのパップページを表示するページのURLを取得する。
        /// </summary>
        public string ObtatoPapPageURL { get; private set; }

        /// <summary>
        /// クラウド版Accounting Eyeの登録情報(～ページ)URLを取得する。
        /// </summary>
        public string RegInfoChangePageURL { get; private set; }

        /// <summary>
        /// クラウド版Accounting Eyeの共通データ(～ページ)URLを取得する。
        /// </summary>
        public string CommonDataPageURL { get; private set; }

        /// <summary>
        /// クラウド版Accounting Eyeの業務効率アップ(～ページ)URLを取得する。
        /// </summary>
        public string OpEfficiencyPageURL { get; private set; }

        /// <summary>
        /// クラウド版Accounting Eyeの経理業務視察支援サービス(～ページ)URLを取得する。
        /// </summary>
        public string AcquisitionSupportPageURL { get; private set; }

        /// <summary>
        /// クラウド版Accounting Eyeの付加価値(～ページ)URLを取得する。
        /// </summary>
        public string AddedValueURL { get; private set; }

        /// <summary>
        /// クラウド版Accounting Eyeの商品のセミナー(～ページ)URLを取得する。
        /// </summary>
        public string ProductSeminarURL { get; private set; }

        /// <summary>
        /// クラウド版Accounting Eyeのその他サービス(～ページ)ログイン済みURLを取得する。
        /// </summary>
        public string SuppliesPurchaseURL { get; private set; }

        /// <summary>
        /// クラウド版Accounting Eyeの商品のご紹介(～ページ)ログイン済みURLを取得する。
        /// </summary>
        public string ProductIntroURL { get; private set; }

        #endregion

        /// <summary>
        /// Accounting Eyeのサービスを指定URLで実施する
        /// </summary>
        /// <param name="url">URL</param>
        private void ExecAEService(string url)
        {
            // ボタンが押されたURLに対してログ出力対象を絞込みログを出力する
            var logTarget = this.GetUrlAndLogTarget().Where(t => t.Key == url).FirstOrDefault();
            // When nothing matched, FirstOrDefault yields default(KeyValuePair), with a null key
            // and a null value, and this comparison tells that apart from a real entry. If two URL
            // properties hold the same string, the earlier pair in GetUrlAndLogTarget wins, e.g.
            // ObtatoPapPageURL's code over RegInfoChangePageURL's.
            if (!logTarget.Equals(default(KeyValuePair<string, string>)))
            {
                // Logs the code paired with the matched URL, with null as the second argument.
                OpeLogger18.Instance.WriteOperationLog(logTarget.Value, null);
            }

            // Runs whether or not a log was written; the 61405/2001 pair and Resources.L61405_2001
            // are the same maintenance code and message that MyPageCommand_Execute logs when the
            // authenticated launch throws.
            ShowWebUtility.ShowWeb(url, 61405, 2001, Resources.L61405_2001);
        }

        /// <summary>
        /// 「マイページ」を読み込む。
        /// </summary>
        /// <param name="url">URL</param>
        private void MyPageCommand_Execute(string url)
        {
            //ボタンが押されたURLに対してログ出力対象を絞込みログを出力する
            var logTarget = this.GetUrlAndLogTarget().Where(t => t.Key == url).FirstOrDefault();
            if (!logTarget.Equals(default(KeyValuePair<string, string>)))
            {
                // The lookup uses the parameter as passed, before the empty-URL fallback below, so
                // a null or empty parameter is not logged as MyPageURL.
                OpeLogger18.Instance.WriteOperationLog(logTarget.Value, null);
            }

            // URLを指定
            var marketFirstUrl = string.IsNullOrEmpty(url) ? this.MainViewModel.UrlManager.MyPageURL : url;

            //ログインチェック
            if (Obtato.CommonApp.CCProxy.Communication.Communicate.AppModel.Singleton.IsLoggedIn)
            {
                //ログイン済みであれば認証、ブラウザを開く
                try
                {
                    // Logged-in path: hands the host window handle and the resolved URL to the
                    // authenticated launcher; any exception is caught and logged instead of
                    // reaching the command caller.
                    this.MainViewModel.ShowWebWithAuth.Execute(this.MainViewModel.Host.WindowManager.WindowHandle, marketFirstUrl, false);
                }
                catch (Exception ex)
                {
                    Logger.Instance.Error(new MaintenanceCode(61405, 2001), Resources.L61405_2001, ex);
                }
            }
            else
            {
                //未ログインであれば既定のブラウザを開く
                ShowWebUtility.ShowWeb(marketFirstUrl, 61405, 2001, Resources.L61405_2001);
            }
        }

        #region INotifyPropertyChanged
        /// <summary>
        /// プロパティ変更通知イベント。
        /// </summary>
        public event PropertyChangedEventHandler PropertyChanged;

        /// <summary>
        /// プロパティ変更通知イベントを発行する。
        /// </summary>
        /// <param name="propertyName">プロパティ名</param>
        protected virtual void OnPropertyChanged(string propertyName)
        {
            // With no subscriber nothing is raised; the null check avoids invoking a null
            // delegate.
            if (this.PropertyChanged != null)
            {
                this.PropertyChanged(this, new PropertyChangedEventArgs(propertyName));
            }
        }
        #endregion

        /// <summary>
        /// URLとログ出力対象を返却する
        /// 
        /// ポップアップ画面アクション元機種定義書.xlsx　参照
        /// </summary>
        /// <returns>KeyにURL Valueに対応するログ定数</returns>
        private IEnumerable<KeyValuePair<string, string>> GetUrlAndLogTarget()
        {
            // An iterator: the properties are read again on every enumeration, and pairs come out
            // in this fixed order, which decides the winning code when two URLs are equal.
            yield return new KeyValuePair<string, string>(this.ObtatoPapPageURL, "DMP040-010");
            yield return new KeyValuePair<string, string>(this.RegInfoChangePageURL, "DMP040-020");
            yield return new KeyValuePair<string, string>(this.CommonDataPageURL, "DMP040-030");
            yield return new KeyValuePair<string, string>(this.OpEfficiencyPageURL, "DMP040-040");
            yield return new KeyValuePair<string, string>(this.AcquisitionSupportPageURL, "DMP040-050");
            yield return new KeyValuePair<string, string>(this.AddedValueURL, "DMP040-060");
            yield return new KeyValuePair<string, string>(this.ProductSeminarURL, "DMP040-070");
            yield return new KeyValuePair<string, string>(this.SuppliesPurchaseURL, "DMP040-080");
            yield return new KeyValuePair<string, string>(this.ProductIntroURL, "DMP040-090");
        }
    }
}
