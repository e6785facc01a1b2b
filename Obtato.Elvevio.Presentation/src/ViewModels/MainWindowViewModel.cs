/*
 * Keeps the main window's state: the tab collection (workspaces), the active tab, the title, the
 * safe-mode flag and the window's position, size and state. The constructor builds the commands,
 * reads the saved window geometry and then registers Mediator handlers, so other view models can
 * add, insert, move, replace and remove tabs by sending messages. When the window loads, a splash
 * screen is shown, and the menu tab is added once the splash closes. Geometry is written back
 * through the registry service when the window closes. On closing, CleanupTabs either lets the
 * close go ahead or cancels it, depending on which tabs stay open.
 */
using Slf;
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.IO;
using System.Windows;
using System.Windows.Input;
using Unity;
using Obtato.Seikyu.BizLogic.DI;
using Obtato.Elvevio.Data;
using Obtato.Elvevio.Data.DataManagement;
using Obtato.Elvevio.Data.ServiceAgent;
using Obtato.Elvevio.Presentation.Helpers;
using Obtato.Elvevio.Presentation.UIComponents.CinchEx.Commands;
using Obtato.Elvevio.Presentation.Utility;
using Obtato.Elvevio.Presentation.ViewModels.Arguments;

namespace Obtato.Elvevio.Presentation.ViewModels
{
    /// <summary>
    /// メインウィンドウのViewModelクラスです。
    /// </summary>
    public class MainWindowViewModel : ViewModelBaseEX
    {
        /// <summary>
        /// ウィンドウがアクティブな場合にセットする変更通知イベントソースを定義します。
        /// </summary>
        private static PropertyChangedEventArgs _isActivatedChangeArgs = ObservableHelper.CreateArgs<MainWindowViewModel>(x => x.IsActivated);

        /// <summary>
        /// ウィンドウタイトル変更通知イベントソースを定義します。
        /// </summary>
        private static PropertyChangedEventArgs _windowTitleChangeArgs = ObservableHelper.CreateArgs<MainWindowViewModel>(x => x.WindowTitle);

        /// <summary>
        /// セーフモードがアクティブな場合にセットする変更通知イベントソースを定義します。
        /// </summary>
        private static PropertyChangedEventArgs _isSafeModeChangeArgs = ObservableHelper.CreateArgs<MainWindowViewModel>(x => x.IsSafeMode);

        /// <summary>
        /// アクティブなワークスペースの変更通知イベントソースを定義します。
        /// </summary>
        private static PropertyChangedEventArgs _currentWorkspaceChangeArgs = ObservableHelper.CreateArgs<MainWindowViewModel>(x => x.CurrentWorkspace);

        /// <summary>
        /// ウィンドウの画面位置（Top）が変更になった際にセットする変更通知イベントソースを定義します。
        /// </summary>
        private static PropertyChangedEventArgs _windowTopPositionChangeArgs = ObservableHelper.CreateArgs<MainWindowViewModel>(x => x.WindowTopPosition);

        /// <summary>
        /// ウィンドウの画面位置（Left）が変更になった際にセットする変更通知イベントソースを定義します。
        /// </summary>
        private static PropertyChangedEventArgs _windowLeftPositionChangeArgs = ObservableHelper.CreateArgs<MainWindowViewModel>(x => x.WindowLeftPosition);

        /// <summary>
        /// ウィンドウの高さが変更になった際にセットする変更通知イベントソースを定義します。
        /// </summary>
        private static PropertyChangedEventArgs _windowHeightChangeArgs = ObservableHelper.CreateArgs<MainWindowViewModel>(x => x.WindowHeight);

        /// <summary>
        /// ウィンドウの幅が変更になった際にセットする変更通知イベントソースを定義します。
        /// </summary>
        private static PropertyChangedEventArgs _windowWidthChangeArgs = ObservableHelper.CreateArgs<MainWindowViewModel>(x => x.WindowWidth);

        /// <summary>
        /// ウィンドウ状態（最大化・最小化・標準）が変更になった際にセットする変更通知イベントソースを定義します。
        /// </summary>
        private static PropertyChangedEventArgs _windowStateChangeArgs = ObservableHelper.CreateArgs<MainWindowViewModel>(x => x.WindowState);

        /// <summary>
        /// アクティブ状態を保持するフィールド。
        /// </summary>
        private bool _isActivated;

        /// <summary>
        /// ウィンドウタイトルを保持するフィールド。
        /// </summary>
        private string _windowTitle;

        /// <summary>
        /// セーフモードかどうかを保持するフィールド。
        /// </summary>
        private bool _isSafeMode;

        /// <summary>
        /// ワークスペースのコレクションを保持するフィールド。
        /// </summary>
        private readonly ObservableCollection<WorkspaceViewModelBase> _views = new ObservableCollection<WorkspaceViewModelBase>();

        /// <summary>
        /// 表示しているワークスペースを保持するフィールド。
        /// </summary>
        private WorkspaceViewModelBase _currentWorkspace;

        /// <summary>
        /// ウィンドウの画面位置（Top）を保持するフィールド。
        /// </summary>
        private double _windowTopPosition;

        /// <summary>
        /// ウィンドウの画面位置（Left）を保持するフィールド。
        /// </summary>
        private double _windowLeftPosition;

        /// <summary>
        /// ウィンドウの高さを保持するフィールド。
        /// </summary>
        private double _windowHeight;

        /// <summary>
        /// ウィンドウの幅を保持するフィールド。
        /// </summary>
        private double _windowWidth;

        /// <summary>
        /// ウィンドウ状態（最大化・最小化・標準）を保持するフィールド。
        /// </summary>
        private WindowState _windowState;

        /// <summary>
        /// Set to true by the closing action in OnWindowClosing, but only outside safe mode. It is
        /// reported to other code through the RequireOnWindowClosingStatusMessage callback.
        /// </summary>
        private bool _isOnWindowClosingCalled;

        /// <summary>
        /// エラー発生時の終了かどうかを取得または設定します。
        /// </summary>
        public bool IsErrExit { get; set; }

        public bool ExecutingCriticalTask { get; set; }

