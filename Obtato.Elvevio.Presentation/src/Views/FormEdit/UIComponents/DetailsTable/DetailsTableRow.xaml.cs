/*
 * Displays one row of a details table and lets the user select and edit its cells, either a header
 * row (TableRowInfo only) or a data row (TableRowData also set). After the control loads,
 * InitTemplateGrid locates the Grid that hosts the row's cell items and rebuilds its row and
 * column definitions from TableRowInfo. It also picks the working view model (rowViewModel) and
 * redraws the row-selection adorner. The navigation methods move a private (rowIndex, colIndex)
 * cursor over sections and columns, skip cells CanInputCell rejects, and finish in
 * SetCellSelected, which flags the view model, adorns and focuses the matching Button. Changes to
 * the dependency properties are re-raised as bubbling routed events, and most of them rebuild the
 * grid once the control is loaded. Navigation methods read tempGrid and rowViewModel, so
 * InitTemplateGrid must have run first.
 */
using System;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;
using System.Windows.Documents;
using System.Windows.Input;
using System.Windows.Markup;
using System.Windows.Media;
using System.Windows.Threading;
using Obtato.Elvevio.Presentation.UIComponents.Temp;
using Obtato.Elvevio.Presentation.ViewModels.FormEdit.Arguments;
using Obtato.Elvevio.Presentation.ViewModels.FormEdit.Common;
using Obtato.Elvevio.Presentation.ViewModels.FormEdit.Common.UIComponents;

namespace Obtato.Elvevio.Presentation.Views.FormEdit.UIComponents.DetailsTable
{
    /// <summary>
    /// DetailsTableRow.xaml の相互作用ロジック
    /// </summary>
    public sealed partial class DetailsTableRow
    {
        /// <summary>
        /// Items-host Grid found inside CustomItemsControl; looked up once and then reused, its row
        /// and column definitions rebuilt on every InitTemplateGrid call.
        /// </summary>
        private Grid tempGrid;
        /// <summary>
        /// Cells that navigation and selection act on: TableRowData when set, otherwise
        /// TableRowInfo. Reset to null when either property changes so InitTemplateGrid picks
        /// again.
        /// </summary>
        private TableRowViewModel rowViewModel;
        /// <summary>
        /// Fallback value for RowIndex, used only while TableRowData is null.
        /// </summary>
        private int ctrlRowIndex;

        #region 依存プロパティ

        // 見出し行情報を表す依存プロパティ
        public static readonly DependencyProperty TableRowInfoProperty =
            DependencyProperty.Register(
                "TableRowInfo",
                typeof(TableRowViewModel),
                typeof(DetailsTableRow),
                new FrameworkPropertyMetadata(
                    null,
                    OnTableRowInfoChanged));

        // TableRowInfo プロパティが変更されたときに発生するイベント
        public static readonly RoutedEvent TableRowInfoChangedEvent =
            EventManager.RegisterRoutedEvent(
                "TableRowInfoChanged",
                RoutingStrategy.Bubble,
                typeof(RoutedPropertyChangedEventHandler<TableRowViewModel>),
                typeof(DetailsTableRow));

        // データ行情報を表す依存プロパティ
        public static readonly DependencyProperty TableRowDataProperty =
            DependencyProperty.Register(
                "TableRowData",
                typeof(TableItemRowViewModel),
                typeof(DetailsTableRow),
                new FrameworkPropertyMetadata(
                    null,
                    OnTableRowDataChanged));

        // TableRowData プロパティで設定したテーブル行情報が変更されたときに発生するイベント
        public static readonly RoutedEvent TableRowDataChangedEvent =
            EventManager.RegisterRoutedEvent(
                "TableRowDataChanged",
                RoutingStrategy.Bubble,
                typeof(RoutedPropertyChangedEventHandler<TableItemRowViewModel>),
                typeof(DetailsTableRow));

        // 内訳データの行レイアウトを表す依存プロパティ
        public static readonly DependencyProperty IsFullLayoutProperty =
            DependencyProperty.Register(
                "IsFullLayout",
                typeof(bool),
                typeof(DetailsTableRow),
                new FrameworkPropertyMetadata(
                    true,
                    OnIsFullLayoutChanged));

        // IsFullLayout プロパティが変更されたのときに発生するイベント
        public static readonly RoutedEvent IsFullLayoutChangedEvent =
            EventManager.RegisterRoutedEvent(
                         "IsFullLayoutChanged",
                         RoutingStrategy.Bubble,
                         typeof(RoutedPropertyChangedEventHandler<bool>),
                         typeof(DetailsTableRow));

        // 偶数行を表す依存プロパティ
        public static readonly DependencyProperty IsEvenProperty =
            DependencyProperty.Register(
                "IsEven",
                typeof(bool?),
                typeof(DetailsTableRow),
                new FrameworkPropertyMetadata(
                    null,
                    OnIsEvenChanged));

        // IsEven プロパティが変更されたのときに発生するイベント
        public static readonly RoutedEvent IsEvenChangedEvent =
            EventManager.RegisterRoutedEvent(
                         "IsEvenChanged",
                         RoutingStrategy.Bubble,
                         typeof(RoutedPropertyChangedEventHandler<bool?>),
                         typeof(DetailsTableRow));

        // 選択状態を表す依存プロパティ
        public static readonly DependencyProperty IsSelectedProperty =
            DependencyProperty.Register(
                "IsSelected",
                typeof(bool),
                typeof(DetailsTableRow),
                new FrameworkPropertyMetadata(
                    false,
                    OnIsSelectedChanged));

        // IsSelected プロパティが変更されたのときに発生するイベント
        public static readonly RoutedEvent IsSelectedChangedEvent =
            EventManager.RegisterRoutedEvent(
                         "IsSelectedChanged",
                         RoutingStrategy.Bubble,
                         typeof(RoutedPropertyChangedEventHandler<bool>),
                         typeof(DetailsTableRow));

        // フリーズ状態を表す依存プロパティ
        public static readonly DependencyProperty IsFreezeProperty =
            DependencyProperty.Register(
                "IsFreeze",
                typeof(bool),
                typeof(DetailsTableRow),
                new FrameworkPropertyMetadata(
                    true,
                    OnIsFreezeChanged));

        // IsFreeze プロパティが変更されたのときに発生するイベント
        public static readonly RoutedEvent IsFreezeChangedEvent =
            EventManager.RegisterRoutedEvent(
                "IsFreezeChanged",
                RoutingStrategy.Bubble,
                typeof(RoutedPropertyChangedEventHandler<bool>),
                typeof(DetailsTableRow));
        #endregion

