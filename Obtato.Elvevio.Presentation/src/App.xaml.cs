/*
 * Starts the WPF application: it fills the shared Unity container, configures logging, and quits
 * unless the command line marks a launcher boot. A named mutex keeps a single running instance. A
 * later process hands its arguments to the running one over IPC and shuts down. The first process
 * logs in to the Hanbai SDK with the command-line login, starts the IPC server, shows the main
 * window and writes an operation-log entry. Class-wide handlers block access keys pressed without
 * Alt, except while a context menu is open. Unhandled dispatcher exceptions are logged, shown once
 * and end the application.
 */
using System;
using System.Threading;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using Unity;
using Obtato.Seikyu.BizLogic.DI;
using Obtato.Elvevio.Data;
using Obtato.Elvevio.Data.DataManagement;
using Obtato.Elvevio.Domain;
using Obtato.Elvevio.Domain.Logic;
using Obtato.Elvevio.Presentation.Dialog;
using Obtato.Elvevio.Presentation.Dialog.Views.CommonDialog;
using Obtato.Elvevio.Presentation.Utility;
using Obtato.Elvevio.Presentation.ViewModels;
using Obtato.Elvevio.Presentation.ViewModels.CommonDialog;
using Obtato.Elvevio.Presentation.Views.CommonDialog;
using Obtato.Elvevio.Presentation.Views.FormEdit;
using Obtato.Elvevio.Presentation.Views.FormEdit.LayoutProperty;
using Obtato.Elvevio.Presentation.Views.Menu.Import;
using Obtato.YmActivateProxy.Managed;

namespace Obtato.Elvevio.Presentation
{
    /// <summary>
    /// App.xaml の相互作用ロジック
    /// </summary>
    public partial class App : Application
    {
        /// <summary>
        /// Holds the named mutex while this process is the running instance. It is null once
        /// ReleaseMutex has closed it.
        /// </summary>
        private Mutex _mutex;
        /// <summary>
        /// Set only when the operation-log proxy initialised without throwing. OnSessionEnding
        /// clears it again.
        /// </summary>
        private bool _bEnabled_OpeLog;
        private const string OpeLog_Type_Elvevio = "Display";
        private const string OpeLog_Target_Elvevio = "D08012";        
        /// <summary>
        /// Shared by the static class handlers. It is true between a context menu's Opened and
        /// Closed events, and while it is true access keys are left untouched.
        /// </summary>
        private static bool isContextMenuOpend;

        /// <summary>
        /// The exception handler is attached first so faults during startup are caught.
        /// InitializeUnity must run before any Resolve below.
        /// </summary>
        private void Application_Startup(object sender, StartupEventArgs e)
        {
            // グローバル例外のハンドラを登録
            this.DispatcherUnhandledException += this.Application_DispatcherUnhandledException;

            // Unity初期化
            InitializeUnity();

            // ログ初期化
            log4net.Config.XmlConfigurator.Configure();

            // 性能計測開始
            PerformanceLogger.StartTime("12帳票起動");

            // CommandLineManager is a container singleton that parses the command line on its
            // first resolve. IpcManager.StartClient later sees these same parsed values.
            var cmdLine = UnitySingleton.Container.Resolve<CommandLineManager>();
            // This is false unless the arguments are exactly /lu name /lp password, so a plain
            // launch ends here.
            if (!cmdLine.IsBootLayouter)
            {
                // レイアウターではない場合は終了します。
                Shutdown();
                return;
            }

            // initiallyOwned is false, so ownership is taken only by the zero-timeout WaitOne
            // below.
            this._mutex = new Mutex(false, GetMutexName());

            // WaitOne(0) returns at once. False means another process already owns the mutex, so
            // this process becomes a client.
            if (!this._mutex.WaitOne(0, false))
            {
                // This passes true because this process never acquired the mutex, so only Close
                // runs. Mutex.ReleaseMutex on an unowned mutex throws ApplicationException.
                this.ReleaseMutex(true);

                // クライアントとして起動します。
                IpcManager.Instance.StartClient();

                // アプリケーションを終了する
                Shutdown();
                return;
            }

            // These handlers are registered only after the single-instance check, so client
            // processes never install them. Each one applies to every UIElement in the process.
            EventManager.RegisterClassHandler(typeof(UIElement), AccessKeyManager.AccessKeyPressedEvent, new AccessKeyPressedEventHandler(OnAccessKeyPressed));
            EventManager.RegisterClassHandler(typeof(UIElement), ContextMenu.OpenedEvent, new RoutedEventHandler(OnContextMenuOpend));
            EventManager.RegisterClassHandler(typeof(UIElement), ContextMenu.ClosedEvent, new RoutedEventHandler(OnContextMenuClosed));

            // 版権情報をセット
            IHanbaiSDKManager ihsm = UnitySingleton.Container.Resolve<IHanbaiSDKManager>();

            try
            {
                // The login comes from the /lu and /lp arguments. A DataException shows message
                // M016 and ends startup before the IPC server or the window exist.
                ihsm.Initialize(cmdLine.HanbaiLoginName, cmdLine.HanbaiLoginPassword);
            }
            catch (DataException)
            {
                Dialog.IDialogService service = UnitySingleton.Container.Resolve<IDialogService>();
                service.Show(Obtato.Elvevio.Presentation.Properties.Resources.MessageM016, MessageBoxButton.OK, MessageBoxImage.Hand);
                this.Shutdown();
                return;
            }

            // The server starts only after a successful SDK login, so a failed login leaves no
            // channel for later instances to reach.
            IpcManager.Instance.StartServer();

            var mainWindow = new MainWindow();
            this.MainWindow = mainWindow;
            mainWindow.Show();

            // 販売と同じActProxyDllを使ってオペログ開始
            try
            {
                // Any failure here leaves the operation log disabled, and startup continues with
                // the window already shown.
                StartupProxy.InitializeStartupProxy(Utility.FileNameUtility.GetHanbaiFilePath());
                this._bEnabled_OpeLog = true;
            }
            catch(Exception)
            {
                //エラー時は何もしない
            }
            if (this._bEnabled_OpeLog)
            {
                // Writes the Type and Target values, then flushes them.
                StartupProxy.WriteOpeLogString17("Type", OpeLog_Type_Elvevio);
                StartupProxy.WriteOpeLogString17("Target", OpeLog_Target_Elvevio);
                StartupProxy.WriteOpeLogFlush17();
            }
        }