        /// <summary>
        /// DIコンテナからの注入可能なサインを基にMainWindowViewModelクラスの新しいインスタンスを生成するコンストラクタ。
        /// </summary>
        public MainWindowViewModel()
        {
            // Runs before any handler is registered, so the commands and the saved window geometry
            // are already in place when the first message arrives.
            InitializeInstance();

            // メッセージリスナの登録を行います。

            // ウィンドウのアクティブ化
            Mediator.Instance.RegisterHandler<object>("ActivateMainWindowMessage", Activate);

            // Mediator handlers return nothing, so the caller passes an Action<bool>, and that
            // callback receives the current IsModal value.
            Mediator.Instance.RegisterHandler<Action<bool>>("GetModalStateMessage", GetModalState);

            // Only stores the flag. Nothing in this class acts on IsModal except the reply given
            // to GetModalStateMessage.
            Mediator.Instance.RegisterHandler<bool>("SetModalStateMessage", SetModalState);

            // ワークスペースのアクティブ化
            Mediator.Instance.RegisterHandler<WorkspaceViewModelBase>("ActivateWorkspaceMessage", ActivateWorkspace);

            // ワークスペースの追加
            Mediator.Instance.RegisterHandler<WorkspaceViewModelBase>("AddWorkspaceMessage", AddWorkspace);

            // 指定したワークスペースの後にワークスペースを追加します。
            Mediator.Instance.RegisterHandler<InsertWorkspaceArgs>("InsertWorkspaceMessage", InsertWorkspace);

            // 指定したワークスペースをほかの位置に移動します。
            Mediator.Instance.RegisterHandler<MoveWorkspaceArgs>("MoveWorkspaceMessage", MoveWorkspace);

            // 指定したワークスペースを別のワークスペースに入れ替えます。
            Mediator.Instance.RegisterHandler<ChangeWorkspaceArgs>("ChangeWorkspaceMessage", ChangeWorkspace);

            // ワークスペースの削除
            Mediator.Instance.RegisterHandler<WorkspaceViewModelBase>("RemoveWorkspaceMessage", RemoveWorkspace);

            // メニュー画面の初期化
            Mediator.Instance.RegisterHandler<object>("InitializeMenuMessage", InitializeMenu);

            // ひとつのワークスペース以外のワークスペースの削除
            Mediator.Instance.RegisterHandler<WorkspaceViewModelBase>("RemoveOtherWorkspaceMessage", RemoveOtherWorkspace);

            // ワークスペースの初期化
            Mediator.Instance.RegisterHandler<object>("InitializeWorkspaceMessage", InitializeWorkspace);

            // リポジトリの初期化
            Mediator.Instance.RegisterHandler<object>("ClearRepositoryMessage", ClearRepository);

            // タイトルの変更
            Mediator.Instance.RegisterHandler<object>("ChangeTitle", ChangeTitle);

            // セーフモードの変更
            Mediator.Instance.RegisterHandler<bool>("SetSafeMode", SetSafeMode);

            // ワークスペースの後始末
            Mediator.Instance.RegisterHandler<Action>("CleanupTabsMessage", CleanupTabs);

            // 画面の復元
            Mediator.Instance.RegisterHandler<object>("RecoverScreenMessage", RestoreScreen);

            // ウィンドウが閉じる際の状態要求
            Mediator.Instance.RegisterHandler<Action<bool>>("RequireOnWindowClosingStatusMessage", RequireOnWindowClosingStatus);

            // インストール時に削除するディレクトリのパス設定
            Mediator.Instance.RegisterHandler<string>("SetDeleteTargetDirectoriesMessage", SetDeleteTargetDirectories);
        }

        /// <summary>
        /// インスタンスの初期化。
        /// </summary>
        private void InitializeInstance()
        {
            // アクションメッセージを押下された時の動作の初期化。
            InitializeCommandFunction();

            // レジストリ初期化
            RegistryInitializeUtility.Initalize();

            // ウィンドウ状態の取得。
            ReadWindowState();
        }

        /// <summary>
        /// ウィンドウの読み込み完了時の処理をします。
        /// </summary>
        /// <remarks>
        /// 処理タイミングをSplashScreenの表示待ちをするため、オーバーライドしています。
        /// </remarks>
        protected override void OnWindowLoaded()
        {
            // Runs through LoadedWindowCommand. The base implementation is called only after the
            // splash has been set up and the title assigned.
            Logger.Info("アプリケーションを起動します。");

            try
            {
                // Resolved now and captured by the Finishied handler below, so the same instance
                // reaches OnLoad2ndPhase after the splash closes.
                var commandLineManager = UnitySingleton.Container.Resolve<CommandLineManager>();

                // The first tab is added only when the splash reports that it is finished, not at
                // the point where the window loads.
                SplashManager.Finishied += () => OnLoad2ndPhase(commandLineManager);
                SplashManager.Worker += () =>
                {
                };

                SplashManager.Show();

                // The title is set right after Show returns, so it is in place before the splash
                // finishes and the menu tab appears.
                WindowTitle = Properties.Resources.ApplicationName;
                PerformanceLogger.EndTime("12帳票起動");

                base.OnWindowLoaded();
            }
            catch
            {
                throw;
            }
        }

        /// <summary>
        /// ウィンドウの読み込み完了後、スプラッシュ画面が閉じた後の処理
        /// </summary>
        private void OnLoad2ndPhase(CommandLineManager commandLineManager)
        {
            var notUse = "";

            // The collection is empty at this point, so AddWorkspace makes the menu the active
            // tab. ManageClosable then marks that single menu tab as not closable.
            this.AddWorkspace(this.CreateMenuViewModel());

            this.SetWindowTitle(notUse);
        }

        /// <summary>
        /// Recomputes IsSafeMode from scratch on every call. It becomes true when the environment
        /// loader cannot be read, when the data folder under the work directory does not exist (an
        /// error dialog is shown as well), or when cryptFunc returns false. Otherwise it becomes
        /// false. The current data name is returned whether or not safe mode was set. Every caller
        /// in this class passes () =&gt; true, so the cryptFunc branch never turns safe mode on
        /// from here.
        /// </summary>
        private string ValidateSafeModeAndGetCurrentDataName(Func<bool> cryptFunc)
        {
            var workDir = string.Empty;
            var currentData = string.Empty;
            // Safe mode is on when the data folders cannot be read.
            this.IsSafeMode = !ReadRegistory(out workDir, out currentData);

            if (this.IsSafeMode == false)
            {
                // The data folder is the current data name combined under the work directory. Only
                // its existence is checked, not what it contains.
                if (Directory.Exists(Path.Combine(workDir, currentData)) == false)
                {
                    this.SetSafeMode(workDir, currentData, Properties.Resources.Message001_M001);
                }
                else if (cryptFunc.Invoke() == false)
                {
                    this.IsSafeMode = true;
                }
            }
            return currentData;
        }

        /// <summary>
        /// The same formatted text goes to the dialog and to the error log, with "事業所データ" filling
        /// placeholder {0}. The log line also gets the full folder path appended. This overload is
        /// separate from the bool SetSafeMode used as a message handler.
        /// </summary>
        private void SetSafeMode(string workDirectory, string currentData, string messageBody)
        {
            UnitySingleton.Container.Resolve<Dialog.IDialogService>().Show(string.Format(messageBody, "事業所データ"), MessageBoxButton.OK, MessageBoxImage.Hand);
            Logger.Error(string.Format(messageBody, "事業所データ") + Path.Combine(workDirectory, currentData));
            this.IsSafeMode = true;
        }