        #region プロパティ

        // 見出し行情報
        public TableRowViewModel TableRowInfo
        {
            get { return (TableRowViewModel)GetValue(TableRowInfoProperty); }
            set { SetValue(TableRowInfoProperty, value); }
        }

        // データ行情報
        public TableItemRowViewModel TableRowData
        {
            get { return (TableItemRowViewModel)GetValue(TableRowDataProperty); }
            set { SetValue(TableRowDataProperty, value); }
        }

        /// <summary>
        /// 行インデックスを取得・設定
        /// </summary>
        public int RowIndex
        {
            // Data rows report a 1-based index from the view model, e.g. TableRowData.RowIndex 0
            // gives 1. The setter only affects the value returned when there is no data row.
            get
            {
                if (TableRowData == null)
                {
                    return this.ctrlRowIndex;
                }
                else
                {
                    return TableRowData.RowIndex + 1;
                }
            }
            set { this.ctrlRowIndex = value; }
        }

        // 内訳データの行レイアウト
        public bool IsFullLayout
        {
            get { return (bool)GetValue(IsFullLayoutProperty); }
            set { SetValue(IsFullLayoutProperty, value); }
        }

        // 偶数行か
        public bool? IsEven
        {
            get { return (bool?)GetValue(IsEvenProperty); }
            set { SetValue(IsEvenProperty, value); }
        }

        // 行選択されているか
        public bool IsSelected
        {
            get { return (bool)GetValue(IsSelectedProperty); }
            set { SetValue(IsSelectedProperty, value); }
        }

        // フリーズするか
        public bool IsFreeze
        {
            get { return (bool)GetValue(IsFreezeProperty); }
            set { SetValue(IsFreezeProperty, value); }
        }
        #endregion

        #region イベント処理 - 公開プロパティ

        // イベント TableRowInfoChanged のためのハンドラ
        public event RoutedPropertyChangedEventHandler<TableRowViewModel> TableRowInfoChanged
        {
            add { AddHandler(TableRowInfoChangedEvent, value); }
            remove { RemoveHandler(TableRowInfoChangedEvent, value); }
        }

        // イベント TableRowDataChanged のためのハンドラ
        public event RoutedPropertyChangedEventHandler<TableItemRowViewModel> TableRowDataChanged
        {
            add { AddHandler(TableRowDataChangedEvent, value); }
            remove { RemoveHandler(TableRowDataChangedEvent, value); }
        }

        // イベント IsFullLayoutChanged のためのハンドラ
        public event RoutedPropertyChangedEventHandler<bool> IsFullLayoutChanged
        {
            add { AddHandler(IsFullLayoutChangedEvent, value); }
            remove { RemoveHandler(IsFullLayoutChangedEvent, value); }
        }

        // イベント IsEvenChanged のためのハンドラ
        public event RoutedPropertyChangedEventHandler<bool?> IsEvenChanged
        {
            add { AddHandler(IsEvenChangedEvent, value); }
            remove { RemoveHandler(IsEvenChangedEvent, value); }
        }

        // イベント IsSelectedChanged のためのハンドラ
        public event RoutedPropertyChangedEventHandler<bool> IsSelectedChanged
        {
            add { AddHandler(IsSelectedChangedEvent, value); }
            remove { RemoveHandler(IsSelectedChangedEvent, value); }
        }

        // イベント IsFreezeChanged のためのハンドラ
        public event RoutedPropertyChangedEventHandler<bool> IsFreezeChanged
        {
            add { AddHandler(IsFreezeChangedEvent, value); }
            remove { RemoveHandler(IsFreezeChangedEvent, value); }
        }
        #endregion

        #region イベント処理

        // イベント TableRowInfoChanged を生じさせるためのヘルパーメソッド
        private void OnTableRowInfoChanged(RoutedPropertyChangedEventArgs<TableRowViewModel> args)
        {
            RaiseEvent(args);
        }

        // イベント TableRowDataChanged を生じさせるためのヘルパーメソッド
        private void OnTableRowDataChanged(RoutedPropertyChangedEventArgs<TableItemRowViewModel> args)
        {
            RaiseEvent(args);
        }

        // イベント IsFullLayoutChanged を生じさせるためのヘルパーメソッド
        private void OnIsFullLayoutChanged(RoutedPropertyChangedEventArgs<bool> args)
        {
            RaiseEvent(args);
        }

        // イベント IsEvenChanged を生じさせるためのヘルパーメソッド
        private void OnIsEvenChanged(RoutedPropertyChangedEventArgs<bool?> args)
        {
            RaiseEvent(args);
        }

        // イベント IsSelectedChanged を生じさせるためのヘルパーメソッド
        private void OnIsSelectedChanged(RoutedPropertyChangedEventArgs<bool> args)
        {
            RaiseEvent(args);
        }

        // イベント IsFreezeChanged を生じさせるためのヘルパーメソッド
        private void OnIsFreezeChanged(RoutedPropertyChangedEventArgs<bool> args)
        {
            RaiseEvent(args);
        }
        #endregion

        // TableRowInfo プロパティが変更されたときに呼び出される静的ハンドラ
        private static void OnTableRowInfoChanged(DependencyObject sender, DependencyPropertyChangedEventArgs args)
        {
            // Before the control has loaded, the Loaded handler does the grid setup, so only an
            // already loaded row rebuilds here. Any rebuild also clears the current cell selection
            // through CreateSelectRowStyle.
            var ctl = (DetailsTableRow)sender;
            if (ctl.IsLoaded)
            {
                ctl.rowViewModel = null;
                ctl.InitTemplateGrid();
            }

            var eventArgs =
                new RoutedPropertyChangedEventArgs<TableRowViewModel>(
                    (TableRowViewModel)args.OldValue, (TableRowViewModel)args.NewValue, TableRowInfoChangedEvent);

            ctl.OnTableRowInfoChanged(eventArgs);
        }

