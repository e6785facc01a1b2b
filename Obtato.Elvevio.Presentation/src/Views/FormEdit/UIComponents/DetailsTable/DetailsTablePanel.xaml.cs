/*
 * Lays out a table made of a header row, item rows and an optional footer row. It sizes the
 * surrounding border from the table layout view model and draws cell lines through adorners.
 * Changes to the four dependency properties are raised again as bubbling routed events, and
 * TableInfo and IsFullLayout changes also rebuild parts of the layout once the control is loaded.
 * Public selection methods find a row control by index through RowControls, which rebuilds the row
 * list on every read, and store that row in currentRow so that later Move calls act on it. Cell
 * selection and editing events from the rows update the current position, raise RowSelected or
 * RowEditing, and switch between the grid-line and edit-line adorners.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics.CodeAnalysis;
using System.Linq;
using System.Windows;
using System.Windows.Controls;

using System.Windows.Documents;
using System.Windows.Media;

using Obtato.Elvevio.Presentation.UIComponents.Temp.RichBorder;
using Obtato.Elvevio.Presentation.ViewModels.FormEdit.Common.UIComponents;
using Obtato.Elvevio.Presentation.Utility;

namespace Obtato.Elvevio.Presentation.Views.FormEdit.UIComponents.DetailsTable {
    /// <summary>
    /// DetailsTablePanel.xaml の相互作用ロジック
    /// </summary>
    public sealed partial class DetailsTablePanel : UserControl {
        #region Private Method Member

        /// <summary>
        /// テンプレート化されたグリッド
        /// </summary>
        private Grid tempGrid;

        /// <summary>
        /// 行コントロールのリスト
        /// </summary>
        private List<DetailsTableRow> rowControlList;

        /// <summary>
        /// Row that the Move methods and ResetCurrentCell act on. It is set by SelectStartCell,
        /// SelectLastCell, SelectTopCell, SelectBottomCell, IsCellSelected and both cell event
        /// handlers, so one of these must run before any Move call, or the call dereferences null.
        /// </summary>
        private DetailsTableRow currentRow;

        /// <summary>
        /// Row and column of the last selected or edited cell, taken from the row's RowIndex and
        /// the event's ColumnIndex. Both stay -1 until a cell event arrives. colIndex is what
        /// MoveCellToUp and MoveCellToDown pass on, and both values are reported by RowSelected.
        /// </summary>
        private Int32 rowIndex = -1;
        private Int32 colIndex = -1;

        #endregion

        /// <summary>
        /// コンストラクタ
        /// </summary>
        public DetailsTablePanel() {
            this.InitializeComponent();

            // Both handlers are removed in the Unloaded handler, so after the first unload neither
            // runs again for this instance.
            this.Loaded += DetailsTablePanel_Loaded;
            this.Unloaded += DetailsTablePanel_Unloaded;
        }

        #region ViewModel

        /// <summary>
        /// テーブルレイアウト情報を取得もしくは設定する依存関係プロパティ
        /// </summary>
        public static readonly DependencyProperty TableInfoProperty =
            DependencyProperty.Register("TableInfo",
            typeof(TableViewModel),
            typeof(DetailsTablePanel),
            new FrameworkPropertyMetadata(
                (TableViewModel)null,
                (PropertyChangedCallback)OnTableInfoChanged));

        /// <summary>
        /// テーブルレイアウト情報を取得もしくは設定します。
        /// </summary>
        public TableViewModel TableInfo {
            get { return (TableViewModel)GetValue(TableInfoProperty); }
            set { SetValue(TableInfoProperty, value); }
        }

        /// <summary>
        /// テーブルレイアウト情報が変更されたときの動作です。
        /// </summary>
        /// <param name="sender">イベント発生源となるオブジェクトのインスタンス</param>
        /// <param name="args">イベント データが格納されているイベント オブジェクトのインスタンス</param>
        private static void OnTableInfoChanged(DependencyObject sender, DependencyPropertyChangedEventArgs args) {
            var control = (DetailsTablePanel)sender;
            // Grid row definitions are rebuilt here only after load. Before load, InitTableControl
            // from the Loaded handler does it instead.
            if (control.IsLoaded) {
                // Only the item grid's row definitions follow the new TableInfo here. Border size
                // and line adorners are updated by InitTableControl or by the cell event handlers.
                control.TemplateGridInit();
            }

            // Wraps the old and new values in routed args so that TableInfoChanged bubbles to
            // ancestors. This happens whether or not the control is loaded.
            var newArgs = new RoutedPropertyChangedEventArgs<TableViewModel>(
                  (TableViewModel)args.OldValue, (TableViewModel)args.NewValue, TableInfoChangedEvent);

            control.OnTableInfoChanged(newArgs);
        }


        /// <summary>
        /// Bubbling routed event raised after every TableInfo change, carrying the old and new view
        /// models.
        /// </summary>
        public static readonly RoutedEvent TableInfoChangedEvent = EventManager.RegisterRoutedEvent(
            "TableInfoChanged", RoutingStrategy.Bubble, typeof(RoutedPropertyChangedEventHandler<TableViewModel>), typeof(DetailsTablePanel));

        /// <summary>
        /// テーブルレイアウト情報が変更されたときに発生します。
        /// </summary>
        public event RoutedPropertyChangedEventHandler<TableViewModel> TableInfoChanged {
            add { AddHandler(TableInfoChangedEvent, value); }
            remove { RemoveHandler(TableInfoChangedEvent, value); }
        }

        /// <summary>
        /// TableInfoChangedイベントを発火させます
        /// </summary>
        /// <param name="args">ルーティングイベントの情報</param>
        private void OnTableInfoChanged(RoutedPropertyChangedEventArgs<TableViewModel> args) {
            RaiseEvent(args);
        }

        /// <summary>
        /// 明細行を取得もしくは設定する依存関係プロパティ
        /// </summary>
        public static readonly DependencyProperty ItemRowsProperty =
            DependencyProperty.Register("ItemRows",
            typeof(IEnumerable<TableItemRowViewModel>),
            typeof(DetailsTablePanel),
            new FrameworkPropertyMetadata(
                (IEnumerable<TableItemRowViewModel>)null,
                (PropertyChangedCallback)OnItemRowsChanged));

        /// <summary>
        /// 明細行を取得もしくは設定します。
        /// </summary>
        public IEnumerable<TableItemRowViewModel> ItemRows {
            get { return (IEnumerable<TableItemRowViewModel>)GetValue(ItemRowsProperty); }
            set { SetValue(ItemRowsProperty, value); }
        }

        /// <summary>
        /// 明細行が変更されたときの動作です。
        /// </summary>
        /// <param name="sender">イベント発生源となるオブジェクトのインスタンス</param>
        /// <param name="args">イベント データが格納されているイベント オブジェクトのインスタンス</param>
        private static void OnItemRowsChanged(DependencyObject sender, DependencyPropertyChangedEventArgs args) {
            var control = (DetailsTablePanel)sender;

            // An ItemRows change only raises the event. Grid row definitions are recounted from
            // ItemRows only when TemplateGridInit next runs, on load or on a TableInfo change.
            var newArgs = new RoutedPropertyChangedEventArgs<IEnumerable<TableItemRowViewModel>>(
                  (IEnumerable<TableItemRowViewModel>)args.OldValue, (IEnumerable<TableItemRowViewModel>)args.NewValue, ItemRowsChangedEvent);

            control.OnItemRowsChanged(newArgs);
        }

        /// <summary>
        /// Bubbling routed event raised after every ItemRows change, carrying the old and new
        /// sequences.
        /// </summary>
        public static readonly RoutedEvent ItemRowsChangedEvent = EventManager.RegisterRoutedEvent(
            "ItemRowsChanged", RoutingStrategy.Bubble, typeof(RoutedPropertyChangedEventHandler<IEnumerable<TableItemRowViewModel>>), typeof(DetailsTablePanel));

        /// <summary>
        /// 明細行が変更されたときに発生します。
        /// </summary>
        public event RoutedPropertyChangedEventHandler<IEnumerable<TableItemRowViewModel>> ItemRowsChanged {
            add { AddHandler(ItemRowsChangedEvent, value); }
            remove { RemoveHandler(ItemRowsChangedEvent, value); }
        }

        /// <summary>
        /// ItemRowsChangedイベントを発火させます
        /// </summary>
        /// <param name="args">ルーティングイベントの情報</param>
        private void OnItemRowsChanged(RoutedPropertyChangedEventArgs<IEnumerable<TableItemRowViewModel>> args) {
            RaiseEvent(args);
        }

        #endregion

        #region IsFullLayout

        /// <summary>
        /// フルレイアウト対応を取得もしくは設定する依存関係プロパティ
        /// </summary>
        public static readonly DependencyProperty IsFullLayoutProperty =
            DependencyProperty.Register("IsFullLayout",
            typeof(Boolean),
            typeof(DetailsTablePanel),
            new FrameworkPropertyMetadata(
                true,
                (PropertyChangedCallback)OnIsFullLayoutChanged));

        /// <summary>
        /// フルレイアウト対応を取得もしくは設定します。
        /// </summary>
        public Boolean IsFullLayout {
            get { return (Boolean)GetValue(IsFullLayoutProperty); }
            set { SetValue(IsFullLayoutProperty, value); }
        }

        /// <summary>
        /// フルレイアウト対応が変更されたときの動作です。
        /// </summary>
        /// <param name="sender">イベント発生源となるオブジェクトのインスタンス</param>
        /// <param name="args">イベント データが格納されているイベント オブジェクトのインスタンス</param>
        private static void OnIsFullLayoutChanged(DependencyObject sender, DependencyPropertyChangedEventArgs args) {
            var control = (DetailsTablePanel)sender;

            // Layout work happens only after load. Before that, the Loaded handler builds
            // everything with the current value.
            if (control.IsLoaded) {
                if (control.rowControlList != null) {
                    // Pushes the new value to each row in the cached list, which holds the rows
                    // collected by the last read of RowControls. Rows added to the tree since then
                    // are not touched here.
                    control.rowControlList.ForEach(c => { c.IsFullLayout = (Boolean)args.NewValue; });
                }

                // Rebuilds the table so that RichBorderResize sets or clears the edge styles for
                // the new value and CreateGridLine decides whether to add the line adorner.
                control.InitTableControl();
            }

            var newArgs = new RoutedPropertyChangedEventArgs<Boolean>(
                  (Boolean)args.OldValue, (Boolean)args.NewValue, IsFullLayoutChangedEvent);

            control.OnIsFullLayoutChanged(newArgs);
        }

        /// <summary>
        /// Bubbling routed event raised after every IsFullLayout change, carrying the old and new
        /// flags.
        /// </summary>
        public static readonly RoutedEvent IsFullLayoutChangedEvent = EventManager.RegisterRoutedEvent(
            "IsFullLayoutChanged", RoutingStrategy.Bubble, typeof(RoutedPropertyChangedEventHandler<Boolean>), typeof(DetailsTablePanel));

        /// <summary>
        /// フルレイアウト対応が変更されたときに発生します。
        /// </summary>
        public event RoutedPropertyChangedEventHandler<Boolean> IsFullLayoutChanged {
            add { AddHandler(IsFullLayoutChangedEvent, value); }
            remove { RemoveHandler(IsFullLayoutChangedEvent, value); }
        }

        /// <summary>
        /// IsFullLayoutChangedイベントを発火させます
        /// </summary>
        /// <param name="args">ルーティングイベントの情報</param>
        private void OnIsFullLayoutChanged(RoutedPropertyChangedEventArgs<Boolean> args) {
            RaiseEvent(args);
        }

        #endregion

        #region UIComponentsProperty

        /// <summary>
        /// 行コントロールリストを生成して取得します
        /// </summary>
        public List<DetailsTableRow> RowControls {
            // Each read clears and refills the list from the visual tree and returns the same list
            // instance. The header is at index 0, the item rows follow in grid child order, and
            // the footer comes last when shown. Example: two item rows with a footer give four
            // entries, with the footer at index 3. Reading it requires TableInfo to be set.
            get {
                this.SetRowControl();
                return this.rowControlList;
            }
        }

        #endregion

        #region IsFreeze

        /// <summary>
        /// 列固定を取得もしくは設定する依存関係プロパティ
        /// </summary>
        public static readonly DependencyProperty IsFreezeProperty =
            DependencyProperty.Register("IsFreeze",
            typeof(Boolean),
            typeof(DetailsTablePanel),
            new FrameworkPropertyMetadata(
                true,
                (PropertyChangedCallback)OnIsFreezeChanged));

        /// <summary>
        /// 列固定を取得もしくは設定します。
        /// </summary>
        public Boolean IsFreeze {
            get { return (Boolean)GetValue(IsFreezeProperty); }
            set { SetValue(IsFreezeProperty, value); }
        }

        /// <summary>
        /// 列固定が変更されたときの動作です。
        /// </summary>
        /// <param name="sender">イベント発生源となるオブジェクトのインスタンス</param>
        /// <param name="args">イベント データが格納されているイベント オブジェクトのインスタンス</param>
        private static void OnIsFreezeChanged(DependencyObject sender, DependencyPropertyChangedEventArgs args) {
            // An IsFreeze change only raises the event; this control does not otherwise read the
            // value.
            var control = (DetailsTablePanel)sender;

            var newArgs = new RoutedPropertyChangedEventArgs<Boolean>(
                  (Boolean)args.OldValue, (Boolean)args.NewValue, IsFreezeChangedEvent);

            control.OnIsFreezeChanged(newArgs);
        }

        /// <summary>
        /// Bubbling routed event raised after every IsFreeze change, carrying the old and new
        /// flags.
        /// </summary>
        public static readonly RoutedEvent IsFreezeChangedEvent = EventManager.RegisterRoutedEvent(
            "IsFreezeChanged", RoutingStrategy.Bubble, typeof(RoutedPropertyChangedEventHandler<Boolean>), typeof(DetailsTablePanel));

        /// <summary>
        /// 列固定が変更されたときに発生します。
        /// </summary>
        public event RoutedPropertyChangedEventHandler<Boolean> IsFreezeChanged {
            add { AddHandler(IsFreezeChangedEvent, value); }
            remove { RemoveHandler(IsFreezeChangedEvent, value); }
        }

        /// <summary>
        /// IsFreezeChangedイベントを発火させます
        /// </summary>
        /// <param name="args">ルーティングイベントの情報</param>
        private void OnIsFreezeChanged(RoutedPropertyChangedEventArgs<Boolean> args) {
            RaiseEvent(args);
        }

        #endregion

        #region PublicMethod

        /// <summary>
        /// セル選択の最初のセルを選択します
        /// </summary>
        /// <param name="index">行インデックス。0はヘッダ、1はアイテム行、2はフッタです</param>
        /// <returns>選択に成功した場合はtrue、失敗した場合はfalse</returns>
        public Boolean SelectStartCell(Int32 index) {
            // RowControls rebuilds the list before indexing it. An index outside the list makes
            // the List indexer throw ArgumentOutOfRangeException. The chosen row becomes the
            // target of later Move calls.
            this.currentRow = RowControls[index];
            return this.currentRow.SelectStartCell();
        }

        /// <summary>
        /// セル選択の最後のセルを選択します
        /// </summary>
        /// <param name="index">行インデックス。0はヘッダ、1はアイテム行、2はフッタです</param>
        /// <returns>選択に成功した場合はtrue、失敗した場合はfalse</returns>
        public Boolean SelectLastCell(Int32 index) {
            // Same lookup as SelectStartCell; the row found also becomes currentRow.
            this.currentRow = RowControls[index];
            return this.currentRow.SelectLastCell();
        }

        /// <summary>
        /// 左上から指定した行の列からセル選択の開始位置を探し、選択します
        /// </summary>
        /// <param name="rowIndex">行インデックス。0はヘッダ、1はアイテム行、2はフッタです</param>
        /// <param name="colIndex">列インデックス</param>
        /// <returns>選択に成功した場合はtrue、失敗した場合はfalse</returns>
        public Boolean SelectTopCell(Int32 rowIndex, Int32 colIndex) {
            // Rebuilds the list, makes the indexed row current and passes the column on to that
            // row. The colIndex field is left unchanged.
            this.currentRow = RowControls[rowIndex];
            return this.currentRow.SelectCellFromTop(colIndex);
        }

        /// <summary>
        /// 左下から指定した行の列からセル選択の開始位置を探し、選択します
        /// </summary>
        /// <param name="rowIndex">行インデックス。0はヘッダ、1はアイテム行、2はフッタです</param>
        /// <param name="colIndex">列インデックス</param>
        /// <returns>選択に成功した場合はtrue、失敗した場合はfalse</returns>
        public Boolean SelectBottomCell(Int32 rowIndex, Int32 colIndex) {
            // Same lookup as SelectTopCell, but the row searches from the bottom.
            this.currentRow = RowControls[rowIndex];
            return this.currentRow.SelectellFromBottom(colIndex);
        }

        /// <summary>
        /// 次の編集可能なセルを選択します
        /// </summary>
        /// <returns>編集可能なセルが存在した場合はtrue、存在しない場合はfalse</returns>
        public Boolean MoveCellToNext() {
            // Acts only within currentRow, the row chosen by the last Select call, IsCellSelected
            // call or cell event.
            return this.currentRow.SelectNextCell();
        }

        /// <summary>
        /// 前の編集可能なセルを選択します
        /// </summary>
        /// <returns>編集可能なセルが存在した場合はtrue、存在しない場合はfalse</returns>
        public Boolean MoveCellToPrevious() {
            return this.currentRow.SelectPreviousCell();
        }

        /// <summary>
        /// 現在の列から上の編集可能なセルを選択します
        /// </summary>
        /// <returns>編集可能なセルが存在した場合はtrue、存在しない場合はfalse</returns>
        public Boolean MoveCellToUp() {
            // Passes the column stored by the last cell event, not one given to SelectTopCell or
            // SelectBottomCell. The value is -1 if no cell event has arrived yet.
            return this.currentRow.SelectCellToUp(colIndex);
        }

        /// <summary>
        /// 現在の列から下の編集可能なセルを選択します
        /// </summary>
        /// <returns>編集可能なセルが存在した場合はtrue、存在しない場合はfalse</returns>
        public Boolean MoveCellToDown() {
            return this.currentRow.SelectCellToDown(colIndex);
        }

        /// <summary>
        /// 左の編集可能なセルを選択します
        /// </summary>
        /// <returns>編集可能なセルが存在した場合はtrue、存在しない場合はfalse</returns>
        public Boolean MoveCellToLeft() {
            return this.currentRow.SelectCellToLeft();
        }

        /// <summary>
        /// 右の編集可能なセルを選択します
        /// </summary>
        /// <returns>編集可能なセルが存在した場合はtrue、存在しない場合はfalse</returns>
        public Boolean MoveCellToRight() {
            return this.currentRow.SelectCellToRight();
        }

        /// <summary>
        /// 現在選択されているセルの選択を解除します
        /// </summary>
        /// <param name="index">行インデックス。0はヘッダ、1はアイテム行、2はフッタです</param>
        public void ClearSelectCell(Int32 index) {
            // Uses the cached list without rebuilding it. A null list or an out-of-range index is
            // ignored silently, whereas the Select methods throw in that case.
            if (rowControlList != null) {
                if (index >= 0 && index < rowControlList.Count) {
                    this.rowControlList[index].ClearSelectCell();
                }
            }
        }

        /// <summary>
        /// 現在選択されているセルのIsCellSelectedプロパティをFalseに設定します
        /// </summary>
        public void ResetCurrentCell() {
            // Acts on currentRow, so a row must have been chosen first.
            this.currentRow.ResetCurrentCell();
        }

        /// <summary>
        /// セルが選択されているかどうかを返します
        /// </summary>
        /// <param name="index">行インデックス。0はヘッダ、1はアイテム行、2はフッタです</param>
        /// <returns>選択されているセルがある場合はTrue、選択されているセルがない場合はFalse</returns>
        public Boolean IsCellSelected(Int32 index) {
            // Besides answering, this replaces currentRow, so a query also redirects later Move
            // calls to this row.
            this.currentRow = RowControls[index];
            return this.currentRow.IsCellSelected();
        }
        #endregion

        #region ImplementEvent

        /// <summary>
        /// Bubbling routed event raised from PART_ItemRow_CellSelected with RowPointEventArgs that
        /// carry the row and column of the selected cell.
        /// </summary>
        public static RoutedEvent RowSelectedEvent = EventManager.RegisterRoutedEvent(
            "RowSelected", RoutingStrategy.Bubble, typeof(RoutedEventHandler), typeof(DetailsTablePanel));

        /// <summary>
        /// 行が選択されたときに、発生します
        /// </summary>
        public event RoutedEventHandler RowSelected {
            add { AddHandler(RowSelectedEvent, value); }
            remove { RemoveHandler(RowSelectedEvent, value); }
        }

        /// <summary>
        /// 行が選択されたときに、発生します
        /// </summary>
        private void RaiseRowSelected() {
            // Reads the fields that the cell handler has just updated, so the reported position is
            // that of the cell being selected.
            var eventArgs = new RowPointEventArgs(RowSelectedEvent) { 
                ColumnIndex = this.colIndex,
                RowIndex = this.rowIndex,
            };
            RaiseEvent(eventArgs);
        }

        /// <summary>
        /// Bubbling routed event raised from PART_ItemRow_CellEditing with plain RoutedEventArgs
        /// that carry no position. Handlers can use the RowSelected arguments for the position
        /// instead.
        /// </summary>
        public static RoutedEvent RowEditingEvent = EventManager.RegisterRoutedEvent(
            "RowEditing", RoutingStrategy.Bubble, typeof(RoutedEventHandler), typeof(DetailsTablePanel));

        /// <summary>
        /// 行が編集状態になった時、発生します
        /// </summary>
        public event RoutedEventHandler RowEditing {
            add { AddHandler(RowEditingEvent, value); }
            remove { RemoveHandler(RowEditingEvent, value); }
        }

        /// <summary>
        /// 行が編集状態になった時、発生します
        /// </summary>
        private void RaiseRowEditing() {
            this.RaiseEvent(new RoutedEventArgs(RowEditingEvent));
        }

        #endregion

        #region ImplementMethod

        /// <summary>
        ///コントロールのLoadedイベント
        /// </summary>
        /// <param name="sender">イベント発生源</param>
        /// <param name="e">イベント引数</param>
        private void DetailsTablePanel_Loaded(object sender, RoutedEventArgs e) {
            // First full build: grid rows, border size and edges, then the grid-line adorner.
            this.InitTableControl();
        }

        /// <summary>
        ///コントロールのUnloadedイベント
        /// </summary>
        /// <param name="sender">イベント発生源</param>
        /// <param name="e">イベント引数</param>
        void DetailsTablePanel_Unloaded(object sender, RoutedEventArgs e) {
            // Unhooks both lifetime handlers, so teardown runs once per instance.
            this.Loaded -= DetailsTablePanel_Loaded;
            this.Unloaded -= DetailsTablePanel_Unloaded;

            // Setting null raises TableInfoChanged and ItemRowsChanged with null new values, so
            // listeners see the view models go away.
            this.TableInfo = null;
            this.ItemRows = null;

            // Strips bindings and children from every collected row, then empties the list. A
            // later RowControls read refills it.
            if (rowControlList != null) {
                foreach (var control in rowControlList) {
                    WindowResouceHelper.RemoveChildsBindings<DependencyObject>(control);
                    WindowResouceHelper.RemoveChildren(control);
                }
                this.rowControlList.Clear();
            }

            // The item host grid is stripped the same way and then dropped. TemplateGridInit and
            // GetItemRowControl look it up again when needed.
            WindowResouceHelper.RemoveChildsBindings<DependencyObject>(this.tempGrid);
            WindowResouceHelper.RemoveChildren(this.tempGrid);
            this.tempGrid = null;
            this.DataContext = null;
        }

        /// <summary>
        /// 行が選択されたときのイベント処理
        /// </summary>
        /// <param name="sender">イベントを発生させたオブジェクト</param>
        /// <param name="e">イベント引数</param>
        private void PART_ItemRow_CellSelected(object sender, RoutedEventArgs e) {
     
            // The sender is the row that raised the cell event, and the args are expected to be
            // CellPointEventArgs that carry the column.
            this.currentRow = sender as DetailsTableRow;
            CellPointEventArgs cellPoint = e as CellPointEventArgs;

            // The position is stored before RowSelected is raised, because RaiseRowSelected reads
            // these fields.
            this.colIndex = cellPoint.ColumnIndex;
            this.rowIndex = this.currentRow.RowIndex;

            this.RaiseRowSelected();

            // If any cell in the row's data is editing, the border height and the lines are left
            // as they are. A null TableRowData counts as no editing cell.
            Boolean isStopHeight = false;
            if (currentRow.TableRowData != null) {
                foreach (TableCellViewModel cell in currentRow.TableRowData.TableCells) {
                    if (cell.IsEditing == true) {
                        isStopHeight = true;
                        break;
                    }
                }
            }

            if (!isStopHeight) {
                // Height is the header height, plus RowCount times the item row height, plus the
                // footer height when shown. Example: a 30 header, RowCount 5 at 20 each and a 25
                // footer give 30 + 100 + 25 = 155.
                double catchHeight = TableInfo.TableHeaderRow.TableRowLayout.RowHeight;
                for (int rowCount = 0; rowCount < TableInfo.TableLayout.RowCount; rowCount++) {
                    catchHeight += TableInfo.TableItemRowLayout.TableRowLayout.RowHeight;
                }
                if (TableInfo.TableLayout.IsShowFooter) {
                    catchHeight += TableInfo.TableFooterRow.TableRowLayout.RowHeight;
                }
                this.CustomRichBorder.Height = catchHeight;

                // Replaces any line adorner with a fresh grid-line adorner for the fixed height.
                this.CreateGridLine();
            }
        }

        /// <summary>
        /// 行が編集状態になったときのイベント処理
        /// </summary>
        /// <param name="sender">イベントを発生させたオブジェクト</param>
        /// <param name="e">イベント引数</param>
        private void PART_ItemRow_CellEditing(object sender, RoutedEventArgs e) {
            // Same position handling as the selection handler, but RowEditing is raised instead of
            // RowSelected.
            this.currentRow = sender as DetailsTableRow;
            CellPointEventArgs cellPoint = e as CellPointEventArgs;

            this.colIndex = cellPoint.ColumnIndex;
            this.rowIndex = this.currentRow.RowIndex;

            this.RaiseRowEditing();

            // Looks for an editing cell in TableRowData, or in TableRowInfo when the row has no
            // data, so header and footer rows are checked too.
            Boolean isStopHeight = false;
            if (currentRow.TableRowData != null) {
                foreach (TableCellViewModel cell in currentRow.TableRowData.TableCells) {
                    if (cell.IsEditing == true) {
                        isStopHeight = true;
                        break;
                    }
                }
            } else {
                foreach (TableCellViewModel cell in currentRow.TableRowInfo.TableCells) {
                    if (cell.IsEditing == true) {
                        isStopHeight = true;
                        break;
                    }
                }
            }

            // With no editing cell, the border returns to the fixed layout height and the normal
            // grid lines, as in the selection handler.
            if (!isStopHeight) {
                double catchHeight = TableInfo.TableHeaderRow.TableRowLayout.RowHeight;
                for (int rowCount = 0; rowCount < TableInfo.TableLayout.RowCount; rowCount++) {
                    catchHeight += TableInfo.TableItemRowLayout.TableRowLayout.RowHeight;
                }
                if (TableInfo.TableLayout.IsShowFooter) {
                    catchHeight += TableInfo.TableFooterRow.TableRowLayout.RowHeight;
                }
                this.CustomRichBorder.Height = catchHeight;


                this.CreateGridLine();
            } else {
                // While a cell is editing, the border takes the inner grid's measured height
                // instead of the layout sum, and the edit-line adorner replaces the grid lines.
                this.CustomRichBorder.Height = this.CustomInnerGrid.ActualHeight;


                this.CreateEditLine();
            }
        }

        /// <summary>
        /// 明細行ヘッダ等のテーブル基本情報をすべて作成する
        /// </summary>
        public void InitTableControl() {
            // Must come first, because CreateGridLine returns without doing anything unless the
            // control is Visible.
            this.Visibility = Visibility.Visible;

            /** テンプレートコントロール初期化 **/
            this.TemplateGridInit();

            /** RichBorderのボーダー設定 **/
            this.RichBorderResize();

            /** 線を表示用Adornerを生成 **/
            this.CreateGridLine();
        }

        /// <summary>
        /// 行コントロールリストを生成します
        /// </summary>
        private void SetRowControl() {
            // The same list instance is reused and cleared, so a reference returned earlier by
            // RowControls sees the refilled contents.
            if (rowControlList == null) {
                rowControlList = new List<DetailsTableRow>();
            } else {
                this.rowControlList.Clear();
            }

            // Header first at index 0, then item rows, then the footer only when IsShowFooter is
            // true. The count is therefore the number of item rows found plus one or two.
            this.rowControlList.Add(this.GetHeaderRowControl());

            this.rowControlList.AddRange(this.GetItemRowControl());

            if (TableInfo.TableLayout.IsShowFooter) {
                this.rowControlList.Add(this.GetFooterRowControl());

            }
        }

        /// <summary>
        /// ヘッダ行コントロールを返します
        /// </summary>
        /// <returns>ヘッダ行コントロール</returns>
        private DetailsTableRow GetHeaderRowControl() {
            // The header template must contain a DetailsTableRow named PART_HeaderRow. The as cast
            // yields null otherwise, and the next line then throws.
            DetailsTableRow row = this.CustomHeaderControl.Template.FindName("PART_HeaderRow", this.CustomHeaderControl) as DetailsTableRow;
            // The header is always row 0, which matches its list position.
            row.RowIndex = 0;
            return row;
        }

        /// <summary>
        /// アイテム行コントロールの配列を返します
        /// </summary>
        /// <returns>アイテム行コントロールの配列</returns>
        public DetailsTableRow[] GetItemRowControl() {
            List<DetailsTableRow> result = new List<DetailsTableRow>();
            // Also reassigns tempGrid to the item host panel found now, so later grid work uses
            // the current panel.
            this.tempGrid = FindPanelForInternal(this.CustomItemsControl) as Grid;
            // Searches each grid child depth-first for its first DetailsTableRow, keeping child
            // order and skipping children without one. RowIndex is not assigned here.
            foreach (var row in this.tempGrid.Children) {
                DetailsTableRow ctrol = FindCtrlForInternal((UIElement)row);
                if (ctrol != null) {
                    result.Add(ctrol);
                }
            }
            return result.ToArray();
        }

        /// <summary>
        /// フッタ行コントロールを返します
        /// </summary>
        /// <returns>フッタ行コントロール</returns>
        private DetailsTableRow GetFooterRowControl() {
            // The footer template must contain a DetailsTableRow named PART_FooterRow.
            DetailsTableRow row = this.CustomFooterControl.Template.FindName("PART_FooterRow", this.CustomFooterControl) as DetailsTableRow;
            // The footer index follows the layout's RowCount, not the number of rows found.
            // Example: RowCount 5 gives the header 0 and the footer 6.
            row.RowIndex = TableInfo.TableLayout.RowCount + 1;
            return row;
        }

        /// <summary>
        /// グリッドの機先と表示行数の再チェック
        /// </summary>
        private void TemplateGridInit() {
            // Looks up the item host lazily. After Unloaded has set it to null, it is looked up
            // again here.
            if (this.tempGrid == null) {
                this.tempGrid = FindPanelForInternal(this.CustomItemsControl) as Grid;
            }

            // Existing definitions are cleared first so that repeated calls do not pile up rows.
            this.tempGrid.RowDefinitions.Clear();

            // With no item rows the grid is left with zero row definitions.
            if (ItemRows == null) {
                return;
            }

            // Adds one Auto-height row per item. Example: three items give three rows, each sized
            // to its content. Count() enumerates ItemRows again on each loop check.
            for (int rowCount = 0; rowCount < ItemRows.Count(); rowCount++) {
                RowDefinition rowDef = new RowDefinition();
                rowDef.Height = new GridLength(0, GridUnitType.Auto);
                this.tempGrid.RowDefinitions.Add(rowDef);
            }
        }

        /// <summary>
        /// テーブル大きさの調整
        /// </summary>
        private void RichBorderResize() {
            // Same height formula as the cell handlers: header, plus RowCount item rows, plus the
            // footer when shown.
            double rowHeight = TableInfo.TableHeaderRow.TableRowLayout.RowHeight;
            for (int rowCount = 0; rowCount < TableInfo.TableLayout.RowCount; rowCount++) {
                rowHeight += TableInfo.TableItemRowLayout.TableRowLayout.RowHeight;
            }
            if (TableInfo.TableLayout.IsShowFooter) {
                rowHeight += TableInfo.TableFooterRow.TableRowLayout.RowHeight;
            }
            // Width is the sum of all column widths. Example: 80 + 120 + 100 = 300.
            this.CustomRichBorder.Width = TableInfo.TableColumns.Sum(col => col.ColumnWidth);
            this.CustomRichBorder.Height = rowHeight;

            // Without full layout every edge and corner is set to None and both backgrounds are
            // cleared, so only the rows themselves show. In full layout they are set back to the
            // border's own values.
            if (!IsFullLayout) {
                CustomRichBorder.TopLeftCornerStyle = Domain.Model.LineType.None;
                CustomRichBorder.TopLineStyle = Domain.Model.LineType.None;
                CustomRichBorder.TopRightCornerStyle = Domain.Model.LineType.None;
                CustomRichBorder.LeftLineStyle = Domain.Model.LineType.None;
                CustomRichBorder.RightLineStyle = Domain.Model.LineType.None;
                CustomRichBorder.BottomLeftCornerStyle = Domain.Model.LineType.None;
                CustomRichBorder.BottomLineStyle = Domain.Model.LineType.None;
                CustomRichBorder.BottomRightCornerStyle = Domain.Model.LineType.None;
                CustomRichBorder.Innerground = null;
                CustomRichBorder.Background = null;
            } else {
                // ClearValue removes only the local values set by the other branch.
                CustomRichBorder.ClearValue(RichBorder.TopLeftCornerStyleProperty);
                CustomRichBorder.ClearValue(RichBorder.TopLineStyleProperty);
                CustomRichBorder.ClearValue(RichBorder.TopRightCornerStyleProperty);
                CustomRichBorder.ClearValue(RichBorder.LeftLineStyleProperty);
                CustomRichBorder.ClearValue(RichBorder.RightLineStyleProperty);
                CustomRichBorder.ClearValue(RichBorder.BottomLeftCornerStyleProperty);
                CustomRichBorder.ClearValue(RichBorder.BottomLineStyleProperty);
                CustomRichBorder.ClearValue(RichBorder.BottomRightCornerStyleProperty);
                CustomRichBorder.ClearValue(RichBorder.InnergroundProperty);
                CustomRichBorder.ClearValue(BackgroundProperty);
            }
        }

        #region lineAdorner

        /// <summary>
        /// 枠線の実線部分を作成する
        /// </summary>
        private void CreateGridLine() {

            // No adorner work while the control is hidden or collapsed. InitTableControl makes it
            // Visible before calling this.
            if (this.Visibility != Visibility.Visible) {
                return;
            }

            // Without full layout no line adorner is added.
            if (!IsFullLayout) {
                return;
            }

            // GetAdornerLayer returns null when no adorner layer is found above this element, for
            // example when it is not yet in a window's visual tree.
            System.Windows.Documents.AdornerLayer layer = AdornerLayer.GetAdornerLayer(this);
            if (layer != null) {
                // GetAdorners returns null when this element has no adorners, hence the null
                // check.
                System.Windows.Documents.Adorner[] tempAdorner = layer.GetAdorners(this);

                if (tempAdorner != null) {
                    foreach (var adorner in tempAdorner) {
                        // Removes both line adorner kinds so that at most one is left on this
                        // element. Adorners of other types are kept.
                        if (typeof(InnerLineAdorner).IsAssignableFrom(adorner.GetType()) ||
                            typeof(EditLineAdorner).IsAssignableFrom(adorner.GetType())) {
                            layer.Remove(adorner);
                        }
                    }
                }
            }

            if (layer == null) {
                return;
            }

            // The new adorner is built from the current TableInfo. Hit testing is turned off so
            // that mouse input passes through it.
            InnerLineAdorner lineAdorner = new InnerLineAdorner(this, this.TableInfo);
            lineAdorner.IsHitTestVisible = false;
            layer.Add(lineAdorner);
        }

        /// <summary>
        /// 枠線の編集線部分を作成する
        /// </summary>
        private void CreateEditLine() {

            // Unlike CreateGridLine, this does not check Visibility; only IsFullLayout stops it.
            if (!IsFullLayout) {
                return;
            }

            System.Windows.Documents.AdornerLayer layer = AdornerLayer.GetAdornerLayer(this);
            if (layer != null) {
                System.Windows.Documents.Adorner[] tempAdorner = layer.GetAdorners(this);

                if (tempAdorner != null) {
                    foreach (var adorner in tempAdorner) {
                        if (typeof(InnerLineAdorner).IsAssignableFrom(adorner.GetType()) ||
                            typeof(EditLineAdorner).IsAssignableFrom(adorner.GetType())) {
                            layer.Remove(adorner);
                        }
                    }
                }
            }

            if (layer == null) {
                return;
            }

            // Replaces the grid-line adorner removed above with the edit-line adorner for the
            // current TableInfo.
            EditLineAdorner lineAdorner = new EditLineAdorner(this, this.TableInfo);
            lineAdorner.IsHitTestVisible = false;
            layer.Add(lineAdorner);
        }

        #endregion

        /// <summary>
        /// アイテムパネルを取得するメソッド
        /// </summary>
        /// <param name="item">アイテムパネル</param>
        /// <returns>パネルコントロール</returns>
        private static Panel FindPanelForInternal(DependencyObject item) {

            // Depth-first search that checks each child for a Panel with IsItemsHost set, which is
            // the panel an ItemsControl generates its items into, before descending into that
            // child. It returns null when none is found.
            for (int i = 0; i < VisualTreeHelper.GetChildrenCount(item); i++) {
                Panel child = VisualTreeHelper.GetChild(item, i) as Panel;

                if (child != null && child.IsItemsHost) {
                    return (Panel)child;
                }
                child = FindPanelForInternal(VisualTreeHelper.GetChild(item, i));
                if (child != null) {
                    return child;
                }
            }
            return null;
        }

        /// <summary>
        /// 行コントロールを取得するメソッド
        /// </summary>
        /// <param name="item">アイテムi</param>
        /// <returns>指定した行コントロール</returns>
        private static DetailsTableRow FindCtrlForInternal(DependencyObject item) {

            // Depth-first search for the first DetailsTableRow among the descendants of the given
            // element, not counting the element itself. It returns null when there is none, and
            // GetItemRowControl then skips that grid child.
            for (int i = 0; i < VisualTreeHelper.GetChildrenCount(item); i++) {
                DetailsTableRow child = VisualTreeHelper.GetChild(item, i) as DetailsTableRow;

                if (child != null) {
                    return (DetailsTableRow)child;
                }
                child = FindCtrlForInternal(VisualTreeHelper.GetChild(item, i));
                if (child != null) {
                    return child;
                }
            }
            return null;
        }

        #endregion
    }
}