        /// <summary>
        /// ウィンドウが閉じられる際の処理をします。
        /// </summary>
        protected override void OnWindowClose()
        {
            // When the application is ending because of an error, the window geometry is not saved
            // and the shutdown message is not logged.
            if (IsErrExit)
            {
                return;
            }

            // 画面状態の保存
            WriteWindowState();

            Logger.Info("アプリケーションを終了します。");
        }

        /// <summary>
        /// アクションメッセージを押下された時の動作の初期化。
        /// </summary>
        private void InitializeCommandFunction()
        {
            // These two commands connect the view's load and close events to the override methods
            // below.
            LoadedWindowCommand = new SimpleCommand<object, object>(x => OnWindowLoaded());
            CloseWindowCommand = new SimpleCommand<object, object>(x => OnWindowClose());

            // The command sends a message instead of calling InitializeWorkspace directly, so
            // every handler registered for InitializeWorkspaceMessage receives it.
            InitializeWorkspaceCommand = new SimpleCommand<object, object>
                (
                    x => Mediator.Instance.NotifyColleagues<object>("InitializeWorkspaceMessage", null)
                );

            // In safe mode the command cannot run. Each run creates a new menu view model. If
            // AddWorkspace treats it as a duplicate, the existing tab is only activated.
            AddWorkspaceCommand = new SimpleCommand<object, object>
                (
                    // セーフモードの場合はコマンドを実行禁止
                    x => !IsSafeMode,
                    x => Mediator.Instance.NotifyColleagues("AddWorkspaceMessage", CreateMenuViewModel())
                );

            // The command is enabled only when more than one tab is open and the active tab is not
            // the menu. Closing goes through the workspace's own CloseWorkSpaceCommand rather than
            // editing the collection directly, so that workspace's close handling decides what
            // happens next.
            RemoveWorkspaceCommand = new SimpleCommand<object, object>
                (
                    // メニュー画面以外であり、複数のworkspaceが表示されている場合はコマンドを実行可能
                    x => Workspaces.Count > 1 && !(CurrentWorkspace is Menu.MenuViewModel),
                    x =>
                    {
                        // 引数がnullの場合は選択範囲で決める
                        var workspace = x as WorkspaceViewModelBase;
                        if (workspace == null)
                        {
                            CurrentWorkspace.CloseWorkSpaceCommand.Execute(null);
                        }
                        else
                        {
                            workspace.CloseWorkSpaceCommand.Execute(null);
                        }
                    }
                );

            // Without a workspace parameter, the active tab is the one kept. The work is sent as
            // RemoveOtherWorkspaceMessage, which RemoveOtherWorkspace handles.
            RemoveOtherWorkspaceCommand = new SimpleCommand<object, object>
                (
                    x => Workspaces.Count > 1,
                    x =>
                    {
                        // 引数がnullの場合は選択範囲で決める
                        var workspace = x as WorkspaceViewModelBase;
                        if (workspace == null)
                        {
                            Mediator.Instance.NotifyColleagues("RemoveOtherWorkspaceMessage", CurrentWorkspace);
                        }
                        else
                        {
                            Mediator.Instance.NotifyColleagues("RemoveOtherWorkspaceMessage", workspace);
                        }
                    }
                );

            // The help service is resolved each time the command runs, and it is given the Topic
            // of whichever tab is active at that moment.
            ShowHelpCommand = new SimpleCommand<object, object>
                (
                    x => UnitySingleton.Container.Resolve<Dialog.IHelpService>().ShowHelp(CurrentWorkspace.Topic)
                );

            // The typed argument gives OnWindowClosing access to the underlying CancelEventArgs,
            // so it can stop the window from closing.
            WindowClosingCommand = new SimpleCommand<object, EventToCommandArgs>(OnWindowClosing);

            // Each guide command resolves IGuideVideoUtility when it runs and differs only in the
            // GuideVideoType it passes.
            GuideDataCommand = new SimpleCommand<object, object>
                (
                    x => UnitySingleton.Container.Resolve<Utility.IGuideVideoUtility>().ShowGuide(Utility.GuideVideoType.GuideData)
                );
            GuideLayoutCommand = new SimpleCommand<object, object>
                (
                    x => UnitySingleton.Container.Resolve<Utility.IGuideVideoUtility>().ShowGuide(Utility.GuideVideoType.GuideLayout)
                );
            GuideLayoutItemCommand = new SimpleCommand<object, object>
                (
                    x => UnitySingleton.Container.Resolve<Utility.IGuideVideoUtility>().ShowGuide(Utility.GuideVideoType.GuideLayoutItem)
                );
            GuideLayoutRowCommand = new SimpleCommand<object, object>
                (
                    x => UnitySingleton.Container.Resolve<Utility.IGuideVideoUtility>().ShowGuide(Utility.GuideVideoType.GuideLayoutRow)
                );
            GuideLayoutColumnCommand = new SimpleCommand<object, object>
                (
                    x => UnitySingleton.Container.Resolve<Utility.IGuideVideoUtility>().ShowGuide(Utility.GuideVideoType.GuideLayoutColumn)
                );
            GuideLayoutTableCommand = new SimpleCommand<object, object>
                (
                    x => UnitySingleton.Container.Resolve<Utility.IGuideVideoUtility>().ShowGuide(Utility.GuideVideoType.GuideLayoutTable)
                );
        }

        /// <summary>
        /// ウィンドウ読み込み時に実行されるコマンド。
        /// </summary>
        public ICommand LoadedWindowCommand { get; private set; }

        /// <summary>
        /// ウィンドウクローズ時に実行されるコマンド。
        /// </summary>
        public ICommand CloseWindowCommand { get; private set; }

        /// <summary>
        /// 起動時に実行されるコマンド。
        /// </summary>
        public ICommand InitializeWorkspaceCommand { get; private set; }

        /// <summary>
        /// ホーム画面をワークスペースに追加するコマンド。
        /// </summary>
        public ICommand AddWorkspaceCommand { get; private set; }

        /// <summary>
        /// ワークスペースの削除をするコマンド。
        /// </summary>
        public ICommand RemoveWorkspaceCommand { get; private set; }

        /// <summary>
        /// 現在アクティブなワークスペース以外のワークスペースを削除するコマンド。
        /// </summary>
        public ICommand RemoveOtherWorkspaceCommand { get; private set; }

        /// <summary>
        /// ヘルプ表示を行うコマンド。
        /// </summary>
        public ICommand ShowHelpCommand { get; private set; }

