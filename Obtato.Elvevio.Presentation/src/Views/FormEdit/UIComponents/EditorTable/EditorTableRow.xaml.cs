/*
 * Renders one row of an editable form table as a WPF grid and lets the user edit it in place.
 * Whenever the row, its table or a layout flag changes while the control is loaded,
 * DisplayGridInit rebuilds the grid from the view models. The rebuilt grid has one grid row per
 * section, one column per section-0 cell plus a trailing zero-width column, a hit-testable cell
 * Grid per position hosting a LayoutContainerItem, separator lines and column splitters. Toolbox
 * drops replace cell view models, two shared context menus run table commands, and splitter drags
 * write widths back. Edits are bracketed by the canvas's begin and end record-changes commands,
 * and property changes, resizes and menu openings bubble out as routed events.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using MenuItem = System.Windows.Controls.MenuItem;
using System.Windows.Data;
using System.Windows.Documents;
using System.Windows.Input;
using System.Windows.Media;
using System.Windows.Shapes;
using Line = System.Windows.Shapes.Line;
using Obtato.Elvevio.Domain.Model;
using Obtato.Elvevio.Presentation.Helpers;
using Obtato.Elvevio.Presentation.ViewModels.FormEdit;
using Obtato.Elvevio.Presentation.ViewModels.FormEdit.LayoutEditor;
using Obtato.Elvevio.Presentation.ViewModels.FormEdit.Common.UIComponents;
using Obtato.Elvevio.Presentation.ViewModels.FormEdit.Arguments;
using Obtato.Elvevio.Presentation.ViewModels.FormEdit.Helpers;
using Obtato.Elvevio.Presentation.Utility;

namespace Obtato.Elvevio.Presentation.Views.FormEdit.UIComponents.EditorTable
{
    /// <summary>
    /// 明細表行ビュー
    /// </summary>
    public sealed partial class EditorTableRow : UserControl
    {
        #region TableInfo依存プロパティ

        /// <summary>
        /// 明細表
        /// </summary>
        public TableViewModel TableInfo
        {
            get => (TableViewModel)GetValue(TableInfoProperty);
            set => SetValue(TableInfoProperty, value);
        }

        /// <summary>
        /// 明細表を表す依存プロパティ
        /// </summary>
        public static readonly DependencyProperty TableInfoProperty = DependencyProperty.Register
            (
                nameof(TableInfo),
                typeof(TableViewModel),
                typeof(EditorTableRow),
                new FrameworkPropertyMetadata(null, OnTableInfoChanged)
            );

        /// <summary>
        /// 明細表が変更されたときに処理を行います
        /// </summary>
        /// <param name="sender">オブジェクト</param>
        /// <param name="args">イベント引数</param>
        private static void OnTableInfoChanged(DependencyObject sender, DependencyPropertyChangedEventArgs args)
        {
            EditorTableRow proxy = (EditorTableRow)sender;
            // The static callback forwards to the instance. It first raises the bubbling
            // TableInfoChanged event with the old and new tables, then rebuilds the grid only once
            // the control has loaded; before that, EditorTableRow_Loaded does the first build.
            var routedEventArgs = new RoutedPropertyChangedEventArgs<TableViewModel>((TableViewModel)args.OldValue, (TableViewModel)args.NewValue, TableInfoChangedEvent);
            proxy.OnTableInfoChanged(routedEventArgs);
            if (proxy.IsLoaded && args.OldValue != args.NewValue)
            {
                proxy.DisplayGridInit();
            }
        }

        /// <summary>
        /// 明細表変更イベント
        /// </summary>
        public event RoutedPropertyChangedEventHandler<TableViewModel> TableInfoChanged
        {
            add => AddHandler(TableInfoChangedEvent, value);
            remove => RemoveHandler(TableInfoChangedEvent, value);
        }

        /// <summary>
        /// 明細表を変更イベント
        /// </summary>
        public static readonly RoutedEvent TableInfoChangedEvent = EventManager.RegisterRoutedEvent
            (
                nameof(TableInfoChanged),
                RoutingStrategy.Bubble,
                typeof(RoutedPropertyChangedEventHandler<TableViewModel>),
                typeof(EditorTableRow)
            );

        /// <summary>
        /// 明細表を変更イベントを送出します
        /// </summary>
        private void OnTableInfoChanged(RoutedPropertyChangedEventArgs<TableViewModel> args)
        {
            // RaiseEvent runs handlers synchronously, so listeners see the new table before the
            // grid below is rebuilt.
            RaiseEvent(args);
        }
        #endregion
        
        #region TableRowInfo依存プロパティ

        /// <summary>
        /// 明細表情報
        /// </summary>
        public TableRowViewModel TableRowInfo
        {
            get => (TableRowViewModel)GetValue(TableRowInfoProperty);
            set => SetValue(TableRowInfoProperty, value);
        }

        /// <summary>
        /// 明細表情報を表す依存プロパティ
        /// </summary>
        public static readonly DependencyProperty TableRowInfoProperty = DependencyProperty.Register
            (
                nameof(TableRowInfo),
                typeof(TableRowViewModel),
                typeof(EditorTableRow),
                new FrameworkPropertyMetadata(null, OnTableRowInfoChanged)
            );

        /// <summary>
        /// 明細表情報が変更されたときに処理を行います
        /// </summary>
        /// <param name="sender">オブジェクト</param>
        /// <param name="args">イベント引数</param>
        private static void OnTableRowInfoChanged(DependencyObject sender, DependencyPropertyChangedEventArgs args)
        {
            EditorTableRow proxy = (EditorTableRow)sender;
            // Same pattern as the table callback: the row change bubbles out first, then the grid
            // is rebuilt if loaded, so handlers run before the visuals reflect the new row.
            var routedEventArgs = new RoutedPropertyChangedEventArgs<TableRowViewModel>((TableRowViewModel)args.OldValue, (TableRowViewModel)args.NewValue, TableRowInfoChangedEvent);
            proxy.OnTableRowInfoChanged(routedEventArgs);
            if (proxy.IsLoaded && args.OldValue != args.NewValue)
            {
                proxy.DisplayGridInit();
            }
        }

        /// <summary>
        /// 明細表情報変更イベント
        /// </summary>
        public event RoutedPropertyChangedEventHandler<TableRowViewModel> TableRowInfoChanged
        {
            add => AddHandler(TableRowInfoChangedEvent, value);
            remove => RemoveHandler(TableRowInfoChangedEvent, value);
        }

        /// <summary>
        /// 明細表情報を変更イベント
        /// </summary>
        public static readonly RoutedEvent TableRowInfoChangedEvent = EventManager.RegisterRoutedEvent
            (
                nameof(TableRowInfoChanged),
                RoutingStrategy.Bubble,
                typeof(RoutedPropertyChangedEventHandler<TableRowViewModel>),
                typeof(EditorTableRow)
            );

        /// <summary>
        /// 明細表情報を変更イベントを送出します
        /// </summary>
        private void OnTableRowInfoChanged(RoutedPropertyChangedEventArgs<TableRowViewModel> args)
        {
            RaiseEvent(args);
        }
        #endregion
        
        #region IsUseTable依存プロパティ

        /// <summary>
        /// 表入力的なレイアウトを使用する場合は、True。
        /// </summary>
        public bool IsUseTable
        {
            // IsUseTable defaults to true and decides, in CreateGridColumns, where column widths
            // are bound. When true, widths bind to the table's shared column view models; when
            // false, they bind to this row's own section-0 cells.
            get => (bool)GetValue(IsUseTableProperty);
            set => SetValue(IsUseTableProperty, value);
        }

        /// <summary>
        /// 表入力的なレイアウトを使用する場合は、Trueを表す依存プロパティ
        /// </summary>
        public static readonly DependencyProperty IsUseTableProperty = DependencyProperty.Register
            (
                nameof(IsUseTable),
                typeof(bool),
                typeof(EditorTableRow),
                new FrameworkPropertyMetadata(true, OnIsUseTableChanged)
            );

        /// <summary>
        /// 表入力的なレイアウトを使用する場合は、Trueが変更されたときに処理を行います
        /// </summary>
        /// <param name="sender">オブジェクト</param>
        /// <param name="args">イベント引数</param>
        private static void OnIsUseTableChanged(DependencyObject sender, DependencyPropertyChangedEventArgs args)
        {
            EditorTableRow proxy = (EditorTableRow)sender;
            // The boxed old and new values are unboxed into a typed argument so handlers receive
            // plain bools.
            var routedEventArgs = new RoutedPropertyChangedEventArgs<bool>((bool)args.OldValue, (bool)args.NewValue, IsUseTableChangedEvent);
            proxy.OnIsUseTableChanged(routedEventArgs);
            if (proxy.IsLoaded && args.OldValue != args.NewValue)
            {
                proxy.DisplayGridInit();
            }
        }

        /// <summary>
        /// 表入力的なレイアウトを使用する場合は、Trueが変更イベント
        /// </summary>
        public event RoutedPropertyChangedEventHandler<bool> IsUseTableChanged
        {
            add => AddHandler(IsUseTableChangedEvent, value);
            remove => RemoveHandler(IsUseTableChangedEvent, value);
        }

        /// <summary>
        /// 表入力的なレイアウトを使用する場合は、Trueが変更イベント
        /// </summary>
        public static readonly RoutedEvent IsUseTableChangedEvent = EventManager.RegisterRoutedEvent
            (
                nameof(IsUseTableChanged),
                RoutingStrategy.Bubble,
                typeof(RoutedPropertyChangedEventHandler<bool>),
                typeof(EditorTableRow)
            );

        /// <summary>
        /// 表入力的なレイアウトを使用する場合は、Trueが変更イベントを送出します
        /// </summary>
        private void OnIsUseTableChanged(RoutedPropertyChangedEventArgs<bool> args)
        {
            RaiseEvent(args);
        }
        #endregion
        
        #region IsDummyRow依存プロパティ

        /// <summary>
        /// カラムにGirdSplitterを入れる行は、True。
        /// </summary>
        public bool IsDummyRow
        {
            // IsDummyRow defaults to false. When true, DisplayGridInit removes every cell Grid
            // instead of building them, leaving only the columns, splitters and separator lines of
            // this row.
            get => (bool)GetValue(IsDummyRowProperty);
            set => SetValue(IsDummyRowProperty, value);
        }

        /// <summary>
        /// カラムにGirdSplitterを入れる行は、Trueを表す依存プロパティ
        /// </summary>
        public static readonly DependencyProperty IsDummyRowProperty = DependencyProperty.Register
            (
                nameof(IsDummyRow),
                typeof(bool),
                typeof(EditorTableRow),
                new FrameworkPropertyMetadata(false, OnIsDummyRowChanged)
            );

        /// <summary>
        /// カラムにGirdSplitterを入れる行は、Trueが変更されたときに処理を行います
        /// </summary>
        /// <param name="sender">オブジェクト</param>
        /// <param name="args">イベント引数</param>
        private static void OnIsDummyRowChanged(DependencyObject sender, DependencyPropertyChangedEventArgs args)
        {
            EditorTableRow proxy = (EditorTableRow)sender;
            var routedEventArgs = new RoutedPropertyChangedEventArgs<bool>((bool)args.OldValue, (bool)args.NewValue, IsDummyRowChangedEvent);
            proxy.OnIsDummyRowChanged(routedEventArgs);
            if (proxy.IsLoaded && args.OldValue != args.NewValue)
            {
                proxy.DisplayGridInit();
            }
        }

        /// <summary>
        /// カラムにGirdSplitterを入れる行は、Trueが変更イベント
        /// </summary>
        public event RoutedPropertyChangedEventHandler<bool> IsDummyRowChanged
        {
            add => AddHandler(IsDummyRowChangedEvent, value);
            remove => RemoveHandler(IsDummyRowChangedEvent, value);
        }

        /// <summary>
        /// カラムにGirdSplitterを入れる行は、Trueが変更イベント
        /// </summary>
        public static readonly RoutedEvent IsDummyRowChangedEvent = EventManager.RegisterRoutedEvent
            (
                nameof(IsDummyRowChanged),
                RoutingStrategy.Bubble,
                typeof(RoutedPropertyChangedEventHandler<bool>),
                typeof(EditorTableRow)
            );

        /// <summary>
        /// カラムにGirdSplitterを入れる行は、Trueが変更イベントを送出します
        /// </summary>
        private void OnIsDummyRowChanged(RoutedPropertyChangedEventArgs<bool> args)
        {
            RaiseEvent(args);
        }
        #endregion
        
        #region IsFooterRow依存プロパティ

        /// <summary>
        /// フッター行かどうか
        /// </summary>
        public bool IsFooterRow
        {
            // IsFooterRow selects, in CreateInnerContents, which of the two shared context menus a
            // cell gets, and in InitializeCell whether an empty cell receives a generated label.
            get => (bool)GetValue(IsFooterRowProperty);
            set => SetValue(IsFooterRowProperty, value);
        }

        /// <summary>
        /// フッター行を表す依存プロパティ
        /// </summary>
        public static readonly DependencyProperty IsFooterRowProperty = DependencyProperty.Register
            (
                nameof(IsFooterRow),
                typeof(bool),
                typeof(EditorTableRow),
                new FrameworkPropertyMetadata(false, OnIsFooterRowChanged)
            );

        /// <summary>
        /// フッター行が変更されたときに処理を行います
        /// </summary>
        /// <param name="sender">オブジェクト</param>
        /// <param name="args">イベント引数</param>
        private static void OnIsFooterRowChanged(DependencyObject sender, DependencyPropertyChangedEventArgs args)
        {
            EditorTableRow proxy = (EditorTableRow)sender;
            // Unlike the other callbacks, this one rebuilds before raising its event and does not
            // compare old and new values. The grid therefore already reflects the new footer state
            // when IsFooterRowChanged handlers run.
            if (proxy.IsLoaded)
            {
                proxy.DisplayGridInit();
            }
            var routedEventArgs = new RoutedPropertyChangedEventArgs<bool>((bool)args.OldValue, (bool)args.NewValue, IsFooterRowChangedEvent);
            proxy.OnIsFooterRowChanged(routedEventArgs);
        }

        /// <summary>
        /// フッター行が変更イベント
        /// </summary>
        public event RoutedPropertyChangedEventHandler<bool> IsFooterRowChanged
        {
            add => AddHandler(IsFooterRowChangedEvent, value);
            remove => RemoveHandler(IsFooterRowChangedEvent, value);
        }

        /// <summary>
        /// フッター行が変更イベント
        /// </summary>
        public static readonly RoutedEvent IsFooterRowChangedEvent = EventManager.RegisterRoutedEvent
            (
                nameof(IsFooterRowChanged),
                RoutingStrategy.Bubble,
                typeof(RoutedPropertyChangedEventHandler<bool>),
                typeof(EditorTableRow)
            );

        /// <summary>
        /// フッター行が変更イベントを送出します
        /// </summary>
        private void OnIsFooterRowChanged(RoutedPropertyChangedEventArgs<bool> args)
        {
            RaiseEvent(args);
        }
        #endregion

        #region 外部プロパティ

        /// <summary>
        /// ヘッダー行か
        /// </summary>
        private bool IsHeaderRow
        {
            get
            {
                // A header row is identified by reference equality with the table's
                // TableHeaderRow; a missing row or a table without a header row yields false.
                if (TableRowInfo == null || TableInfo.TableHeaderRow == null)
                {
                    return false;
                }
                return (this.TableRowInfo == this.TableInfo.TableHeaderRow);
            }
        }

        /// <summary>
        /// 明細行か
        /// </summary>
        private bool IsItemRow
        {
            get
            {
                if (TableRowInfo == null)
                {
                    return false;
                }

                // Item-footer rows are excluded first. A row that is neither the table's header
                // nor its footer therefore counts as an item row only when it is not a
                // TableItemFooterRowViewModel.
                if (IsItemFooterRow)
                {
                    return false;
                }

                return (this.TableRowInfo != this.TableInfo.TableFooterRow
                        && this.TableRowInfo != this.TableInfo.TableHeaderRow);
            }
        }

        /// <summary>
        /// 明細行のフッターか
        /// </summary>
        private bool IsItemFooterRow
        {
            get
            {
                if (TableRowInfo == null)
                {
                    return false;
                }

                // Item footers are recognised by runtime type alone, not by their position in the
                // table.
                return (this.TableRowInfo is TableItemFooterRowViewModel);
            }
        }
        #endregion

        #region メンバ変数

        /// <summary>
        /// レイアウトキャンパス
        /// </summary>
        private LayoutCanvas canvas;

        #endregion

        #region フィールド

        /// <summary>
        /// GetDataFormat returns the format registered under the ToolBoxItem name, registering it
        /// if needed. GetToolBoxItemDragArgs reads drag data only under this name.
        /// </summary>
        private DataFormat _format = DataFormats.GetDataFormat(nameof(ToolBoxItem));

        /// <summary>
        /// 明細セルのコンテキストメニュー
        /// </summary>
        private ContextMenu cellContextMenu;

        /// <summary>
        /// 明細のフッターのコンテキストメニュー
        /// </summary>
        private ContextMenu footerContextMenu;

        #endregion
        #region コンストラクタ

        /// <summary>
        /// 明細表行ビューのインスタンスを生成
        /// </summary>
        public EditorTableRow()
        {
            // InitializeComponent must run first so that CustomBaseGrid and the menu resources
            // exist before any build.
            this.InitializeComponent();

            // The first build waits for Loaded. The property callbacks skip rebuilding until
            // IsLoaded is true, so values set in markup are applied once, on load.
            this.Loaded += this.EditorTableRow_Loaded;
            this.Unloaded += this.EditorTableRow_Unloaded;
        }
        #endregion
        
        #region イベント

        /// <summary>
        /// 表示を更新
        /// </summary>
        public void DisplayReflesh()
        {
            // Public entry point for callers to force a rebuild from the current view models. Drop
            // also uses it after replacing a cell.
            DisplayGridInit();
        }

        /// <summary>
        /// 読み込み完了
        /// </summary>
        /// <param name="sender">オブジェクト</param>
        /// <param name="e">イベント引数</param>
        private void EditorTableRow_Loaded(object sender, RoutedEventArgs e)
        {
            // The canvas is looked up once per load and then used by every drag, splitter and menu
            // handler to bracket changes with begin and end record commands. Those handlers
            // dereference it without a check.
            canvas = LayoutCanvas.GetCanvasFrom(this);
            DisplayGridInit();
        }

        /// <summary>
        /// アンロードされた時
        /// </summary>
        /// <param name="sender">オブジェクト</param>
        /// <param name="e">イベント引数</param>
        private void EditorTableRow_Unloaded(object sender, RoutedEventArgs e)
        {
            // 子のイベントをデタッチ
            for (int i = this.CustomBaseGrid.Children.Count - 1; i >= 0; i--)
            {
                // The loop runs backwards so RemoveAt does not shift elements not yet visited.
                // Only cell Grids carry handlers; splitters and lines are removed without
                // detaching anything.
                Grid grid = this.CustomBaseGrid.Children[i] as Grid;
                if (grid != null)
                {
                    grid.DragOver -= ContentControl_DragOver;
                    grid.Drop -= ContentControl_Drop;
                    grid.PreviewMouseRightButtonDown -= ContextMenu_PreviewMouseRightButtonDown;
                }
                this.CustomBaseGrid.Children.RemoveAt(i);
            }

            // Row definitions are cleared as well, so a later build starts from an empty grid.
            for (int i = this.CustomBaseGrid.RowDefinitions.Count - 1; i >= 0; i--)
            {
                this.CustomBaseGrid.RowDefinitions.RemoveAt(i);
            }

            // Because Loaded and Unloaded are unsubscribed here, this instance does not rebuild
            // itself if it is loaded again later.
            this.Loaded -= this.EditorTableRow_Loaded;
            this.Unloaded -= this.EditorTableRow_Unloaded;

            // Clearing these two properties runs their change callbacks. DisplayGridInit returns
            // early on a null table or row, so nothing is rebuilt.
            TableInfo = null;
            TableRowInfo = null;

            WindowResouceHelper.RemoveChildsBindings<DependencyObject>(this);
            WindowResouceHelper.RemoveChildren(this);
            // Clearing the DataContext drops the inherited context for any remaining descendants.
            this.DataContext = null;
        }

        /// <summary>
        /// GridSplitter操作を完了したとき
        /// </summary>
        /// <param name="sender">オブジェクト</param>
        /// <param name="e">イベント引数</param>
        private void GridSplitter_DragCompleted(object sender, System.Windows.Controls.Primitives.DragCompletedEventArgs e)
        {
            // 列幅が変更されたとき
            this.RaiseColumnResized();
            // Widths are written back and ColumnResized is raised before the record is closed, so
            // the width change lands inside the bracket opened at DragStarted.
            canvas.ExecuteEndRecordChangesCommand();
        }

        /// <summary>
        /// GridSplitter操作を開始したとき
        /// </summary>
        /// <param name="sender">オブジェクト</param>
        /// <param name="e">イベント引数</param>
        private void GridSplitter_DragStarted(object sender, System.Windows.Controls.Primitives.DragStartedEventArgs e)
        {
            // Opens a record bracket that GridSplitter_DragCompleted closes; the two handlers must
            // stay paired.
            canvas.ExecuteBeginRecordChangesCommand();
        }

        /// <summary>
        /// ドラッグ中
        /// </summary>
        /// <param name="sender">オブジェクト</param>
        /// <param name="e">イベント引数</param>
        private void ContentControl_DragOver(object sender, DragEventArgs e)
        {
            // The effect starts as None, so every early return rejects the drop. Only the type
            // checks below raise it to Copy.
            e.Effects = DragDropEffects.None;

            Grid grid = sender as Grid;
            // The sender is a cell Grid created in CreateInnerContents. Its attached row and
            // column give the section and column index used to match cell view models.
            int row = Grid.GetRow(grid);
            int col = Grid.GetColumn(grid);

            ObservableCollection<TableCellViewModel> cells = null;

            // Item rows check against the table's shared item-row layout rather than this row's
            // own cells. Header and footer use the table's header and footer rows, and any other
            // row falls back to its own cells.
            if (IsItemRow) cells = TableInfo.TableItemRowLayout.TableCells;
            else if (IsHeaderRow) cells = TableInfo.TableHeaderRow.TableCells;
            else if (IsFooterRow) cells = TableInfo.TableFooterRow.TableCells;
            else cells = TableRowInfo.TableCells;

            if (cells == null)
            {
                e.Handled = true;
                return;
            }

            //コントロールを検索
            LayoutControlViewModel control = cells.Where(c => c.Column.ColumnIndex == col && c.SectionIndex == row).FirstOrDefault().InputControl as LayoutControlViewModel;

            //移動元も供給書式の場合はドロップ出来ない
            if (control != null && control.IsSupplyForm)
            {
                e.Handled = true;
                return;
            }

            var args = this.GetToolBoxItemDragArgs(e);
            if (args != null)
            {
                // Header and footer cells accept any InputFormItemViewModel except string, numeric
                // and date text boxes. Item rows accept only DetailInputFormItemViewModel, and
                // anything else keeps the None effect.
                if (IsHeaderRow || IsFooterRow)
                {
                    var ctrl = args.ViewModelToDrop as InputFormItemViewModel;
                    if (ctrl != null
                        && !(args.ViewModelToDrop is StringTextBoxViewModel)
                        && !(args.ViewModelToDrop is NumTextBoxViewModel)
                        && !(args.ViewModelToDrop is DateTextBoxViewModel))
                    {
                        e.Effects = DragDropEffects.Copy;
                    }
                }
                else if (IsItemRow)
                {
                    var ctrl = args.ViewModelToDrop as DetailInputFormItemViewModel;
                    if (ctrl != null)
                    {
                        e.Effects = DragDropEffects.Copy;
                    }
                }
            }
            // Handled is set on every path that reaches here, so the chosen effect is not
            // overwritten by handlers further up the tree.
            e.Handled = true;
        }

        /// <summary>
        /// ドラッグ終了
        /// </summary>
        /// <param name="sender">オブジェクト</param>
        /// <param name="e">イベント引数</param>
        private void ContentControl_Drop(object sender, DragEventArgs e)
        {
            // Drops without toolbox data in the registered format are ignored and left unhandled.
            var arg = this.GetToolBoxItemDragArgs(e);
            if (arg == null) return;

            var drag = arg.DraggingData;
            // A new control view model and a new cell view model are both built from the dragged
            // control type, and the control becomes the cell's input.
            var control = LayoutControlTypeHelper.ToViewModel(drag.LayoutControlType);
            var cell = LayoutControlTypeHelper.ToCellViewModel(drag.LayoutControlType);
            cell.InputControl = control as IInputtable;

            Grid grid = sender as Grid;
            int row = Grid.GetRow(grid);
            int col = Grid.GetColumn(grid);

            // The record bracket opens before the model changes and closes only after the grid has
            // been rebuilt.
            this.canvas.ExecuteBeginRecordChangesCommand();

            ObservableCollection<TableCellViewModel> cells = null;
            if (IsItemRow) cells = TableInfo.TableItemRowLayout.TableCells;
            else if (IsHeaderRow) cells = TableInfo.TableHeaderRow.TableCells;
            else if (IsFooterRow) cells = TableInfo.TableFooterRow.TableCells;

            //コントロールを検索
            TableCellViewModel nowCell = cells.Where(c => c.Column.ColumnIndex == col && c.SectionIndex == row).FirstOrDefault();
            if (nowCell != null)
            {
                // The new cell takes over the old cell's state through InitializeFrom and then
                // replaces it. Because of Remove then Add, the new cell ends up last in the
                // collection, which is harmless since every lookup goes by column and section.
                cell.InitializeFrom(nowCell);
                if (cell.Row == null)
                {
                    cell.Row = this.TableRowInfo;
                }
                cells.Remove(nowCell);
                cells.Add(cell);
                // The footer flags are set from this row's kind, so the new cell knows whether it
                // lives in a footer or an item footer.
                cell.IsInFooter = this.IsFooterRow;
                cell.IsInItemRowFooter = this.IsItemFooterRow;
            }
            // grid.ContextMenu is the one menu instance shared by this row's cells, so this sets
            // that shared menu's DataContext to the new cell.
            grid.ContextMenu.DataContext = cell;
            // The grid is rebuilt and the record closed before the table is asked to update its
            // layout.
            this.DisplayReflesh();
            this.canvas.ExecuteEndRecordChangesCommand();
            TableInfo.UpdateLayout(true);
            e.Handled = true;
        }

        /// <summary>
        /// DragDropイベントからデータを取得
        /// </summary>
        /// <param name="e">イベント引数</param>
        /// <returns>DragDropイベントから取得したデータ</returns>
        private ToolBoxItemDragArgs GetToolBoxItemDragArgs(DragEventArgs e)
        {
            // The as-cast yields null when the payload under this format is not
            // ToolBoxItemDragArgs; callers treat null as no toolbox drag.
            return e.Data.GetData(this._format.Name) as ToolBoxItemDragArgs;
        }

        /// <summary>
        /// プレビュー右クリックが押下されたとき
        /// </summary>
        /// <param name="sender">オブジェクト</param>
        /// <param name="e">イベント引数</param>
        private void ContextMenu_PreviewMouseRightButtonDown(object sender, MouseButtonEventArgs e)
        {
            // 発動側がGrid以外は処理をしない
            var grid = sender as Grid;

            // 明細のフッターの場合
            if (this.footerContextMenu != null)
            {
                if (grid != null)
                {
                    // The footer menu is shared, so it keeps the item states from its previous
                    // opening. All four items are re-enabled first, and the checks below disable
                    // some of them again.
                    if (grid.ContextMenu == this.footerContextMenu)
                    {
                        this.footerContextMenu.Items.OfType<MenuItem>().Single(m => m.Name == nameof(EditorTableColumn.FooterLeftAdd)).IsEnabled = true;
                        this.footerContextMenu.Items.OfType<MenuItem>().Single(m => m.Name == nameof(EditorTableColumn.FooterRightAdd)).IsEnabled = true;
                        this.footerContextMenu.Items.OfType<MenuItem>().Single(m => m.Name == nameof(EditorTableColumn.FooterDelete)).IsEnabled = true;
                        this.footerContextMenu.Items.OfType<MenuItem>().Single(m => m.Name == nameof(EditorTableColumn.FooterCellDelete)).IsEnabled = true;

                        // Footer columns are counted as section-0 cells. With 10 or more columns
                        // both add items are disabled, with 1 column only column deletion is
                        // disabled, and with 2 to 9 columns everything stays enabled.
                        int count = this.TableRowInfo.TableCells.Where(cell => cell.SectionIndex == 0).Count();
                        
                        if (count >= 10)
                        {
                            this.footerContextMenu.Items.OfType<MenuItem>().Single(m => m.Name == nameof(EditorTableColumn.FooterLeftAdd)).IsEnabled = false;
                            this.footerContextMenu.Items.OfType<MenuItem>().Single(m => m.Name == nameof(EditorTableColumn.FooterRightAdd)).IsEnabled = false;
                        }
                        else if (count <= 1)
                        {
                            this.footerContextMenu.Items.OfType<MenuItem>().Single(m => m.Name == nameof(EditorTableColumn.FooterCellDelete)).IsEnabled = false;
                        }

                        // In supply-form tables, adding and column deletion are disabled whatever
                        // the count, while FooterDelete keeps the state set above.
                        if ((grid.DataContext as TableCellViewModel).Table.IsSupplyForm)
                        {
                            this.footerContextMenu.Items.OfType<MenuItem>().Single(m => m.Name == nameof(EditorTableColumn.FooterLeftAdd)).IsEnabled = false;
                            this.footerContextMenu.Items.OfType<MenuItem>().Single(m => m.Name == nameof(EditorTableColumn.FooterRightAdd)).IsEnabled = false;
                            this.footerContextMenu.Items.OfType<MenuItem>().Single(m => m.Name == nameof(EditorTableColumn.FooterCellDelete)).IsEnabled = false;
                        }
                    }
                }
                // This check is queued on the dispatcher, so it runs after the current input
                // handling finishes and reads the canvas selection at that point. With more than
                // one selected item, every footer action is disabled. It is queued whenever the
                // footer menu exists, even if the clicked element carries the other menu.
                this.Dispatcher.BeginInvoke(new Action(() =>
                {
                    if (canvas.Selection.Count() > 1)
                    {
                        this.footerContextMenu.Items.OfType<MenuItem>().Single(m => m.Name == nameof(EditorTableColumn.FooterLeftAdd)).IsEnabled = false;
                        this.footerContextMenu.Items.OfType<MenuItem>().Single(m => m.Name == nameof(EditorTableColumn.FooterRightAdd)).IsEnabled = false;
                        this.footerContextMenu.Items.OfType<MenuItem>().Single(m => m.Name == nameof(EditorTableColumn.FooterDelete)).IsEnabled = false;
                        this.footerContextMenu.Items.OfType<MenuItem>().Single(m => m.Name == nameof(EditorTableColumn.FooterCellDelete)).IsEnabled = false;
                    }
                }));
            }
            // 明細セルの場合
            if (this.cellContextMenu != null)
            {
                if (grid != null)
                {
                    if (grid.ContextMenu == this.cellContextMenu)
                    {
                        // CellDelete starts enabled on every opening, then is disabled for empty
                        // cells and for all cells of an item-footer row.
                        this.cellContextMenu.Items.OfType<MenuItem>().Single(m => m.Name == nameof(EditorTableColumn.CellDelete)).IsEnabled = true;

                        if ((grid.DataContext as TableCellViewModel).InputControl == null || this.IsItemFooterRow)
                        {
                            this.cellContextMenu.Items.OfType<MenuItem>().Single(m => m.Name == nameof(EditorTableColumn.CellDelete)).IsEnabled = false;
                        }
                    }
                }
                // Same deferred multi-selection check as for the footer menu: with more than one
                // selected item, deletion is disabled.
                this.Dispatcher.BeginInvoke(new Action(() =>
                {
                    if (canvas.Selection.Count() > 1)
                    {
                        this.cellContextMenu.Items.OfType<MenuItem>().Single(m => m.Name == nameof(EditorTableColumn.CellDelete)).IsEnabled = false;
                    }
                }));
            }
            // PreviewContextMenu bubbles after the menu states are set, and it is raised on every
            // right-button press on a cell Grid.
            this.RaisePreviewContextMenuEvent();
        }

        /// <summary>
        /// 表の更新リクエストを発行
        /// </summary>
        private void RaiseUpdateRequest()
        {
            // The arguments are created with UpdateRequestEvent, so the request bubbles to
            // ancestors that subscribed to UpdateRequest.
            var args = new EditorTableUpdateRequestEventArgs(UpdateRequestEvent);
            this.RaiseEvent(args);
        }

        /// <summary>
        /// 表の更新リクエストイベント
        /// </summary>
        public event RoutedEventHandler UpdateRequest
        {
            add => AddHandler(EditorTableRow.UpdateRequestEvent, value);
            remove => RemoveHandler(EditorTableRow.UpdateRequestEvent, value);
        }

        /// <summary>
        /// 表の更新リクエストイベント
        /// </summary>
        public static RoutedEvent UpdateRequestEvent = EventManager.RegisterRoutedEvent
            (
                nameof(UpdateRequest),
                RoutingStrategy.Bubble,
                typeof(RoutedEventHandler),
                typeof(EditorTableRow)
            );

        // 列幅が変更されたとき
        /// <summary>
        /// イベントハンドラーの追加
        /// </summary>
        public event RoutedEventHandler ColumnResized
        {
            add => AddHandler(EditorTableRow.ColumnResizedEvent, value);
            remove => RemoveHandler(EditorTableRow.ColumnResizedEvent, value);
        }

        /// <summary>
        /// 列幅が変更されたとき依存関係プロパティ
        /// </summary>
        public static RoutedEvent ColumnResizedEvent = EventManager.RegisterRoutedEvent
            (
                nameof(ColumnResized),
                RoutingStrategy.Bubble,
                typeof(RoutedEventHandler),
                typeof(EditorTableRow)
            );

        /// <summary>
        /// 列幅が変更されたとき依存関係プロパティ
        /// </summary>
        private void RaiseColumnResized()
        {
            // For each grid column, every cell with that ColumnIndex, in both sections, receives
            // the column's rendered width. If ActualWidth is 0, the declared Width.Value is used
            // instead; for example, a 120-pixel column not yet laid out gives 120.
            for (int i = 0; i < this.CustomBaseGrid.ColumnDefinitions.Count; i++)
            {
                var colInfos = this.TableRowInfo.TableCells.Where(col => col.Column.ColumnIndex == i);

                foreach (var col in colInfos)
                {
                    col.ColumnWidth = this.CustomBaseGrid.ColumnDefinitions[i].ActualWidth != 0
                        ? this.CustomBaseGrid.ColumnDefinitions[i].ActualWidth : this.CustomBaseGrid.ColumnDefinitions[i].Width.Value;
                }
            }

            // The resized row travels with the event, so listeners can tell which row's cells
            // changed.
            var args = new ColumnResizedEventArgs(EditorTableRow.ColumnResizedEvent) { TableRowInfo = this.TableRowInfo };
            this.RaiseEvent(args);
        }

        // コンテキストメニューを開く前のイベント
        /// <summary>
        /// イベントハンドラーの追加
        /// </summary>
        public event RoutedEventHandler PreviewContextMenu
        {
            add => AddHandler(EditorTableRow.PreviewContextMenuEvent, value);
            remove => RemoveHandler(EditorTableRow.PreviewContextMenuEvent, value);
        }

        /// <summary>
        /// コンテキストメニューを開く前のイベント依存関係プロパティ
        /// </summary>
        public static RoutedEvent PreviewContextMenuEvent = EventManager.RegisterRoutedEvent
            (
                nameof(PreviewContextMenu),
                RoutingStrategy.Bubble,
                typeof(RoutedEventHandler),
                typeof(EditorTableRow)
            );

        /// <summary>
        /// コンテキストメニューを開く前のイベントを発行
        /// </summary>
        private void RaisePreviewContextMenuEvent()
        {
            // Plain RoutedEventArgs carry no data; listeners look at the source element.
            this.RaiseEvent(new RoutedEventArgs(PreviewContextMenuEvent));
        }

        #endregion

        #region メソッド

        /// <summary>
        /// 表示Gridを初期化
        /// </summary>
        private void DisplayGridInit()
        {
            // Nothing is built until both the table and the row are set, so any property order
            // works.
            if (this.TableInfo == null || this.TableRowInfo == null) return;

            // Every previous pass ends with CreateDummyColumnDefinition, so the last column here
            // is the zero-width trailing one. Removing its splitter, its children and its
            // definition first means the counts below compare against real columns only. On the
            // first pass there are no columns and this block is skipped.
            if (this.CustomBaseGrid.ColumnDefinitions.Count > 0)
            {
                this.RemoveGridSplitter();
                for (int i = this.CustomBaseGrid.Children.Count - 1; i >= 0; i--)
                {
                    if (this.CustomBaseGrid.ColumnDefinitions.Count - 1 == Grid.GetColumn(this.CustomBaseGrid.Children[i]))
                    {
                        this.CustomBaseGrid.Children.RemoveAt(i);
                    }
                }
                this.CustomBaseGrid.ColumnDefinitions.RemoveAt(this.CustomBaseGrid.ColumnDefinitions.Count - 1);
            }
            // Rows and columns are synced first because cell creation and line drawing read
            // RowDefinitions and ColumnDefinitions. RemoveGridLine runs before the trailing column
            // is added back, so its last-column index refers to the last real column.
            this.CreateGridRows();
            this.CreateGridColumns();
            if (!IsDummyRow)
            {
                this.CreateInnerContents();
            }
            else
            {
                this.ClearInnerContents();
            }
            this.CreateAllLine();
            this.SetDataContext();
            this.RemoveGridLine();
            this.CreateDummyColumnDefinition();
        }

        /// <summary>
        /// 表のRowを作成
        /// </summary>
        private void CreateGridRows()
        {
            // Rows are synced to SectionCount incrementally. Missing rows are appended, and extra
            // rows are removed from the end together with any children placed in them.
            if (this.CustomBaseGrid.RowDefinitions.Count < this.TableRowInfo.TableRowLayout.SectionCount)
            {
                for (int i = this.CustomBaseGrid.RowDefinitions.Count; i < this.TableRowInfo.TableRowLayout.SectionCount; i++)
                {
                    RowDefinition rowDef = new RowDefinition();
                    this.CustomBaseGrid.RowDefinitions.Add(rowDef);
                }
            }
            else if (this.CustomBaseGrid.RowDefinitions.Count > this.TableRowInfo.TableRowLayout.SectionCount)
            {
                for (int i = this.CustomBaseGrid.RowDefinitions.Count - 1; i >= this.TableRowInfo.TableRowLayout.SectionCount; i--)
                {
                    for (int j = this.CustomBaseGrid.Children.Count - 1; j >= 0; j--)
                    {
                        if (i == Grid.GetRow(this.CustomBaseGrid.Children[j]))
                        {
                            this.CustomBaseGrid.Children.RemoveAt(j);
                        }
                    }
                    this.CustomBaseGrid.RowDefinitions.RemoveAt(i);
                }
            }

            // With SectionCount 1, the single row takes all the height (1 star). With 2, rows 0
            // and 1 get 0.5 star each, so they split the height equally. Any row after the second
            // keeps its default height.
            if (this.TableRowInfo.TableRowLayout.SectionCount == 1)
            {
                this.CustomBaseGrid.RowDefinitions[0].Height = new GridLength(1, GridUnitType.Star);
            }
            else
            {
                this.CustomBaseGrid.RowDefinitions[0].Height = new GridLength(0.5, GridUnitType.Star);
                this.CustomBaseGrid.RowDefinitions[1].Height = new GridLength(0.5, GridUnitType.Star);
            }
        }

        /// <summary>
        /// 表のColumnを作成
        /// </summary>
        private void CreateGridColumns()
        {
            // The number of columns equals the number of section-0 cells. Both lists are sorted by
            // ColumnIndex, so position i in either list matches grid column i.
            var resultCell = this.TableRowInfo.TableCells.Where(cell => cell.SectionIndex == 0).OrderBy(col => col.Column.ColumnIndex).ToList();
            var resultColumn = this.TableInfo.TableColumns.OrderBy(col => col.ColumnIndex).ToList();
            if (this.CustomBaseGrid.ColumnDefinitions.Count < resultCell.Count)
            {
                for (int i = this.CustomBaseGrid.ColumnDefinitions.Count; i < resultCell.Count; i++)
                {
                    ColumnDefinition colDef = new ColumnDefinition();
                    // The minimum width is 0.5 cm converted to pixels, which keeps splitter drags
                    // from collapsing a column.
                    colDef.MinWidth = DoubleHelper.CmToPixcel(0.5);
                    this.CustomBaseGrid.ColumnDefinitions.Add(colDef);
                    // One splitter is created per new column, at its index; existing columns keep
                    // the splitters they already have.
                    this.CreateGridSplitter(i);
                }
            }
            else if (this.CustomBaseGrid.ColumnDefinitions.Count > resultCell.Count)
            {
                // Columns are removed from the end, together with every child placed in them,
                // including their splitters and lines.
                for (int i = this.CustomBaseGrid.ColumnDefinitions.Count - 1; i >= resultCell.Count; i--)
                {
                    for (int j = this.CustomBaseGrid.Children.Count - 1; j >= 0; j--)
                    {
                        if (i == Grid.GetColumn(this.CustomBaseGrid.Children[j]))
                        {
                            this.CustomBaseGrid.Children.RemoveAt(j);
                        }
                    }
                    this.CustomBaseGrid.ColumnDefinitions.RemoveAt(i);
                }
            }

            // 列のバインディング
            for (int i = 0; i < this.CustomBaseGrid.ColumnDefinitions.Count; i++)
            {
                ColumnDefinition colDef = this.CustomBaseGrid.ColumnDefinitions[i];
                // The binding from the previous pass is cleared first, so each column ends up
                // bound to at most one source.
                BindingOperations.ClearBinding(colDef, ColumnDefinition.WidthProperty);

                if (!IsUseTable)
                {
                    // When widths come from the row's own cells, a zero width is replaced by 0.5
                    // cm and written back to the cell. The column is then two-way bound, so
                    // splitter drags update the cell's ColumnWidth.
                    IEnumerable<TableCellViewModel> cells = resultCell.Where(col => col.Column.ColumnIndex == i).ToList();
                    foreach (var cell in cells)
                    {
                        cell.ColumnWidth = cell.ColumnWidth == 0 ? DoubleHelper.CmToPixcel(0.5) : cell.ColumnWidth;
                        colDef.Width = new GridLength(cell.ColumnWidth, GridUnitType.Pixel);
                        Binding colWidthBind = new Binding(nameof(TableCellViewModel.ColumnWidth))
                        {
                            Source = cell,
                            Mode = BindingMode.TwoWay,
                            Converter = new GridLengthConverter(),
                        };
                        colDef.SetBinding(ColumnDefinition.WidthProperty, colWidthBind);
                    }
                }
                else
                {
                    // When widths come from the table, column i binds to the i-th table column in
                    // ColumnIndex order. Columns beyond TableColumns.Count stay unbound and keep
                    // their current width.
                    if (this.TableInfo.TableColumns.Count > i)
                    {
                        colDef.Width = new GridLength(resultColumn[i].ColumnWidth, GridUnitType.Pixel);
                        Binding colWidthBind = new Binding(nameof(TableColumnViewModel.ColumnWidth))
                        {
                            Source = resultColumn[i],
                            Mode = BindingMode.TwoWay,
                            Converter = new GridLengthConverter(),
                        };
                        colDef.SetBinding(ColumnDefinition.WidthProperty, colWidthBind);
                    }
                }
            }
        }

        /// <summary>
        /// 子要素をクリア
        /// </summary>
        private void ClearInnerContents()
        {
            // Only cell Grids are removed; splitters and lines are not Grid instances, so they
            // stay.
            for (int i = this.CustomBaseGrid.Children.Count - 1; i >= 0; i--)
            {
                if (this.CustomBaseGrid.Children[i] is Grid)
                {
                    this.CustomBaseGrid.Children.RemoveAt(i);
                }
            }
        }

        /// <summary>
        /// 子要素を作成
        /// </summary>
        private void CreateInnerContents()
        {
            // Every (section, column) position is visited. An existing cell Grid at that position
            // is reused and otherwise a new one is created, so repeated rebuilds do not duplicate
            // cells.
            for (int j = 0; j < TableRowInfo.TableRowLayout.SectionCount; j++)
            {
                for (int i = 0; i < this.CustomBaseGrid.ColumnDefinitions.Count; i++)
                {
                    bool exist = false;
                    Grid bordered = null;
                    foreach (var control in this.CustomBaseGrid.Children)
                    {
                        Grid item = control as Grid;
                        if (item != null && i == Grid.GetColumn(item) && j == Grid.GetRow(item))
                        {
                            exist = true;
                            bordered = item;
                            break;
                        }
                    }
                    if (exist)
                    {
                        // A reused Grid has its content rebuilt and its DataContext and menu
                        // reassigned, because the cell view model at that position may have been
                        // replaced, for example by a drop.
                        this.InitializeCell(bordered, i, j);
                        bordered.DataContext = TableRowInfo.TableCells.Where(c => c.Column.ColumnIndex == i && c.SectionIndex == j).FirstOrDefault();
                        if (IsFooterRow)
                        {
                            //明細表フッター行はコンテキストメニューを追加する
                            if (TableInfo != null && !TableInfo.IsSupplyForm)
                            {
                                // A reused cell gets a menu only when the table is not a supply
                                // form, whereas a new cell decides by its own inner control.
                                bordered.ContextMenu = this.CreateFooterContextMenu();
                            }
                            bordered.DataContext = TableRowInfo.TableCells.Where(c => c.Column.ColumnIndex == i && c.SectionIndex == j).FirstOrDefault();
                        }
                        else
                        {
                            if (TableInfo != null && !TableInfo.IsSupplyForm)
                            {
                                bordered.ContextMenu = this.CreateCellContextMenu();
                            }
                            bordered.DataContext = TableRowInfo.TableCells.Where(c => c.Column.ColumnIndex == i && c.SectionIndex == j).FirstOrDefault();
                        }
                        // Skipping to the next position keeps the reused Grid's existing event
                        // subscriptions, so handlers are attached only once.
                        continue;
                    }

                    Grid border = new Grid();
                    // Handlers are attached only when the Grid is created, and
                    // EditorTableRow_Unloaded detaches them.
                    border.DragOver += this.ContentControl_DragOver;
                    border.Drop += this.ContentControl_Drop;
                    border.PreviewMouseRightButtonDown += this.ContextMenu_PreviewMouseRightButtonDown;
                    // A transparent background makes the whole cell area hit-testable for drags
                    // and right-clicks, which a null background would not be.
                    border.Background = Brushes.Transparent;
                    // Cell Grids are kept out of the Tab order.
                    KeyboardNavigation.SetIsTabStop(border, false);

                    // 明細表フッター行はコンテキストメニューを追加する
                    if (IsFooterRow)
                    {
                        // DataContextは下の行で.FirstOrDefault()しちゃうと当たった行（たぶん１行目）で上書きしてしまい不具合が起きるので頭に持ってきた
                        // .FirstOrDefault()で取得してbodrer.DataContextが上書きされてしまった場合は下の供給書式が参照できなくなるので
                        border.DataContext = TableRowInfo.TableCells.Where(c => c.Column.ColumnIndex == i && c.SectionIndex == j).FirstOrDefault();
                        // The footer menu is withheld only when the cell's control is a
                        // supply-form layout control; empty cells and other controls get it.
                        var innerControl = (border.DataContext as TableCellViewModel).InputControl as LayoutControlViewModel;

                        if (innerControl == null || !innerControl.IsSupplyForm)
                        {
                            border.ContextMenu = this.CreateFooterContextMenu();
                        }
                    }
                    else
                    {
                        // DataContextは下の行で.FirstOrDefault()しちゃうと当たった行（たぶん１行目）で上書きしてしまい不具合が起きるので頭に持ってきた
                        // .FirstOrDefault()で取得してbodrer.DataContextが上書きされてしまった場合は下の供給書式が参照できなくなるので
                        border.DataContext = TableRowInfo.TableCells.Where(c => c.Column.ColumnIndex == i && c.SectionIndex == j).FirstOrDefault();
                        // The same rule applies to the cell menu for non-footer rows.
                        var innerControl = (border.DataContext as TableCellViewModel).InputControl as LayoutControlViewModel;

                        if (innerControl == null || !innerControl.IsSupplyForm)
                        {
                            border.ContextMenu = this.CreateCellContextMenu();
                        }
                    }

                    // Cell Grids sit at z-index 10, below lines at 50 and splitters at 100, so
                    // lines draw over cell content and splitters stay on top to catch drags.
                    Panel.SetZIndex(border, 10);
                    Grid.SetColumn(border, i);
                    Grid.SetRow(border, j);
                    this.CustomBaseGrid.Children.Add(border);

                    // 初期化
                    this.InitializeCell(border, i, j);
                }
            }
        }

        /// <summary>
        /// セルを初期化
        /// </summary>
        /// <param name="content">コンテンツ</param>
        /// <param name="column">カラム</param>
        /// <param name="section">セクション</param>
        private void InitializeCell(Grid content, int column, int section)
        {
            // The cell is looked up by column and section. When no cell matches, nothing happens
            // and the Grid keeps its previous content.
            var cellViewModel = this.TableRowInfo.TableCells.Where(c => c.Column.ColumnIndex == column && c.SectionIndex == section).FirstOrDefault();

            if (cellViewModel != null)
            {
                object dataContextForInput = cellViewModel;
                // In an item-footer row, selecting any cell selects the whole row view model
                // instead of the cell.
                if (IsItemFooterRow)
                {
                    dataContextForInput = this.TableRowInfo;
                }
                // The content is rebuilt from scratch on every pass, so the container never holds
                // a stale control.
                content.Children.Clear();

                LayoutContainerItem container = new LayoutContainerItem();

                if (cellViewModel.InputControl == null)
                {
                    // An empty non-footer cell gets a placeholder TextBlock bound to the cell's
                    // Background. The placeholder is not deletable and not focusable, and the
                    // return skips the footer label path.
                    if (!IsFooterRow)
                    {
                        var textBlock = new TextBlock();
                        container.Content = textBlock;
                        var textBlockBind = new Binding(nameof(TableCellViewModel.Background)) { Source = cellViewModel };
                        textBlock.SetBinding(TextBlock.BackgroundProperty, textBlockBind);
                        container.SelectionContent = dataContextForInput;
                        container.IsUseDefaultContextMenu = true;
                        container.CanDelete = false;
                        content.Children.Add(container);
                        content.Focusable = false;
                        return;
                    }

                    // An empty footer cell instead gets a newly created label view model, which is
                    // stored in the cell's InputControl. The model gains a label the first time
                    // the footer is shown, and later passes take the branch for existing controls.
                    var innerControl = (StaticLabelViewModel)LayoutControlTypeHelper.ToViewModel(LayoutControlType.Label);
                    innerControl.Parent = cellViewModel.Parent;
                    innerControl.Founder = cellViewModel.Founder;
                    // ParentContent is copied from the cell so that the new label resolves the same form as the cell it fills.
                    innerControl.ParentContent = cellViewModel.ParentContent;

                    cellViewModel.InputControl = innerControl;
                    content.Children.Add(container);
                    container.Content = cellViewModel.InputControl;
                    container.SelectionContent = dataContextForInput;
                    container.CanDelete = false;
                    container.IsUseDefaultContextMenu = true;
                }
                else
                {
                    content.Children.Add(container);
                    content.Focusable = true;
                    container.Content = cellViewModel.InputControl;
                    container.SelectionContent = dataContextForInput;
                    // Deleting through the container is allowed except in item-footer rows.
                    container.CanDelete = !IsItemFooterRow;
                    container.IsUseDefaultContextMenu = true;
                }
            }
        }

        /// <summary>
        /// 中の要素にデータコンテキストを設定
        /// </summary>
        private void SetDataContext()
        {
            // Only Canvas children at a matching position are updated. A child whose DataContext
            // already equals the cell is left as it is, which avoids needless rebinding.
            for (int j = 0; j < TableRowInfo.TableRowLayout.SectionCount; j++)
            {
                for (int i = 0; i < this.CustomBaseGrid.ColumnDefinitions.Count; i++)
                {
                    foreach (var control in this.CustomBaseGrid.Children)
                    {
                        Canvas item = control as Canvas;
                        if (item != null && i == Grid.GetColumn(item) && j == Grid.GetRow(item))
                        {
                            var viewModel = TableRowInfo.TableCells.SingleOrDefault(cell => cell.SectionIndex == j && cell.Column.ColumnIndex == i);
                            if (item.DataContext == viewModel) { break; }
                            item.DataContext = viewModel;
                            break;
                        }
                    }
                }
            }
        }

        /// <summary>
        /// 縦線、横線の作成
        /// </summary>
        private void CreateAllLine()
        {
            // With no columns, nothing is drawn and existing lines are left as they are.
            if (this.CustomBaseGrid.ColumnDefinitions.Count == 0)
            {
                return;
            }
            // 線を削除
            for (int i = this.CustomBaseGrid.Children.Count - 1; i >= 0; i--)
            {
                // Every Line is removed and redrawn on each pass, so line positions always follow
                // the current widths.
                if (this.CustomBaseGrid.Children[i] is Line) this.CustomBaseGrid.Children.RemoveAt(i);
            }
            // 横線を作成
            // 行が1行は横線を作成しない
            if (this.CustomBaseGrid.RowDefinitions.Count > 1) 
            {
                // The horizontal line is drawn only when there are two or more rows. Its Y is the
                // first row's ActualHeight at this moment, and its right end follows the grid's
                // ActualWidth through a one-way binding.
                var height = this.CustomBaseGrid.RowDefinitions[0].ActualHeight;
                var line = new Line();
                line.Stroke = Brushes.LightGray;
                line.StrokeThickness = 1;
                line.X1 = 0;
                line.Y1 = line.Y2 = height;
                line.AllowDrop = false;
                Binding edgeBinding = new Binding(nameof(line.ActualWidth)) { Source = this.CustomBaseGrid, Mode = BindingMode.OneWay };
                line.SetBinding(Line.X2Property, edgeBinding);
                line.VerticalAlignment = System.Windows.VerticalAlignment.Bottom;
                line.HorizontalAlignment = System.Windows.HorizontalAlignment.Stretch;
                // The horizontal line spans all real columns in row 0, is bottom-aligned, and sits
                // at z-index 50 with the vertical lines.
                Grid.SetColumnSpan(line, this.CustomBaseGrid.ColumnDefinitions.Count);
                Grid.SetRow(line, 0);
                Panel.SetZIndex(line, 50);
                this.CustomBaseGrid.Children.Add(line);
            }

            // 縦線を作成
            double accumurate = 0;
            // Vertical lines go after every real column except the last, at running sums of
            // section-0 cell widths taken in collection order. For widths 100, 80 and 60, lines
            // are drawn at 100 in column 0 and at 180 in column 1.
            var resultCell = this.TableRowInfo.TableCells.Where(cell => cell.SectionIndex == 0).ToList();
            for (int i = 0; i < this.CustomBaseGrid.ColumnDefinitions.Count - 1; i++)
            {
                accumurate += resultCell[i].ColumnWidth;
                CreateLine(accumurate, i);
            }
        }

        /// <summary>
        /// Gridの線を削除
        /// </summary>
        private void RemoveGridLine()
        {
            // The scan runs from the end and removes at most one Line whose column is the last
            // real column.
            for (int i = this.CustomBaseGrid.Children.Count - 1; i >= 0; i--)
            {
                Line line = this.CustomBaseGrid.Children[i] as Line;
                if (line != null && this.CustomBaseGrid.ColumnDefinitions.Count - 1 == Grid.GetColumn(this.CustomBaseGrid.Children[i]))
                {
                    this.CustomBaseGrid.Children.Remove(line);
                    break;
                }
            }
        }

        /// <summary>
        /// GridSplitterを削除
        /// </summary>
        private void RemoveGridSplitter()
        {
            // In DisplayGridInit this runs while the trailing zero-width column is still last, so
            // only a splitter placed in that column is removed, and at most one.
            for (int i = this.CustomBaseGrid.Children.Count - 1; i >= 0; i--)
            {
                GridSplitter splitter = this.CustomBaseGrid.Children[i] as GridSplitter;
                if (splitter != null && this.CustomBaseGrid.ColumnDefinitions.Count - 1 == Grid.GetColumn(this.CustomBaseGrid.Children[i]))
                {
                    this.CustomBaseGrid.Children.Remove(splitter);
                    break;
                }
            }
        }

        /// <summary>
        /// ダミーカラムを作成
        /// </summary>
        private void CreateDummyColumnDefinition()
        {
            // A right-aligned GridSplitter with the default resize behaviour resizes its own
            // column and the next one. This zero-width column gives the last real column's
            // splitter a neighbour, and DisplayGridInit strips it at the start of the next pass.
            var colDef = new ColumnDefinition();
            colDef.MinWidth = 0;
            colDef.Width = new GridLength(0, GridUnitType.Pixel);
            this.CustomBaseGrid.ColumnDefinitions.Add(colDef);
        }

        /// <summary>
        /// Gridを分けるGridSplitterを作成
        /// </summary>
        /// <param name="colIndex">表示列のインデックス</param>
        private void CreateGridSplitter(int colIndex)
        {
            var split = new GridSplitter();
            split.Background = Brushes.Transparent;
            // The splitter is a 4-pixel transparent strip at the right edge of its column,
            // spanning all sections.
            split.Width = 4;
            split.Margin = new Thickness(0);
            split.HorizontalAlignment = System.Windows.HorizontalAlignment.Right;
            split.VerticalAlignment = System.Windows.VerticalAlignment.Stretch;
            split.ResizeDirection = GridResizeDirection.Columns;
            split.AllowDrop = false;
            split.IsTabStop = false;// TABキーで行移動するとエラーなったから
            split.Focusable = false;// GridSplitterがなぜかフォーカスを取ってくるから
            // Every key press reaching the splitter is swallowed, not only Tab, so the keyboard
            // cannot move it.
            split.PreviewKeyDown += (object s, KeyEventArgs e) => { e.Handled = true; };// TABキーで行移動するとエラーなったから
            split.DragStarted += this.GridSplitter_DragStarted;
            split.DragCompleted += this.GridSplitter_DragCompleted;
            Grid.SetRowSpan(split, this.TableRowInfo.TableRowLayout.SectionCount);
            Grid.SetColumn(split, colIndex);
            Panel.SetZIndex(split, 100);
            this.CustomBaseGrid.Children.Add(split);
            if (TableInfo != null)
            {
                // In supply-form tables the splitters are disabled, so widths cannot be dragged;
                // with no table set, they stay enabled.
                split.IsEnabled = !TableInfo.IsSupplyForm;
            }
        }

        /// <summary>
        /// Gridを分けるLineを作成
        /// </summary>
        /// <param name="left">線の左端からの距離</param>
        /// <param name="colIndex">表示列のインデックス</param>
        private void CreateLine(double left, int colIndex)
        {
            Line line = new Line();
            // The vertical line sits at x = left in its own coordinates, is right-aligned in its
            // column, and its height follows the grid's ActualHeight.
            line.X1 = line.X2 = left;
            line.Y1 = 0;
            Binding edgeBinding = new Binding(nameof(this.CustomBaseGrid.ActualHeight)) { Source = this.CustomBaseGrid, Mode = BindingMode.OneWay };
            line.SetBinding(Line.Y2Property, edgeBinding);
            line.VerticalAlignment = System.Windows.VerticalAlignment.Stretch;
            line.HorizontalAlignment = System.Windows.HorizontalAlignment.Right;
            line.AllowDrop = false;
            // Colour and dash pattern come from the table's vertical border settings.
            this.SetLineStyle(line);
            Grid.SetRowSpan(line, this.TableRowInfo.TableRowLayout.SectionCount);
            Grid.SetColumn(line, colIndex);
            Panel.SetZIndex(line, 50);
            this.CustomBaseGrid.Children.Add(line);
        }

        /// <summary>
        /// 操作すべきLineを取得
        /// </summary>
        /// <param name="index">インデックス</param>
        /// <returns>操作すべきLine</returns>
        private Line FindTarget(int index)
        {
            Line line = null;
            foreach (var control in this.CustomBaseGrid.Children)
            {
                line = control as Line;
                if (line != null && index == Grid.GetColumn(line))
                {
                    return line;
                }
            }
            return line;
        }

        /// <summary>
        /// Appearanceの情報でLineの設定
        /// </summary>
        /// <param name="shape">図形</param>
        private void SetLineStyle(System.Windows.Shapes.Shape shape)
        {
            // The line type maps to a stroke. Dot gives 1 pixel with dashes of 5 on and 5 off,
            // Dash gives 1 pixel with 2 on and 2 off, Thick gives 3 pixels and Thin gives 1 pixel.
            // Any other type gets thickness 0, so the line stays in the grid but is invisible.
            shape.Fill = Brushes.Transparent;
            shape.Stroke = this.TableInfo.TableBorder.VerticalLine.LineBrush;
            switch (this.TableInfo.TableBorder.VerticalLine.LineType)
            {
                case LineType.Dot:
                    shape.StrokeThickness = 1;
                    shape.StrokeDashArray.Add(5);
                    shape.StrokeDashArray.Add(5);
                    break;
                case LineType.Dash:
                    shape.StrokeThickness = 1;
                    shape.StrokeDashArray.Add(2);
                    shape.StrokeDashArray.Add(2);
                    break;
                case LineType.Thick:
                    shape.StrokeThickness = 3;
                    break;
                case LineType.Thin:
                    shape.StrokeThickness = 1;
                    break;
                default:
                    shape.StrokeThickness = 0;
                    break;
            }
        }

        /// <summary>
        /// 明細セルのコンテキストメニュー
        /// </summary>
        /// <returns>コンテキストメニュー</returns>
        private ContextMenu CreateCellContextMenu()
        {
            if (this.cellContextMenu == null)
            {
                // The menu is fetched from resources once, and handlers are attached only on that
                // first fetch so each click fires once. The same instance is shared by every cell
                // Grid of this row.
                this.cellContextMenu = this.Resources["CellContextMenu"] as ContextMenu;
                this.cellContextMenu.Items.OfType<MenuItem>().Single(m => m.Name == nameof(EditorTableColumn.CellProperty)).Click += this.Property_Click;
                this.cellContextMenu.Items.OfType<MenuItem>().Single(m => m.Name == nameof(EditorTableColumn.CellDelete)).Click += this.CellDelete_Click;
            }
            return this.cellContextMenu;
        }

        /// <summary>
        /// 明細のフッターのコンテキストメニュー
        /// </summary>
        /// <returns>コンテキストメニュー</returns>
        private ContextMenu CreateFooterContextMenu()
        {
            if (this.footerContextMenu == null)
            {
                // Same lazy, one-time wiring for the footer menu and its five items.
                this.footerContextMenu = this.Resources["FooterContextMenu"] as ContextMenu;
                this.footerContextMenu.Items.OfType<MenuItem>().Single(m => m.Name == nameof(EditorTableColumn.FooterProperty)).Click += this.Property_Click;
                this.footerContextMenu.Items.OfType<MenuItem>().Single(m => m.Name == nameof(EditorTableColumn.FooterLeftAdd)).Click += this.LeftAdd_Click;
                this.footerContextMenu.Items.OfType<MenuItem>().Single(m => m.Name == nameof(EditorTableColumn.FooterRightAdd)).Click += this.RightAdd_Click;
                this.footerContextMenu.Items.OfType<MenuItem>().Single(m => m.Name == nameof(EditorTableColumn.FooterDelete)).Click += this.FooterDelete_Click;
                this.footerContextMenu.Items.OfType<MenuItem>().Single(m => m.Name == nameof(EditorTableColumn.FooterCellDelete)).Click += this.FooterCellDelete_Click;
            }
            return this.footerContextMenu;
        }

        /// <summary>
        /// プロパティの押下
        /// </summary>
        /// <param name="sender">オブジェクト</param>
        /// <param name="e">イベント引数</param>
        private void Property_Click(object sender, RoutedEventArgs e)
        {
            // The menu is shared, so the clicked cell is recovered from its PlacementTarget, the
            // cell Grid whose DataContext is the cell view model.
            var cell = (((ContextMenu)((MenuItem)sender).Parent).PlacementTarget as FrameworkElement).DataContext as TableCellViewModel;

            // Normal rows show the properties of the cell, while item-footer rows show those of
            // the cell's row. Nothing happens when the table's ParentContent is not a
            // LayoutViewModel.
            if (!IsItemFooterRow)
            {
                if (cell != null)
                {
                    var clayout = cell.Table.ParentContent as LayoutViewModel;
                    if (clayout != null)
                    {
                        clayout.ShowLayoutPropertyCommand.Execute(cell);
                    }
                }
            }
            else
            {
                if (cell != null)
                {
                    var tableRow = cell.Row;
                    var clayout = tableRow.Table.ParentContent as LayoutViewModel;
                    if (clayout != null)
                    {
                        clayout.ShowLayoutPropertyCommand.Execute(tableRow);
                    }
                }
            }
        }

        /// <summary>
        /// 削除の押下
        /// </summary>
        /// <param name="sender">オブジェクト</param>
        /// <param name="e">イベント引数</param>
        private void CellDelete_Click(object sender, RoutedEventArgs e)
        {
            var cell = (((ContextMenu)((MenuItem)sender).Parent).PlacementTarget as FrameworkElement).DataContext as TableCellViewModel;
            // The cell's control is passed as a one-element array to DeleteControlCommand, between
            // the canvas's record commands.
            this.canvas.ExecuteBeginRecordChangesCommand();
            cell.Table.DeleteControlCommand.Execute(new IInputtable[] { cell.InputControl });
            this.canvas.ExecuteEndRecordChangesCommand();
        }

        /// <summary>
        /// 列を左に追加の押下
        /// </summary>
        /// <param name="sender">オブジェクト</param>
        /// <param name="e">イベント引数</param>
        private void LeftAdd_Click(object sender, RoutedEventArgs e)
        {
            var cell = (((ContextMenu)((MenuItem)sender).Parent).PlacementTarget as FrameworkElement).DataContext as TableCellViewModel;
            this.canvas.ExecuteBeginRecordChangesCommand();
            // A footer column is added to the left of the clicked cell, inside a record bracket.
            cell.Table.FooterLeftColumnAddCommand.Execute(cell);
            this.canvas.ExecuteEndRecordChangesCommand();
        }

        /// <summary>
        /// 列を右に追加の押下
        /// </summary>
        /// <param name="sender">オブジェクト</param>
        /// <param name="e">イベント引数</param>
        private void RightAdd_Click(object sender, RoutedEventArgs e)
        {
            var cell = (((ContextMenu)((MenuItem)sender).Parent).PlacementTarget as FrameworkElement).DataContext as TableCellViewModel;
            this.canvas.ExecuteBeginRecordChangesCommand();
            // A footer column is added to the right of the clicked cell, inside a record bracket.
            cell.Table.FooterRightColumnAddCommand.Execute(cell);
            this.canvas.ExecuteEndRecordChangesCommand();
        }

        /// <summary>
        /// 行を削除の押下
        /// </summary>
        /// <param name="sender">オブジェクト</param>
        /// <param name="e">イベント引数</param>
        private void FooterDelete_Click(object sender, RoutedEventArgs e)
        {
            var cell = (((ContextMenu)((MenuItem)sender).Parent).PlacementTarget as FrameworkElement).DataContext as TableCellViewModel;
            this.canvas.ExecuteBeginRecordChangesCommand();
            // The FooterDelete menu item runs FooterCellDeleteCommand on the clicked cell.
            cell.Table.FooterCellDeleteCommand.Execute(cell);
            this.canvas.ExecuteEndRecordChangesCommand();
        }

        /// <summary>
        /// 列を削除の押下
        /// </summary>
        /// <param name="sender">オブジェクト</param>
        /// <param name="e">イベント引数</param>
        private void FooterCellDelete_Click(object sender, RoutedEventArgs e)
        {
            var cell = (((ContextMenu)((MenuItem)sender).Parent).PlacementTarget as FrameworkElement).DataContext as TableCellViewModel;
            this.canvas.ExecuteBeginRecordChangesCommand();
            // The FooterCellDelete menu item runs FooterColumnDeleteCommand on the clicked cell.
            cell.Table.FooterColumnDeleteCommand.Execute(cell);
            this.canvas.ExecuteEndRecordChangesCommand();
        }
        #endregion
    }
}
