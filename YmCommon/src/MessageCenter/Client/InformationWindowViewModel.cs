namespace Obtato.MessageCenter.Client
{
    using System;
    using Obtato.CommonApp.CCProxy.Communication.Communicate;
    using Obtato.CommonApp.CCProxy.Communication.Util;
    using Obtato.MessageCenter.Client.Log;
    using Obtato.MessageCenter.Client.Model;
    using Obtato.MessageCenter.Client.Properties;
    using Obtato.MessageCenter.Client.ViewModel;
    using Obtato.MessageCenter.Client.WebService;

    /// <summary>
    /// Main window view model of the message center: holds the shared models and the parts the
    /// tabs use (URL table, authenticated web opening, launcher, tool menu, config menu).
    /// </summary>
    internal class InformationWindowViewModel : ViewModelBase
    {
        public InformationWindowViewModel(MessageCenterHost host, ProductTabData productTabData)
        {
            this.Host = host;
            this.ProductTabData = productTabData;
            this.UrlManager = PublicURLManager.Singleton;
            this.ShowWebWithAuth = new ShowWebWithAuth();
            this.MessageModel = new ObtatoMessageModel();
            this.MyPageMessageModel = new MyPageMessageModel();
            this.ProductLauncherViewModel = new ProductLauncherViewModel(this);
            this.ProductToolMenuViewModel = new ProductToolMenuViewModel(this);
            this.ConfigMenuViewModel = new ConfigMenuViewModel(this);
            this.UpdateLoginUserInfo();
        }

        public MessageCenterHost Host { get; private set; }

        public ProductTabData ProductTabData { get; private set; }

        public IPublicURLManager UrlManager { get; private set; }

        public ShowWebWithAuth ShowWebWithAuth { get; private set; }

        public ObtatoMessageModel MessageModel { get; private set; }

        public MyPageMessageModel MyPageMessageModel { get; private set; }

        public ProductLauncherViewModel ProductLauncherViewModel { get; private set; }

        public ProductToolMenuViewModel ProductToolMenuViewModel { get; private set; }

        public ConfigMenuViewModel ConfigMenuViewModel { get; private set; }

        /// <summary>
        /// ID of the signed-in user, null when nobody is signed in.
        /// </summary>
        public string LoginUserId { get; private set; }

        /// <summary>
        /// Opens My Page (or the given page of it): signed in through ShowWebWithAuth, otherwise in
        /// the default browser.
        /// </summary>
        public void OpenMyPageUrl(string url)
        {
            string target = string.IsNullOrEmpty(url) ? this.UrlManager.MyPageURL : url;
            if (AppModel.Singleton.IsLoggedIn)
            {
                try
                {
                    this.ShowWebWithAuth.Execute(this.Host.WindowManager.WindowHandle, target, false);
                }
                catch (Exception ex)
                {
                    Logger.Instance.Error(new MaintenanceCode(61405, 2001), Resources.L61405_2001, ex);
                }
            }
            else
            {
                ShowWebUtility.ShowWeb(target, 61405, 2001, Resources.L61405_2001);
            }
        }

        /// <summary>
        /// Reads the signed-in user again.
        /// </summary>
        public void UpdateLoginUserInfo()
        {
            var loginInfo = AppModel.Singleton.LoginInfo;
            this.LoginUserId = loginInfo == null ? null : loginInfo.UserId;
            this.OnPropertyChanged("LoginUserId");
        }
    }

    /// <summary>
    /// The window that hosts the message center.
    /// </summary>
    internal class MessageCenterHost
    {
        public MessageCenterHost(WindowManager windowManager)
        {
            this.WindowManager = windowManager;
        }

        public WindowManager WindowManager { get; private set; }
    }

    /// <summary>
    /// Handle of the main window, owner of the windows the message center opens.
    /// </summary>
    internal class WindowManager
    {
        public IntPtr WindowHandle { get; set; }
    }

    /// <summary>
    /// Config menu: sign-in and sign-out.
    /// </summary>
    internal class ConfigMenuViewModel
    {
        public ConfigMenuViewModel(InformationWindowViewModel mainViewModel)
        {
            // The host shows its sign-in or sign-out dialog; the user is read again afterwards.
            this.LoginLogoutCommand = new DelegateCommand(() =>
            {
                if (this.LoginLogoutRequested != null)
                {
                    this.LoginLogoutRequested(this, EventArgs.Empty);
                }
                mainViewModel.UpdateLoginUserInfo();
            });
        }

        public event EventHandler LoginLogoutRequested;

        public DelegateCommand LoginLogoutCommand { get; private set; }
    }
}