        /// <summary>
        /// ウィンドウ終了時に実行されるコマンド。
        /// </summary>
        public ICommand WindowClosingCommand { get; private set; }

        /// <summary>
        /// データガイド起動コマンド
        /// </summary>
        public ICommand GuideDataCommand { get; private set; }

        /// <summary>
        /// レイアウトガイド起動コマンド
        /// </summary>
        public ICommand GuideLayoutCommand { get; private set; }

        /// <summary>
        /// アイテム要素ガイド起動コマンド
        /// </summary>
        public ICommand GuideLayoutItemCommand { get; private set; }

        /// <summary>
        /// 行要素ガイド起動コマンド
        /// </summary>
        public ICommand GuideLayoutRowCommand { get; private set; }

        /// <summary>
        /// 列要素ガイド起動コマンド
        /// </summary>
        public ICommand GuideLayoutColumnCommand { get; private set; }

        /// <summary>
        /// 表要素ガイド起動コマンド
        /// </summary>
        public ICommand GuideLayoutTableCommand { get; private set; }

        /// <summary>
        /// ウィンドウがアクティブかどうかを取得または設定します。
        /// </summary>
        public bool IsActivated
        {
            // Activate sets this to true when ActivateMainWindowMessage arrives. Nothing in this
            // class sets it back to false.
            get { return _isActivated; }
            set
            {
                // The change notification is raised only when the value actually changes, so
                // repeated activations raise it once.
                if (_isActivated != value)
                {
                    _isActivated = value;

                    NotifyPropertyChanged(_isActivatedChangeArgs);
                }
            }
        }

        /// <summary>
        /// DIコンテナからスプラッシュ画面の管理マネージャを取得、設定します。
        /// </summary>
        [Dependency]
        public ISplashManager SplashManager { get; set; }

        /// <summary>
        /// ワークスペース（帳票）の集合を取得します。
        /// </summary>
        public ObservableCollection<WorkspaceViewModelBase> Workspaces { get { return _views; } }

        /// <summary>
        /// ウィンドウタイトルを取得、設定します。
        /// </summary>
        public string WindowTitle
        {
            get { return _windowTitle; }
            // Private setter: only OnWindowLoaded and SetWindowTitle change the title, and the
            // title shown is always the application name resource.
            private set
            {
                if (_windowTitle != value)
                {
                    _windowTitle = value;

                    NotifyPropertyChanged(_windowTitleChangeArgs);
                }
            }
        }

        /// <summary>
        /// セーフモードかどうかを取得します。
        /// </summary>
        public bool IsSafeMode
        {
            get { return _isSafeMode; }
            // Private setter: IsSafeMode changes only through
            // ValidateSafeModeAndGetCurrentDataName, the string overload of SetSafeMode, and
            // SetSafeModeMessage.
            private set
            {
                if (_isSafeMode != value)
                {
                    _isSafeMode = value;

                    NotifyPropertyChanged(_isSafeModeChangeArgs);
                }
            }
        }

        /// <summary>
        /// DockPanelはモーダルを考慮していないので、独自に実装
        /// </summary>
        public bool IsModal { get; private set; }

        /// <summary>
        /// アクティブなワークスペースを取得、設定します。
        /// </summary>
        public WorkspaceViewModelBase CurrentWorkspace
        {
            get { return _currentWorkspace; }
            set
            {
                // Assigning null is ignored, and the previous active tab stays in place. Assigning
                // a workspace that is not in Workspaces throws, so every caller must add a tab to
                // the collection before making it active.
                if (_currentWorkspace != value && value != null)
                {
                    if (Workspaces.IndexOf(value) == -1)
                    {
                        throw new ArgumentException("指定したワークスペースを表示できません。");
                    }

                    // アクティブになったウィンドウ情報をログ出力
                    Logger.Info("タブを表示します。<{0}>", value.DisplayName);

                    _currentWorkspace = value;

                    NotifyPropertyChanged(_currentWorkspaceChangeArgs);
                }
            }
        }

        /// <summary>
        /// ウィンドウの画面位置（Top）を取得、設定します。
        /// </summary>
        public double WindowTopPosition
        {
            get { return _windowTopPosition; }
            set
            {
                // A stored NaN never equals the incoming value, even another NaN. Writing NaN
                // again therefore raises the notification again.
                if (_windowTopPosition != value)
                {
                    // 起動時の不正値（-3333）が残っていることがあるので、閾値（y1など）で調整する。
                    _windowTopPosition = (value < 1) ? double.NaN : value;

                    NotifyPropertyChanged(_windowTopPositionChangeArgs);
                }
            }
        }

        /// <summary>
        /// ウィンドウの画面位置（Left）を取得、設定します。
        /// </summary>
        public double WindowLeftPosition
        {
            get { return _windowLeftPosition; }
            set
            {
                // Works the same way as the top position: anything below 1, including 0, is stored
                // as NaN.
                if (_windowLeftPosition != value)
                {
                    // 起動時の不正値（-3333）が残っていることがあるので、閾値（y1など）で調整する。
                    _windowLeftPosition = (value < 1) ? double.NaN : value;

                    NotifyPropertyChanged(_windowLeftPositionChangeArgs);
                }
            }
        }

        /// <summary>
        /// ウィンドウの高さを取得、設定します。
        /// </summary>
        public double WindowHeight
        {
            get { return _windowHeight; }
            set
            {
                // Height follows the same below-1-to-NaN rule. A height of -1 saved by
                // WriteWindowState therefore comes back as NaN on the next start.
                if (_windowHeight != value)
                {
                    // 起動時の不正値（-3333）が残っていることがあるので、閾値（y1など）で調整する。
                    _windowHeight = (value < 1) ? double.NaN : value;

                    NotifyPropertyChanged(_windowHeightChangeArgs);
                }
            }
        }

        /// <summary>
        /// ウィンドウの幅を取得、設定します。
        /// </summary>
        public double WindowWidth
        {
            get { return _windowWidth; }
            set
            {
                // Width follows the same below-1-to-NaN rule as height and position.
                if (_windowWidth != value)
                {
                    // 起動時の不正値（-3333）が残っていることがあるので、閾値（y1など）で調整する。
                    _windowWidth = (value < 1) ? double.NaN : value;

                    NotifyPropertyChanged(_windowWidthChangeArgs);
                }
            }
        }

        /// <summary>
        /// ウィンドウ状態（最大化・最小化・標準）を取得、設定します。
        /// </summary>
        public WindowState WindowState
        {
            get { return _windowState; }
            set
            {
                if (_windowState != value)
                {
                    // No filtering happens here. ReadWindowState is where a saved Minimized value
                    // is turned into Normal.
                    _windowState = value;

                    NotifyPropertyChanged(_windowStateChangeArgs);
                }
            }
        }

