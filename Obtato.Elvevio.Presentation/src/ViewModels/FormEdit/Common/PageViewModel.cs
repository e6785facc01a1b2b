/*
 * Page-level view model for a form layout editor. It holds the page size, a canvas size derived
 * from it, and the collection of layout control view models, and it recomputes a control margin
 * wide enough to keep controls that reach past the page edges visible. Undo and redo go through a
 * CommandManager built for this page with a limit of 50. Those commands, and the commands that
 * start and end change recording, are created lazily. A suspend/resume command pair pauses margin
 * recalculation during bulk changes. Callers normally call LoadLayout for the dimensions and
 * LoadControls for the contents; both end in RecalcMargin.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Collections.Specialized;
using System.ComponentModel;
using System.Linq;
using System.Windows;
using System.Windows.Input;
using Obtato.Elvevio.Domain.Model;
using Obtato.Elvevio.Presentation.Helpers;
using Obtato.Elvevio.Presentation.UIComponents;
using Obtato.Elvevio.Presentation.UIComponents.CinchEx.Commands;
using Obtato.Elvevio.Presentation.UIComponents.UndoEx2;
using ICommand = System.Windows.Input.ICommand;
using Obtato.Elvevio.Presentation.ViewModels.FormEdit.Arguments;
using Obtato.Elvevio.Presentation.ViewModels.FormEdit.Common.UIComponents;
using ILayout = Obtato.Elvevio.Domain.Model.ILayout;
using IForm = Obtato.Elvevio.Presentation.ViewModels.FormEdit.Common.UIComponents.IForm;
using Obtato.Elvevio.Presentation.ViewModels.FormEdit.Helpers;
using TargetType = Obtato.Elvevio.Presentation.UIComponents.UndoEx2.TargetType;
using CommandManager = Obtato.Elvevio.Presentation.UIComponents.UndoEx2.CommandManager;

namespace Obtato.Elvevio.Presentation.ViewModels.FormEdit.Common
{
    public class PageViewModel : FormChildViewModel, IForm
    {
        #region フィールド

        /// <summary>
        /// キャンバスマージン
        /// </summary>
        protected const double CANVAS_MARGIN = 4.0;

        /// <summary>
        /// デフォルト用画面のコントロールマージン
        /// </summary>
        private Thickness _defaultControlMargin = new Thickness(150, 30, 150, 30);

        /// <summary>
        /// コマンドマネージャ
        /// </summary>
        private CommandManager _commandManager;

        /// <summary>
        /// マージン再計算の一時停止を行ったかどうかの値を表すフィールド
        /// </summary>
        private bool _isSuspendingRecalcMargin;

        /// <summary>
        /// 元に戻すボタンのコマンド
        /// </summary>
        private ICommand _undoCommand;

        /// <summary>
        /// やり直しボタンのコマンド
        /// </summary>
        private ICommand _redoCommand;

        /// <summary>
        /// 操作記録開始コマンド
        /// </summary>
        private ICommand _beginRecordChanges;

        /// <summary>
        /// 操作記録終了コマンド
        /// </summary>
        private ICommand _endRecordChanges;

        /// <summary>
        /// 再描画一時停止コマンド
        /// </summary>
        private ICommand _suspendRecalcMarginCommand;

        /// <summary>
        /// 再描画再開コマンド
        /// </summary>
        private ICommand _resumeRecalcMarginCommand;

        /// <summary>
        /// コントロールコレクション
        /// </summary>
        private readonly ObservableCollection<LayoutControlViewModel> _controls = new ObservableCollection<LayoutControlViewModel>();

        /// <summary>
        /// レイアウトタイプ変更通知イベントの引数
        /// </summary>
        private static PropertyChangedEventArgs _layoutTypeChangeArgs = ObservableHelper.CreateArgs<PageViewModel>(x => x.LayoutType);

        /// <summary>
        /// レイアウトタイプ
        /// </summary>
        private LayoutType _layoutType;

        /// <summary>
        /// ページサイズ変更通知イベントの引数
        /// </summary>
        private static PropertyChangedEventArgs _pageSizeChangeArgs = ObservableHelper.CreateArgs<PageViewModel>(x => x.PageSize);

        /// <summary>
        /// ページサイズ
        /// </summary>
        private PageSize _pageSize;

        /// <summary>
        /// ページ高さ変更通知イベントの引数
        /// </summary>
        private static PropertyChangedEventArgs _pageHeightChangeArgs = ObservableHelper.CreateArgs<PageViewModel>(x => x.PageHeight);

        /// <summary>
        /// ページ高さ
        /// </summary>
        private double _pageHeight;

        /// <summary>
        /// ページ幅変更通知イベントの引数
        /// </summary>
        private static PropertyChangedEventArgs _pageWidthChangeArgs = ObservableHelper.CreateArgs<PageViewModel>(x => x.PageWidth);

        /// <summary>
        /// ページ幅
        /// </summary>
        private double _pageWidth;

        /// <summary>
        /// キャンバス高さ変更通知イベントの引数
        /// </summary>
        private static PropertyChangedEventArgs _canvasHeightChangeArgs = ObservableHelper.CreateArgs<PageViewModel>(x => x.CanvasHeight);

        /// <summary>
        /// キャンバス高さ
        /// </summary>
        private double _canvasHeight;

        /// <summary>
        /// キャンバス幅変更通知イベントの引数
        /// </summary>
        private static PropertyChangedEventArgs _canvasWidthChangeArgs = ObservableHelper.CreateArgs<PageViewModel>(x => x.CanvasWidth);

        /// <summary>
        /// キャンバス幅
        /// </summary>
        private double _canvasWidth;

        /// <summary>
        /// 印刷時のルート
        /// </summary>
        private FrameworkElement _printRoot;

        /// <summary>
        /// 印刷時のルート変更通知イベントの引数
        /// </summary>
        private static PropertyChangedEventArgs _printRootChangeArgs = ObservableHelper.CreateArgs<PageViewModel>(x => x.PrintRoot);

        /// <summary>
        /// ページのインデックス
        /// </summary>
        private int _pageIndex;

        /// <summary>
        /// ページのインデックス変更通知イベントの引数
        /// </summary>
        private static PropertyChangedEventArgs _pageIndexChangeArgs = ObservableHelper.CreateArgs<PageViewModel>(x => x.PageIndex);

        /// <summary>
        /// コントロールマージン変更通知イベントの引数
        /// </summary>
        private static PropertyChangedEventArgs _controlMarginChangeArgs = ObservableHelper.CreateArgs<PageViewModel>(x => x.ControlMargin);

        /// <summary>
        /// コントロールマージン
        /// </summary>
        private Thickness _controlMargin = new Thickness(50);

        #endregion

        /// <summary>
        /// デフォルトコンストラクタ
        /// </summary>
        public PageViewModel()
        {
            // LoadedCommand is built before the command manager exists; it does not use the
            // manager.
            InitializeCommandFunction();
            // The manager is constructed with this page passed in, so recorded undo history
            // belongs to this page instance.
            CommandManager = new CommandManager(this);
            // Sets the manager's MaxCount to 50.
            CommandManager.MaxCount = 50;
            // After this subscription, every Add, Remove, Clear or Replace on Controls triggers
            // RecalcMargin.
            Controls.CollectionChanged += Controls_CollectionChanged;
        }

        /// <summary>
        /// コマンドの初期化を行なう
        /// </summary>
        private void InitializeCommandFunction()
        {
            LoadedCommand = new SimpleCommand<object, EventToCommandArgs>(Loaded);
        }

        /// <summary>
        /// Loadedイベントの時に実行される
        /// </summary>
        /// <param name="args">対象インスタンス</param>
        [Hierarchy(StatusType = TargetType.Ignore)]
        public ICommand LoadedCommand { get; private set; }
        private void Loaded(EventToCommandArgs args)
        {
            // A null argument leaves PrintRoot unchanged.
            if (args == null) { return; }
            // The loaded element arrives as CommandParameter; if it is not a FrameworkElement, the
            // as cast sets PrintRoot to null.
            PrintRoot = args.CommandParameter as FrameworkElement;
        }

        /// <summary>
        /// 元に戻すボタンのコマンド
        /// </summary>
        [Hierarchy(StatusType = TargetType.Ignore)]
        public ICommand UndoCommand
        {
            get
            {
                // The command is created on first access and cached, so bindings always receive
                // the same instance.
                if (_undoCommand != null) { return _undoCommand; }
                // CanExecute mirrors CommandManager.CanUndo and is false while no manager is set.
                _undoCommand = new SimpleCommand<object, object>(
                    x => CommandManager == null ? false : CommandManager.CanUndo,
                    x =>
                    {
                        if (CommandManager == null) { return; }
                        CommandManager.Undo();
                        // Runs only after a successful Undo call, so tables are laid out again and
                        // UndoExecuted fires after the state has been rolled back.
                        OnUndoExecuted();
                    });
                return _undoCommand;
            }
        }

        /// <summary>
        /// やり直しボタンのコマンド
        /// </summary>
        [Hierarchy(StatusType = TargetType.Ignore)]
        public ICommand RedoCommand
        {
            get
            {
                if (_redoCommand != null) { return _redoCommand; }
                // Same pattern as UndoCommand, with CanExecute taken from CommandManager.CanRedo.
                _redoCommand = new SimpleCommand<object, object>(
                    x => CommandManager == null ? false : CommandManager.CanRedo,
                    x =>
                    {
                        if (CommandManager == null) { return; }
                        CommandManager.Redo();
                        // Tables are laid out again and RedoExecuted fires after the state has
                        // been reapplied.
                        OnRedoExecuted();
                    });
                return _redoCommand;
            }
        }

        /// <summary>
        /// 操作記録開始コマンド
        /// </summary>
        [Hierarchy(StatusType = TargetType.Ignore)]
        public ICommand BeginRecordChangesCommand
        {
            get
            {
                if (_beginRecordChanges != null) { return _beginRecordChanges; }
                // No CanExecute delegate is supplied, so this command's availability does not
                // follow the manager's state.
                _beginRecordChanges = new SimpleCommand<object, object>(
                    x =>
                    {
                        if (CommandManager == null) { return; }
                        // Starts a recording group through TryBegin; EndRecordChangesCommand calls
                        // End on the same manager.
                        CommandManager.TryBegin();
                    });
                return _beginRecordChanges;
            }
        }

        /// <summary>
        /// 操作記録終了コマンド
        /// </summary>
        [Hierarchy(StatusType = TargetType.Ignore)]
        public ICommand EndRecordChangesCommand
        {
            get
            {
                if (_endRecordChanges != null) { return _endRecordChanges; }
                _endRecordChanges = new SimpleCommand<object, object>(
                    x =>
                    {
                        if (CommandManager == null) { return; }
                        // Calls End to close recording that BeginRecordChangesCommand started
                        // through TryBegin.
                        CommandManager.End();
                    });
                return _endRecordChanges;
            }
        }

        /// <summary>
        /// 再描画一時停止コマンド
        /// </summary>
        [Hierarchy(StatusType = TargetType.Ignore)]
        public ICommand SuspendRecalcMarginCommand
        {
            get
            {
                if (_suspendRecalcMarginCommand != null) { return _suspendRecalcMarginCommand; }
                _suspendRecalcMarginCommand = new SimpleCommand<object, object>(
                    x =>
                    {
                        // Only raises the flag; ControlMargin keeps its last value until
                        // ResumeRecalcMarginCommand runs.
                        _isSuspendingRecalcMargin = true;
                    });
                return _suspendRecalcMarginCommand;
            }
        }

        /// <summary>
        /// 再描画再開コマンド
        /// </summary>
        [Hierarchy(StatusType = TargetType.Ignore)]
        public ICommand ResumeRecalcMarginCommand
        {
            get
            {
                if (_resumeRecalcMarginCommand != null) { return _resumeRecalcMarginCommand; }
                _resumeRecalcMarginCommand = new SimpleCommand<object, object>(
                    x =>
                    {
                        // The flag must be cleared first, or the RecalcMargin call below would
                        // return immediately.
                        _isSuspendingRecalcMargin = false;
                        // One recalculation here covers every page-size or control change made
                        // while recalculation was suspended.
                        RecalcMargin();
                    });
                return _resumeRecalcMarginCommand;
            }
        }

        /// <summary>
        /// コマンドマネージャ
        /// </summary>
        public CommandManager CommandManager
        {
            get { return _commandManager; }
            private set { _commandManager = value; }
        }

        /// <summary>
        /// レイアウトタイプ
        /// </summary>
        [Hierarchy(StatusType = TargetType.Advance)]
        public LayoutType LayoutType
        {
            get { return _layoutType; }
            set
            {
                // The equality check means setting the same layout type raises no PropertyChanged.
                if (_layoutType != value)
                {
                    _layoutType = value;
                    NotifyPropertyChanged(_layoutTypeChangeArgs);
                }
            }
        }

        /// <summary>
        /// ページサイズ
        /// </summary>
        [Hierarchy(StatusType = TargetType.Advance)]
        public PageSize PageSize
        {
            get { return _pageSize; }
            set
            {
                if (_pageSize != value)
                {
                    _pageSize = value;
                    NotifyPropertyChanged(_pageSizeChangeArgs);
                }
            }
        }

        /// <summary>
        /// ページ高さ
        /// </summary>
        [Hierarchy(StatusType = TargetType.Advance)]
        public double PageHeight
        {
            get { return _pageHeight; }
            set
            {
                // Unchanged values return early, so the canvas size, notifications and margin are
                // not recomputed.
                if (_pageHeight != value)
                {
                    _pageHeight = value;
                    // The canvas height is updated before PageHeight is announced, so listeners
                    // reacting to PageHeight already see the new CanvasHeight.
                    OnPageHeightChanged();
                    NotifyPropertyChanged(_pageHeightChangeArgs);
                    // The bottom margin depends on PageHeight, so it is recomputed with the new
                    // value.
                    RecalcMargin();
                }
            }
        }

        /// <summary>
        /// ページ幅
        /// </summary>
        [Hierarchy(StatusType = TargetType.Advance)]
        public double PageWidth
        {
            get { return _pageWidth; }
            set
            {
                if (_pageWidth != value)
                {
                    _pageWidth = value;
                    // The canvas width is updated first, so listeners reacting to PageWidth
                    // already see the new CanvasWidth.
                    OnPageWidthChanged();
                    NotifyPropertyChanged(_pageWidthChangeArgs);
                    // The right margin depends on PageWidth, so it is recomputed with the new
                    // value.
                    RecalcMargin();
                }
            }
        }

        /// <summary>
        /// キャンバスの高さ
        /// </summary>
        public double CanvasHeight
        {
            get { return _canvasHeight; }
            set
            {
                if (_canvasHeight != value)
                {
                    _canvasHeight = value;
                    NotifyPropertyChanged(_canvasHeightChangeArgs);
                }
            }
        }

        /// <summary>
        /// キャンバスの幅
        /// </summary>
        public double CanvasWidth
        {
            get { return _canvasWidth; }
            set
            {
                if (_canvasWidth != value)
                {
                    _canvasWidth = value;
                    NotifyPropertyChanged(_canvasWidthChangeArgs);
                }
            }
        }

        /// <summary>
        /// 印刷時のルート
        /// </summary>
        public FrameworkElement PrintRoot
        {
            get { return _printRoot; }
            private set
            {
                // Reference comparison; assigning the same element again raises no notification.
                if (_printRoot != value)
                {
                    _printRoot = value;
                    NotifyPropertyChanged(_printRootChangeArgs);
                }
            }
        }

        /// <summary>
        /// コントロールコレクション
        /// </summary>
        [Hierarchy(StatusType = TargetType.Advance)]
        public ObservableCollection<LayoutControlViewModel> Controls
        {
            get { return _controls; }
        }

        /// <summary>
        /// Yの値->Xの値の順で並べられているコントロールコレクションを取得する
        /// </summary>
        public IEnumerable<FormItemViewModel> ControlsOrderedByCoordinate
        {
            get
            {
                // Only FormItemViewModel entries are included. They are sorted top to bottom, then
                // left to right, and finally by Z when position ties.
                var itemList = Controls.OfType<FormItemViewModel>().OrderBy(c => c.Y).ThenBy(c => c.X).ThenBy(c => c.Z);
                // Example: items at (Y=5,X=100), (Y=10,X=20) and (Y=10,X=50) receive TabIndex 1, 2
                // and 3 in that order.
                int tabIndex = 0;
                foreach (var item in itemList)
                {
                    // TabIndex is written while the sequence is enumerated, so only items actually
                    // reached get renumbered, and every new enumeration numbers them again from 1.
                    item.TabIndex = ++tabIndex;
                    yield return item;
                }
            }
        }

        /// <summary>
        /// ページのインデックス
        /// </summary>
        public int PageIndex
        {
            get { return _pageIndex; }
            set
            {
                // There is no equality check, so PropertyChanged is raised even when the same
                // index is assigned again.
                _pageIndex = value;
                NotifyPropertyChanged(_pageIndexChangeArgs);
            }
        }

        /// <summary>
        /// コントロールマージン
        /// </summary>
        public Thickness ControlMargin
        {
            get { return _controlMargin; }
            set
            {
                // There is no equality check, so every RecalcMargin run raises PropertyChanged
                // even when the margin is unchanged.
                _controlMargin = value;
                NotifyPropertyChanged(_controlMarginChangeArgs);
            }
        }

        /// <summary>
        /// 元に戻された時に実行される
        /// </summary>
        public event EventHandler UndoExecuted;

        /// <summary>
        /// やり直しが押された時に実行される
        /// </summary>
        public event EventHandler RedoExecuted;

        /// <summary>
        /// 渡されたModel(Entityオブジェクト)からページの表示を初期化する
        /// </summary>
        public virtual void LoadLayout(ILayout layout)
        {
            // PageSize is set before the numeric dimensions.
            PageSize = layout.PageSize;
            // Each dimension setter runs RecalcMargin against the controls present at that moment,
            // so loading the layout before the controls recalculates against the old contents.
            PageHeight = layout.PageHeight;
            PageWidth = layout.PageWidth;
        }

        /// <summary>
        /// すべてのコントロールを再帰的に取得する
        /// </summary>
        /// <returns>すべてのコントロール</returns>
        public IEnumerable<LayoutControlViewModel> GetControlsAllWithRecursive()
        {
            // Top-level controls come first, including panels and tables themselves, which are
            // then followed by their contents.
            var controls = Controls;
            foreach (var c in controls) { yield return c; }
            // Only children of LeftAlignPanelViewModel one level down are added; deeper nesting is
            // not walked.
            foreach (var c in Controls.OfType<LeftAlignPanelViewModel>().SelectMany(l => l.Controls, (l, c) => c)) { yield return c; }
            var tables = Controls.OfType<TableViewModel>();
            // Header cells are included only for tables with a header row, and only when the cell
            // has an InputControl. The as cast gives null for an input control that is not a
            // LayoutControlViewModel.
            foreach (var c in tables.Where(t => t.TableHeaderRow != null).SelectMany(t => t.TableHeaderRow.TableCells, (t, c) => new { t, c }).Where(a => a.c.InputControl != null).Select(a => a.c.InputControl as LayoutControlViewModel)) { yield return c; }
            // Footer cells are included only when the footer row exists and
            // TableLayout.IsShowFooter is true.
            foreach (var c in tables.Where(t => t.TableFooterRow != null && t.TableLayout.IsShowFooter).SelectMany(t => t.TableFooterRow.TableCells, (t, c) => new { t, c }).Where(a => a.c.InputControl != null).Select(a => a.c.InputControl as LayoutControlViewModel)) { yield return c; }
            // The item row layout's input controls are added last, once per table.
            foreach (var c in tables.Where(t => t.TableItemRowLayout != null).SelectMany(t => t.TableItemRowLayout.TableCells, (t, c) => new { t, c }).Where(a => a.c.InputControl != null).Select(a => a.c.InputControl as LayoutControlViewModel)) { yield return c; }
        }

        /// <summary>
        /// 親画面内容変更イベントハンドラ
        /// </summary>
        protected override void OnParentContentChanged()
        {
            // Adds nothing to the base behaviour; derived classes can override it.
            base.OnParentContentChanged();
        }

        /// <summary>
        /// コントロールコレクションの情報を読み込む
        /// </summary>
        /// <param name="controls">コントロールコレクション</param>
        protected void LoadControls(ObservableCollection<ILayoutControl> controls)
        {
            // A null collection leaves the existing controls in place, with no clear and no
            // recalculation.
            if (controls == null) { return; }
            // Clear and each Add already trigger RecalcMargin through Controls_CollectionChanged.
            Controls.Clear();
            foreach (var c in controls)
            {
                // Each model converts itself through ToViewModel, so the view model type is
                // decided by the model.
                var controlViewModel = c.ToViewModel();
                // The child is initialized before Model is assigned and before it joins Controls.
                InitializeChild(controlViewModel);
                controlViewModel.Model = c;
                // Adding raises CollectionChanged, which recalculates the margin with the controls
                // added so far.
                Controls.Add(controlViewModel);
            }
            // Recalculates once more after every view model has been added and has its Model set.
            RecalcMargin();
        }

        /// <summary>
        /// マージンの再計算を行なう
        /// </summary>
        public void RecalcMargin()
        {
            // While SuspendRecalcMarginCommand is in effect, the method returns without touching
            // ControlMargin.
            if (_isSuspendingRecalcMargin) { return; }

            // 各値を初期化
            double left = _defaultControlMargin.Left;
            // The defaults of 150 left and right and 30 top and bottom act as minimums; a margin
            // only grows beyond them.
            double right = _defaultControlMargin.Right;
            double top = _defaultControlMargin.Top;
            double bottom = _defaultControlMargin.Bottom;

            // 最大のマージンを調べる
            foreach (var c in Controls.OfType<FormItemViewModel>())
            {
                // A control left of the page's origin widens the left margin by its overhang. For
                // example, X=-40 gives max(150, 40+150) = 190.
                left = Math.Max(left, c.X * -1 + _defaultControlMargin.Left);
                // In the same way, Y=-10 gives a top margin of max(30, 10+30) = 40.
                top = Math.Max(top, c.Y * -1 + _defaultControlMargin.Top);
                // The right side grows by how far the control's right edge passes PageWidth. For
                // example, X=500, Width=200 and PageWidth=600 give max(150, 700-600+150) = 250.
                right = Math.Max(right, c.X + c.Width - PageWidth + _defaultControlMargin.Right);
                // For the bottom margin, Y=900, Height=150 and PageHeight=1000 give max(30,
                // 1050-1000+30) = 80.
                bottom = Math.Max(bottom, c.Y + c.Height - PageHeight + _defaultControlMargin.Bottom);
            }

            // コントロールマージンを反映
            var margin = new Thickness(left, top, right, bottom);
            // The result is assigned through the property so the bound view receives a change
            // notification.
            ControlMargin = margin;
        }

        /// <summary>
        /// ページ高さ変更イベントハンドラ
        /// </summary>
        protected virtual void OnPageHeightChanged()
        {
            // The canvas is CANVAS_MARGIN (4) smaller than the page; for example, PageHeight 1000
            // gives CanvasHeight 996. Overrides replace this rule.
            CanvasHeight = PageHeight - CANVAS_MARGIN;
        }

        /// <summary>
        /// ページ幅変更イベントハンドラ
        /// </summary>
        protected virtual void OnPageWidthChanged()
        {
            // Same rule as height; for example, PageWidth 600 gives CanvasWidth 596.
            CanvasWidth = PageWidth - CANVAS_MARGIN;
        }

        /// <summary>
        /// コントロールコレクション内容変更イベントハンドラ
        /// </summary>
        /// <param name="sender">呼び出し元</param>
        /// <param name="e">引数</param>
        private void Controls_CollectionChanged(object sender, NotifyCollectionChangedEventArgs e)
        {
            // The margin is recomputed for any kind of collection change; the event arguments are
            // not inspected.
            RecalcMargin();
        }

        /// <summary>
        /// 元に戻るを実行された時に実行される
        /// </summary>
        protected void OnUndoExecuted()
        {
            // Tables are laid out again before UndoExecuted is raised, so subscribers see the
            // restored table layout.
            foreach (var c in Controls.OfType<TableViewModel>())
            {
                c.UpdateLayout();
            }
            // The event is raised only if there are subscribers; the sender is this page.
            UndoExecuted?.Invoke(this, EventArgs.Empty);
        }

        /// <summary>
        /// やり直しを実行された時に実行される
        /// </summary>
        protected void OnRedoExecuted()
        {
            // Tables are laid out again before RedoExecuted is raised, matching OnUndoExecuted.
            foreach (var c in Controls.OfType<TableViewModel>())
            {
                c.UpdateLayout();
            }
            // The event is raised only if there are subscribers; the sender is this page.
            RedoExecuted?.Invoke(this, EventArgs.Empty);
        }
    }
}