        // TableRowData プロパティが変更されたときに呼び出される静的ハンドラ
        private static void OnTableRowDataChanged(DependencyObject sender, DependencyPropertyChangedEventArgs args)
        {
            var ctl = (DetailsTableRow)sender;
            if (ctl.IsLoaded)
            {
                ctl.rowViewModel = null;
                ctl.InitTemplateGrid();
            }

            // Striping is decided only for data rows that have cells and whose first cell is not
            // in the footer; otherwise IsEven keeps its previous value, which stays null if it was
            // never set.
            if (args.NewValue != null && ((TableItemRowViewModel)args.NewValue).TableCells.Count > 0 && !((TableItemRowViewModel)args.NewValue).TableCells[0].IsInFooter)
            {
                // Converts to the 1-based row number before testing parity: view-model RowIndex 0
                // gives row 1, so IsEven is false; RowIndex 1 gives row 2, so IsEven is true.
                var rowIndex = ((TableItemRowViewModel)args.NewValue).RowIndex + 1;
                ctl.IsEven = (rowIndex % 2 == 0);
            }

            var eventArgs =
                new RoutedPropertyChangedEventArgs<TableItemRowViewModel>(
                    (TableItemRowViewModel)args.OldValue, (TableItemRowViewModel)args.NewValue, TableRowDataChangedEvent);

            ctl.OnTableRowDataChanged(eventArgs);
        }

        // IsFullLayout プロパティが変更されたときに呼び出される静的ハンドラ
        private static void OnIsFullLayoutChanged(DependencyObject sender, DependencyPropertyChangedEventArgs args)
        {
            var ctl = (DetailsTableRow)sender;
            // A layout switch rebuilds the grid and then makes each cell's AdjustText redraw
            // itself for the new layout.
            if (ctl.IsLoaded)
            {
                ctl.InitTemplateGrid();

                // アジャストテキスト調整
                if (ctl.tempGrid != null)
                {
                    foreach (var child in ctl.tempGrid.Children)
                    {
                        // Only the first AdjustText found depth-first under each grid child is
                        // invalidated.
                        var adjustText = FindAdjustTextForInternal(child as UIElement);
                        if (adjustText != null)
                            adjustText.InvalidateVisual();
                    }
                }
            }

            var eventArgs =
                new RoutedPropertyChangedEventArgs<bool>(
                        (bool)args.OldValue, (bool)args.NewValue, IsFullLayoutChangedEvent);

            ctl.OnIsFullLayoutChanged(eventArgs);
        }

        // IsEven プロパティが変更されたときに呼び出される静的ハンドラ
        private static void OnIsEvenChanged(DependencyObject sender, DependencyPropertyChangedEventArgs args)
        {
            var ctl = (DetailsTableRow)sender;
            var eventArgs =
                new RoutedPropertyChangedEventArgs<bool?>(
                        (bool?)args.OldValue, (bool?)args.NewValue, IsEvenChangedEvent);

            ctl.OnIsEvenChanged(eventArgs);
        }

        // IsSelected プロパティが変更されたときに呼び出される静的ハンドラ
        private static void OnIsSelectedChanged(DependencyObject sender, DependencyPropertyChangedEventArgs args)
        {
            var ctl = (DetailsTableRow)sender;

            if (ctl.IsLoaded)
            {
                ctl.InitTemplateGrid();
            }

            var eventArgs =
                new RoutedPropertyChangedEventArgs<bool>(
                        (bool)args.OldValue, (bool)args.NewValue, IsSelectedChangedEvent);

            ctl.OnIsSelectedChanged(eventArgs);
        }

        // IsFreeze プロパティが変更されたときに呼び出される静的ハンドラ
        private static void OnIsFreezeChanged(DependencyObject sender, DependencyPropertyChangedEventArgs args)
        {
            var ctl = (DetailsTableRow)sender;
            var eventArgs =
                new RoutedPropertyChangedEventArgs<bool>(
                        (bool)args.OldValue, (bool)args.NewValue, IsFreezeChangedEvent);

            ctl.OnIsFreezeChanged(eventArgs);
        }

        #region メンバ変数
        /// <summary>
        /// Cursor within this row's grid: rowIndex is the section (grid row) and colIndex the
        /// column. Both are -1 until a select method runs. Distinct from the public RowIndex
        /// property.
        /// </summary>
        private int rowIndex = -1;
        private int colIndex = -1;
        /// <summary>
        /// Last cell successfully selected; ResetCurrentCell returns the cursor here after a move
        /// fails.
        /// </summary>
        private int preRowIndex = -1;
        private int preColIndex = -1;
        #endregion

        public DetailsTableRow()
        {
            InitializeComponent();

            // Grid setup waits for Loaded because the items-host panel only exists in the visual
            // tree once the template is applied.
            this.Loaded += this.DetailsTableRow_Loaded;
            this.Unloaded += this.DetailsTableRow_Unloaded;
        }

        /// <summary>
        /// 開始セレクト（画面表示時）
        /// </summary>
        /// <returns></returns>
        public bool SelectStartCell()
        {
            // Also removes the row adorner, unlike the column-based selectors, which only clear
            // cell selection.
            this.ClearCellSelected();
            this.ClearSelectRowStyle();

            // Scans forward from the top-left cell in column order (see MoveNextIndex) until it
            // reaches an inputtable cell.
            this.rowIndex = 0;
            this.colIndex = 0;
            while (!CanInputCell())
            {
                if (this.MoveNextIndex() == false)
                    return false; // データ行なしの場合もここを通って抜ける
            }

            // False here means no cell view model matches the cursor position.
            if (this.SetCellSelected())
            {
                this.preRowIndex = this.rowIndex;
                this.preColIndex = this.colIndex;
                return true;
            }
            else
            {
                return false; // データ行なしの場合もここを通って抜ける
            }
        }

        /// <summary>
        /// 最終セレクト（画面表示時）
        /// </summary>
        /// <returns></returns>
        public bool SelectLastCell()
        {
            this.ClearCellSelected();
            this.ClearSelectRowStyle();

            // Starts at the last section of the last column and scans backwards with
            // MovePreviousIndex.
            this.rowIndex = this.tempGrid.RowDefinitions.Count - 1;
            this.colIndex = this.tempGrid.ColumnDefinitions.Count - 1;
            while (!CanInputCell())
            {
                if (this.MovePreviousIndex() == false)
                    return false; // データ行なしの場合もここを通って抜ける
            }

            if (this.SetCellSelected())
            {
                this.preRowIndex = this.rowIndex;
                this.preColIndex = this.colIndex;
                return true;
            }
            else
            {
                return false; // データ行なしの場合もここを通って抜ける
            }
        }