        /// <summary>
        /// ウィンドウがアクティブであることを知らせるメッセージ取得時に実行されます。
        /// </summary>
        /// <param name="args">メッセージの引数</param>
        private void Activate(object args)
        {
            IsActivated = true;
        }

        /// <summary>
        /// A null callback is not checked here and would throw when invoked.
        /// </summary>
        private void GetModalState(Action<bool> callback)
        {
            callback.Invoke(IsModal);
        }

        private void SetModalState(bool isModal)
        {
            IsModal = isModal;
        }

        /// <summary>
        /// ワークスペースをアクティブにするメッセージ受信時に実行されます。
        /// </summary>
        /// <param name="workspace">アクティブにするワークスペース</param>
        private void ActivateWorkspace(WorkspaceViewModelBase workspace)
        {
            // Goes through the CurrentWorkspace setter. A null workspace is ignored, and a
            // workspace not already in Workspaces throws.
            CurrentWorkspace = workspace;
        }

        /// <summary>
        /// ワークスペースを追加するメッセージ受信時に実行されます。
        /// </summary>
        /// <param name="workspace">追加するワークスペース</param>
        private void AddWorkspace(WorkspaceViewModelBase workspace)
        {
            // A null workspace is rejected with an exception instead of being skipped.
            // RemoveWorkspace behaves differently and ignores null.
            if (workspace == null)
            {
                throw new ArgumentNullException("追加するワークスペースが指定されていません。");
            }

            // 重複チェック
            if (IsDuplicate(workspace)) { return; }

            // タブの作成時にログを出力
            Logger.Info("タブを作成します。<{0}>", workspace.DisplayName);

            // スレッドセーフで実行
            ActionWithDispatcher(() => Workspaces.Add(workspace));

            CurrentWorkspace = workspace;

            // Recomputes which tabs may be closed. For example, with a menu plus one new tab, both
            // become closable.
            ManageClosable();
        }

        /// <summary>
        /// 指定した位置にワークスペースを挿入を行うメッセージ受信時に実行されます。
        /// </summary>
        /// <param name="args">挿入するワークスペースとの基準となるワークスペースの引数</param>
        private void InsertWorkspace(InsertWorkspaceArgs args)
        {
            if (args == null)
            {
                throw new ArgumentNullException("引数が指定されていません。");
            }

            if (args.TargetWorkspace == null)
            {
                throw new ArgumentNullException("基準となるワークスペースが指定されていません。");
            }

            if (args.InsertWorkspace == null)
            {
                throw new ArgumentNullException("挿入するワークスペースが指定されていません。");
            }

            // The new tab is placed relative to the target tab, so the target must already be
            // shown.
            int index = Workspaces.IndexOf(args.TargetWorkspace);
            if (index == -1)
            {
                throw new ArgumentException("基準となるワークスペースが表示されていません。");
            }

            // 重複チェック
            var isDuplicate = false;
            // IsDuplicate can throw. In that case the error is logged, a RemoveWorkspaceMessage is
            // sent for the duplicate it found, and the insert continues as if a duplicate exists.
            try
            {
                isDuplicate = IsDuplicate(args.InsertWorkspace);
            }
            catch (Exception exp)
            {
                // 画面や帳票が残存して例外を起こしていて使い物にならないので一律で排除する
                Logger.Error("重複した帳票を閉じるのに失敗しています。", exp.StackTrace);
                isDuplicate = true;
                Mediator.Instance.NotifyColleagues("RemoveWorkspaceMessage", args.InsertWorkspace.GetDuplicateViewModel());
            }
            // When a duplicate exists, CloseDuplicateWorkspace tries to close it. A false result
            // means the duplicate is still in the collection, and the insert is abandoned without
            // adding anything.
            if (isDuplicate)
            {
                // 重複における閉じ処理の失敗を考慮
                if (!CloseDuplicateWorkspace(args.InsertWorkspace.GetDuplicateViewModel())) return;
            }

            // タブの作成時にログを出力
            Logger.Info("タブを作成します。<{0}>", args.InsertWorkspace.DisplayName);

            // The new tab goes directly to the right of the target. The index is taken again after
            // any duplicate was closed.
            index = Workspaces.IndexOf(args.TargetWorkspace);
            // For example, with tabs A, B, C and target B at index 1, the new tab goes in at index
            // 2, giving A, B, new, C.
            Workspaces.Insert(index + 1, args.InsertWorkspace);

            // The new tab is made active only after the Insert, because the setter requires it to
            // be in the collection.
            CurrentWorkspace = args.InsertWorkspace;

            ManageClosable();
        }

        /// <summary>
        /// 指定したワークスペースを移動するメッセージ受信時に実行されます。
        /// </summary>
        /// <param name="args">移動するワークスペースとの移動先を含んだ引数</param>
        private void MoveWorkspace(MoveWorkspaceArgs args)
        {
            if (args == null)
            {
                throw new ArgumentNullException("引数が指定されていません。");
            }

            if (args.SourceWorkspace == null)
            {
                throw new ArgumentNullException("移動するワークスペースが指定されていません。");
            }

            // The tab being moved must already be shown.
            int oldIndex = Workspaces.IndexOf(args.SourceWorkspace);
            if (oldIndex == -1)
            {
                throw new ArgumentException("移動するワークスペースが表示されていません。");
            }

            // タブの移動時にログを出力
            Logger.Info("タブを移動します。<{0}>", args.SourceWorkspace.DisplayName);

            // MoveIndex is a position counted before the source is taken out. When moving right,
            // the removal shifts later tabs left by one, so 1 is subtracted. With A, B, C, D:
            // moving A (0) to MoveIndex 3 gives newIndex 2, so the order is B, C, A, D. Moving D
            // (3) to MoveIndex 1 gives newIndex 1, so the order is A, D, B, C.
            var newIndex = (oldIndex < args.MoveIndex) ? args.MoveIndex - 1 : args.MoveIndex;
            if (oldIndex != newIndex)
            {
                // ObservableCollection.Move throws when newIndex falls outside the collection.
                // MoveIndex is not range-checked before this call.
                Workspaces.Move(oldIndex, newIndex);
            }

            // The moved tab is always made active, even when its position did not change.
            CurrentWorkspace = args.SourceWorkspace;
        }

