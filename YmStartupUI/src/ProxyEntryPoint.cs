/*
 * Acts as the entry point a host product calls to run license checks at startup and reach the
 * support features around them. Callers construct it with the product executable path, which
 * builds the ProductInfo that almost every method reloads and reads. DoLicenseAuth chooses
 * deauthorization or normal startup. Normal startup checks the contract term, expiry and updates,
 * then may start user registration and the message center. A separate group of methods runs the
 * center download and reports its status either by posting a window message or by calling a
 * delegate. Further methods show the version, registration and network dialogs and read network
 * settings from a fresh registry load on each call.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Globalization;
using System.IO;
using System.Reflection;
using System.Runtime.InteropServices;
using System.Text;
using System.Threading;
using System.Windows;
using System.Windows.Interop;
using Obtato.YmActivate.Center;
using Obtato.YmActivate.NetworkSettingDialog;
using Obtato.YmActivate.Version;
using Obtato.YmActivate.Wizard.Model;
using Obtato.YmActivate.Wizard.Utility;
using Obtato.YmCommon;
using Obtato.YmCommon.BizLogic;
using Obtato.YmCommon.BizLogic.Activation;
using Obtato.YmCommon.BizLogic.Client;
using Obtato.YmCommon.BizLogic.NetworkSettingDialog;
using Obtato.YmCommon.BizLogic.OnlineUpdate;
using Obtato.YmCommon.BizLogic.ProductApp;
using Obtato.YmCommon.BizLogic.Registration;
using Obtato.YmCommon.Def;
using Obtato.YmCommon.Log;
using Obtato.YmCommon.Properties;
using Obtato.YmUtil;
using Obtato.YmUtil.Toolkit;
using Obtato.YmWorkflow.Transaction;
using Obtato.YmWorkflow.UpdateFireworks;
using Obtato.YmActivate.EndSupportMessageDialog;

namespace Obtato.YmActivate
{
    public sealed class ProxyEntryPoint : IDisposable
    {
        /// <summary>
        /// Shared by every instance; the exception paths of the version and network dialogs create
        /// their own Logger instead.
        /// </summary>
        private static Logger logger = new Logger();

        /// <summary>
        /// Returned by GetObtatoRegNo in place of the real number when the registered number is a
        /// skip entry, so callers still receive a 16-character value.
        /// </summary>
        private static string MaskStringForSkipNo = new string('X', 16);

        /// <summary>
        /// Set from the download's CustomerNumberFixed event, so it stays null until a download has
        /// reported a number, and it keeps the last value across later downloads.
        /// </summary>
        public string LastCustomerNumber { get; private set; }

        /// <summary>
        /// Created lazily by the first StartCenterDownload or StartCenterDownloadWithCallback call
        /// and reused by later calls; Dispose releases it.
        /// </summary>
        private CenterDownload _centerDownload;
        /// <summary>
        /// Reset to NotExecuted on each start and overwritten by whichever status handler is
        /// attached, so GetLastStatusOnCenterDownload reflects only the current run.
        /// </summary>
        private CenterDownloadStatus _lastDownloadStatus;
        /// <summary>
        /// Native window handle and message id received as plain ints from StartCenterDownload;
        /// downloadHandler wraps them in IntPtr when it posts the status message.
        /// </summary>
        private int _wHandle;
        private int _msgId;
        /// <summary>
        /// Holds the delegate given to StartCenterDownloadWithCallback; it is replaced on each such
        /// call and left unchanged by StartCenterDownload.
        /// </summary>
        Action<int> downloadCallback; // コールバック関数

        /// <summary>
        /// Overwritten by several dialog and license methods before logging; it carries no state
        /// between calls.
        /// </summary>
        private MaintenanceCode mc;
        private ProductInfo productInfo;
        /// <summary>
        /// Replaced with a freshly loaded instance by each settings getter, so it only holds the
        /// values from the most recent read.
        /// </summary>
        private NetworkSettingRegistry networkSettinrRegistry;

        /// <summary>
        /// センターからの状態通知
        /// </summary>
        private void downloadHandler(object sender, CenterDownloadStatusEventArgs e)
        {
            // Status handler attached when the window-message variant creates the download. It
            // records the status and then posts it to the caller's window.
            logger.Debug("【センターダウンロード】ステータス通知:" + e.Status.ToString());
            _lastDownloadStatus = e.Status;
            // wParam carries the CenterDownloadStatus as an integer and lParam is always zero, so
            // the receiving window decodes the status from wParam alone.
            System.IntPtr wP = new System.IntPtr((int)e.Status);
            System.IntPtr lP = new System.IntPtr(0);
            // PostMessage queues the message and returns without waiting, so the event's thread
            // never blocks on the receiving window's message loop.
            NativeMethods.PostMessage(new System.IntPtr(_wHandle), _msgId, wP, lP);
        }

        private void CenterDownload_DownloadStatusChanged(object sender, CenterDownloadStatusEventArgs e)
        {
            // Status handler attached when the callback variant creates the download; it records
            // the status and then hands the integer value to the stored delegate.
            logger.Debug("【センターダウンロード】ステータス通知:" + e.Status.ToString());
            _lastDownloadStatus = e.Status;

            // コールバック関数を呼び出す
            if (downloadCallback != null)
            {
                downloadCallback((int)e.Status);
            }
        }

        private void CenterDownload_CustomerNumberFixed(object sender, CenterDownload.CustomerNumberEventArgs e)
        {
            // Stores the number the download reports so the host can read it through
            // LastCustomerNumber after or during the download.
            this.LastCustomerNumber = e.CustomerNumber;
        }

        /// <summary>
        /// センター取得
        /// </summary>
        public bool StartCenterDownload(string faqUrl, string newsUrl, string faqFilePath, string newsFilePath, bool isNeedRefreshCustomerNo, int customerNoAlternative, int wHnd, int msgId)
        {
            try
            {
                // Returns false without touching the running download, so a second start request
                // never resets its status or target paths.
                if (this.IsCenterDownloadExecuting())
                {
                    logger.Info(new MaintenanceCode(19201), "既にセンター取得処理が開始されています。");
                    return false;
                }

                logger.Info(new MaintenanceCode(19200), "センター情報取得開始。");

                // Handlers are attached only when the download object is first created. A later
                // call through either start method reuses the object and the handlers attached at
                // that time, instead of stacking duplicate subscriptions.
                if (_centerDownload == null)
                {
                    _centerDownload = new CenterDownload(productInfo);
                    _centerDownload.DownloadStatusChanged += downloadHandler;

                    _centerDownload.CustomerNumberFixed += CenterDownload_CustomerNumberFixed;
                }

                // Cleared before starting so a status left from a previous run is never reported
                // for this one.
                _lastDownloadStatus = CenterDownloadStatus.NotExecuted;

                _centerDownload.FaqFilePath = faqFilePath;
                _centerDownload.InfoFilePath = newsFilePath;
                _centerDownload.IsNeedRefreshCustomerNo = isNeedRefreshCustomerNo;
                // The int alternative is passed on as its decimal text; for example, 12345 becomes
                // "12345".
                _centerDownload.NonRegisterCustomerNo = customerNoAlternative.ToString();
                // The timeout is read from the stored network settings on every start, so a change
                // made in the network dialog applies to the next download.
                _centerDownload.TimeoutSec = NetworkSettingRegistry.GetTimeoutSec();

                // Saved before Download starts, so the status handler already has a valid target
                // when the first status arrives.
                _wHandle = wHnd;
                _msgId = msgId;

                _centerDownload.Download();

                return true;
            }
            catch (Exception ex)
            {
                // Any failure while creating, configuring or starting the download is logged, and
                // the method returns false instead of throwing.
                logger.Error(new MaintenanceCode(19201), "センターからの情報取得を開始できませんでした。", ex);

                return false;
            }
        }

        /// <summary>
        /// Same flow as StartCenterDownload, but progress is reported by calling the supplied
        /// delegate with each status as an int rather than by posting a window message.
        /// </summary>
        public bool StartCenterDownloadWithCallback(string faqUrl, string newsUrl, string faqFilePath, string newsFilePath, bool isNeedRefreshCustomerNo, int customerNoAlternative, Action<int> callback)
        {
            try
            {
                if (this.IsCenterDownloadExecuting())
                {
                    logger.Info(new MaintenanceCode(19201), "既にセンター取得処理が開始されています。");
                    return false;
                }

                logger.Info(new MaintenanceCode(19200), "センター情報取得開始。");

                if (_centerDownload == null)
                {
                    _centerDownload = new CenterDownload(productInfo);
                    _centerDownload.DownloadStatusChanged += CenterDownload_DownloadStatusChanged;

                    _centerDownload.CustomerNumberFixed += CenterDownload_CustomerNumberFixed;
                }

                _lastDownloadStatus = CenterDownloadStatus.NotExecuted;

                _centerDownload.FaqFilePath = faqFilePath;
                _centerDownload.InfoFilePath = newsFilePath;
                _centerDownload.IsNeedRefreshCustomerNo = isNeedRefreshCustomerNo;
                _centerDownload.NonRegisterCustomerNo = customerNoAlternative.ToString();
                _centerDownload.TimeoutSec = NetworkSettingRegistry.GetTimeoutSec();

                // Stored before Download so the first status change can already reach the
                // callback; a null callback simply suppresses notifications.
                downloadCallback = callback;

                _centerDownload.Download();

                return true;
            }
            catch (Exception ex)
            {
                logger.Error(new MaintenanceCode(19201), "センターからの情報取得を開始できませんでした。", ex);

                return false;
            }
        }

        /// <summary>
        /// センターダウンロード中かどうかを取得
        /// </summary>
        public bool IsCenterDownloadExecuting()
        {
            // Before any start method has run there is no download object, so the result is false.
            if (_centerDownload == null)
            {
                return false;
            }

            // Passes 1000 to GetStatus and treats only THREAD_EXECUTEING as running; any other
            // thread state counts as not executing.
            if (_centerDownload.GetStatus(1000) == ThreadStatus.THREAD_EXECUTEING)
            {
                return true;
            }

            return false;
        }

        /// <summary>
        /// センター取得キャンセル
        /// </summary>
        public void CancelCenterDownload()
        {
            logger.Debug("CancelCenterDownload呼出");

            if (_centerDownload == null)
            {
                return;
            }

            // Only requests cancellation; the resulting status arrives later through the attached
            // status handler.
            _centerDownload.SetCancel();
        }

        /// <summary>
        /// センターの最新ステータス取得
        /// </summary>
        public CenterDownloadStatus GetLastStatusOnCenterDownload()
        {
            // Returns the field without querying the download, so it shows NotExecuted until the
            // first status event of the current run.
            return _lastDownloadStatus;
        }

        /// <summary>
        /// 通信失敗URL取得
        /// </summary>
        public string GetLastErrorUrl()
        {
            logger.Debug("GetLastErrorUrl呼出");

            if (_centerDownload == null)
            {
                return null;
            }

            // Returns null when no download has been created; otherwise the download supplies the
            // URL.
            return _centerDownload.GetLastErrorUrl();
        }

        public void Dispose()
        {
            if (_centerDownload != null)
            {
                // Only the download object owns a resource here; the other fields need no release.
                _centerDownload.Dispose();
            }
            GC.SuppressFinalize(this);
        }
        #region バージョン情報
        /// <summary>
        /// 同期的にバージョン情報ダイアログを表示します。
        /// </summary>
        /// <param name="args">引数（プロダクトID）</param>
        public int ShowVersionInfoWindow(string args)
        {
            try
            {
                // Reloads product data so the dialog shows the current grade and license state
                // rather than those cached at construction.
                this.productInfo.Reload();
                this.mc = new MaintenanceCode(19000);
                logger.Info(this.mc, "バージョン情報ダイアログを表示します。");
                VersionInfoUI versionInfoUI = new VersionInfoUI(this.productInfo, args);
                // Makes the host's main window the owner of the dialog so it stays in front of
                // that window while modal.
                ProxyEntryPoint.SetParentWindow(versionInfoUI, this.GetMainWindowHandle());
                versionInfoUI.ShowDialog();
            }
            catch (Exception ex)
            {
                // Returns -1 on any failure so the native caller gets a status code rather than an
                // exception; 0 means the dialog closed normally.
                new Logger().Error(new MaintenanceCode(19001, 1), "バージョン情報ダイアログでエラーが発生しました。", ex);
                return -1;
            }
            return 0;
        }
        #endregion
        #region ユーザー登録
        /// <summary>
        /// 同期的にユーザー登録画面を表示します。
        /// </summary>
        public int ShowRegistUserDialog()
        {
            try
            {
                logger.Info(new MaintenanceCode(19020), "ユーザー登録画面を表示します。");
                // Passes true so the registration process knows it was opened from this menu path
                // rather than at startup. The thread it returns is not awaited.
                this.ExecUserEntry(true);
            }
            catch (Exception ex)
            {
                logger.Error(new MaintenanceCode(19021, 1), "ユーザー登録画面表示でエラーが発生しました。", ex);
                return -1;
            }
            return 0;
        }
        #endregion
        #region ネットワーク設定
        /// <summary>
        /// ネットワーク設定ダイアログを表示します。
        /// </summary>
        public int ViewNetworkSettingDialog(string helpPath, uint contextID)
        {
            try
            {
                this.mc = new MaintenanceCode(19010);
                logger.Info(this.mc, "ネットワーク設定ダイアログを表示します。");
                // Shows the dialog modally; the helpPath and contextID arguments are not passed to
                // it.
                new SelectShowDialog().ShowDialog();
            }
            catch (Exception ex)
            {
                new Logger().Error(new MaintenanceCode(19011, 1), "ネットワーク設定ダイアログでエラーが発生しました。", ex);
                return -1;
            }
            return 0;
        }

        /// <summary>
        /// センター情報自動更新
        /// </summary>
        public int GetCenterAutoReload()
        {
            // Each settings getter builds a new registry object and loads it for the product
            // module ID, so every call returns the stored value at that moment with nothing
            // cached. Booleans are returned as 1 or 0 for the native caller.
            this.networkSettinrRegistry = new NetworkSettingRegistry();
            this.networkSettinrRegistry.Load(productInfo.ModuleDefInfo.ID);
            return this.networkSettinrRegistry.IsCenterAutoReload ? 1 : 0;
        }

        /// <summary>
        /// オンラインアップデート起動
        /// </summary>
        public int GetOnlineUpdateExec()
        {
            this.networkSettinrRegistry = new NetworkSettingRegistry();
            this.networkSettinrRegistry.Load(productInfo.ModuleDefInfo.ID);
            return this.networkSettinrRegistry.IsUpdateAutoMode ? 1 : 0;
        }

        /// <summary>
        /// 連携コンテンツ更新
        /// </summary>
        public int GetOnlineModuleExec()
        {
            this.networkSettinrRegistry = new NetworkSettingRegistry();
            this.networkSettinrRegistry.Load(productInfo.ModuleDefInfo.ID);
            return this.networkSettinrRegistry.IsOnlineModuleExec ? 1 : 0;
        }

        /// <summary>
        /// 仕訳サジェストモード
        /// </summary>
        public int GetShiwakeAdvisorMode()
        {
            this.networkSettinrRegistry = new NetworkSettingRegistry();
            this.networkSettinrRegistry.Load(productInfo.ModuleDefInfo.ID);
            return this.networkSettinrRegistry.IsShiwakeAdvisorMode ? 1 : 0;
        }

        /// <summary>
        /// タイムアウト時間
        /// </summary>
        public int GetTimeOutSec()
        {
            // Returns the stored seconds as they are, without conversion or range checks.
            this.networkSettinrRegistry = new NetworkSettingRegistry();
            this.networkSettinrRegistry.Load(productInfo.ModuleDefInfo.ID);
            return this.networkSettinrRegistry.TimeOutSec;
        }

        /// <summary>
        /// This getter and the ones after it return bool directly rather than 1 or 0, while using
        /// the same fresh-load pattern.
        /// </summary>
        public bool GetShowObtatoInfo()
        {
            this.networkSettinrRegistry = new NetworkSettingRegistry();
            this.networkSettinrRegistry.Load(productInfo.ModuleDefInfo.ID);
            return this.networkSettinrRegistry.IsShowObtatoInfo;
        }

        public bool GetShowAllInfo()
        {
            this.networkSettinrRegistry = new NetworkSettingRegistry();
            this.networkSettinrRegistry.Load(productInfo.ModuleDefInfo.ID);
            return this.networkSettinrRegistry.IsShowAllInfo;
        }

        public bool GetShowFAQ()
        {
            this.networkSettinrRegistry = new NetworkSettingRegistry();
            this.networkSettinrRegistry.Load(productInfo.ModuleDefInfo.ID);
            return this.networkSettinrRegistry.IsShowFAQ;
        }

        /// <summary>
        /// クイックナビゲーター(クラシックビュー)表示設定。
        /// </summary>
        public bool GetQuickNavigatorClassicalModeSetting()
        {
            this.networkSettinrRegistry = new NetworkSettingRegistry();
            this.networkSettinrRegistry.Load(productInfo.ModuleDefInfo.ID);
            return this.networkSettinrRegistry.IsQuickNavigatorClassicalMode;
        }

        /// <summary>
        /// Zero means the host has not called SetMainWindowHandle; GetMainWindowHandle then falls
        /// back to the process's main window.
        /// </summary>
        private IntPtr MainWindowHandle = IntPtr.Zero;
        #endregion
        #region ライセンス認証管理
        /// <summary>
        /// 同期的に実行の準備をします。プロダクト起動前に呼ぶこと。
        /// </summary>
        /// <param name="productExePath"></param>
        public ProxyEntryPoint(string productExePath)
        {
            try
            {
                // Writes version information first, so the log identifies the build even if
                // initialization fails later.
                logger.InfoVersionLog();
                logger.Info(new MaintenanceCode(10010), "solraria ライセンス認証管理が呼び出されました。");
                logger.Debug(string.Format("productExePath:{0}", productExePath));
                // The ClientInfo singleton must be initialized before ProductInfo is built and
                // before the system-date check reads its HasSystemDateError flag.
                ClientInfo.Instance.Initialize();
                logger.Debug("ClientInfo初期化完了");
                this.productInfo = new ProductInfo(productExePath);
                logger.Debug("ProductInfo初期化完了");
                // Validates the system clock against the module definition. An error is flagged on
                // ClientInfo rather than thrown here.
                MinimumSystemDateChecker.CheckSystemDate(this.productInfo.ModuleDefInfo);
                // The message is shown only when the date error could not be restored;
                // construction still completes in that case.
                if (ClientInfo.Instance.HasSystemDateError && !SystemDateErrorRestore.TryRestore(ClientInfo.Instance))
                {
                    SuspendableMessageBox.Show(Resources.M001, Resources.ActivateCaption, MessageBoxButton.OK, MessageBoxImage.Hand);
                }
            }
            catch (Exception ex)
            {
                logger.Error(new MaintenanceCode(10012), "solraria ライセンス認証管理の初期化ができませんでした。", ex);
                // Rethrows after logging, so the host never receives a half-initialized instance.
                throw;
            }
        }

        /// <summary>
        /// 同期的に実行します。
        /// </summary>
        /// <param name="args">引数（プロダクトID）</param>
        /// <returns>プロダクト起動状態</returns>
        public int DoLicenseAuth(string args)
        {
            try
            {
                // WIN 10チェック
                if (OSCheckUtility.GetOSVersion().IsWindows10NotLTSB())
                {
                    // This notice only informs the user. Execution continues to the license flow
                    // whatever the user does with it.
                    EndSupportMessageManager.Show(Resources.M030,Resources.M030_1,Resources.EndSupportWin10LinkText,Resources.EndSupportWin10HelpUrl,this.GetMainWindowHandle());
                    // 旧OS使用時にもメッセージ通知はしていく
                }

                // Reloads product data so the license decision uses the current stored state
                // rather than the state seen at construction.
                this.productInfo.Reload();

                // コマンドラインパラメーターの取得
                var arguments = args.Split(' ');
                // Tokens are compared after Trim and ToUpper, so "/deauth" or "/DeAuth" also
                // selects deauthorization. Any token other than /DEAUTH, including empty tokens
                // from repeated spaces, leaves the mode at NEW.
                var mode = ActivationMode.NEW;
                foreach (string s in arguments)
                {
                    if (s.Trim().ToUpper() == "/DEAUTH")
                    {
                        mode = ActivationMode.DEACTIVATION;
                        logger.Info(new MaintenanceCode(10011), "認証解除モードです。");
                        break;
                    }
                }

                if (mode == ActivationMode.DEACTIVATION)
                {
                    // The returned enum is cast to int, because the host reads a plain integer
                    // status.
                    ProductStartupStatus status = this.TryLicenseDeactivation();
                    logger.Info(new MaintenanceCode(10021), string.Format("ステータスを返却します。（{0}）", status));
                    return (int)status;
                }
                else
                {
                    ProductStartupStatus status2 = this.TryStartupProduct();
                    logger.Info(new MaintenanceCode(10022), string.Format("ステータスを返却します。（{0}）", status2));
                    return (int)status2;
                }
            }
            catch (Exception ex)
            {
                // Any unexpected exception, including one from a null args string, shows a generic
                // error and returns Error instead of propagating to the host.
                logger.Error(new MaintenanceCode(10099), "solraria ライセンス認証管理内で不正終了しました。", ex);
                DialogService.ShowErrorMessageBox(Resources.M021);
                ProductStartupStatus status3 = ProductStartupStatus.Error;
                logger.Info(new MaintenanceCode(10022), string.Format("ステータスを返却します。（{0}）", status3));
                return (int)status3;
            }
        }

        public void SetMainWindowHandle(IntPtr mainWindowHandle)
        {
            logger.Debug("SetMainWindowHandle呼出");
            try
            {
                // Stores the handle that later dialogs use as their owner; passing IntPtr.Zero
                // restores the fallback to the process main window.
                this.MainWindowHandle = mainWindowHandle;
                return;
            }
            catch
            {
                return;
            }
        }

        /// <summary>
        /// 認証状態を取得します。
        /// </summary>
        public int GetActivateStatus()
        {
            this.productInfo.Reload();
            // Maps the stored activation state onto the startup status enum the host understands
            // and returns it as an int.
            return (int)this.productInfo.GetActivateStatus().ToProductStartupStatus();
        }

        /// <summary>
        /// プロダクトグレード取得
        /// </summary>
        public int GetProductGrade()
        {
            try
            {
                this.productInfo.Reload();
                // Any failure, such as a missing grade definition, yields -1 instead of an
                // exception.
                return (int)this.productInfo.GetCurrentGradeDefInfo().ID;
            }
            catch
            {
                return -1;
            }
        }

        /// <summary>
        /// ユーザーライセンス数を取得します。
        /// </summary>
        public int GetLicenseCount()
        {
            this.productInfo.Reload();
            ActivateStatus activateStatus = this.productInfo.GetActivateStatus();
            ProductStartupStatus productStartupStatus = activateStatus.ToProductStartupStatus();
            ObtatoRegNo registeredObtatoRegNo = this.productInfo.GetRegisteredObtatoRegNo();
            // A fully activated product with a registered number reports its licensed seat count.
            if (productStartupStatus == ProductStartupStatus.Activate && registeredObtatoRegNo != null)
            {
                return (int)registeredObtatoRegNo.LicenseCount;
            }
            // Trial use, or no activation at all, counts as a single license. Any other state
            // returns -1; for example, Activate with no registered number falls through both
            // checks to -1.
            if (productStartupStatus == ProductStartupStatus.Trial || activateStatus == ActivateStatus.None)
            {
                return 1;
            }
            return -1;
        }

        /// <summary>
        /// プロダクトID取得
        /// </summary>
        public int GetProductID()
        {
            try
            {
                this.productInfo.Reload();
                return (int)this.productInfo.GetCurrentGradeDefInfo().ProductID;
            }
            catch
            {
                return -1;
            }
        }

        /// <summary>
        /// 弥生シリアルNoを取得します。
        /// </summary>
        /// <param name="number">弥生シリアルNo</param>
        /// <returns>弥生シリアルNo取得有無</returns>
        public bool GetObtatoRegNo(out string number)
        {
            this.productInfo.Reload();
            // The out value stays empty and the method returns false when no number is registered.
            number = string.Empty;
            ObtatoRegNo registeredObtatoRegNo = this.productInfo.GetRegisteredObtatoRegNo();
            if (registeredObtatoRegNo != null)
            {
                // Skip entries return the 16-character mask instead of their own text, so the host
                // still receives a non-empty value.
                number = (registeredObtatoRegNo.IsSkip) ? MaskStringForSkipNo : registeredObtatoRegNo.ToString();
                return true;
            }
            return false;
        }

        /// <summary>
        /// 顧客番号を取得します。
        /// </summary>
        /// <returns>顧客番号（取得できない場合は-1）</returns>
        public int GetCustomerNumber()
        {
            try
            {
                // Returns -1 when account information is missing, when the number has no value, or
                // when the reload or cast throws, because the empty catch falls through to the
                // final return.
                this.productInfo.Reload();
                if (this.productInfo.AccountInfo != null)
                {
                    var number = this.productInfo.AccountInfo.Number;
                    if (number.HasValue)
                    {
                        return (int)this.productInfo.AccountInfo.Number.Value;
                    }
                }
            }
            catch
            {
            }
            return -1;
        }

        public string GetProductCaption()
        {
            // Reloads before reading, so the caption reflects the current grade and license state.
            this.productInfo.Reload();
            return this.productInfo.Caption;
        }

        /// <summary>
        /// 認証解除の準備をします。
        /// </summary>
        /// <returns>製品使用の準備状態</returns>
        public ProductStartupStatus TryLicenseDeactivation()
        {
            // Every path returns NotActivatedAndNotTrial except a failed UI run, which returns
            // Error. Deauthorization therefore never lets the host continue starting the product.
            this.mc = new MaintenanceCode(10302);
            logger.Info(this.mc, "ライセンス認証解除の準備を開始しました。");
            bool flag;
            // A failed startup check has already shown its own message or failed silently, so no
            // further dialog is shown here.
            if (!this.CheckStartup(out flag))
            {
                return ProductStartupStatus.NotActivatedAndNotTrial;
            }
            // When StartupProduct reports through its out flag that activation info was created on
            // this run, deauthorization is refused with an error message.
            if (flag)
            {
                DialogService.ShowErrorMessageBox(Resources.M003);
                return ProductStartupStatus.NotActivatedAndNotTrial;
            }
            ActivateStatus activateStatus = this.productInfo.GetActivateStatus();
            // The state decides the message: None gets an error saying the product is not a
            // deauthorization target, and other non-deauthorizable states get a warning.
            if (!activateStatus.CanExecLicenseDeactivate())
            {
                if (activateStatus == ActivateStatus.None)
                {
                    logger.Error(new MaintenanceCode(10070), "認証解除の対象外です。");
                    DialogService.ShowErrorMessageBox(Resources.M017);
                    return ProductStartupStatus.NotActivatedAndNotTrial;
                }
                logger.Warn(new MaintenanceCode(10071), "ライセンス認証済みではないため、認証解除できません。");
                DialogService.ShowWarningMessageBox(Resources.M016);
                return ProductStartupStatus.NotActivatedAndNotTrial;
            }
            else
            {
                UIStartupProcess uistartupProcess = new UIStartupProcess(this.GetMainWindowHandle());
                bool flag2;
                // The out flag from the UI run is ignored here; only the overall success of the UI
                // run decides between Error and NotActivatedAndNotTrial.
                if (!uistartupProcess.RunByProduct(ActivationMode.DEACTIVATION, this.productInfo, out flag2))
                {
                    return ProductStartupStatus.Error;
                }
                return ProductStartupStatus.NotActivatedAndNotTrial;
            }
        }

        /// <summary>
        /// 製品使用の準備をします。
        /// </summary>
        /// <returns>製品使用の準備状態</returns>
        private ProductStartupStatus TryStartupProduct()
        {
            // Has three branches: an already usable state (Activate or Error), an expired contract
            // that is re-checked online, and everything else, which runs the activation UI.
            this.mc = new MaintenanceCode(10300);
            logger.Info(this.mc, "製品使用の準備を開始しました。");
            bool flag;
            // A false result means the product state could not be read or the module definition
            // failed, so the host is told not to start.
            if (!this.CheckStartup(out flag))
            {
                return ProductStartupStatus.NotActivatedAndNotTrial;
            }
            ActivateStatus activateStatus = this.productInfo.GetActivateStatus();
            ProductStartupStatus status = activateStatus.ToProductStartupStatus();
            // Only these two states skip the activation UI. An Error status returns here without
            // update checks or registration, because those steps need Activate or Trial.
            if (status == ProductStartupStatus.Activate || status == ProductStartupStatus.Error)
            {
                string message = null;
                var agreementTermInfo = this.productInfo.GetAgreementTermInfo();
                // Only the two near-expiry states set a message. Any other term status leaves
                // message null, and no dialog is shown.
                switch (agreementTermInfo.Status)
                {
                    case AgreementTermStatus.ContractNearToThreeYears:
                        {
                            logger.Info(new MaintenanceCode(10072, 1), "お客様の契約期間に関する通知を行います。");
                            message = Resources.M012;
                            break;
                        }
                    case AgreementTermStatus.ContractNearToExpired:
                        {
                            logger.Info(new MaintenanceCode(10072, 2), "お客様の契約期間に関する通知を行います。");
                            // Formats the end date with the invariant culture so the date in the
                            // message does not depend on the user's regional settings. End must
                            // hold a value whenever this branch is reached.
                            string value = agreementTermInfo.End.Value.ToString("yyyy/MM/dd", CultureInfo.InvariantCulture);
                            message = string.Format(Resources.M013, value);
                            break;
                        }
                }
                if (!string.IsNullOrEmpty(message))
                {
                    Products type = productInfo.ModuleDefInfo.Product;
                    var isThreeYears = agreementTermInfo.Status == AgreementTermStatus.ContractNearToThreeYears;
                    // Read for both notice types, so End must hold a value whenever either notice
                    // is produced.
                    var expireDateTime = agreementTermInfo.End.Value;

                    AgreementTermMessageDialog.AgreementTermMessageManager.Show(message, GetMainWindowHandle(), isThreeYears, type, expireDateTime);
                }
                // When the standalone mutex exists, the host is told not to start, after the term
                // notice has already been shown.
                if (new UIStartupProcess().IsExistStandaloneMutex())
                {
                    return ProductStartupStatus.NotActivatedAndNotTrial;
                }
                if (status == ProductStartupStatus.Activate || status == ProductStartupStatus.Trial)
                {
                    // If the user agrees to an urgent or self update, the update tool starts and
                    // the host is told not to start, so the product does not run alongside the
                    // updater.
                    if (this.NoticeUrgentUpdate(activateStatus))
                    {
                        this.ExecUrgencyUpdate();
                        return ProductStartupStatus.NotActivatedAndNotTrial;
                    }
                }
                if (status == ProductStartupStatus.Activate)
                {
                    // Order matters: the silent update worker starts first, then user
                    // registration. The registration thread is handed to the message center
                    // starter, which receives it together with the product info.
                    this.ExecUpdate();
                    Thread thread = this.ExecUserEntry(false);
                    if (thread != null)
                    {
                        MessageCenterStarter.AsyncStartProcess(thread, this.productInfo);
                    }
                }
                else if (status == ProductStartupStatus.Trial)
                {
                    MessageCenterStarter.AsyncStartProcess(this.productInfo);
                }
                return status;
            }
            // Expired contracts get one online re-check. DateExpredAndInactive is the enum
            // member's own spelling.
            if (activateStatus == ActivateStatus.DateExpired || activateStatus == ActivateStatus.DateExpredAndInactive)
            {
                this.UpdateLicenseStatus();
                // Re-reads the state after the re-check, so a renewal found online is seen at
                // once.
                activateStatus = this.productInfo.GetActivateStatus();
                status = activateStatus.ToProductStartupStatus();
                if (activateStatus == ActivateStatus.DateExpired || activateStatus == ActivateStatus.DateExpredAndInactive)
                {
                    logger.Warn(new MaintenanceCode(10073), "お客様の契約期間超過に関する通知を行います。");
                    AgreementTermMessageDialog.AgreementTermMessageManager.Show(Resources.M014, GetMainWindowHandle(), false);
                }
                if (status == ProductStartupStatus.Activate)
                {
                    logger.Info(new MaintenanceCode(11912), "契約期間切れ時の定期チェックで製品版(正規版)に更新されました。");
                    // A renewal found online restarts the whole flow, which now takes the Activate
                    // branch. When the contract is still expired, the expiry notice is shown and
                    // the activation UI below runs.
                    return this.TryStartupProduct();
                }
            }
            UIStartupProcess uistartupProcess = new UIStartupProcess(this.GetMainWindowHandle());
            bool flag2;
            // Runs the activation UI in NEW mode. A failed run returns Error, and a set flag2
            // stops startup without re-reading the state.
            if (!uistartupProcess.RunByProduct(ActivationMode.NEW, this.productInfo, out flag2))
            {
                return ProductStartupStatus.Error;
            }
            if (flag2)
            {
                return ProductStartupStatus.NotActivatedAndNotTrial;
            }
            // Re-reads the state after the UI, because the user may have activated or started a
            // trial there.
            activateStatus = this.productInfo.GetActivateStatus();
            status = activateStatus.ToProductStartupStatus();
            if (status == ProductStartupStatus.Activate || status == ProductStartupStatus.Trial)
            {
                if (this.NoticeUrgentUpdate(activateStatus))
                {
                    this.ExecUrgencyUpdate();
                    return ProductStartupStatus.NotActivatedAndNotTrial;
                }
                // In this path the silent update also runs for trials, unlike the
                // already-activated branch above, where it runs only for Activate.
                this.ExecUpdate();
            }
            if (status == ProductStartupStatus.Activate)
            {
                Thread thread2 = this.ExecUserEntry(false);
                if (thread2 != null)
                {
                    MessageCenterStarter.AsyncStartProcess(thread2, this.productInfo);
                }
            }
            else if (status == ProductStartupStatus.Trial)
            {
                MessageCenterStarter.AsyncStartProcess(this.productInfo);
            }
            // Any state other than Activate or Trial after the UI is returned unchanged for the
            // host to act on.
            return status;
        }

        /// <summary>
        /// 契約期間切れ時の定期チェックを実行し、プロダクトの認証状態を更新します。
        /// </summary>
        private void UpdateLicenseStatus()
        {
            try
            {
                logger.Info(new MaintenanceCode(11910), "契約期間切れ時の定期チェックを開始しました。");
                // The context carries the expired-license-check mode together with the client and
                // product information; LicenseCheckFireworks performs the check and stores its
                // result in the context.
                FireworkContext fireworkContext = new FireworkContext(FireworkMode.ExpiredProductLicenseCheck, ClientInfo.Instance, this.productInfo);
                new LicenseCheckFireworks().UpdateLicenseStatus(fireworkContext);
                // A null CheckResult means the check produced no result, so neither the timestamp
                // nor any message is written.
                if (fireworkContext.CheckResult != null)
                {
                    // The check timestamp is saved only after a result is obtained.
                    fireworkContext.SaveCheckLicenseTimestamp();
                    if (fireworkContext.CheckResult.HasMessage)
                    {
                        MessageBoxLevel level = fireworkContext.CheckResult.Level;
                        MessageBoxImage image = MessageBoxImage.None;
                        // Information maps to Asterisk, Warning to Exclamation and Error to Hand;
                        // any other level keeps MessageBoxImage.None.
                        switch (level)
                        {
                            case MessageBoxLevel.Information:
                                image = MessageBoxImage.Asterisk;
                                break;
                            case MessageBoxLevel.Warning:
                                image = MessageBoxImage.Exclamation;
                                break;
                            case MessageBoxLevel.Error:
                                image = MessageBoxImage.Hand;
                                break;
                        }
                        MessageBox.Show(fireworkContext.CheckResult.Message, Resources.ActivateCaption, MessageBoxButton.OK, image);
                    }
                }
                logger.Info(new MaintenanceCode(11911), "契約期間切れ時の定期チェックを終了しました。");
            }
            catch (Exception ex)
            {
                // Errors are logged and swallowed, so startup continues with the previously stored
                // license state.
                logger.Error(new MaintenanceCode(11913), "契約期間切れ時の定期チェックでエラーが発生しました。", ex);
            }
        }

        /// <summary>
        /// 製品を起動します。
        /// </summary>
        /// <param name="isCreateActivationInfo">認証ファイル作成有無</param>
        /// <returns>起動可否</returns>
        private bool CheckStartup(out bool isCreateActivationInfo)
        {
            try
            {
                // StartupProduct sets the out flag. If it throws, the flag is forced to false and
                // startup is refused without a message.
                this.productInfo.StartupProduct(out isCreateActivationInfo);
            }
            catch
            {
                isCreateActivationInfo = false;
                return false;
            }
            // A readable product whose status is Error means the module definition could not be
            // loaded; the user sees M002 filled with the contact text.
            if (this.productInfo.GetActivateStatus() == ActivateStatus.Error)
            {
                logger.Error(new MaintenanceCode(10074), "モジュール定義情報が読み込めない旨の通知を行います。");
                DialogService.ShowErrorMessageBox(string.Format(Resources.M002, Resources.CCContact));
                return false;
            }
            return true;
        }

        /// <summary>
        /// アップデートミドルウェアを起動し、
        /// サイレントアップデートを行います。
        /// </summary>
        private void ExecUpdate()
        {
            // Resolves the folder of this assembly's first module, so the worker executable is
            // found next to this library rather than in the current directory.
            string directoryName = Path.GetDirectoryName(Assembly.GetExecutingAssembly().GetModules()[0].FullyQualifiedName);
            List<string> list = new List<string>();
            list.Add(this.productInfo.ModulePath);
            // The product module path is the worker's only argument.
            Launcher.Start(Path.Combine(directoryName, "YmUpdateWorker.exe"), list);
        }

        /// <summary>
        /// 緊急アップデートの有無を判定します。
        /// </summary>
        private bool IsExistsUrgencyUpdate(out string message)
        {
            // Builds an urgent-update context and returns its flag together with any
            // server-supplied message, which may be empty.
            FireworkContext context = new FireworkContext(FireworkMode.UrgencyUpdate, ClientInfo.Instance, this.productInfo);
            message = context.UrgencyMessage;
            return context.IsUrgencyUpdate;
        }

        /// <summary>
        /// セルフアップデートの有無を判定します
        /// </summary>
        private bool IsExistsSelfUpdate()
        {
            var organizedContext = new SharedFireworkContext();
            // A null latest version means no self update is known, and the result is false.
            System.Version selfupdateVersion = organizedContext.GetSelfupdateLatestVersion();

            FireworkContext context = new FireworkContext(FireworkMode.UrgencyUpdate, ClientInfo.Instance, this.productInfo);

            // An update is offered only when the published version is strictly newer; an equal
            // version returns false.
            return selfupdateVersion != null && selfupdateVersion > context.OnlineVersion;
        }

        /// <summary>
        /// 緊急アップデートを実行します。
        /// </summary>
        private void ExecUrgencyUpdate()
        {
            string directoryName = Path.GetDirectoryName(Assembly.GetExecutingAssembly().GetModules()[0].FullyQualifiedName);
            // Launched with the module path and "/USEREXEC", unlike the silent worker, which gets
            // only the module path.
            Launcher.Start(Path.Combine(directoryName, "YmUpdate.exe"), new List<string>
            {
                this.productInfo.ModulePath,
                "/USEREXEC"
            });
        }

        /// <summary>
        /// ユーザー登録を実行します。
        /// </summary>
        /// <param name="isCalledDirectly">直接呼び出されたかどうか</param>
        /// <returns>実行スレッド</returns>
        private Thread ExecUserEntry(bool isCalledDirectly)
        {
            // 多重起動チェック
            if (UserEntryStartupProcess.Activate())
            {
                // 起動中のユーザー登録画面をアクティブにして終了
                return null;
            }

            // ユーザー登録処理をスレッド化
            var thread = new Thread(new ParameterizedThreadStart(p =>
            {
                // The process object is disposed when Run returns, so its resources are released
                // on the worker thread itself.
                using (var process = new UserEntryStartupProcess())
                {
                    process.Run(p as string, isCalledDirectly);
                }
            }));
            // STA is required for WPF windows. The thread is marked background, so an open
            // registration window does not keep the host process alive after it exits.
            thread.SetApartmentState(ApartmentState.STA);
            thread.IsBackground = true;
            // The module path reaches the lambda as the thread start parameter and is cast back to
            // string there.
            thread.Start(this.productInfo.ModulePath);
            return thread;
        }

        /// <summary>
        /// メインウィンドウのハンドル取得
        /// </summary>
        private IntPtr GetMainWindowHandle()
        {
            if (this.MainWindowHandle == IntPtr.Zero)
            {
                // Falls back to the process's main window; this can also be IntPtr.Zero when the
                // process has no main window, and dialogs are then shown without an owner.
                return Process.GetCurrentProcess().MainWindowHandle;
            }
            return this.MainWindowHandle;
        }

        public static void SetParentWindow(Window targetWindow, IntPtr mainWindowHandle)
        {
            try
            {
                WindowInteropHelper windowInteropHelper = new WindowInteropHelper(targetWindow);
                // Assigning the native handle as Owner keeps the WPF window above the host window
                // and lets it minimize with it; any failure is ignored, and the window opens
                // unowned.
                windowInteropHelper.Owner = mainWindowHandle;
            }
            catch
            {
            }
        }

        /// <summary>
        /// 緊急アップデートまたはセルフアップデートの有無を通知し、更新を行うかを確認します。
        /// </summary>
        /// <returns>更新モードを起動する場合は、true。</returns>
        private bool NoticeUrgentUpdate(ActivateStatus status)
        {
            // LEが使用不可となっている状態 はアップロードチェックしない。
            if (status == ActivateStatus.LEDisabled)
            {
                // Returning false here skips both the urgent-update and self-update checks for
                // this state.
                return false;
            }

            string urgencyMessage;
            // An urgent update takes priority; the self-update check runs only when no urgent
            // update exists.
            if (this.IsExistsUrgencyUpdate(out urgencyMessage))
            {
                logger.Warn(new MaintenanceCode(10051, 1), "緊急の更新プログラムが提供されている旨の通知を行います。");

                if (!string.IsNullOrEmpty(urgencyMessage))
                {
                    StringBuilder joinedStringBuilder = new StringBuilder();
                    // Replaces the two-character literal sequence \n from the server text with
                    // real line breaks before adding the fixed instructions below it.
                    joinedStringBuilder.AppendLine(urgencyMessage.Replace(@"\n", Environment.NewLine));
                    joinedStringBuilder.AppendLine();
                    joinedStringBuilder.AppendLine("［はい］をクリックすると「弥生オンラインアップデート」画面が開きますので、「アップデート」をクリックして、アップデートを実行してください。");
                    joinedStringBuilder.AppendLine();
                    joinedStringBuilder.Append("［いいえ］をクリックすることでいったんキャンセルできますが、マイポータルの製品別メニューにあるオンラインアップデートから早めにアップデートしていただくことをお勧めいたします。");
                    // Returns true only when the user chooses Yes. The caller then launches the
                    // updater and stops product startup.
                    return MessageBox.Show(joinedStringBuilder.ToString(), Resources.ActivateCaption, MessageBoxButton.YesNo, MessageBoxImage.Exclamation) == MessageBoxResult.Yes;
                }
                else
                {
                    // With no server text, the fixed resource message is shown instead, and the
                    // same Yes/No rule applies.
                    return MessageBox.Show(Properties.Resources.M024, Resources.ActivateCaption, MessageBoxButton.YesNo, MessageBoxImage.Exclamation) == MessageBoxResult.Yes;
                }
            }
            else if (this.IsExistsSelfUpdate())
            {
                logger.Warn(new MaintenanceCode(10051, 2), "オンラインアップデートの更新プログラムが提供されている旨の通知を行います。");
                // Self updates use the same Yes/No decision, and Yes also stops startup for the
                // update.
                return MessageBox.Show(Properties.Resources.M025, Resources.ActivateCaption, MessageBoxButton.YesNo, MessageBoxImage.Exclamation) == MessageBoxResult.Yes;
            }
            return false;
        }

        internal class NativeMethods
        {
            #region ユーザー定義dll

            /// <summary>
            /// Native PostMessage from user32; CharSet.Unicode selects the wide-character entry
            /// point.
            /// </summary>
            [DllImport("user32.dll", EntryPoint = "PostMessage", CharSet = CharSet.Unicode)]
            internal static extern bool PostMessage(IntPtr hWnd, int Msg, IntPtr wParam, IntPtr lParam);

            #endregion
        }
        #endregion

    }
}