        /// <summary>
        /// 指定列の先頭行セレクト（画面表示時）
        /// </summary>
        /// <param name="column"></param>
        /// <returns></returns>
        public bool SelectCellFromTop(int column)
        {
            this.ClearCellSelected();

            // Moves only down within the given column. If the column does not exist, no cell
            // matches and the loop runs off the bottom, returning false.
            this.rowIndex = 0;
            this.colIndex = column;
            while (!this.CanInputCell())
            {
                if (this.MoveDownIndex() == false)
                    return false; // データ行なしの場合もここを通って抜ける
            }

            if (this.SetCellSelected())
            {
                this.preRowIndex = this.rowIndex;
                this.preColIndex = this.colIndex;
                return true;
            }
            else
            {
                return false; // データ行なしの場合もここを通って抜ける
            }
        }

        /// <summary>
        /// 指定列の最終行セレクト
        /// </summary>
        /// <param name="column"></param>
        /// <returns></returns>
        public bool SelectellFromBottom(int column)
        {
            this.ClearCellSelected();

            // Mirror of SelectCellFromTop: starts at the last section of the column and moves up
            // until an inputtable cell is found.
            this.rowIndex = this.tempGrid.RowDefinitions.Count - 1;
            this.colIndex = column;
            while (!this.CanInputCell())
            {
                if (this.MoveUpIndex() == false)
                    return false; // データ行なしの場合もここを通って抜ける
            }

            if (this.SetCellSelected())
            {
                this.preRowIndex = this.rowIndex;
                this.preColIndex = this.colIndex;
                return true;
            }
            else
            {
                return false; // データ行なしの場合もここを通って抜ける
            }
        }

        /// <summary>
        /// 下方向セレクト
        /// </summary>
        /// <returns></returns>
        public bool SelectNextCell()
        {
            this.ClearCellSelected();

            // The cursor first takes one step and then keeps stepping while the cell is not
            // inputtable. On any false return the previous selection has already been cleared and
            // preRowIndex/preColIndex are unchanged, so ResetCurrentCell can restore it.
            if (this.MoveNextIndex())
            {
                while (!this.CanInputCell())
                {
                    if (this.MoveNextIndex() == false)
                        return false;
                }

                if (this.SetCellSelected())
                {
                    this.preRowIndex = this.rowIndex;
                    this.preColIndex = this.colIndex;
                    return true;
                }
            }
            return false;
        }

        /// <summary>
        /// 上方向セレクト
        /// </summary>
        /// <returns></returns>
        public bool SelectPreviousCell()
        {
            this.ClearCellSelected();

            if (this.MovePreviousIndex())
            {
                while (!this.CanInputCell())
                {
                    if (this.MovePreviousIndex() == false)
                        return false;
                }

                if (this.SetCellSelected())
                {
                    this.preRowIndex = this.rowIndex;
                    this.preColIndex = this.colIndex;
                    return true;
                }
            }
            return false;
        }

        /// <summary>
        /// 上方向セレクト(列指定)
        /// </summary>
        /// <returns></returns>
        public bool SelectCellToUp(int column)
        {
            this.ClearCellSelected();

            // The section step is taken from the current row before the target column is applied.
            // When the cursor is already in section 0 it returns false without moving.
            if (this.MoveUpIndex())
            {
                // Switching column after the step lets a caller move vertically into a different
                // column than the current one.
                this.colIndex = column;
                while (!this.CanInputCell())
                {
                    if (this.MoveUpIndex() == false)
                        return false;
                }

                if (this.SetCellSelected())
                {
                    this.preRowIndex = this.rowIndex;
                    this.preColIndex = this.colIndex;
                    return true;
                }
            }
            return false;
        }

        /// <summary>
        /// 下方向セレクト(列指定)
        /// </summary>
        /// <returns></returns>
        public bool SelectCellToDown(int column)
        {
            this.ClearCellSelected();

            if (this.MoveDownIndex())
            {
                this.colIndex = column;
                while (!this.CanInputCell())
                {
                    if (this.MoveDownIndex() == false)
                        return false;
                }

                if (this.SetCellSelected())
                {
                    this.preRowIndex = this.rowIndex;
                    this.preColIndex = this.colIndex;
                    return true;
                }
            }
            return false;
        }

        /// <summary>
        /// 左方向セレクト
        /// </summary>
        /// <returns></returns>
        public bool SelectCellToLeft()
        {
            this.ClearCellSelected();

            // Moves only within the current section. Reaching column 0 without finding an
            // inputtable cell returns false.
            if (this.MoveLeftIndex())
            {
                while (!this.CanInputCell())
                {
                    if (this.MoveLeftIndex() == false)
                        return false;
                }

                if (this.SetCellSelected())
                {
                    this.preRowIndex = this.rowIndex;
                    this.preColIndex = this.colIndex;
                    return true;
                }
            }
            return false;
        }

        /// <summary>
        /// 右方向セレクト
        /// </summary>
        /// <returns></returns>
        public bool SelectCellToRight()
        {
            this.ClearCellSelected();

            // Same as SelectCellToLeft, bounded by the grid's last column.
            if (this.MoveRightIndex())
            {
                while (!this.CanInputCell())
                {
                    if (this.MoveRightIndex() == false)
                        return false;
                }

                if (this.SetCellSelected())
                {
                    this.preRowIndex = this.rowIndex;
                    this.preColIndex = this.colIndex;
                    return true;
                }
            }
            return false;
        }

        /// <summary>
        /// 直前フォーカスを再フォーカス
        /// </summary>
        public void ResetCurrentCell()
        {
            // Restores the last cursor that was selected successfully. If no selection ever
            // succeeded, the indices are -1, no cell matches, and nothing is selected.
            this.rowIndex = this.preRowIndex;
            this.colIndex = this.preColIndex;

            this.SetCellSelected();
        }

        /// <summary>
        /// フォーカス解除
        /// </summary>
        public void ClearSelectCell()
        {
            this.ClearCellSelected();
        }

        /// <summary>
        /// フォーカス状態取得
        /// </summary>
        /// <returns></returns>
        public bool IsCellSelected()
        {
            // Uses rowViewModel, so InitTemplateGrid must have run. SingleOrDefault throws if more
            // than one cell is flagged as selected.
            return this.rowViewModel.TableCells.SingleOrDefault(cell => cell.IsSelected) != null;
        }