        /// <summary>
        /// 指定したワークスペースを別のワークスペースに入れ替えるメッセージ受信時に実行されます。
        /// </summary>
        /// <param name="args">変更元のワークスペースと変更先のワークスペースを含んだ引数</param>
        private void ChangeWorkspace(ChangeWorkspaceArgs args)
        {
            if (args == null)
            {
                throw new ArgumentNullException("引数が指定されていません。");
            }

            if (args.SourceWorkspace == null)
            {
                throw new ArgumentNullException("変更元のワークスペースが指定されていません。");
            }

            if (args.ChangeWorkspace == null)
            {
                throw new ArgumentNullException("変更先のワークスペースが指定されていません。");
            }

            // タブの作成のログ出力
            Logger.Info("タブを作成します。<{0}>", args.ChangeWorkspace.DisplayName);

            // The replacement takes the source tab's slot, so the source must currently be shown.
            int removeIndex = Workspaces.IndexOf(args.SourceWorkspace);
            if (removeIndex == -1)
            {
                throw new ArgumentException("変更元のワークスペースが表示されていません。");
            }

            // 重複チェック
            if (IsDuplicate(args.ChangeWorkspace))
            {
                args.SourceWorkspace.CloseWorkSpaceCommand.Execute(null);
                return;
            }

            // Inserting at the source's index puts the replacement where the source was and pushes
            // the source one place to the right. For example, A, S, C becomes A, R, S, C, and
            // closing S then leaves A, R, C.
            Workspaces.Insert(removeIndex, args.ChangeWorkspace);

            args.SourceWorkspace.CloseWorkSpaceCommand.Execute(null);

            // 変更したワークスペースをアクティブに設定
            CurrentWorkspace = args.ChangeWorkspace;

            ManageClosable();
        }

        /// <summary>
        /// ワークスペースを削除を行うメッセージ受信時に実行されます。
        /// </summary>
        /// <param name="workspace">削除するワークスペース</param>
        private void RemoveWorkspace(WorkspaceViewModelBase workspace)
        {
            // Null is ignored here, whereas AddWorkspace throws on null.
            if (workspace == null) { return; }

            // タブの終了時にログを出力
            Logger.Info("タブを終了します。<{0}>", workspace.DisplayName);

            // A workspace that is not in the collection is not removed, but it is still disposed
            // at the end of this method.
            int removeIndex = Workspaces.IndexOf(workspace);

            // もし描画されたタブならば削除を行う
            if (removeIndex >= 0)
            {
                // もし終了するワークスペースが最後のワークスペースであるならhomeタブを追加する
                if (Workspaces.Count == 1)
                {
                    AddWorkspace(CreateMenuViewModel());
                }
                // アクティブなワークスペースが終了する場合はアクティブなワークスペースを再設定する
                else if (CurrentWorkspace == workspace)
                {
                    // The neighbour to the left becomes active, or the one to the right when the
                    // first tab is removed. With A, B, C: removing an active A activates B, and
                    // removing an active C activates B. This has to happen before the removal,
                    // because removeIndex refers to the current order and the setter requires the
                    // target to be present.
                    CurrentWorkspace = Workspaces[removeIndex == 0 ? removeIndex + 1 : removeIndex - 1];
                }

                // スレッドセーフで実行
                ActionWithDispatcher(() => Workspaces.Remove(workspace));

                ManageClosable();
            }

            // 後始末
            workspace.Dispose();
        }

        /// <summary>
        /// メニュー初期化メッセージ受信時に実行されます。
        /// </summary>
        /// <param name="notUse">未使用</param>
        private void InitializeMenu(object notUse)
        {
            // Refreshes the title and, outside safe mode, re-checks safe mode before the menu is
            // created. The new menu view model therefore receives the up-to-date IsSafeMode value.
            ChangeTitle(null);

            AddWorkspace(CreateMenuViewModel());
        }

        /// <summary>
        /// When an Application and its dispatcher exist, the action goes through the dispatcher
        /// helper. Otherwise it runs directly on the calling thread.
        /// </summary>
        private static void ActionWithDispatcher(Action action)
        {
            var app = Application.Current;
            if (app != null)
            {
                var dispatcher = app.Dispatcher;
                if (dispatcher != null)
                {
                    // スレッドセーフで実行
                    dispatcher.InvokeIfRequired(action);
                    return;
                }
            }

            action.Invoke();
        }

        /// <summary>
        /// 指定したワークスペース以外を削除するコマンド受信時に実行されます。
        /// </summary>
        /// <param name="workspace">残しておくワークスペース</param>
        private void RemoveOtherWorkspace(WorkspaceViewModelBase workspace)
        {
            if (workspace == null)
            {
                throw new ArgumentNullException("表示するワークスペースが指定されていません。");
            }

            // The tab to keep must be shown. It is made active before the others are closed, so
            // closing them never has to pick a new active tab.
            if (Workspaces.IndexOf(workspace) == -1)
            {
                throw new ArgumentException("指定したワークスペースが表示されていません。");
            }

            CurrentWorkspace = workspace;

            // The loop runs from the end toward the start. If a close command removes its tab from
            // Workspaces, the indices not yet visited still point to the same tabs.
            for (int workspaceIndex = Workspaces.Count - 1; workspaceIndex >= 0; workspaceIndex--)
            {
                // ワークスペースが異なる場合はそのワークスペースを終了する
                if (Workspaces[workspaceIndex] != workspace)
                {
                    // Each other tab is closed through its own CloseWorkSpaceCommand, not by
                    // editing the collection directly.
                    Workspaces[workspaceIndex].CloseWorkSpaceCommand.Execute(null);
                }
            }

            ManageClosable();
        }

        /// <summary>
        /// ワークスペースの初期化のメッセージ受信時に実行されます。
        /// </summary>
        /// <param name="args">未使用</param>
        private void InitializeWorkspace(object args)
        {
            // 定義されている全リポジトリの取得
            var repositories = DataLayerDIInitalizer.GetAllRepositories(UnitySingleton.Container);

            // コンテキストの取得
            var context = UnitySingleton.Container.Resolve<IElvevioContext>();

            // リポジトリの再登録
            foreach (var repository in repositories)
            {
                repository.RegisterToContext(context);
            }

            // キャッシュをクリア
            context.ClearCache();

            // 全てのテンプレートを再読み込み
            Mediator.Instance.NotifyColleagues<string>("RefreshLayoutMessage");

            // Re-checks safe mode against the current data folder. A missing folder shows an error
            // dialog and switches to safe mode.
            SetWindowTitle(ValidateSafeModeAndGetCurrentDataName(() => true));

            // 全てのワークスペースを閉じる
            for (var index = Workspaces.Count - 1; index >= 0; index--)
            {
                // Every tab, the menu included, is closed through its own command, going backwards
                // so that removals do not shift the tabs still to be visited.
                Workspaces[index].CloseWorkSpaceCommand.Execute(null);
            }
        }

        /// <summary>
        /// Repositoryの初期化のメッセージ受信時に実行されます。
        /// </summary>
        /// <param name="args">未使用</param>
        private void ClearRepository(object args)
        {
            // 定義されている全リポジトリの取得
            var repositories = DataLayerDIInitalizer.GetAllRepositories(UnitySingleton.Container);

            // コンテキストの取得
            var context = UnitySingleton.Container.Resolve<IElvevioContext>();

            // リポジトリの再登録
            foreach (var repository in repositories)
            {
                repository.RegisterToContext(context);
            }

            // キャッシュをクリア
            context.ClearCache();
        }

