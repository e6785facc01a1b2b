/*
 * A WPF panel that lays out an editable table as a stack of Grid rows inside CustomBaseGrid, one
 * per table region, and keeps their heights and column widths in step with a TableViewModel. The
 * rows from top to bottom are: header, item heading, dummy item rows, item total rows, an optional
 * footer, and a trailing zero-height row. DisplayGridInit rebuilds this structure whenever the
 * control loads, TableInfo changes, or DisplayReflesh is called. The rebuild adds or removes rows
 * until the count matches the layout, then redraws border lines, rewires splitter handlers and
 * rebinds each EditorTableRow. Splitter drags are wrapped in begin/end record-change commands on
 * the enclosing LayoutCanvas. Resize and context-menu activity from the rows is re-raised as
 * bubbling routed events of this panel.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics.CodeAnalysis;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;
using System.Windows.Data;
using System.Windows.Input;
using System.Windows.Media;
using System.Windows.Shapes;
using Obtato.Elvevio.Presentation.Helpers;
using Obtato.Elvevio.Presentation.ViewModels.FormEdit.Common.UIComponents;
using Obtato.Elvevio.Presentation.Utility;

namespace Obtato.Elvevio.Presentation.Views.FormEdit.UIComponents.EditorTable
{
    /// <summary>
    /// EditorTablePanel.xaml の相互作用ロジック
    /// </summary>
    public sealed partial class EditorTablePanel : UserControl
    {
        #region 依存関係プロパティ
        /// <summary>
        /// TableInfo is the view model the whole table is built from; every layout method below
        /// reads it and expects it to be non-null, except DisplayGridInit, which returns early on
        /// null.
        /// </summary>
        public static readonly DependencyProperty TableInfoProperty =
            DependencyProperty.Register(
                "TableInfo",
                typeof(TableViewModel),
                typeof(EditorTablePanel),
                new FrameworkPropertyMetadata(
                    null, new PropertyChangedCallback(OnTableInfoChanged)
                ));

        /// <summary>
        /// Bubbling routed event raised after every TableInfo change, carrying both the old and new
        /// view models.
        /// </summary>
        public static readonly RoutedEvent TableInfoChangedEvent =
            EventManager.RegisterRoutedEvent(
                "TableInfoChanged",
                RoutingStrategy.Bubble,
                typeof(RoutedPropertyChangedEventHandler<TableViewModel>),
                typeof(EditorTablePanel));

        public event RoutedPropertyChangedEventHandler<TableViewModel> TableInfoChanged
        {
            add
            {
                AddHandler(TableInfoChangedEvent, value);
            }
            remove
            {
                RemoveHandler(TableInfoChangedEvent, value);
            }
        }

        /// <summary>
        /// Runs on each TableInfo change. If the panel is already loaded it rebuilds the grid at
        /// once; before load, the Loaded handler performs the first build instead. In both cases it
        /// then raises TableInfoChanged.
        /// </summary>
        private static void OnTableInfoChanged(
            DependencyObject sender, DependencyPropertyChangedEventArgs args)
        {
            EditorTablePanel owner = (EditorTablePanel)sender;

            if (owner.IsLoaded)
            {
                owner.DisplayGridInit();
            }

            // RoutedPropertyChangedEventArgs is typed, so both values are cast to TableViewModel.
            // A null old or new value passes through as null.
            RoutedPropertyChangedEventArgs<TableViewModel> eventArg =
                new RoutedPropertyChangedEventArgs<TableViewModel>(
                    (TableViewModel)args.OldValue, (TableViewModel)args.NewValue, TableInfoChangedEvent);

            owner.OnTableInfoChanged(eventArg);
        }

        private void OnTableInfoChanged(RoutedPropertyChangedEventArgs<TableViewModel> args)
        {
            RaiseEvent(args);
        }

        public TableViewModel TableInfo
        {
            get { return (TableViewModel)GetValue(TableInfoProperty); }
            set { SetValue(TableInfoProperty, value); }
        }
        #endregion

        #region フィールド
        /// <summary>
        /// Row controls kept parallel to the grid rows: entry i is the EditorTableRow placed in
        /// grid row i. The trailing zero-height row has no entry, so this list is one shorter than
        /// RowDefinitions after a build.
        /// </summary>
        private List<EditorTableRow> rowControlList;
        /// <summary>
        /// Enclosing layout canvas, looked up on Loaded. It receives the begin/end record-change
        /// commands that bracket each splitter drag.
        /// </summary>
        private LayoutCanvas canvas;
        #endregion

        #region コンストラクタ
        /// <summary>
        /// コンストラクタ
        /// </summary>
        public EditorTablePanel()
        {
            InitializeComponent();

            // All grid construction waits for Loaded, so that the canvas lookup and the first
            // DisplayGridInit run with the control in a visual tree.
            Loaded += new RoutedEventHandler(EditorTablePanel_Loaded);
            Unloaded += new RoutedEventHandler(EditorTablePanel_Unloaded);
        }
        #endregion

        #region パブリックメソッド
        /// <summary>
        /// 高さを指定して、表を表示する
        /// </summary>
        /// <param name="height"></param>
        public void SetGridRowHeight(double height)
        {
            // Applies one pixel height to every item-area row: the item heading, dummy rows and
            // total rows. The header, footer and trailing zero-height rows are left as they are.
            // TableInfo must not be null here.
            if (CustomBaseGrid.RowDefinitions.Count > 0)
            {
                // Count - 1 excludes the trailing zero-height row. When a footer is shown, the
                // next decrement also excludes the footer. Example: RowCount 5 with a footer gives
                // 8 rows (0..7), so loopSize is 6 and rows 1 to 5 are resized. Without a footer
                // there are 7 rows, loopSize is 6, and rows 1 to 5 are again the ones resized.
                int loopSize = CustomBaseGrid.RowDefinitions.Count - 1;

                if (TableInfo.TableLayout.IsShowFooter)
                {
                    loopSize--;
                }

                for (int index = 1; index < loopSize; index++)
                {
                    CustomBaseGrid.RowDefinitions[index].Height = new GridLength(height, GridUnitType.Pixel);
                }
            }
        }

        /// <summary>
        /// 表を再描画する
        /// </summary>
        public void DisplayReflesh()
        {
            // Each row control redraws itself first; the grid structure is rebuilt afterwards.
            // rowControlList is null until the first build.
            if (rowControlList != null)
            {
                rowControlList.ForEach(row =>
                {
                    row.DisplayReflesh();
                });
            }

            DisplayGridInit();
        }
        #endregion

        #region イベント関連
        /// <summary>
        /// ロード時
        /// </summary>
        private void EditorTablePanel_Loaded(object sender, RoutedEventArgs e)
        {
            // The canvas is resolved before the first build so that splitter drags can issue
            // record commands.
            canvas = LayoutCanvas.GetCanvasFrom(this);

            DisplayGridInit();
        }

        /// <summary>
        /// アンロード時
        /// </summary>
        private void EditorTablePanel_Unloaded(object sender, RoutedEventArgs e)
        {
            // Children are removed from the end backwards so that RemoveAt does not shift items
            // not yet visited. Splitters are detached from the detail drag handlers before
            // removal.
            for (int index = CustomBaseGrid.Children.Count - 1; index >= 0; index--)
            {
                if (CustomBaseGrid.Children[index] is GridSplitter)
                {
                    GridSplitter split = CustomBaseGrid.Children[index] as GridSplitter;
                    split.DragStarted
                        -= new DragStartedEventHandler(TableDetail_DragStarted);
                    split.DragCompleted
                        -= new DragCompletedEventHandler(TableDetail_DragCompleted);
                }
                CustomBaseGrid.Children.RemoveAt(index);
            }

            for (int index = CustomBaseGrid.RowDefinitions.Count - 1; index >= 0; index--)
            {
                // The trailing zero-height row has no row control, so the list can be shorter than
                // RowDefinitions. Only indexes that exist in the list are unsubscribed and
                // removed.
                if (rowControlList.Count > index)
                {
                    rowControlList[index].ColumnResized
                        -= new RoutedEventHandler(TableRowControl_ColumnResized);
                    rowControlList[index].PreviewContextMenu
                        -= new RoutedEventHandler(TableRowControl_PreviewContextMenu);
                    rowControlList.RemoveAt(index);
                }

                CustomBaseGrid.RowDefinitions.RemoveAt(index);
            }

            // Detaching both lifecycle handlers means a later Loaded on this instance no longer
            // rebuilds the grid.
            Loaded -= new RoutedEventHandler(EditorTablePanel_Loaded);
            Unloaded -= new RoutedEventHandler(EditorTablePanel_Unloaded);

            // Setting TableInfo to null goes through OnTableInfoChanged. DisplayGridInit returns
            // at once on null, so only the TableInfoChanged event is raised.
            TableInfo = null;
            WindowResouceHelper.RemoveChildsBindings<DependencyObject>(this);
            WindowResouceHelper.RemoveChildren(this);
            DataContext = null;
        }

        /// <summary>
        /// スプリッター移動終了時
        /// </summary>
        private void TableDetail_DragCompleted(object sender, DragCompletedEventArgs e)
        {
            // Handles drags on splitters under rows 1 to RowCount, the item area, as wired in
            // SetGridSplitterEvent.
            GridSplitter split = sender as GridSplitter;
            // The row's ActualHeight already reflects the drag, so it is read back and copied to
            // all item-area rows. Resizing one item row therefore resizes them all to the same
            // height.
            double height = CustomBaseGrid.RowDefinitions[Grid.GetRow(split)].ActualHeight;
            SetGridRowHeight(height);

            // isDetail true tells listeners that the height applies to the item rows. The
            // end-record command closes the change opened in TableDetail_DragStarted.
            RaiseRowResized(height, true);
            canvas.ExecuteEndRecordChangesCommand();
        }

        /// <summary>
        /// スプリッター移動終了時
        /// </summary>
        private void TableFooter_DragCompleted(object sender, DragCompletedEventArgs e)
        {
            GridSplitter split = sender as GridSplitter;
            // Header and footer splitters change only their own row. Nothing is copied to other
            // rows; the height is just reported with isDetail false.
            double height = CustomBaseGrid.RowDefinitions[Grid.GetRow(split)].ActualHeight;

            RaiseRowResized(height, false);
            canvas.ExecuteEndRecordChangesCommand();
        }

        /// <summary>
        /// スプリッター移動開始時
        /// </summary>
        private void TableDetail_DragStarted(object sender, DragStartedEventArgs e)
        {
            // Opens a change record on the canvas so that the whole drag, up to DragCompleted, is
            // recorded as one change.
            canvas.ExecuteBeginRecordChangesCommand();
        }

        /// <summary>
        /// スプリッター移動開始時
        /// </summary>
        private void TableFooter_DragStarted(object sender, DragStartedEventArgs e)
        {
            canvas.ExecuteBeginRecordChangesCommand();
        }

        private void TableRowControl_ColumnResized(object sender, RoutedEventArgs e)
        {
            // Keeps the width of section 0 of the footer equal to the total width of the item
            // columns after any row reports a column resize. The sender's own row is passed in
            // args.TableRowInfo.
            ColumnResizedEventArgs args = e as ColumnResizedEventArgs;
            // A resize of the footer row adjusts the item columns. A resize of any other row is
            // treated as the header side and adjusts the footer cells instead.
            if (TableInfo.TableFooterRow == args.TableRowInfo)
            {
                // Only cells in section 0 count towards the footer width, so the comparison is
                // against one section rather than the whole footer.
                var tmpFooterWidth = args.TableRowInfo.TableCells.Sum(cell => cell.SectionIndex == 0 ? cell.ColumnWidth : 0);
                var headerWidth = TableInfo.TableColumns.Sum(col => col.ColumnWidth);

                // Example: a footer of 120 against columns totalling 100 adds 20 to the rightmost
                // column. A footer of 80 against 100 gives a ratio of 0.8, so a 50-wide column
                // becomes 40. Equal widths take the else branch with a ratio of 1 and change
                // nothing.
                if (tmpFooterWidth > headerWidth)
                {
                    //フッター幅増分を一番右のヘッダー列幅に追加
                    var vCol = TableInfo.TableColumns.SingleOrDefault(col => col.ColumnIndex == (TableInfo.TableColumns.Count - 1));
                    // The rightmost column is found by ColumnIndex equal to Count - 1, not by its
                    // position in the list.
                    vCol.ColumnWidth += (tmpFooterWidth - headerWidth);
                }
                else
                {
                    //フッター幅に合わせて、項目表の列幅を按分比で小さくする
                    double ratio = tmpFooterWidth / headerWidth;
                    // Every column is scaled by the same ratio, so their proportions stay the same
                    // while the total shrinks to the footer width.
                    for (int i = 0; i < TableInfo.TableColumns.Count; i++)
                    {
                        TableInfo.TableColumns[i].ColumnWidth = TableInfo.TableColumns[i].ColumnWidth * ratio;
                    }
                }
            }
            else
            {
                // Header-side width uses section 0 of the resized row. The footer side is likewise
                // measured on section 0 only.
                var tmpHeaderWidth = args.TableRowInfo.TableCells.Sum(cell => cell.SectionIndex == 0 ? cell.ColumnWidth : 0);
                var footerWidth = TableInfo.TableFooterRow.TableCells.Where(cell => cell.SectionIndex == 0).Sum(col => col.ColumnWidth);

                if (tmpHeaderWidth > footerWidth)
                {
                    //ヘッダー幅増分を一番右のフッター列幅に追加
                    int maxIndex = TableInfo.TableFooterRow.TableCells.Count / TableInfo.TableFooterRow.TableRowLayout.SectionCount - 1;
                    // maxIndex is the column index of the last cell per section. Example: 12
                    // footer cells in 3 sections give 4 per section, so maxIndex is 3. The loop
                    // widens that column's cell in every section, keeping the sections the same
                    // width.
                    foreach (var cellVm in TableInfo.TableFooterRow.TableCells.Where(cell => cell.Column.ColumnIndex == maxIndex))
                    {
                        cellVm.ColumnWidth += (tmpHeaderWidth - footerWidth);
                    }
                }
                else
                {
                    //ヘッダー幅に合わせて、フッターの列幅を按分比で小さくする
                    double ratio = tmpHeaderWidth / footerWidth;
                    // Shrinking applies the ratio to the cells of each section in turn. Every
                    // section is scaled, not only section 0 that was measured.
                    for (int section = 0; section < TableInfo.TableFooterRow.TableRowLayout.SectionCount; section++)
                    {
                        foreach (var cellVm in TableInfo.TableFooterRow.TableCells.Where(cell => cell.SectionIndex == section))
                        {
                            cellVm.ColumnWidth *= ratio;
                        }
                    }
                }
            }

            // After the widths are reconciled, the panel raises its own ColumnResized so that
            // ancestors see one resize.
            RaiseColumnResized();
        }

        private void TableRowControl_PreviewContextMenu(object sender, RoutedEventArgs e)
        {
            RaisePreviewContextMenuEvent();
        }
        #endregion

        #region カスタムイベント
        public event RoutedEventHandler ColumnResized
        {
            add
            {
                AddHandler(ColumnResizedEvent, value);
            }
            remove
            {
                RemoveHandler(ColumnResizedEvent, value);
            }
        }

        /// <summary>
        /// TableRowInfo is set to null so that listeners can tell this panel-level event apart from
        /// one raised by a single row.
        /// </summary>
        private void RaiseColumnResized()
        {
            ColumnResizedEventArgs e = new ColumnResizedEventArgs(ColumnResizedEvent);
            e.TableRowInfo = null;
            RaiseEvent(e);
        }

        public event RoutedEventHandler RowResized
        {
            add
            {
                AddHandler(RowResizedEvent, value);
            }
            remove
            {
                RemoveHandler(RowResizedEvent, value);
            }
        }

        /// <summary>
        /// RowResizedEventArgs carries the new pixel height and whether it applies to the item rows
        /// (true) or to a header or footer row (false).
        /// </summary>
        private void RaiseRowResized(double height, bool isDetail)
        {
            RowResizedEventArgs e = new RowResizedEventArgs(RowResizedEvent);
            e.RowHeight = height;
            e.IsDetail = isDetail;
            RaiseEvent(e);
        }

        public event RoutedEventHandler PreviewContextMenu
        {
            add
            {
                AddHandler(PreviewContextMenuEvent, value);
            }
            remove
            {
                RemoveHandler(PreviewContextMenuEvent, value);
            }
        }

        private void RaisePreviewContextMenuEvent()
        {
            RaiseEvent(new RoutedEventArgs(PreviewContextMenuEvent));
        }

        /// <summary>
        /// Registered as bubbling, so handlers on any ancestor of the panel receive it.
        /// </summary>
        public static RoutedEvent ColumnResizedEvent =
            EventManager.RegisterRoutedEvent(
                "ColumnResized",
                RoutingStrategy.Bubble,
                typeof(RoutedEventHandler),
                typeof(EditorTablePanel));

        public static RoutedEvent RowResizedEvent =
            EventManager.RegisterRoutedEvent(
                "RowResized",
                RoutingStrategy.Bubble,
                typeof(RoutedEventHandler),
                typeof(EditorTablePanel));

        public static RoutedEvent PreviewContextMenuEvent =
            EventManager.RegisterRoutedEvent(
                "PreviewContextMenu",
                RoutingStrategy.Bubble,
                typeof(RoutedEventHandler),
                typeof(EditorTablePanel));
        #endregion

        #region 表作成
        /// <summary>
        /// Rebuilds the grid to match TableInfo. It strips the trailing row left by the previous
        /// pass, adds or removes rows to reach RowCount + 2, then redraws lines, wires splitters,
        /// rebinds rows, removes the last row's bottom line and appends a new zero-height row.
        /// Steps after the row count is settled rely on rowControlList indexes matching grid rows.
        /// </summary>
        private void DisplayGridInit()
        {
            if (TableInfo == null)
            {
                return;
            }

            if (rowControlList == null)
            {
                rowControlList = new List<EditorTableRow>();
            }

            // On every pass after the first, the last row is the zero-height row appended by
            // CreateDummyRowDefinition. Its splitter and children are removed and the row itself
            // dropped before counting, so it is never counted as a table row.
            if (CustomBaseGrid.RowDefinitions.Count > 0)
            {
                RemoveGridSplitter();

                for (int childrenIndex = CustomBaseGrid.Children.Count - 1; childrenIndex >= 0; childrenIndex--)
                {
                    if ((CustomBaseGrid.RowDefinitions.Count - 1) == Grid.GetRow(CustomBaseGrid.Children[childrenIndex]))
                    {
                        CustomBaseGrid.Children.RemoveAt(childrenIndex);
                    }
                }

                CustomBaseGrid.RowDefinitions.RemoveAt(CustomBaseGrid.RowDefinitions.Count - 1);
            }

            // Example: RowCount 5 gives 7 rows. They are header 0, item heading 1, item rows 2 to
            // 5 (dummy rows first, then total rows), and the footer 6.
            var itemCount = TableInfo.TableLayout.RowCount + 2;
            if (CustomBaseGrid.RowDefinitions.Count < itemCount)
            {
                // New rows are appended from the current count upward, so each new RowDefinition,
                // row control and splitter gets the next index, and rowControlList stays aligned
                // with grid rows.
                for (int rowIndex = CustomBaseGrid.RowDefinitions.Count; rowIndex < itemCount; rowIndex++)
                {
                    CreateRowDefinition();
                    CreateEditorTableRow(rowIndex);
                    CreateGridSplitter(rowIndex);
                }
            }
            else if (CustomBaseGrid.RowDefinitions.Count > itemCount)
            {
                // Surplus rows at the bottom are trimmed. When the count already matches, neither
                // branch runs and the existing rows are reused.
                RemoveChildren();
            }

            // Lines are always recreated from scratch, because their styles depend on row position
            // and on whether a footer is shown.
            RemoveAllLine();
            // Drops the footer row when it is hidden. A later pass with the footer shown finds
            // RowCount + 1 rows and adds it back through the creation loop.
            RemoveFooter();
            CreateAllLine();

            // Splitter handlers depend on row position, so they are rewired after rows may have
            // been added or removed.
            SetGridSplitterEvent();

            SetDataBinding();

            // Removes the bottom line of the last remaining row. This runs before the zero-height
            // row is appended, so the last row here is the footer or the last item row.
            RemoveGridLine();

            // The zero-height row goes last, after the line removal, so that the next pass finds
            // it as the last row and strips it first.
            CreateDummyRowDefinition();
        }

        /// <summary>
        /// ライン削除
        /// </summary>
        private void RemoveAllLine()
        {
            for (int index = CustomBaseGrid.Children.Count - 1; index >= 0; index--)
            {
                if (CustomBaseGrid.Children[index] is Line)
                {
                    CustomBaseGrid.Children.RemoveAt(index);
                }
            }
        }

        /// <summary>
        /// コントロール削除
        /// </summary>
        private void RemoveChildren()
        {
            // Same target count as DisplayGridInit; every row at or above this index is surplus.
            var itemCount = TableInfo.TableLayout.RowCount + 2;

            // Rows are removed from the bottom up. Each RemoveAt then affects only the last index,
            // which keeps lower row indexes and list positions valid.
            for (int rowIndex = CustomBaseGrid.RowDefinitions.Count - 1; rowIndex >= itemCount; rowIndex--)
            {
                for (int childrenIndex = CustomBaseGrid.Children.Count - 1; childrenIndex >= 0; childrenIndex--)
                {
                    if (rowIndex == Grid.GetRow(CustomBaseGrid.Children[childrenIndex]))
                    {
                        // Only splitters carry drag handlers that must be detached. Lines and row
                        // controls in the row are removed as they are.
                        GridSplitter split = CustomBaseGrid.Children[childrenIndex] as GridSplitter;
                        if (split != null)
                        {
                            split.DragStarted
                                -= new DragStartedEventHandler(TableDetail_DragStarted);
                            split.DragCompleted
                                -= new DragCompletedEventHandler(TableDetail_DragCompleted);
                        }
                        CustomBaseGrid.Children.RemoveAt(childrenIndex);
                    }
                }

                rowControlList[rowIndex].ColumnResized
                    -= new RoutedEventHandler(TableRowControl_ColumnResized);
                rowControlList[rowIndex].PreviewContextMenu
                    -= new RoutedEventHandler(TableRowControl_PreviewContextMenu);

                // The list entry and the RowDefinition are removed at the same index, which keeps
                // the two collections parallel.
                rowControlList.RemoveAt(rowIndex);
                CustomBaseGrid.RowDefinitions.RemoveAt(rowIndex);
            }
        }

        /// <summary>
        /// フッター削除
        /// </summary>
        private void RemoveFooter()
        {
            // With the footer shown there is nothing to remove; the footer row is kept and
            // rebound.
            if (TableInfo.TableLayout.IsShowFooter)
            {
                return;
            }

            // After the size adjustment the last row is the footer at RowCount + 1. Its children,
            // row definition and list entry are all removed.
            int footerRow = CustomBaseGrid.RowDefinitions.Count - 1;


            for (int childrenIndex = CustomBaseGrid.Children.Count - 1; childrenIndex >= 0; childrenIndex--)
            {
                if (footerRow == Grid.GetRow(CustomBaseGrid.Children[childrenIndex]))
                {
                    CustomBaseGrid.Children.RemoveAt(childrenIndex);
                }
            }

            CustomBaseGrid.RowDefinitions.RemoveAt(footerRow);
            rowControlList.RemoveAt(footerRow);
        }

        /// <summary>
        /// GridSplitter削除
        /// </summary>
        private void RemoveGridSplitter()
        {
            // Removes at most one splitter, the first found from the end that sits in the current
            // last row, and then stops.
            for (int childrenIndex = CustomBaseGrid.Children.Count - 1; childrenIndex >= 0; childrenIndex--)
            {
                GridSplitter split = CustomBaseGrid.Children[childrenIndex] as GridSplitter;

                if (split != null)
                {
                    if ((CustomBaseGrid.RowDefinitions.Count - 1) == Grid.GetRow(split))
                    {
                        split.DragStarted -=new DragStartedEventHandler(TableDetail_DragStarted);
                        split.DragCompleted -=new DragCompletedEventHandler(TableDetail_DragCompleted);

                        CustomBaseGrid.Children.Remove(split);
                        break;
                    }
                }
            }
        }

        /// <summary>
        /// GridLine削除
        /// </summary>
        private void RemoveGridLine()
        {
            // Like RemoveGridSplitter, stops after removing the first Line found from the end in
            // the last row.
            for (int childrenIndex = CustomBaseGrid.Children.Count - 1; childrenIndex >= 0; childrenIndex--)
            {
                Line line = CustomBaseGrid.Children[childrenIndex] as Line;

                if (line != null)
                {
                    if ((CustomBaseGrid.RowDefinitions.Count - 1) == Grid.GetRow(line))
                    {
                        CustomBaseGrid.Children.Remove(line);
                        break;
                    }
                }
            }
        }

        /// <summary>
        /// データバインディングを設定する
        /// </summary>
        private void SetDataBinding()
        {
            // Rows are bound in grid order, with rowIndex advancing one per row. This matches the
            // layout counted in DisplayGridInit.
            var rowIndex = 0;

            // 見出し部分のデータバインド情報を作成
            SetHeaderBinding(rowIndex++);

            // 明細部（見出し）のデータバインド情報を作成
            SetDetailHeaderBinding(rowIndex++);

            // 明細部（ダミー行）のデータバインド情報を作成
            for (int dummyRowIndex = TableInfo.TableItemFooterRows.Count; dummyRowIndex < TableInfo.TableLayout.RowCount - 1; dummyRowIndex++)
            {
                // Dummy rows fill the item area not taken by total rows. Example: RowCount 5 with
                // 1 total row loops from 1 to 3, binding rows 2, 3 and 4.
                SerDummyBinding(rowIndex++);
            }

            // 明細部（合計）のデータバインド情報を作成
            for (int footerRowIndex = 0; footerRowIndex < TableInfo.TableItemFooterRows.Count; footerRowIndex++)
            {
                // Total rows follow the dummy rows. With RowCount 5 and 1 total row, it lands at
                // grid row 5.
                SetDetailFooterBinding(rowIndex++, TableInfo.TableItemFooterRows[footerRowIndex]);
            }

            // 下部のデータバインド情報を作成
            if (TableInfo.TableLayout.IsShowFooter)
            {
                // The footer is bound only when shown. Otherwise RemoveFooter has already removed
                // its row and control.
                SetFooterBinding(rowIndex);
            }
        }

        /// <summary>
        /// 見出し部分のデータバインド情報を作成
        /// </summary>
        /// <param name="rowIndex"></param>
        private void SetHeaderBinding(int rowIndex)
        {
            //データバインドの設定が完了している場合は設定不要
            if (rowControlList[rowIndex].IsUseTable
                && !rowControlList[rowIndex].IsDummyRow
                && !rowControlList[rowIndex].IsFooterRow
                && rowControlList[rowIndex].TableInfo == TableInfo
                && rowControlList[rowIndex].TableRowInfo == TableInfo.TableHeaderRow)
            {
                // The row control already holds exactly this role and these view models, so its
                // bindings and height binding are left untouched.
                return;
            }

            // バインド済みの情報をクリア
            BindingOperations.ClearBinding(rowControlList[rowIndex], EditorTableRow.TableInfoProperty);
            // Any earlier bindings are cleared first. This matters when the row control previously
            // served a different role or table after the row count changed.
            BindingOperations.ClearBinding(rowControlList[rowIndex], EditorTableRow.TableRowInfoProperty);
            BindingOperations.ClearBinding(
                CustomBaseGrid.RowDefinitions[rowIndex], RowDefinition.HeightProperty);

            // バインド
            Binding tableBind = new Binding("TableInfo")
            {
                Source = TableInfo,
                Mode = BindingMode.OneWay
            };
            // Besides the bindings, the same values and the role flags are assigned directly.
            // These are what the early-return check compares on the next pass.
            rowControlList[rowIndex].SetBinding(EditorTableRow.TableInfoProperty, tableBind);

            Binding rowBind = new Binding("TableRowInfo")
            {
                Source = TableInfo.TableHeaderRow,
                Mode = BindingMode.OneWay
            };
            rowControlList[rowIndex].SetBinding(EditorTableRow.TableRowInfoProperty, rowBind);

            // プロパティ初期化
            rowControlList[rowIndex].IsUseTable = true;
            rowControlList[rowIndex].IsDummyRow = false;
            rowControlList[rowIndex].IsFooterRow = false;
            rowControlList[rowIndex].TableInfo = TableInfo;
            rowControlList[rowIndex].TableRowInfo = TableInfo.TableHeaderRow;

            // 高さを初期化
            double height = TableInfo.TableHeaderRow.TableRowLayout.RowHeight;

            // 高さをバインド
            Binding heigthBind = new Binding("RowHeight")
            {
                Source = TableInfo.TableHeaderRow.TableRowLayout,
                Mode = BindingMode.TwoWay,
                Converter = new GridLengthConverter()
            };
            // The height is bound TwoWay, so a splitter drag on this row is written back to the
            // header layout's RowHeight. The height is then set to the model's current value in
            // pixels.
            CustomBaseGrid.RowDefinitions[rowIndex].SetBinding(RowDefinition.HeightProperty, heigthBind);

            // 高さを設定
            CustomBaseGrid.RowDefinitions[rowIndex].Height = new GridLength(height, GridUnitType.Pixel);
        }

        /// <summary>
        /// 明細部（見出し）のデータバインド情報を作成
        /// </summary>
        /// <param name="rowIndex"></param>
        private void SetDetailHeaderBinding(int rowIndex)
        {
            //データバインドの設定が完了している場合は設定不要
            if (rowControlList[rowIndex].IsUseTable
                && !rowControlList[rowIndex].IsDummyRow
                && !rowControlList[rowIndex].IsFooterRow
                && rowControlList[rowIndex].TableInfo == TableInfo
                && rowControlList[rowIndex].TableRowInfo == TableInfo.TableItemRowLayout)
            {
                // When the bindings are current, the item heading height is still re-synced from
                // the shared item layout. This picks up height changes made while the row was not
                // rebound.
                if (CustomBaseGrid.RowDefinitions[rowIndex].Height.Value != TableInfo.TableItemRowLayout.TableRowLayout.RowHeight)
                {
                    CustomBaseGrid.RowDefinitions[rowIndex].Height
                        = new GridLength(TableInfo.TableItemRowLayout.TableRowLayout.RowHeight, GridUnitType.Pixel);
                }
                // Returning here skips rebinding, so the existing TwoWay height binding stays in
                // place.
                return;
            }

            // バインド済みの情報をクリア
            BindingOperations.ClearBinding(rowControlList[rowIndex], EditorTableRow.TableInfoProperty);
            BindingOperations.ClearBinding(rowControlList[rowIndex], EditorTableRow.TableRowInfoProperty);
            BindingOperations.ClearBinding(
                CustomBaseGrid.RowDefinitions[rowIndex], RowDefinition.HeightProperty);

            // バインド
            Binding tableBind = new Binding("TableInfo")
            {
                Source = TableInfo,
                Mode = BindingMode.OneWay
            };
            rowControlList[rowIndex].SetBinding(EditorTableRow.TableInfoProperty, tableBind);

            Binding rowBind = new Binding("TableRowInfo")
            {
                Source = TableInfo.TableItemRowLayout,
                Mode = BindingMode.OneWay
            };
            rowControlList[rowIndex].SetBinding(EditorTableRow.TableRowInfoProperty, rowBind);

            // プロパティ初期化
            rowControlList[rowIndex].IsUseTable = true;
            rowControlList[rowIndex].IsDummyRow = false;
            rowControlList[rowIndex].IsFooterRow = false;
            rowControlList[rowIndex].TableInfo = TableInfo;
            rowControlList[rowIndex].TableRowInfo = TableInfo.TableItemRowLayout;

            // 高さを初期化
            double height = TableInfo.TableItemRowLayout.TableRowLayout.RowHeight;

            // 高さをバインド
            Binding heigthBind = new Binding("RowHeight")
            {
                Source = TableInfo.TableItemRowLayout.TableRowLayout,
                Mode = BindingMode.TwoWay,
                Converter = new GridLengthConverter()
            };
            // The item heading's height is bound TwoWay to the shared item row layout. Dummy rows
            // reuse that layout but get a fixed height instead of a binding.
            CustomBaseGrid.RowDefinitions[rowIndex].SetBinding(RowDefinition.HeightProperty, heigthBind);

            // 高さを設定
            CustomBaseGrid.RowDefinitions[rowIndex++].Height = new GridLength(height, GridUnitType.Pixel);
        }

        /// <summary>
        /// 明細部（ダミー）のデータバインド情報を作成
        /// </summary>
        /// <param name="rowIndex"></param>
        private void SerDummyBinding(int rowIndex)
        {
            //データバインドの設定が完了している場合は設定不要
            if (rowControlList[rowIndex].IsUseTable
                && rowControlList[rowIndex].IsDummyRow
                && !rowControlList[rowIndex].IsFooterRow
                && rowControlList[rowIndex].TableInfo == TableInfo
                && rowControlList[rowIndex].TableRowInfo == TableInfo.TableItemRowLayout)
            {
                // Dummy rows share the item heading's layout, so their height is re-synced to the
                // same RowHeight on every pass.
                if (CustomBaseGrid.RowDefinitions[rowIndex].Height.Value
                    != TableInfo.TableItemRowLayout.TableRowLayout.RowHeight)
                {
                    CustomBaseGrid.RowDefinitions[rowIndex].Height
                        = new GridLength(TableInfo.TableItemRowLayout.TableRowLayout.RowHeight, GridUnitType.Pixel);
                }
                return;
            }

            // バインド済みの情報をクリア
            BindingOperations.ClearBinding(rowControlList[rowIndex], EditorTableRow.TableInfoProperty);
            BindingOperations.ClearBinding(rowControlList[rowIndex], EditorTableRow.TableRowInfoProperty);
            BindingOperations.ClearBinding(
                CustomBaseGrid.RowDefinitions[rowIndex], RowDefinition.HeightProperty);

            // バインド
            Binding tableBind = new Binding("TableInfo")
            {
                Source = TableInfo,
                Mode = BindingMode.OneWay
            };
            rowControlList[rowIndex].SetBinding(EditorTableRow.TableInfoProperty, tableBind);

            Binding rowBind = new Binding("TableRowInfo")
            {
                Source = TableInfo.TableItemRowLayout,
                Mode = BindingMode.OneWay
            };
            rowControlList[rowIndex].SetBinding(EditorTableRow.TableRowInfoProperty, rowBind);

            // プロパティ初期化
            rowControlList[rowIndex].IsUseTable = true;
            // IsDummyRow marks this control as a placeholder item row. It is the only role flag
            // that differs from the item heading.
            rowControlList[rowIndex].IsDummyRow = true;
            rowControlList[rowIndex].IsFooterRow = false;
            rowControlList[rowIndex].TableInfo = TableInfo;
            rowControlList[rowIndex].TableRowInfo = TableInfo.TableItemRowLayout;

            // 高さを初期化
            double height = TableInfo.TableItemRowLayout.TableRowLayout.RowHeight;

            // 高さを設定
            CustomBaseGrid.RowDefinitions[rowIndex].Height = new GridLength(height, GridUnitType.Pixel);
        }

        /// <summary>
        /// 明細部（合計）のデータバインド情報を作成
        /// </summary>
        /// <param name="rowIndex"></param>
        /// <param name="footerRowVm"></param>
        private void SetDetailFooterBinding(int rowIndex, TableRowViewModel footerRowVm)
        {
            //データバインドの設定が完了している場合は設定不要
            if (rowControlList[rowIndex].IsUseTable
                && !rowControlList[rowIndex].IsDummyRow
                && !rowControlList[rowIndex].IsFooterRow
                && rowControlList[rowIndex].TableInfo == TableInfo
                && rowControlList[rowIndex].TableRowInfo == footerRowVm)
            {
                // Each total row has its own view model and layout height, which is re-synced when
                // the bindings are kept.
                if (CustomBaseGrid.RowDefinitions[rowIndex].Height.Value != footerRowVm.TableRowLayout.RowHeight)
                {
                    CustomBaseGrid.RowDefinitions[rowIndex].Height
                        = new GridLength(footerRowVm.TableRowLayout.RowHeight, GridUnitType.Pixel);
                }
                return;
            }

            // バインド済みの情報をクリア
            BindingOperations.ClearBinding(rowControlList[rowIndex], EditorTableRow.TableInfoProperty);
            BindingOperations.ClearBinding(rowControlList[rowIndex], EditorTableRow.TableRowInfoProperty);
            BindingOperations.ClearBinding(
                CustomBaseGrid.RowDefinitions[rowIndex], RowDefinition.HeightProperty);

            // バインド
            Binding tableBind = new Binding("TableInfo")
            {
                Source = TableInfo,
                Mode = BindingMode.OneWay
            };
            rowControlList[rowIndex].SetBinding(EditorTableRow.TableInfoProperty, tableBind);

            Binding rowBind = new Binding("TableRowInfo")
            {
                Source = footerRowVm,
                Mode = BindingMode.OneWay
            };
            rowControlList[rowIndex].SetBinding(EditorTableRow.TableRowInfoProperty, rowBind);

            // プロパティ初期化
            rowControlList[rowIndex].IsUseTable = true;
            rowControlList[rowIndex].IsDummyRow = false;
            rowControlList[rowIndex].IsFooterRow = false;
            rowControlList[rowIndex].TableInfo = TableInfo;
            rowControlList[rowIndex].TableRowInfo = footerRowVm;

            // 高さを初期化
            double height = footerRowVm.TableRowLayout.RowHeight;

            // 高さを設定
            CustomBaseGrid.RowDefinitions[rowIndex++].Height = new GridLength(height, GridUnitType.Pixel);
        }

        /// <summary>
        /// 下部のデータバインド情報を作成
        /// </summary>
        /// <param name="rowIndex"></param>
        private void SetFooterBinding(int rowIndex)
        {
            //データバインドの設定が完了している場合は設定不要
            if (!rowControlList[rowIndex].IsUseTable
                && !rowControlList[rowIndex].IsDummyRow && rowControlList[rowIndex].IsFooterRow
                && rowControlList[rowIndex].TableInfo == TableInfo
                && rowControlList[rowIndex].TableRowInfo == TableInfo.TableFooterRow)
            {
                // The footer is the only row whose expected state has IsUseTable false and
                // IsFooterRow true, so its early-return check differs from the others.
                return;
            }

            // バインド済みの情報をクリア
            BindingOperations.ClearBinding(rowControlList[rowIndex], EditorTableRow.TableInfoProperty);
            BindingOperations.ClearBinding(rowControlList[rowIndex], EditorTableRow.TableRowInfoProperty);
            BindingOperations.ClearBinding(
                CustomBaseGrid.RowDefinitions[rowIndex], RowDefinition.HeightProperty);

            // バインド
            Binding tableBind = new Binding("TableInfo")
            {
                Source = TableInfo,
                Mode = BindingMode.OneWay
            };
            rowControlList[rowIndex].SetBinding(EditorTableRow.TableInfoProperty, tableBind);

            Binding rowBind = new Binding("TableRowInfo")
            {
                Source = TableInfo.TableFooterRow,
                Mode = BindingMode.OneWay
            };
            rowControlList[rowIndex].SetBinding(EditorTableRow.TableRowInfoProperty, rowBind);

            // プロパティ初期化
            rowControlList[rowIndex].IsUseTable = false;
            rowControlList[rowIndex].IsDummyRow = false;
            // These flags set the footer apart from the item-area rows that the other binders
            // produce.
            rowControlList[rowIndex].IsFooterRow = true;
            rowControlList[rowIndex].TableInfo = TableInfo;
            rowControlList[rowIndex].TableRowInfo = TableInfo.TableFooterRow;

            // 高さを初期化
            double height = TableInfo.TableFooterRow.TableRowLayout.RowHeight;

            // 高さをバインド
            Binding heigthBind = new Binding("RowHeight")
            {
                Source = TableInfo.TableFooterRow.TableRowLayout,
                Mode = BindingMode.TwoWay,
                Converter = new GridLengthConverter()
            };
            // As with the header, the footer height is bound TwoWay so that drags on its splitter
            // update the footer layout's RowHeight.
            CustomBaseGrid.RowDefinitions[rowIndex].SetBinding(RowDefinition.HeightProperty, heigthBind);

            // 高さを設定
            CustomBaseGrid.RowDefinitions[rowIndex].Height = new GridLength(height, GridUnitType.Pixel);
        }

        private void CreateAllLine()
        {
            // Runs while the trailing zero-height row is absent, so every real table row gets one
            // line, including the last. RemoveGridLine later removes that last one.
            for (int rowIndex = 0; rowIndex < CustomBaseGrid.RowDefinitions.Count; rowIndex++)
            {
                CreateLine(rowIndex);
            }
        }

        private void CreateRowDefinition()
        {
            RowDefinition row = new RowDefinition();
            // Limits dragging a row to between 0.1 cm and 99.99 cm, converted to pixels.
            row.MinHeight = DoubleHelper.CmToPixcel(0.1);
            row.MaxHeight = DoubleHelper.CmToPixcel(99.99);

            CustomBaseGrid.RowDefinitions.Add(row);
        }

        /// <summary>
        /// ダミー行を作成する
        /// </summary>
        /// <remarks>
        /// 高さ0の行を作成する
        /// （ドラッグ可能なスプリッタを作成するために、行が必要であるため）
        /// </remarks>
        private void CreateDummyRowDefinition()
        {
            RowDefinition row = new RowDefinition();
            row.MinHeight = 0;
            row.Height = new GridLength(0, GridUnitType.Pixel);

            CustomBaseGrid.RowDefinitions.Add(row);
        }

        private void CreateEditorTableRow(int rowIndex)
        {
            // Every row control gets the same two handlers. RemoveChildren and the Unloaded
            // handler detach them again.
            EditorTableRow control = new EditorTableRow();

            control.ColumnResized
                += new RoutedEventHandler(TableRowControl_ColumnResized);
            control.PreviewContextMenu
                += new RoutedEventHandler(TableRowControl_PreviewContextMenu);

            control.HorizontalAlignment = HorizontalAlignment.Left;
            Grid.SetColumnSpan(control, 1);

            // The control is placed in the grid row with the given index and also appended to
            // rowControlList. The creation loop passes indexes in ascending order, which keeps
            // list position equal to row index.
            Grid.SetRow(control, rowIndex);
            Panel.SetZIndex(control, 50);

            CustomBaseGrid.Children.Add(control);
            rowControlList.Add(control);
        }

        private void CreateLine(int rowIndex)
        {
            Line line = new Line();
            line.X1 = 0;
            // Y1 and Y2 use the row's ActualHeight at creation time. With bottom alignment, the
            // line is drawn along the row's lower edge.
            line.Y1 = line.Y2 = CustomBaseGrid.RowDefinitions[rowIndex].ActualHeight;

            Binding actualWidthBind = new Binding("ActualWidth")
            {
                Source = CustomBaseGrid,
                Mode = BindingMode.OneWay
            };
            // X2 follows the grid's ActualWidth, so the line keeps spanning the full width as the
            // grid resizes.
            line.SetBinding(Line.X2Property, actualWidthBind);
            line.VerticalAlignment = VerticalAlignment.Bottom;
            line.HorizontalAlignment = HorizontalAlignment.Stretch;

            // Row 0's line is the header's bottom border. With a footer shown, row Count - 2 is
            // the row just above the footer, so its bottom line becomes the footer's top border.
            // Example: RowCount 5 gives 7 rows, so row 5 gets FooterTopLine. All other rows use
            // the item horizontal line.
            if (rowIndex == 0)
            {
                SetLineStyle(line, TableInfo.TableBorder.HeaderBottomLine);
            }
            else if (TableInfo.TableLayout.IsShowFooter
                    && rowIndex == CustomBaseGrid.RowDefinitions.Count - 2)
            {
                SetLineStyle(line, TableInfo.TableBorder.FooterTopLine);
            }
            else
            {
                SetLineStyle(line, TableInfo.TableBorder.ItemHorizontalLine);
            }

            // Lines span all columns and share ZIndex 50 with row controls. Splitters sit above
            // both at 100.
            Grid.SetColumnSpan(line, CustomBaseGrid.ColumnDefinitions.Count);
            Grid.SetRow(line, rowIndex);
            Panel.SetZIndex(line, 50);

            CustomBaseGrid.Children.Add(line);
        }

        private void CreateGridSplitter(int rowIndex)
        {
            // A transparent 4-pixel strip at the bottom of the row that resizes rows when dragged.
            GridSplitter split = new GridSplitter();
            split.Background = Brushes.Transparent;
            split.HorizontalAlignment = HorizontalAlignment.Stretch;
            split.VerticalAlignment = VerticalAlignment.Bottom;
            split.ResizeDirection = GridResizeDirection.Rows;
            split.Height = 4;
            split.IsTabStop = false;
            split.Focusable = false;
            split.AllowDrop = false;
            // Handling every key press stops keyboard input from moving the splitter, so only
            // mouse drags change heights.
            split.PreviewKeyDown += (object s, KeyEventArgs e) =>
            {
                e.Handled = true;
            };

            Grid.SetColumnSpan(split, 1);
            Grid.SetRow(split, rowIndex);
            // ZIndex 100 keeps the splitter above the row control and line (both 50), so it
            // receives the mouse.
            Panel.SetZIndex(split, 100);

            CustomBaseGrid.Children.Add(split);

            if (TableInfo != null)
            {
                // Splitters are disabled when the table is a supply form, so heights cannot be
                // dragged there.
                split.IsEnabled = !TableInfo.IsSupplyForm;
            }
        }

        /// <summary>
        /// GridSplitterイベント設定
        /// </summary>
        private void SetGridSplitterEvent()
        {
            foreach (object split in CustomBaseGrid.Children)
            {
                GridSplitter splitter;
                splitter = split as GridSplitter;

                if (splitter != null)
                {
                    var row = Grid.GetRow(splitter);
                    // All four handlers are removed before adding. Removing an unattached delegate
                    // does nothing, so repeated rebuilds never attach a handler twice.
                    splitter.DragStarted -= new DragStartedEventHandler(TableDetail_DragStarted);
                    splitter.DragCompleted -= new DragCompletedEventHandler(TableDetail_DragCompleted);
                    splitter.DragStarted -= new DragStartedEventHandler(TableFooter_DragStarted);
                    splitter.DragCompleted -= new DragCompletedEventHandler(TableFooter_DragCompleted);
                    // Rows 1 to RowCount are the item area and get the detail handlers, which copy
                    // the height to all item rows. Row 0 (header) and RowCount + 1 (footer) get
                    // the single-row handlers.
                    if (row > 0 && row < TableInfo.TableLayout.RowCount + 1)
                    {
                        splitter.DragStarted += new DragStartedEventHandler(TableDetail_DragStarted);
                        splitter.DragCompleted += new DragCompletedEventHandler(TableDetail_DragCompleted);
                    }
                    else if (row == 0 || row == TableInfo.TableLayout.RowCount + 1)
                    {
                        splitter.DragStarted += new DragStartedEventHandler(TableFooter_DragStarted);
                        splitter.DragCompleted += new DragCompletedEventHandler(TableFooter_DragCompleted);
                    }
                }
            }
        }

        /// <summary>
        /// 指定の行にあるラインを検索する
        /// </summary>
        /// <param name="index"></param>
        /// <returns></returns>
        private Line FindTarget(int index)
        {
            // Returns the first Line child whose grid row equals index. When none matches, the
            // value left in line after the final loop pass is returned.
            Line line = null;

            foreach (UIElement element in CustomBaseGrid.Children)
            {
                line = element as Line;

                if (line != null)
                {
                    if (index == Grid.GetRow(line))
                    {
                        return line;
                    }
                }
            }

            return line;
        }

        /// <summary>
        /// ラインのスタイルを設定する
        /// </summary>
        /// <param name="shape"></param>
        /// <param name="lineArgs"></param>
        private static void SetLineStyle(Shape shape, LineArgsViewModel lineArgs)
        {
            // Applies the stroke brush and pattern from the line view model to a shape.
            shape.Fill = Brushes.Transparent;
            shape.Stroke = lineArgs.LineBrush;
            switch (lineArgs.LineType)
            {
                case Domain.Model.LineType.Dash:
                    shape.StrokeThickness = 1;
                    // Dash arrays are in multiples of StrokeThickness, so at thickness 1 this is 5
                    // units drawn and 5 skipped.
                    shape.StrokeDashArray.Add(5);
                    shape.StrokeDashArray.Add(5);
                    break;
                case Domain.Model.LineType.Dot:
                    shape.StrokeThickness = 1;
                    shape.StrokeDashArray.Add(2);
                    shape.StrokeDashArray.Add(2);
                    break;
                case Domain.Model.LineType.Thick:
                    shape.StrokeThickness = 3;
                    break;
                case Domain.Model.LineType.Thin:
                    shape.StrokeThickness = 1;
                    break;
                default:
                    // Any other line type gets zero thickness, so the line is present but not
                    // drawn.
                    shape.StrokeThickness = 0;
                    break;
            }
        }
        #endregion
    }
}