        /// <summary>
        /// セルが入力状態可能か
        /// </summary>
        /// <returns></returns>
        private bool CanInputCell(TableCellViewModel tblCellVm = null)
        {
            // When no cell is passed, the cell under the current cursor is looked up (section plus
            // column index).
            if (tblCellVm == null)
            {
                tblCellVm = this.rowViewModel.TableCells.SingleOrDefault(cell =>
                    cell.SectionIndex == this.rowIndex && cell.Column.ColumnIndex == this.colIndex);
            }
            // Missing cells, cells without an input control, and cells whose input control is one
            // of the three label view model types cannot receive input.
            if (tblCellVm == null || tblCellVm.InputControl == null ||
                tblCellVm.InputControl is StaticLabelViewModel ||
                tblCellVm.InputControl is PageNumLabelViewModel ||
                tblCellVm.InputControl is NumBindLabelViewModel)
            {
                return false;
            }

            // Header rows accept any remaining cell. In data rows, some control types are refused
            // depending on the row's item type.
            if (this.TableRowData != null)
            {
                // データ行の場合は行種別に合致する項目か
                var rowData = (tblCellVm.Row as TableItemRowViewModel).Data as FormItemRowDataViewModel;
                var control = tblCellVm.InputControl as LayoutControlViewModel;
                // Unit, quantity and each controls are not inputtable on rows whose ItemType is
                // Note.
                if (control.LayoutControlType == LayoutControlType.Unit
                    || control.LayoutControlType == LayoutControlType.Quantity
                    || control.LayoutControlType == LayoutControlType.Each)
                {
                    if (rowData.ItemType == Domain.Model.ItemType.Note ||
                        rowData.ItemType == Domain.Model.ItemType.Note ||
                        rowData.ItemType == Domain.Model.ItemType.Note ||
                        rowData.ItemType == Domain.Model.ItemType.Note ||
                        rowData.ItemType == Domain.Model.ItemType.Note)
                    {
                        return false;
                    }
                }
                else if (control.LayoutControlType == LayoutControlType.Price)
                {
                    // Price controls are likewise not inputtable on Note rows.
                    if (rowData.ItemType == Domain.Model.ItemType.Note ||
                        rowData.ItemType == Domain.Model.ItemType.Note)
                    {
                        return false;
                    }
                }
            }

            return true;
        }

        // イベント CellSelected
        public static RoutedEvent CellSelectedEvent =
            EventManager.RegisterRoutedEvent(
                        "CellSelected",
                        RoutingStrategy.Bubble,
                        typeof(RoutedEventHandler),
                        typeof(DetailsTableRow));

        // イベント CellEditing
        public static RoutedEvent CellEditingEvent =
            EventManager.RegisterRoutedEvent(
                        "CellEditing",
                        RoutingStrategy.Bubble,
                        typeof(RoutedEventHandler),
                        typeof(DetailsTableRow));

        public event RoutedEventHandler CellSelected
        {
            add { AddHandler(CellSelectedEvent, value); }
            remove { RemoveHandler(CellSelectedEvent, value); }
        }

        private void RaiseCellSelected()
        {
            // Handlers are declared as RoutedEventHandler, so they must cast the args to
            // CellPointEventArgs to read the column. The column is the current colIndex, which is
            // stale when no cell could be selected.
            var args = new CellPointEventArgs(CellSelectedEvent)
            {
                ColumnIndex = this.colIndex
            };
            RaiseEvent(args);
        }

        public event RoutedEventHandler CellEditing
        {
            add { AddHandler(CellEditingEvent, value); }
            remove { RemoveHandler(CellEditingEvent, value); }
        }

        private void RaiseCellEditing()
        {
            var args = new CellPointEventArgs(CellEditingEvent)
            {
                ColumnIndex = this.colIndex
            };
            RaiseEvent(args);
        }

        /// <summary>
        /// Subscribing to SizeChanged here means size changes before the control has loaded raise
        /// no CellEditing event.
        /// </summary>
        private void DetailsTableRow_Loaded(object sender, RoutedEventArgs e)
        {
            // 背景色用グリッド初期化
            this.InitTemplateGrid();

            // イベント
            this.SizeChanged += this.DetailsTableRow_SizeChanged;
        }

        /// <summary>
        /// Detaches its own Loaded and Unloaded handlers, so the control does not run its setup
        /// again if it is loaded a second time.
        /// </summary>
        private void DetailsTableRow_Unloaded(object sender, RoutedEventArgs e)
        {
            // イベント解除
            this.SizeChanged -= this.DetailsTableRow_SizeChanged;
            this.Loaded -= this.DetailsTableRow_Loaded;
            this.Unloaded -= this.DetailsTableRow_Unloaded;

            // Setting these to null runs the property-changed handlers and raises
            // TableRowInfoChanged and TableRowDataChanged with a null new value.
            this.TableRowInfo = null;
            this.TableRowData = null;

            // 子要素のバインディングを削除
            Utility.WindowResouceHelper.RemoveChildsBindings<DependencyObject>(this);

            Utility.WindowResouceHelper.RemoveChildren(this);

            // Clears the inherited data context last, after the bindings and children have been
            // removed.
            this.DataContext = null;
        }

        private void DetailsTableRow_SizeChanged(object sender, SizeChangedEventArgs e)
        {
            // Each resize raises CellEditing with the current column index.
            RaiseCellEditing();
        }

        /// <summary>
        /// セルのクリックイベント処理
        /// </summary>
        private void PART_InputText_Click(object sender, RoutedEventArgs e)
        {
            // The clicked control is expected to carry its TableCellViewModel as DataContext.
            var selectedCellControl = sender as FrameworkElement;
            var cell = selectedCellControl.DataContext as TableCellViewModel;
            // Both flags are read before ClearCellSelected runs, because it resets IsSelected and
            // IsEditing on every cell.
            var isSelected = cell.IsSelected; // 元から選択されていたか
            var editing = cell.IsEditing; // 元から編集モードだったか

            // 先に全てのセルを未選択にする
            this.ClearSelectRowStyle();
            this.ClearCellSelected();

            // Clicking a non-inputtable cell leaves no cell selected but still raises
            // CellSelected, with the previous colIndex.
            if (CanInputCell(cell) == false)
            {
                this.RaiseCellSelected();
                return; // 入力不可セルの場合、この時点で終了
            }

            // クリックされたセルを選択する
            this.rowIndex = cell.SectionIndex;
            this.colIndex = cell.Column.ColumnIndex;

            // IsEditing is restored directly, without the InputControl refresh, so a cell that was
            // editing stays editing after the clear.
            cell.IsSelected = true;
            cell.IsEditing = editing;

            this.RaiseCellSelected();

            CreateSelectCellStyle(selectedCellControl);

            // A first click only selects the cell. A second click on the already selected,
            // non-editing cell switches it into edit mode.
            if (isSelected && !editing) // 選択済みで編集モードでなければ編集モードへ
            {
                SetCellEditingAndRefreshInputControl(cell, true);

                // Focusing is queued at Input priority so that it runs after the current click
                // handling and after queued higher-priority dispatcher work, such as layout of the
                // rebuilt input content.
                Application.Current.Dispatcher.BeginInvoke(new Action(() =>
                {
                    SetFocusOnChildWhenReady(selectedCellControl as Control);
                }), DispatcherPriority.Input, null);
            }
            else
            {
                // Only a plain selection updates the restore point; entering edit mode leaves
                // preRowIndex/preColIndex as they were.
                this.preRowIndex = this.rowIndex;
                this.preColIndex = this.colIndex;
            }
        }