        private static string GetMutexName()
        {
            return Obtato.Elvevio.Presentation.Properties.Resources.AppMutexName;
        }

        private static void OnContextMenuOpend(object sender, RoutedEventArgs e)
        {
            isContextMenuOpend = true;
        }

        private static void OnContextMenuClosed(object sender, RoutedEventArgs e)
        {
            isContextMenuOpend = false;
        }

        /// <summary>
        /// A key press that is unhandled, unscoped and made without Alt is marked handled and its
        /// target is cleared, so a bare letter does not fire a mnemonic. With Alt held, or while a
        /// context menu is open so its item mnemonics work, the event passes through.
        /// </summary>
        private static void OnAccessKeyPressed(object sender, AccessKeyPressedEventArgs e)
        {
            if (isContextMenuOpend)
            {
                return;
            }

            if (!e.Handled && e.Scope == null)
            {
                if (e.Target == null || e.Target != null)
                {
                    if ((Keyboard.Modifiers & ModifierKeys.Alt) != ModifierKeys.Alt)
                    {
                        //alt以外が押されたらとりあえず阻止
                        e.Target = null;
                        e.Handled = true;
                    }
                }
            }
        }

        /// <summary>
        /// Dispose failures are swallowed so that the mutex below is still released.
        /// </summary>
        private void Application_Exit(object sender, ExitEventArgs e)
        {
            try
            {
                //終了処理
                UnitySingleton.Container.Resolve<IHanbaiSDKManager>().Dispose();
            }
            catch
            {
                //例外が発生しても無視する
            }

            this.ReleaseMutex();
        }

        /// <summary>
        /// IsErrExit on the singleton MainWindowViewModel guards against re-entry. The first
        /// unhandled exception sets it, logs, may show a dialog and shuts down. Any exception
        /// raised while that is in progress is only marked handled and shuts down again.
        /// </summary>
        private void Application_DispatcherUnhandledException(object sender, System.Windows.Threading.DispatcherUnhandledExceptionEventArgs e)
        {
            var mainModel = UnitySingleton.Container.Resolve<ViewModels.MainWindowViewModel>();
            if (mainModel.IsErrExit)
            {
                // 終了処理中の場合は無視
                e.Handled = true;

                Shutdown();
                return;
            }

            // 終了処理中に以下の処理をすると例外がでてしまう場合がある。
            // そのため、終了処理中にハンドルされない例外をハンドルした場合は
            // そのまま終了する
            mainModel.IsErrExit = true;

            // A deactivated license is logged at Info as a normal exit. Every other exception is
            // logged at Error with its message.
            if (e.Exception is Data.ServiceAgent.LicenseDeactivatedException)
            {
                var log = UnitySingleton.Container.Resolve<Slf.ILogger>();
                log.Info("アプリケーションを終了します。");
            }
            else
            {
                var log = UnitySingleton.Container.Resolve<Slf.ILogger>();
                log.Error(e.Exception, "強制終了します。<{0}>", e.Exception.Message);
            }

            // No dialog is shown for invalid license authentication or remoting errors. Out of
            // memory shows the fixed resource message M916 instead of the exception text.
            if ((!(e.Exception is Data.ServiceAgent.InvalidLicenseAuthException)) && !(e.Exception is System.Runtime.Remoting.RemotingException))
            {
                var service = UnitySingleton.Container.Resolve<IDialogService>();

                // メモリ不足の場合
                if (e.Exception is OutOfMemoryException)
                {
                    service.Show(Obtato.Elvevio.Presentation.Properties.Resources.Message001_M916, MessageBoxButton.OK, MessageBoxImage.Hand);
                }
                else
                {
                    service.Show(e.Exception.Message, MessageBoxButton.OK, MessageBoxImage.Hand);
                }
            }

            // Marking the exception handled stops WPF's default crash, so the application closes
            // through Shutdown.
            e.Handled = true;

            Shutdown();
        }

