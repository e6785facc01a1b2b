/*
 * Backs the home screen by exposing the product launcher buttons, commands that open the My Page,
 * the voucher-management pages and the Shikin Navi page, and an information-area view model whose
 * login, My Page and user-info requests are forwarded to the main window view model. The
 * constructor takes its shared objects from the main view model, wires the information area's
 * three events and then calls Refresh, so the information area must exist before Refresh runs.
 * Refresh raises Refreshing, refreshes the information area, re-reads the registry-based
 * installation check, tells bindings that ProductButtons changed and raises Refreshed.
 * ProductButtons is rebuilt on every read from the tab data plus fixed entries.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Obtato.CommonApp.CCProxy.Communication.Communicate;
using Obtato.CommonApp.CCProxy.Communication.DataDef;
using Obtato.CommonApp.CCProxy.Communication.Util;
using Obtato.MessageCenter.Client.Log;
using Obtato.MessageCenter.Client.Model;
using Obtato.MessageCenter.Client.Model.Launcher;
using Obtato.MessageCenter.Client.Properties;
using Obtato.MessageCenter.Client.Ymc;
using Obtato.MessageCenter.Client.Ymc.OpeLog;
using Obtato.MessageCenter.Client.ViewModel;
using Obtato.MessageCenter.Client.ViewModel.Home;

namespace Obtato.MessageCenter.Client.ViewModel.Home
{
    /// <summary>
    /// ホームViewModel
    /// </summary>
    class HomeViewModel : ProductLauncherViewModel
    {
        /// <summary>
        /// プロダクトのタブデータ
        /// </summary>
        public ProductTabData ProductTabData { get; private set; }

        /// <summary>
        /// サポートサービス実行Command
        /// </summary>
        public DelegateCommand ExecSupportCommand { get; private set; }

        /// <summary>
        /// マイページCommand
        /// </summary>
        public DelegateCommand<string> MypageCommand { get; private set; }

        /// <summary>
        /// インフォメーションエリアのViewModel
        /// </summary>
        public ObtatoInformationAreaViewModel InformationAreaViewModel { get; private set; }

        /// <summary>
        /// URLマネージャー
        /// </summary>
        public IPublicURLManager UrlManager { get; private set; }

        /// <summary>
        /// 資金ナビ画面表示Command
        /// </summary>
        public DelegateCommand ShikinNaviCommand { get; private set; }

        /// <summary>
        /// 預り金充当額一覧管理画面表示Command
        /// </summary>
        public DelegateCommand VoucherManagementCommand { get; private set; }

        /// <summary>
        /// プロダクトボタンの表示情報の取得
        /// </summary>
        public IEnumerable<LauncherInfo> ProductButtons
        {
            get
            {
                // With no tab data the list starts empty, so the voucher-management entry below
                // still appears on its own.
                var results = (ProductTabData != null) ? ProductTabData.Items : Enumerable.Empty<LauncherInfo>();
                // The voucher-management entry is always appended after the tab items, whatever
                // the login or installation state.
                results = results.Concat(new[]
                                         {
                                             new LauncherInfoVoucherManagement(),
                                         });

                // The Shikin Navi entry is added last and only when the installation check passed;
                // for example 3 tab items with the check true give 5 buttons, and with it false
                // give 4.
                if (KaikeiInstalled)
                {
                    results = results.Concat(new[]
                    {
                        new LauncherInfoShikinNavi(),
                    });
                }

                // Materialised into an array, so each read creates new launcher entry instances
                // and returns a fixed snapshot for binding.
                return results.ToArray();
            }
        }

        /// <summary>
        /// 会計21が入っているか否か
        /// </summary>
        public bool KaikeiInstalled
        {
            get
            {
                return _KaikeiInstalled;
            }
            set
            {
                _KaikeiInstalled = value;
                // The notification is raised even when the value is unchanged. It covers only this
                // property, so Refresh separately notifies ProductButtons.
                OnPropertyChanged("KaikeiInstalled");
            }
        }
        private bool _KaikeiInstalled = false;

        /// <summary>
        /// ホームViewModel
        /// </summary>
        /// <param name="mainViewModel">メインウィンドウのViewModel</param>
        public HomeViewModel(InformationWindowViewModel mainViewModel)
            : base(mainViewModel)
        {
            // Assigned once here. The same object is also handed to the information area below, so
            // both views share one set of tab data.
            ProductTabData = this.MainViewModel.ProductTabData;
            // Reuses the tool menu's existing command instance instead of creating a new one.
            ExecSupportCommand = MainViewModel.ProductToolMenuViewModel.ExecSupportServiceCommand;
            MypageCommand = new DelegateCommand<string>(MyPageCommand_Execute);
            VoucherManagementCommand = new DelegateCommand(VoucherManagementCommandExecute);
            ShikinNaviCommand = new DelegateCommand(ShikinNaviCommandExecute);
            InformationAreaViewModel = new ObtatoInformationAreaViewModel(MainViewModel.ProductLauncherViewModel, MainViewModel.ProductToolMenuViewModel, MainViewModel.ProductTabData, MainViewModel.MessageModel, MainViewModel.MyPageMessageModel, MainViewModel);
            InformationAreaViewModel.LoginRequest += new EventHandler(InformationAreaViewModel_LoginRequest);
            InformationAreaViewModel.MyPageMessageRequest += new EventHandler<UrlEventArgs>(InformationAreaViewModel_MyPageMessageRequest);
            InformationAreaViewModel.UpdateLoginUserInfo += new EventHandler(InformationAreaViewModel_UpdateLoginUserInfo);
            // The URL manager is used only by the voucher and Shikin Navi commands, not by
            // Refresh, so setting it here is early enough.
            this.UrlManager = PublicURLManager.Singleton;
            // Runs inside the constructor, before any outside handler can subscribe, so this first
            // refresh raises Refreshing and Refreshed to no one.
            Refresh();
        }

        /// <summary>
        /// マイページメッセージエリアからのリクエスト
        /// </summary>
        /// <param name="sender">送信者</param>
        /// <param name="e">引数</param>
        void InformationAreaViewModel_MyPageMessageRequest(object sender, UrlEventArgs e)
        {
            // Takes the same path as MypageCommand and passes the URL carried by the event.
            MyPageCommand_Execute(e.Url);
        }

        /// <summary>
        /// ログインリクエスト
        /// </summary>
        /// <param name="sender">送信者</param>
        /// <param name="e">引数</param>
        void InformationAreaViewModel_LoginRequest(object sender, EventArgs e)
        {
            // Login is delegated to the config menu's login/logout command.
            MainViewModel.ConfigMenuViewModel.LoginLogoutCommand.Execute();
        }

        /// <summary>
        /// ログインユーザー情報更新リクエスト
        /// </summary>
        private void InformationAreaViewModel_UpdateLoginUserInfo(object sender, EventArgs e)
        {
            MainViewModel.UpdateLoginUserInfo();
        }

        public event EventHandler Refreshed;
        public event EventHandler Refreshing;

        /// <summary>
        /// イベント発生
        /// </summary>
        void OnRefreshed()
        {
            // Raised only when there is at least one subscriber.
            if (Refreshed != null)
            {
                Refreshed(this, EventArgs.Empty);
            }
        }

        /// <summary>
        /// イベント発生
        /// </summary>
        void OnRefreshing()
        {
            if (Refreshing != null)
            {
                Refreshing(this, EventArgs.Empty);
            }
        }

        /// <summary>
        /// 更新
        /// </summary>
        public void Refresh()
        {
            OnRefreshing();
            InformationAreaViewModel.Refresh();
            // Set before the ProductButtons notification, so the rebuilt button list reads the new
            // value.
            KaikeiInstalled = IsKaikeiInstalled();
            OnPropertyChanged(nameof(ProductButtons));
            OnRefreshed();
        }

        /// <summary>
        /// マイページ表示処理
        /// </summary>
        private void MyPageCommand_Execute(string url = null)
        {
            // The URL defaults to null when the method is called without an argument, and is
            // passed on to the main view model unchanged.
            MainViewModel.OpenMyPageUrl(url);
        }

        /// <summary>
        /// 預り金充当額一覧管理/パスワード管理ページ表示処理
        /// </summary>
        private void VoucherManagementCommandExecute()
        {
            var loginInfo = AppModel.Singleton.LoginInfo;
            // With no login or no user id, the login/logout command is run and the login info is
            // read again. If there is still no user id, no page opens, but the operation log below
            // is still written.
            if (loginInfo == null || loginInfo.UserId == null)
            {
                MainViewModel.ConfigMenuViewModel.LoginLogoutCommand.Execute();
                loginInfo = AppModel.Singleton.LoginInfo;
            }

            if (loginInfo != null && loginInfo.UserId != null)
            {
                try
                {
                    // Opens the management page when any business data entry holds a licence whose
                    // code matches the voucher-management licence code. Otherwise it opens the
                    // landing page. Any exception raised by the check or by the opening is logged
                    // with maintenance code 61405/2001 and not rethrown.
                    if (loginInfo.UserInfo.UserBnsDataList.Any(bnsData => bnsData.LicenceList.Any(licence => licence.LicenceCode == LauncherInfoVoucherManagement.LicenceCode)))
                    {
                        //利用登録がされていた場合は専用画面へ遷移
                        MainViewModel.ShowWebWithAuth.Execute(MainViewModel.Host.WindowManager.WindowHandle, this.UrlManager.VouchersMNGURL, false);
                    }
                    else
                    {
                        //利用登録をしていない場合はLPページへ遷移
                        MainViewModel.ShowWebWithAuth.Execute(MainViewModel.Host.WindowManager.WindowHandle, this.UrlManager.VouchersMNGWebPageURL, false);
                    }
                }
                catch (Exception ex)
                {
                    Logger.Instance.Error(new MaintenanceCode(61405, 2001), Properties.Resources.L61405_2001, ex);
                }
            }
            // Written on every invocation, whether or not a page was opened.
            OpeLogger18.Instance.WriteProductOperationLog("DMP010-011");
        }
        /// <summary>
        /// 資金ナビ画面表示処理
        /// </summary>
        private void ShikinNaviCommandExecute()
        {
            // Error reporting is left to the utility, which is given the same maintenance code and
            // message as the voucher command.
            ShowWebUtility.ShowWeb(this.UrlManager.ShikinNavURL, 61405, 2001, Properties.Resources.L61405_2001);
            OpeLogger18.Instance.WriteProductOperationLog("DMP010-015");
        }

        /// <summary>
        /// 会計21がサイドメニューに表示されているかを判断する
        /// </summary>
        /// <returns>表示されていればTrue</returns>
        private bool IsKaikeiInstalled()
        {
            // A null list from the registry counts as not installed.
            var launcherList = LauncherInfo15.LoadFromRegistry();
            if (launcherList != null)
            {
                // Integer division by 1000 keeps codes 1000 to 1999, the modulo test drops codes
                // ending in 0, and the product must also report IsAfter16Product. For example,
                // 1021 passes, while 1020 and 2021 do not.
                if (launcherList.Any(x => (x.Code / 1000 == 1 && x.Code % 10 != 0 && x.IsAfter16Product)))
                {
                    return true;
                }
            }
            return false;
        }
    }

    /// <summary>
    /// URLイベントの引数クラス
    /// </summary>
    public class UrlEventArgs : EventArgs
    {
        /// <summary>
        /// URL
        /// </summary>
        public string Url { get; private set; }

        /// <summary>
        /// 初期化
        /// </summary>
        /// <param name="url"></param>
        public UrlEventArgs(string url)
        {
            // Stored exactly as given; no check is made here, so a null URL is allowed.
            this.Url = url;
        }
    }
}