        /// <summary>
        /// セルのキー押下イベント処理
        /// </summary>
        private void PART_InputText_PreviewKeyDown(object sender, KeyEventArgs e)
        {
        }

        /// <summary>
        /// セルのフォーカスチェンジイベント処理
        /// </summary>
        private void PART_InputText_IsKeyboardFocusWithinChanged(object sender, DependencyPropertyChangedEventArgs e)
        {
            // Acts only when keyboard focus leaves the cell. If the newly focused element is a
            // Control whose logical parent is a Popup, such as an open drop-down, the cell stays
            // in edit mode. Otherwise editing ends, subject to the freeze rule in
            // SetCellEditingAndRefreshInputControl.
            if ((bool)e.NewValue)
                return;

            var focused = Keyboard.FocusedElement as Control;
            var vm = (sender as FrameworkElement).DataContext as TableCellViewModel;

            // Popupにフォーカスが移っている場合は無視する
            if (focused != null && focused.Parent is Popup)
                return;

            SetCellEditingAndRefreshInputControl(vm, false);
        }

        private void InitTemplateGrid()
        {
            // Without header information there is no layout to build, so the grid is left
            // untouched.
            if (this.TableRowInfo == null)
                return;

            if (this.rowViewModel == null)
            {
                // The data row is preferred so that selection flags land on the data cells, not on
                // the shared header cells.
                this.rowViewModel = (this.TableRowData != null) ? this.TableRowData : this.TableRowInfo;
            }

            // The Grid is the first panel with IsItemsHost under CustomItemsControl; later calls
            // reuse it.
            if (this.tempGrid == null)
            {
                var itemsPresenter = this.CustomItemsControl;
                if (itemsPresenter != null)
                {
                    this.tempGrid = FindPanelForInternal(itemsPresenter) as Grid;
                }
            }

            // Width is the sum of section-0 column widths. For example, cells of 40 and 60 pixels
            // in section 0 give a 100-pixel grid, and cells of other sections are counted as 0.
            this.tempGrid.MinHeight = this.TableRowInfo.TableRowLayout.RowHeight;
            this.tempGrid.Width =
                this.TableRowInfo.TableCells.Sum(cell =>
                    cell.SectionIndex == 0 ? cell.ColumnWidth : 0);

            this.tempGrid.RowDefinitions.Clear();
            // Exactly two sections give two equal star rows, each half the height. Any other
            // SectionCount gives a single row.
            if (this.TableRowInfo.TableRowLayout.SectionCount == 2)
            {
                // 行
                var rowDef1 = new RowDefinition();
                rowDef1.Height = new GridLength(0.5, GridUnitType.Star);
                this.tempGrid.RowDefinitions.Add(rowDef1);

                var rowDef2 = new RowDefinition();
                rowDef2.Height = new GridLength(0.5, GridUnitType.Star);
                this.tempGrid.RowDefinitions.Add(rowDef2);
            }
            else
            {
                // 行
                var rowDef1 = new RowDefinition();
                this.tempGrid.RowDefinitions.Add(rowDef1);
            }

            this.tempGrid.ColumnDefinitions.Clear();

            // 列
            foreach (var tblCell in
                this.TableRowInfo.TableCells
                .Where(cell => cell.SectionIndex == 0)
                .OrderBy(col => col.Column.ColumnIndex).ToList())
            {
                // One pixel-width column per section-0 cell, ordered by ColumnIndex, so the grid
                // column index matches Column.ColumnIndex. After the columns, CreateSelectRowStyle
                // clears every cell selection and redraws the row adorner.
                var colDef = new ColumnDefinition();
                colDef.Width = new GridLength(tblCell.ColumnWidth, GridUnitType.Pixel);
                this.tempGrid.ColumnDefinitions.Add(colDef);
            }

            // 選択行スタイルを作成する
            this.CreateSelectRowStyle();
        }

        private bool SetCellSelected()
        {
            // Finds the cell at the cursor. SingleOrDefault throws if two cells share the same
            // section and column.
            var target = this.rowViewModel.TableCells.SingleOrDefault(cell =>
                cell.SectionIndex == this.rowIndex && cell.Column.ColumnIndex == this.colIndex);

            if (target == null)
                return false;

            // The event is raised before the cell is flagged as selected, with colIndex already
            // pointing at the new column.
            this.RaiseCellSelected();

            target.IsSelected = true;
            target.IsEditing = false;

            // Every Button whose DataContext is the target cell gets the cell adorner and keyboard
            // focus; the last one found keeps the focus.
            foreach (UIElement child in this.tempGrid.Children)
            {
                var selectedCellControl = FindContentForInternal(child);
                if (selectedCellControl != null && selectedCellControl.DataContext == target)
                {
                    CreateSelectCellStyle(selectedCellControl);
                    Keyboard.Focus(selectedCellControl);
                }
            }

            return true;
        }