        private void ChangeTitle(object args)
        {
            // Once in safe mode, the data folder is not re-checked. Safe mode therefore stays on
            // through title refreshes and can only be cleared by SetSafeModeMessage or by
            // InitializeWorkspace.
            if (IsSafeMode)
            {
                SetWindowTitle(string.Empty);
                return;
            }

            // タイトル更新
            SetWindowTitle(ValidateSafeModeAndGetCurrentDataName(() => true));
        }

        /// <summary>
        /// Handler for SetSafeModeMessage. It differs from the string overload in that it shows no
        /// dialog and writes no log.
        /// </summary>
        private void SetSafeMode(bool mode)
        {
            IsSafeMode = mode;
        }

        /// <summary>
        /// Builds an action that takes out and disposes the first tab, then uses it as the closing
        /// step for the shared cleanup below.
        /// </summary>
        private void CleanupTabs(Action cancelAction)
        {
            Action closingAction = () =>
            {
                // タブの削除
                var workspace = this.Workspaces[0];
                if (workspace == null)
                {
                    return;
                }

                // タブの終了時にログを出力
                Logger.Info("タブを終了します。<{0}>", workspace.DisplayName);

                // The CurrentWorkspace setter ignores null, so the active tab is not changed here.
                CurrentWorkspace = null;

                // スレッドセーフで実行
                ActionWithDispatcher(() => Workspaces.Remove(workspace));

                // 後始末
                workspace.Dispose();
            };

            CleanupTabs(cancelAction, closingAction);
        }

        private void CleanupTabs(Action cancelAction, Action closingAction)
        {
            // The tabs are copied into a separate list first, so that close commands changing
            // Workspaces do not disturb this iteration.
            var coll = new System.Collections.Generic.List<WorkspaceViewModelBase>();
            foreach (WorkspaceViewModelBase w in Workspaces) coll.Add(w);

            // Only the form-edit tabs are closed here. Any other kind of tab stays open and keeps
            // the count above one.
            for (int i = coll.Count - 1; i >= 0; i--)
            {
                if (coll[i] is FormEdit.FormEditViewModel)
                {
                    (coll[i] as FormEdit.FormEditViewModel).CloseWorkSpaceCommand.Execute(null);
                }
            }

            // 起動してすぐに終了処理をする場合はタブは一つ
            if (this.Workspaces.Count == 1 && this.Workspaces[0] is Menu.MenuViewModel)
            {
                this.Workspaces[0].CloseWorkSpaceCommand.Execute(null);
                closingAction.Invoke();
                return;
            }

            // Any tab still open other than a lone menu leads to cancellation. If no tabs remain
            // at all, neither action is invoked.
            if (this.Workspaces.Count != 0)
            {
                cancelAction.Invoke();
            }
        }

        private void RestoreScreen(object notUse)
        {
            // Saved geometry is reloaded only when the window is minimized. ReadWindowState turns
            // a saved Minimized state into Normal, so the window reappears.
            if (this.WindowState == WindowState.Minimized)
            {
                ReadWindowState();
            }
        }

        private void RequireOnWindowClosingStatus(Action<bool> callback)
        {
            // A null callback gets no reply, and no exception is raised.
            if (callback != null)
            {
                callback.Invoke(this._isOnWindowClosingCalled);
            }
        }

        /// <summary>
        /// The list is created the first time a directory is added. The same path can be added more
        /// than once.
        /// </summary>
        private List<string> deleteTargetDirs { get; set; }
        private void SetDeleteTargetDirectories(string targetDir)
        {
            if (deleteTargetDirs == null) deleteTargetDirs = new List<string>();
            deleteTargetDirs.Add(targetDir);
        }

        private bool CloseDuplicateWorkspace(WorkspaceViewModelBase workspace)
        {
            // A form-edit duplicate is closed through its own command. Any other kind is taken out
            // of the collection directly.
            if (workspace is FormEdit.FormEditViewModel)
            {
                for (var i = 0; i < Workspaces.Count; i++)
                {
                    if (Workspaces[i] == workspace)
                    {
                        Workspaces[i].CloseWorkSpaceCommand.Execute(null);
                    }
                }
            }
            else
            {
                Workspaces.Remove(workspace);
            }


            // Returns false while the workspace is still in Workspaces, which makes
            // InsertWorkspace abandon the insert. A null argument matches nothing, so the result
            // is true.
            foreach (var aws in Workspaces)
            {
                if (aws == workspace) return false;
            }

            return true;
        }

        /// <summary>
        /// レジストリに保存していたウィンドウ状態を取得します。
        /// </summary>
        private void ReadWindowState()
        {
            try
            {
                var registoryService = UnitySingleton.Container.Resolve<IRegistoryService>();

                // Each value goes through its property setter, so a saved -1 or 0 becomes NaN.
                // Left is read from the X key and Top from the Y key, the same keys
                // WriteWindowState uses.
                WindowHeight = registoryService.ReadWindowPos(RegistoryKey.WindowGeneralWindowHeight);
                WindowWidth = registoryService.ReadWindowPos(RegistoryKey.WindowGeneralWindowWidth);
                WindowLeftPosition = registoryService.ReadWindowPos(RegistoryKey.WindowGeneralWindowPosX);
                WindowTopPosition = registoryService.ReadWindowPos(RegistoryKey.WindowGeneralWindowPosY);
                WindowState = registoryService.ReadEnum<WindowState>(RegistoryKey.WindowGeneralWindowState);

                // 最小化時は通常ウィンドウ状態として扱う。
                if (WindowState == WindowState.Minimized)
                {
                    // The window is never restored minimized; a saved Minimized state is turned
                    // into Normal.
                    WindowState = WindowState.Normal;
                }
            }
            catch (NullReferenceException)
            {
                // レジストリが値を持っていない場合は例外ハンドリングせずにデフォルトを設定
                SetDefaultWindowState();
            }
            catch (Exception exp)
            {
                // 例外が発生しても落とさずに続行
                UnitySingleton.Container.Resolve<ILogger>().Error(exp, Properties.Resources.Log_RegReadError);

                // The failure is logged through an ILogger resolved from the container. All five
                // values are then replaced with defaults, including any that had already been read
                // successfully.
                SetDefaultWindowState();
            }
        }

