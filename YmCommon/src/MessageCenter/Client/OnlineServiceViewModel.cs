/*
 * Backs the per-product simplified tab. The constructor reads nine redirect URLs from the main
 * view model's UrlManager into read-only properties and exposes two string-parameter commands over
 * private handlers. On either command the clicked URL is matched against GetUrlAndLogTarget's
 * URL-to-log-code pairs, and an operation log is written on a match. ExecOnlineService then opens
 * the URL with ShowWebUtility. ExecMyPage substitutes the my-page URL for an empty parameter and
 * opens it with authentication when logged in, else plainly. With the parameterless constructor
 * the commands and URLs stay null.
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
    /// 各製品簡易タブのビューモデル。
    /// </summary>
    internal class OnlineServiceViewModel : INotifyPropertyChanged
    {
        /// <summary>
        /// 各製品簡易タブを初期化する。
        /// </summary>
        public OnlineServiceViewModel()
        {
        }

        /// <summary>
        /// 各製品簡易タブを初期化する。
        /// </summary>
        /// <param name="mainViewModel">メインビューモデル。</param>
        public OnlineServiceViewModel(InformationWindowViewModel mainViewModel)
        {
            // Required non-null: the Redirect* reads below and ExecMyPage's UrlManager,
            // ShowWebWithAuth and Host accesses all go through it.
            this.MainViewModel = mainViewModel;

            // No canExecute is given, so the command is always enabled and its parameter string is
            // handed straight to ExecMyPage.
            this.ExecMyPageCommand = new DelegateCommand<string>(this.ExecMyPage);

            this.ExecOnlineServiceCommand = new DelegateCommand<string>(this.ExecOnlineService);

            // 外部クラスからURLを指定
            this.MyPortalWebURL = this.MainViewModel.UrlManager.RedirectMyPortalWebURL;
            // The values are read once; the log lookup compares against them, so a URL bound from
            // anywhere else still opens but writes no operation log.
            this.ObtatoIdURL = this.MainViewModel.UrlManager.RedirectObtatoIdURL;
            this.BnsGrpURL = this.MainViewModel.UrlManager.RedirectBnsGrpURL;
            this.ProductURL = this.MainViewModel.UrlManager.RedirectProductURL;
            this.BillingURL = this.MainViewModel.UrlManager.RedirectBillingURL;
            this.SupportTelephoneURL = this.MainViewModel.UrlManager.RedirectSupportTelephoneURL;
            this.SupportServiceURL = this.MainViewModel.UrlManager.RedirectSupportServiceURL;
            this.ServiceAvailabilityURL = this.MainViewModel.UrlManager.RedirectServiceAvailabilityURL;
            this.ObtatoCorporationURL = this.MainViewModel.UrlManager.RedirectObtatoCorporationURL;
        }
        #region プロパティ

        /// <summary>
        /// メインビューモデルを取得する。
        /// </summary>
        protected InformationWindowViewModel MainViewModel { get; private set; }

        /// <summary>
        /// 「各製品WEBサービス」ボタンクリック時のコマンドを取得する。
        /// </summary>
        public DelegateCommand<string> ExecOnlineServiceCommand { get; private set; }

        /// <summary>
        /// 「マイページ」ボタンクリック時のコマンドを取得する。
        /// </summary>
        public DelegateCommand<string> ExecMyPageCommand { get; private set; }

        /// <summary>
        /// 「マイページWeb」ボタンクリック時のURLを取得する。
        /// </summary>
        public string MyPortalWebURL { get; private set; }

        /// <summary>
        /// 「ID」ボタンクリック時のURLを取得する。
        /// </summary>
        public string ObtatoIdURL { get; private set; }

        /// <summary>
        /// 「業務支援サービス」ボタンクリック時のURLを取得する。
        /// </summary>
        public string BnsGrpURL { get; private set; }

        /// <summary>
        /// 「商品一覧」ボタンクリック時のURLを取得する。
        /// </summary>
        public string ProductURL { get; private set; }

        /// <summary>
        /// 「ご利用料金一覧」ボタンクリック時のURLを取得する。
        /// </summary>
        public string BillingURL { get; private set; }

        /// <summary>
        /// 「サポート窓口のご紹介」ボタンクリック時のURLを取得する。
        /// </summary>
        public string SupportTelephoneURL { get; private set; }

        /// <summary>
        /// 「Web上での有料サポートサービス」ボタンクリック時のURLを取得する。
        /// </summary>
        public string SupportServiceURL { get; private set; }

        /// <summary>
        /// 「サービス提供状況」ボタンクリック時のURLを取得する。
        /// </summary>
        public string ServiceAvailabilityURL { get; private set; }

        /// <summary>
        /// 「共済会」ボタンクリック時のURLを取得する。
        /// </summary>
        public string ObtatoCorporationURL { get; private set; }
 
        #endregion

        /// <summary>
        /// 各製品WEBサービスを指定URLで実施する
        /// </summary>
        /// <param name="url">URL</param>
        private void ExecOnlineService(string url)
        {
            // ボタンが押されたURLに対してログ出力対象を絞込みログを出力する
            var logTarget = this.GetUrlAndLogTarget().Where(t => t.Key == url).FirstOrDefault();
            // default(KeyValuePair) marks no match; when two properties hold the same string,
            // FirstOrDefault takes the earlier pair, e.g. MyPortalWebURL's code over
            // ObtatoIdURL's.
            if (!logTarget.Equals(default(KeyValuePair<string, string>)))
            {
                // Writes the DMP060 code paired with the match, with null as the second argument.
                OpeLogger18.Instance.WriteOperationLog(logTarget.Value, null);
            }

            // Opened regardless of whether a log was written; the code pair and message match
            // those ExecMyPage logs when its authenticated launch throws.
            ShowWebUtility.ShowWeb(url, 61405, 2001, Resources.L61405_2001);
        }

        /// <summary>
        /// ホームページを読み込む。
        /// </summary>
        /// <param name="url">URL</param>
        private void ExecMyPage(string url)
        {
            //ボタンが押されたURLに対してログ出力対象を絞込みログを出力する
            var logTarget = this.GetUrlAndLogTarget().Where(t => t.Key == url).FirstOrDefault();
            if (!logTarget.Equals(default(KeyValuePair<string, string>)))
            {
                // The lookup uses the raw parameter, before the fallback below, so a null or empty
                // URL is not logged as MyPageURL.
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
                    // Authenticated launch against the host window; a failure is caught and
                    // written to the maintenance log, so the command caller sees no exception.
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
            // Raises only when a handler is attached; otherwise the call does nothing.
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
            // Lazy iterator: the properties are read anew on each enumeration, and this order
            // decides which log code wins for equal URLs.
            yield return new KeyValuePair<string, string>(this.MyPortalWebURL, "DMP060-010");
            yield return new KeyValuePair<string, string>(this.ObtatoIdURL, "DMP060-020");
            yield return new KeyValuePair<string, string>(this.BnsGrpURL, "DMP060-030");
            yield return new KeyValuePair<string, string>(this.ProductURL, "DMP060-040");
            yield return new KeyValuePair<string, string>(this.BillingURL, "DMP060-050");
            yield return new KeyValuePair<string, string>(this.SupportTelephoneURL, "DMP060-060");
            yield return new KeyValuePair<string, string>(this.SupportServiceURL, "DMP060-070");
            yield return new KeyValuePair<string, string>(this.ServiceAvailabilityURL, "DMP060-080");
            yield return new KeyValuePair<string, string>(this.ObtatoCorporationURL, "DMP060-090");
        }
    }
}