        /// <summary>
        /// セルをフォーカスして、入力コントロール切り替え
        /// </summary>
        /// <param name="cvm"></param>
        /// <param name="newValue"></param>
        private void SetCellEditingAndRefreshInputControl(TableCellViewModel cvm, bool newValue)
        {
            // フリーズ設定あり＆テーブル行とセル内部が一緒なら、編集モード変更しない
            // （表示固有テーブル行のチェックボックスの不具合対応）
            if (this.IsFreeze && cvm.IsEditing)
            {
                // Freeze rule: on a frozen data row, a cell that is editing and still selected
                // keeps its editing state. ClearCellSelected clears IsSelected before calling
                // this, so that path still ends editing, while a focus loss on the selected cell
                // does not.
                var isEquals = false;
                if (this.TableRowData != null)
                {
                    foreach (var cell in this.TableRowData.TableCells)
                    {
                        if (cell.IsSelected && cell == cvm)
                        {
                            isEquals = true;
                            break;
                        }
                    }
                }
                if (isEquals)
                    return;
            }

            // No change means no control rebuild.
            if (cvm.IsEditing == newValue)
                return;

            cvm.IsEditing = newValue;

            // セル要素再生成
            var control = cvm.InputControl;
            // Reassigning the same control through null makes InputControl change twice, which the
            // rebuild of the cell element depends on. After this the new IsEditing state takes
            // effect.
            cvm.InputControl = null;
            cvm.InputControl = control;
        }

        private void ClearCellSelected()
        {
            // Reads the properties directly instead of rowViewModel, so it also works before
            // InitTemplateGrid has picked one.
            var tblRowVm = (this.TableRowData != null) ? this.TableRowData : this.TableRowInfo;
            if (tblRowVm == null)
                return;

            // Every cell is deselected and taken out of edit mode. Because IsSelected is cleared
            // first, the freeze rule never keeps a cell editing here.
            foreach (var cell in tblRowVm.TableCells)
            {
                cell.IsSelected = false;
                SetCellEditingAndRefreshInputControl(cell, false);
            }

            // Removes the cell adorner from the first Button under each grid child.
            foreach (UIElement child in this.tempGrid.Children)
            {
                var selectedCellControl = FindContentForInternal(child);
                if (selectedCellControl != null)
                {
                    ClearSelectCellStyle(selectedCellControl);
                }
            }
        }

        /// <summary>
        /// 行選択の背景を作る
        /// </summary>
        private void CreateSelectRowStyle()
        {
            // Clearing first stops adorners from stacking when the grid is rebuilt repeatedly.
            this.ClearCellSelected();
            this.ClearSelectRowStyle();

            if (this.IsSelected)
            {
                var adorner = new SelectRowAdorner(this);
                // The adorner ignores hit testing so that clicks still reach the cells beneath it.
                adorner.IsHitTestVisible = false;

                var adornerLayer = AdornerLayer.GetAdornerLayer(this);
                adornerLayer.Add(adorner);
            }

            // Copies the row's selection state to both view models so that bindings on them follow
            // the control.
            if (this.TableRowInfo != null)
                this.TableRowInfo.IsSelected = this.IsSelected;

            if (this.TableRowData != null)
                this.TableRowData.IsSelected = this.IsSelected;
        }

        /// <summary>
        /// 行選択の背景を消す
        /// </summary>
        private void ClearSelectRowStyle()
        {
            // Only adorners of type SelectRowAdorner are removed; other adorners on the row
            // remain.
            var oldAdornerLayer = AdornerLayer.GetAdornerLayer(this);
            if (oldAdornerLayer != null)
            {
                var oldAdorners = oldAdornerLayer.GetAdorners(this);
                if (oldAdorners != null)
                {
                    foreach (var adorner in oldAdorners)
                    {
                        if (typeof(SelectRowAdorner).IsAssignableFrom(adorner.GetType()))
                        {
                            // ２重に行スタイルを作成すると行スタイル除去時に２レイヤ目が残ったままとなる
                            // →２重作成ロジックを直したが、念のためこのまま
                            oldAdornerLayer.Remove(adorner);
                        }
                    }
                }
            }
        }

        /// <summary>
        /// セル選択の背景を作る
        /// </summary>
        private static void CreateSelectCellStyle(UIElement cell)
        {
            // Removes any existing cell adorner first so that a repeated selection never shows
            // two.
            ClearSelectCellStyle(cell);

            var adorner = new SelectCellAdorner(cell);
            // Not hit-testable, so the adorned Button still receives the click that enters edit
            // mode.
            adorner.IsHitTestVisible = false;

            var adornerLayer = AdornerLayer.GetAdornerLayer(cell);
            if (adornerLayer != null)
            {
                adornerLayer.Add(adorner);
            }
        }

        /// <summary>
        /// セル選択の背景を消す
        /// </summary>
        private static void ClearSelectCellStyle(UIElement cell)
        {
            var oldAdornerLayer = AdornerLayer.GetAdornerLayer(cell);
            if (oldAdornerLayer != null)
            {
                var oldAdorners = oldAdornerLayer.GetAdorners(cell);
                if (oldAdorners != null)
                {
                    foreach (var adorner in oldAdorners)
                    {
                        if (typeof(SelectCellAdorner).IsAssignableFrom(adorner.GetType()))
                        {
                            oldAdornerLayer.Remove(adorner);
                        }
                    }
                }
            }
        }

        /// <summary>
        /// 次位置更新
        /// </summary>
        /// <returns></returns>
        private bool MoveNextIndex()
        {
            // Steps in column order: down through the sections, then to the top of the next
            // column. With 2 sections and 3 columns: (0,0) → (1,0) → (0,1) … (1,2), then false.
            if (this.rowIndex < this.tempGrid.RowDefinitions.Count - 1)
            {
                this.rowIndex++;
            }
            else if (this.colIndex < this.tempGrid.ColumnDefinitions.Count - 1)
            {
                this.rowIndex = 0;
                this.colIndex++;
            }
            else
            {
                return false;
            }
            return true;
        }

        /// <summary>
        /// 前位置更新
        /// </summary>
        /// <returns></returns>
        private bool MovePreviousIndex()
        {
            // Reverse of MoveNextIndex: up through the sections, then to the previous column. With
            // 2 sections, (0,1) becomes (1,0). With one section, only the column decreases.
            if (this.rowIndex > 0)
            {
                this.rowIndex--;
            }
            else if (this.colIndex > 0)
            {
                // The row is raised by one step only, which for two sections lands on the bottom
                // section of the previous column.
                if (this.rowIndex < this.tempGrid.RowDefinitions.Count - 1)
                {
                    this.rowIndex++;
                }
                this.colIndex--;
            }
            else
            {
                return false;
            }
            return true;
        }

        /// <summary>
        /// 列方向左位置更新
        /// </summary>
        /// <returns></returns>
        private bool MoveLeftIndex()
        {
            // Changes only the column; the section stays the same.
            if (this.colIndex <= 0) return false;

            this.colIndex--;

            return true;
        }

