using System;
using System.Net;

namespace Obtato.YmActivateProxy.Managed
{
    /// <summary>
    /// Public entry of the product into the activation manager; every call goes through the
    /// delegates that InitializeStartupProxy binds, so it must be called first.
    /// </summary>
    public static class StartupProxy
    {
        /// <summary>
        /// Binds the manager's entry point for the product and its operation logger; throws
        /// NotInstalledStartupException when the manager is not installed.
        /// </summary>
        public static void InitializeStartupProxy(string productExePath)
        {
            ProxyManager.Instance.Initialize(productExePath);
            OpeLogProxyManager17.Instance.Initialize();
        }

        public static ActivateInfo DoLicenseAuth(string args)
        {
            return new ActivateInfo(ProxyManager.Instance.DoLicenseAuth(args));
        }

        public static ActivateInfo GetActivateInfo()
        {
            return new ActivateInfo(ProxyManager.Instance.GetActivateStatus());
        }

        public static int GetCustomerNumber()
        {
            return ProxyManager.Instance.GetCustomerNumber();
        }

        /// <summary>
        /// The product paths are passed on joined by semicolons.
        /// </summary>
        public static int ShowVersionInfoWindow(string[] productExePaths)
        {
            return ProxyManager.Instance.ShowVersionInfoWindow(string.Join(";", productExePaths));
        }

        public static int ShowRegistUserDialog()
        {
            return ProxyManager.Instance.ShowRegistUserDialog();
        }

        public static int ViewNetworkSettingDialog(string helpPath, uint contextID)
        {
            return ProxyManager.Instance.ViewNetworkSettingDialog(helpPath, contextID);
        }

        public static void ExecuteOnlineUpdateFromMenu()
        {
            ProxyManager.Instance.ExecuteOnlineUpdate("/USEREXEC");
        }

        /// <summary>
        /// Runs the updater only when the automatic update setting is on.
        /// </summary>
        public static void ExecuteOnlineUpdateOnProductQuit()
        {
            if (ProxyManager.Instance.GetOnlineUpdateExec() == 1)
            {
                ProxyManager.Instance.ExecuteOnlineUpdate(string.Empty);
            }
        }

        /// <summary>
        /// The callback receives each status change of the download as an int.
        /// </summary>
        public static bool StartCenterDownload(string faqUrl, string newsUrl, string faqFilePath, string newsFilePath,
            bool isNeedRefreshCustomerNo, int customerNoAlternative, Action<int> callback)
        {
            ProxyManager manager = ProxyManager.Instance;
            manager.SetCenterDownloadCallback(callback == null ? null : new Callback(callback));
            return manager.StartCenterDownloadWithCallback(faqUrl, newsUrl, faqFilePath, newsFilePath,
                isNeedRefreshCustomerNo, customerNoAlternative, manager.CenterDownloadCallback);
        }

        public static CenterDownloadStatus GetLastStatusOnCenterDownload()
        {
            return (CenterDownloadStatus)ProxyManager.Instance.GetLastStatusOnCenterDownload();
        }

        public static QuickNavigatorSetting GetQuickNavigatorSetting()
        {
            ProxyManager manager = ProxyManager.Instance;
            return new QuickNavigatorSetting(manager.GetShowObtatoInfo(), manager.GetShowAllInfo(), manager.GetShowFAQ());
        }

        public static OnlineSetting GetOnlineSetting()
        {
            return new OnlineSetting(ProxyManager.Instance.GetCenterAutoReload() == 1);
        }

        public static IWebProxy GetWebProxy(bool useSystemSetting, bool isNoCache)
        {
            return ProxyManager.Instance.GetWebProxy(useSystemSetting, isNoCache);
        }

        public static void WriteOpeLogString17(string key, string value)
        {
            OpeLogProxyManager17.Instance.WriteOpeLogString(key, value);
        }

        public static void WriteOpeLogFlush17()
        {
            OpeLogProxyManager17.Instance.FlushOpeLog();
        }
    }
}