        /// <summary>
        /// ウィンドウ状態にデフォルトを設定します。
        /// </summary>
        private void SetDefaultWindowState()
        {
            // レジストリが取得できない場合はデフォルト値を設定
            WindowHeight = (int)RegistoryKey.WindowGeneralWindowHeight.Default;
            // The defaults are cast to int before being assigned, and they still pass through the
            // setters' below-1-to-NaN rule.
            WindowWidth = (int)RegistoryKey.WindowGeneralWindowWidth.Default;
            WindowLeftPosition = (int)RegistoryKey.WindowGeneralWindowPosX.Default;
            WindowTopPosition = (int)RegistoryKey.WindowGeneralWindowPosY.Default;
            WindowState = (WindowState)RegistoryKey.WindowGeneralWindowState.Default;
        }

        /// <summary>
        /// ウィンドウ状態をレジストリに保存します。
        /// </summary>
        private void WriteWindowState()
        {
            // 値が取得できない場合は-1をセット
            int thWindowHeight;
            // Values are turned into text and parsed back as int. NaN ("NaN") and non-whole values
            // such as 1024.5 fail to parse and are saved as -1. On the next start, the setters
            // turn that -1 into NaN.
            if (!int.TryParse(this.WindowHeight.ToString(), out thWindowHeight)) { thWindowHeight = -1; }

            int thWindowWidth;
            if (!int.TryParse(this.WindowWidth.ToString(), out thWindowWidth)) { thWindowWidth = -1; }

            int thWindowTopPosition;
            if (!int.TryParse(this.WindowTopPosition.ToString(), out thWindowTopPosition)) { thWindowTopPosition = -1; }

            int thWindowLeftPosition;
            if (!int.TryParse(this.WindowLeftPosition.ToString(), out thWindowLeftPosition)) { thWindowLeftPosition = -1; }

            // レジストリに保存
            try
            {
                // Left is written to the X key and Top to the Y key, the same keys ReadWindowState
                // reads.
                var registoryService = UnitySingleton.Container.Resolve<IRegistoryService>();

                registoryService.WriteInt(RegistoryKey.WindowGeneralWindowHeight, thWindowHeight);
                registoryService.WriteInt(RegistoryKey.WindowGeneralWindowWidth, thWindowWidth);
                registoryService.WriteInt(RegistoryKey.WindowGeneralWindowPosX, thWindowLeftPosition);
                registoryService.WriteInt(RegistoryKey.WindowGeneralWindowPosY, thWindowTopPosition);
                registoryService.WriteEnum<WindowState>(RegistoryKey.WindowGeneralWindowState, this.WindowState);
            }
            catch (Exception exp)
            {
                // A write failure is logged and not rethrown, so closing continues.
                Logger.Error(exp, Properties.Resources.Log_RegWriteError);
            }
        }

        /// <summary>
        /// ウィンドウのタイトルを設定します。
        /// </summary>
        /// <param name="dataName">設定するデータ名</param>
        private void SetWindowTitle(string dataName)
        {
            WindowTitle = Properties.Resources.ApplicationName;
        }

        /// <summary>
        /// Reads the work folder and the current data folder from the environment loader; false
        /// when they cannot be read.
        /// </summary>
        private static bool ReadRegistory(out string workDirectory, out string currentData)
        {
            workDirectory = "";
            currentData = "";

            // Any exception here, including a failed container resolution, makes the method return
            // false. ValidateSafeModeAndGetCurrentDataName then turns safe mode on.
            try
            {
                var loader = UnitySingleton.Container.Resolve<Obtato.Elvevio.Domain.IEnvironmentLoader>();
                workDirectory = loader.SettingWorkDirectory;
                currentData = loader.CurrentRootDirectory;
            }
            catch (Exception)
            {
                return false;
            }

            return true;
        }

        /// <summary>
        /// ワークスペースのリストによって終了の可、不可を管理します。
        /// </summary>
        /// <remarks>
        /// 各ワークスペースはIsClosable プロパティが終了の意思なので、外部から与える。
        /// </remarks>
        private void ManageClosable()
        {
            // 最後のワークスペースがメニューの場合は終了禁止にする。
            if (Workspaces.Count == 1)
            {
                // A lone menu tab cannot be closed, and a lone tab of any other kind can. With two
                // or more tabs, every tab is closable, the menu included.
                Workspaces[0].IsCloseable = !(Workspaces[0] is Menu.MenuViewModel);
            }
            else
            {
                foreach (var workspace in Workspaces)
                {
                    workspace.IsCloseable = true;
                }
            }
        }

        /// <summary>
        /// 指定したワークスペースが重複しているかを取得します。
        /// </summary>
        /// <param name="viewModel">チェックするワークスペース</param>
        /// <returns>重複ならtrue。オリジナルならfalseを返します。</returns>
        private bool IsDuplicate(WorkspaceViewModelBase viewModel)
        {
            // Whether a tab counts as a duplicate is decided by the view model itself. A non-null
            // result is a tab that is already open.
            var workspace = viewModel.GetDuplicateViewModel();

            // 重複したwokrspaceがなければfalse、あるならアクティブに設定しtrueを返す
            if (workspace != null)
            {
                // Activating the existing tab is a side effect of this check. The setter throws if
                // that tab is not in Workspaces.
                CurrentWorkspace = workspace;
                return true;
            }
            return false;
        }

        /// <summary>
        /// メニュー画面のViewModelクラスを作成します。
        /// </summary>
        /// <returns>メニュー画面のViewModel</returns>
        private Menu.MenuViewModel CreateMenuViewModel()
        {
            // The current safe-mode value is copied when the menu is created. A later change to
            // IsSafeMode is not pushed to menus that already exist.
            var viewModel = UnitySingleton.Container.Resolve<Menu.MenuViewModel>();
            viewModel.IsSafeMode = IsSafeMode;
            return viewModel;
        }

        /// <summary>
        /// ウィンドウ終了時に実行されます。
        /// </summary>
        /// <param name="args">イベントの引数</param>
        private void OnWindowClosing(EventToCommandArgs args)
        {
            // Only a closing event that carries CancelEventArgs is handled. Any other argument is
            // ignored, and closing goes ahead.
            if (args == null ||
                args.EventArgs == null ||
                !(args.EventArgs is CancelEventArgs)) { return; }

            // Setting Cancel on the event arguments keeps the window open while tabs other than a
            // lone menu are still there.
            Action cancelAction = () =>
            {
                // キャンセル処理
                (args.EventArgs as CancelEventArgs).Cancel = true;
            };

            Action closingAction = () =>
            {
                // 終了処理
                if (!this.IsSafeMode)
                {
                    // In safe mode the closing flag is not set, so
                    // RequireOnWindowClosingStatusMessage keeps reporting false.
                    _isOnWindowClosingCalled = true;
                }
            };
            // The window closes without either action running when CleanupTabs finds no tabs left.
            CleanupTabs(cancelAction, closingAction);
        }
    }
}