        /// <summary>
        /// 列方向右位置更新
        /// </summary>
        /// <returns></returns>
        private bool MoveRightIndex()
        {
            // The upper bound comes from the grid's column definitions, which match the section-0
            // cells.
            if (this.colIndex >= this.tempGrid.ColumnDefinitions.Count - 1) return false;

            this.colIndex++;

            return true;
        }

        /// <summary>
        /// 行方向上位置更新
        /// </summary>
        /// <returns></returns>
        private bool MoveUpIndex()
        {
            // Already in the top section: nothing moves.
            if (this.rowIndex == 0) return false;

            this.rowIndex--;

            return true;
        }

        /// <summary>
        /// 行方向下位置更新
        /// </summary>
        /// <returns></returns>
        private bool MoveDownIndex()
        {
            // The bound comes from the grid's row definitions, so a single-section row never moves
            // down.
            if (this.rowIndex >= this.tempGrid.RowDefinitions.Count - 1) return false;

            this.rowIndex++;

            return true;
        }

        /// <summary>
        /// アイテムをホストしているパネルを探す
        /// </summary>
        /// <param name="item"></param>
        /// <returns></returns>
        private static Panel FindPanelForInternal(DependencyObject item)
        {
            // Depth-first search that tests each child before descending into it, and returns the
            // first panel with IsItemsHost.
            for (var i = 0; i < System.Windows.Media.VisualTreeHelper.GetChildrenCount(item); i++)
            {
                var panel = System.Windows.Media.VisualTreeHelper.GetChild(item, i) as Panel;
                if (panel != null && panel.IsItemsHost)
                    return panel;

                panel = FindPanelForInternal(System.Windows.Media.VisualTreeHelper.GetChild(item, i));
                if (panel != null)
                    return panel;
            }
            return null;
        }

        /// <summary>
        /// フォーカスを設定できるコントロールを探す。
        /// </summary>
        /// <param name="item"></param>
        /// <returns></returns>
        private static Button FindContentForInternal(DependencyObject item)
        {
            // Returns the first Button in depth-first order. Cell controls are Buttons, so this
            // finds the cell control inside one grid child.
            for (var i = 0; i < System.Windows.Media.VisualTreeHelper.GetChildrenCount(item); i++)
            {
                var cell = System.Windows.Media.VisualTreeHelper.GetChild(item, i) as Button;
                if (cell != null)
                    return cell;

                cell = FindContentForInternal(System.Windows.Media.VisualTreeHelper.GetChild(item, i));
                if (cell != null)
                    return cell;
            }
            return null;
        }

        /// <summary>
        /// アジャストテキストを探す。
        /// </summary>
        /// <param name="item"></param>
        /// <returns></returns>
        private static AdjustText FindAdjustTextForInternal(DependencyObject item)
        {
            // Same depth-first search as FindContentForInternal, looking for an AdjustText
            // instead.
            for (var i = 0; i < System.Windows.Media.VisualTreeHelper.GetChildrenCount(item); i++)
            {
                var adjustText = System.Windows.Media.VisualTreeHelper.GetChild(item, i) as AdjustText;
                if (adjustText != null)
                    return adjustText;

                adjustText = FindAdjustTextForInternal(System.Windows.Media.VisualTreeHelper.GetChild(item, i));
                if (adjustText != null)
                    return adjustText;
            }
            return null;
        }

        #region フォーカス

        #region IsFocusWhenReady attached property

        #region Attached Handling

        /// <summary>
        /// 対象依存関係プロパティ
        /// </summary>
        public static readonly DependencyProperty IsFocusWhenReadyProperty =
            DependencyProperty.RegisterAttached(
                                                "IsFocusWhenReady",
                                                typeof(bool),
                                                typeof(DetailsTableRow),
                                                new UIPropertyMetadata(false, (d, e) => { }));

        /// <summary>
        /// 対象依存関係プロパティを取得
        /// </summary>
        /// <param name="obj"></param>
        /// <returns></returns>
        public static bool GetIsFocusWhenReady(DependencyObject obj)
        {
            return (bool)obj.GetValue(IsFocusWhenReadyProperty);
        }

        /// <summary>
        /// 対象依存関係プロパティを設定
        /// </summary>
        /// <param name="obj"></param>
        /// <param name="value"></param>
        public static void SetIsFocusWhenReady(DependencyObject obj, bool value)
        {
            obj.SetValue(IsFocusWhenReadyProperty, value);
        }

        #endregion Attached Handling

        #endregion IsFocusWhenReady attached property

        #region Focus Control Methods

        /// <summary>
        /// フォーカスを与える
        /// </summary>
        /// <param name="origin"></param>
        private static void SetFocusOnChildWhenReady(Control origin)
        {
            // Focus goes to the first element inside the cell template's placeholder that has
            // IsFocusWhenReady set. Nothing happens if the placeholder or such an element is
            // missing.
            var contentPresenter = FindContentPresenter(origin);
            if (contentPresenter == null)
                return;

            var focusReadyTarget = FindFocusReadyTarget(contentPresenter);
            if (focusReadyTarget == null)
                return;

            focusReadyTarget.Focus();
        }

        /// <summary>
        /// テンプレート内のコンテンツプレゼンタを取得
        /// </summary>
        /// <param name="target"></param>
        /// <returns></returns>
        private static ContentPresenter FindContentPresenter(Control target)
        {
            // The named part "ControlPlaceHolder" is looked up in the control's own template; a
            // control without a template has none.
            if (target.Template == null)
                return null;

            return target.Template.FindName("ControlPlaceHolder", target) as ContentPresenter;
        }

        /// <summary>
        /// フォーカスを与えることが出来るコントロールを再帰的に探す。
        /// </summary>
        /// <param name="target"></param>
        /// <returns></returns>
        private static FrameworkElement FindFocusReadyTarget(FrameworkElement target)
        {
            // Children that are not FrameworkElements arrive here as null through the as-cast and
            // are skipped.
            if (target == null)
                return null;

            if (GetIsFocusWhenReady(target))
                return target;

            var children = VisualTreeHelper.GetChildrenCount(target);
            if (children == 0)
                return null;

            for (int i = 0; i < children; i++)
            {
                // Depth-first: the first flagged element in child order wins, and the search stops
                // there.
                var foundChild = FindFocusReadyTarget(VisualTreeHelper.GetChild(target, i) as FrameworkElement);
                if (foundChild != null)
                {
                    return foundChild;
                }
            }

            return null;
        }

        #endregion Focus Control Methods

        #endregion
    }
}