        // セッションエンド時のハンドラ
        protected override void OnSessionEnding(SessionEndingCancelEventArgs e)
        {
            // While ExecutingCriticalTask is true, the Windows logoff or shutdown request is
            // cancelled. Otherwise the operation-log flag is cleared and the session ends
            // normally.
            var viewModel = UnitySingleton.Container.Resolve<ViewModels.MainWindowViewModel>();
            if (viewModel.ExecutingCriticalTask)
            {
                // クリティカルな処理中はキャンセルする
                e.Cancel = true;
                return;
            }

            this._bEnabled_OpeLog = false;
        }

        private void ReleaseMutex()
        {
            this.ReleaseMutex(false);
        }

        /// <summary>
        /// isDuplicated true means this process never owned the mutex. The null check makes repeat
        /// calls do nothing. For example, in the duplicate path ReleaseMutex(true) nulls the field,
        /// so the later call from Application_Exit is skipped.
        /// </summary>
        private void ReleaseMutex(bool isDuplicated)
        {
            if (this._mutex != null)
            {
                if (!isDuplicated)
                {
                    this._mutex.ReleaseMutex();
                }
                this._mutex.Close();
                this._mutex = null;
            }
        }

        [System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Reliability", "CA2000:スコープを失う前にオブジェクトを破棄")]
        private static void InitializeUnity()
        {
            // Most registrations use ContainerControlledLifetimeManager, which gives one shared
            // instance per type. IEnvironmentImpl gets a new instance on each resolve.
            IUnityContainer container = UnitySingleton.Container;
            // IEnvironmentManager is registered first because CommandLineManager's constructor
            // resolves it.
            container.RegisterInstance(typeof(IEnvironmentManager), new EnvironmentManager());
            container.RegisterType<Slf.ILogger, ElvevioLogger>(new Unity.Lifetime.ContainerControlledLifetimeManager());
            container.RegisterType<CommandLineManager>(new Unity.Lifetime.ContainerControlledLifetimeManager());
            container.RegisterType<MainWindowViewModel>(new Unity.Lifetime.ContainerControlledLifetimeManager());

            container.RegisterType<NameInputViewModel>(new Unity.Lifetime.ContainerControlledLifetimeManager());

            // CS010:専用紙設定
            container.RegisterType<SelectExclusivePaperDialogViewModel>(new Unity.Lifetime.ContainerControlledLifetimeManager());

            //初期画像
            container.RegisterType<ISplashManager, SplashManager>(new Unity.Lifetime.ContainerControlledLifetimeManager());

            //WPFダイアログサービス
            container.RegisterType<IUIVisualizerService, WPFUIVisualizerService>(new Unity.Lifetime.ContainerControlledLifetimeManager());
            // This is a static hook on ViewModelBase that registers these five key-to-view
            // mappings on a visualizer service.
            ViewModelBase.SetupVisualizer = (service) =>
            {
                service.Register("NameInputDialog", typeof(NameInputDialog));
                service.Register("LayoutPropertyPopupView", typeof(LayoutPropertyPopupView));
                service.Register("ImageDisplayView", typeof(ImageDisplayView));
                service.Register("LayoutImportView", typeof(LayoutImportView));
                service.Register("SelectExclusivePaperDialog", typeof(SelectExclusivePaperDialog));
            };

            container.RegisterType<IDialogService, DialogService>(new Unity.Lifetime.ContainerControlledLifetimeManager());
            // ヘルプ
            container.RegisterType<IHelpService, HelpService>(new Unity.Lifetime.ContainerControlledLifetimeManager());
            container.RegisterType<IGuideVideoUtility, GuideVideoUtility>(new Unity.Lifetime.ContainerControlledLifetimeManager());

            //過去ファイル情報
            container.RegisterType<IEnvironmentImpl, EnvironmentImpl>();
            container.RegisterType<IEnvironmentLoader, EnvironmentLoader>(new Unity.Lifetime.ContainerControlledLifetimeManager());

            //Dataレイヤークラス
            DataLayerDIInitalizer.Initialize(container);

            // ｻｰﾋﾞｽｴｰｼﾞｪﾝﾄ
            container.RegisterType<Data.ServiceAgent.IRegistoryService, Data.ServiceAgent.RegistoryService>(new Unity.Lifetime.ContainerControlledLifetimeManager());
            
            // 環境情報初期化
            ElvevioEnvironment.Initialize(container);
        }
    }
}
