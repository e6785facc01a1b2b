/*
 * Hosts a table editor made of a column header, a row header, a table body panel and an outer rich
 * border, each located by name inside CustomerControl's visual tree. A change of TableInfo, or a
 * LayoutUpdated notification from the DataContext view model, runs DisplayReflesh, which first
 * sizes the border and then redraws each part. Sizing the border can rewrite column and footer
 * cell widths so that the body and the footer row end up the same width. Resize events from the
 * headers and the body are handled here to keep row heights in step, while the control's actual
 * size is copied back into the view model. Removing child layout items deselects them on the
 * canvas and runs the view model's delete command between begin and end record-changes commands.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Diagnostics.CodeAnalysis;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Media;
using Obtato.Elvevio.Presentation.Helpers;
using Obtato.Elvevio.Domain.Model;
using Obtato.Elvevio.Presentation.UIComponents.Temp.RichBorder;
using Obtato.Elvevio.Presentation.ViewModels.FormEdit.Arguments;
using Obtato.Elvevio.Presentation.ViewModels.FormEdit.Common.UIComponents;
using Obtato.Elvevio.Presentation.ViewModels.FormEdit.Helpers;
using Obtato.Elvevio.Presentation.Views.FormEdit.UIComponents.ValueConverters;
using Obtato.Elvevio.Presentation.Utility;

namespace Obtato.Elvevio.Presentation.Views.FormEdit.UIComponents.EditorTable
{
    /// <summary>
    /// EditorTableControl.xaml の相互作用ロジック
    /// </summary>
    public sealed partial class EditorTableControl : UserControl, IChildRemoveableContainer
    {
        /// <summary>
        /// Backing property for TableInfo, defaulting to null; every change goes through
        /// OnTableInfoChanged.
        /// </summary>
        public static readonly DependencyProperty TableInfoProperty =
        DependencyProperty.Register("TableInfo", typeof(TableViewModel), typeof(EditorTableControl),
                new FrameworkPropertyMetadata(null, OnTableInfoChanged));

        /// <summary>
        /// Bubbling event raised after each TableInfo change, carrying the old and new view models.
        /// </summary>
        public static readonly RoutedEvent TableInfoChangedEvent = EventManager.RegisterRoutedEvent(
                "TableInfoChanged",
                RoutingStrategy.Bubble,
                typeof(RoutedPropertyChangedEventHandler<TableViewModel>),
                typeof(EditorTableControl));

        public TableViewModel TableInfo
        {
            get { return (TableViewModel)GetValue(TableInfoProperty); }
            set { SetValue(TableInfoProperty, value); }
        }

        /// <summary>
        /// The parts are redrawn only while the control is loaded, but the routed event is raised
        /// either way, so listeners also see a change made before load or during teardown.
        /// </summary>
        private static void OnTableInfoChanged(DependencyObject sender, DependencyPropertyChangedEventArgs args)
        {
            var con = (EditorTableControl)sender;

            if (con.IsLoaded)
                con.DisplayReflesh();

            var e = new RoutedPropertyChangedEventArgs<TableViewModel>((TableViewModel)args.OldValue, (TableViewModel)args.NewValue, TableInfoChangedEvent);
            con.OnTableInfoChanged(e);
        }

        public event RoutedPropertyChangedEventHandler<TableViewModel> TableInfoChanged
        {
            add { AddHandler(TableInfoChangedEvent, value); }
            remove { RemoveHandler(TableInfoChangedEvent, value); }
        }

        private void OnTableInfoChanged(RoutedPropertyChangedEventArgs<TableViewModel> args)
        {
            RaiseEvent(args);
        }

        public EditorTableControl()
        {
            InitializeComponent();
            Loaded += EditorTableControl_Loaded;
            Unloaded += EditorTableControl_Unloaded;
            // シンプルにサイズ変更を検知する
            HandleActualSizeChange();
        }

        /// <summary>
        /// The handlers are kept in fields because RemoveValueChanged in Unloaded must receive the
        /// same delegate instances that were registered.
        /// </summary>
        private EventHandler _actualWidthChanged;
        private EventHandler _actualHeightChanged;

        /// <summary>
        /// Watches ActualWidth and ActualHeight through property descriptors and copies each new
        /// value into the DataContext view model, which need not be the same object as TableInfo;
        /// nothing is copied when DataContext is not a TableViewModel.
        /// </summary>
        private void HandleActualSizeChange()
        {
            DependencyPropertyDescriptor.FromProperty(FrameworkElement.ActualWidthProperty, this.GetType()).AddValueChanged(this, _actualWidthChanged = (d, e) =>
            {
                var viewModel = DataContext as TableViewModel;
                if (viewModel == null) return;
                viewModel.Width = ActualWidth;
            });

            DependencyPropertyDescriptor.FromProperty(FrameworkElement.ActualHeightProperty, this.GetType()).AddValueChanged(this, _actualHeightChanged = (d, e) =>
            {
                var viewModel = DataContext as TableViewModel;
                if (viewModel == null) return;
                viewModel.Height = ActualHeight;
            });
        }

        /// <summary>
        /// The border is sized first because that step may change column and footer widths that the
        /// header, row header and body then draw. A part that cannot be found is skipped, and
        /// isExpand only affects the border step.
        /// </summary>
        public void DisplayReflesh(bool isExpand = false)
        {
            SetBorderSize(isExpand);

            var header = FindControl(CustomerControl, "PART_CustomColumnHeader") as ColumnHeader;
            if (header != null)
                header.DisplayReflesh();
            var rowHeader = FindControl(CustomerControl, "PART_CustomRowHeader") as RowHeader;
            if (rowHeader != null)
                rowHeader.DisplayReflesh();
            var table = FindControl(CustomerControl, "PART_CustomTable") as EditorTablePanel;
            if (table != null)
                table.DisplayReflesh();
        }

        /// <summary>
        /// Requires DataContext to be a TableViewModel at load time, since the cast result is used
        /// without a check.
        /// </summary>
        private void EditorTableControl_Loaded(object sender, RoutedEventArgs e)
        {
            (DataContext as TableViewModel).LayoutUpdated += Table_LayoutUpdated;
        }

        /// <summary>
        /// The view model handler has to be removed before DataContext is cleared, because
        /// DataContext is the only path to it. Removing Loaded and Unloaded as well means a later
        /// reload will not subscribe again.
        /// </summary>
        private void EditorTableControl_Unloaded(object sender, RoutedEventArgs e)
        {
            (DataContext as TableViewModel).LayoutUpdated -= Table_LayoutUpdated;
            Loaded -= EditorTableControl_Loaded;
            Unloaded -= EditorTableControl_Unloaded;
            DependencyPropertyDescriptor.FromProperty(FrameworkElement.ActualWidthProperty, this.GetType()).RemoveValueChanged(this, _actualWidthChanged);
            DependencyPropertyDescriptor.FromProperty(FrameworkElement.ActualHeightProperty, this.GetType()).RemoveValueChanged(this, _actualHeightChanged);

            TableInfo = null;
            WindowResouceHelper.RemoveChildsBindings<DependencyObject>(this);
            WindowResouceHelper.RemoveChildren(this);
            DataContext = null;
        }

        /// <summary>
        /// isExpand is true only when the view model sends ColumnExpandEventArgs with IsExpand set;
        /// any other event args give a normal refresh.
        /// </summary>
        private void Table_LayoutUpdated(object sender, EventArgs e)
        {
            // 外から明示的にサイズ変更指定された時
            var isExpand = false;
            var ac = e as ColumnExpandEventArgs;
            if (ac != null)
            {
                isExpand = ac.IsExpand;
            }

            DisplayReflesh(isExpand);
        }

        /// <summary>
        /// 行のサイズ変更を行う時に結びつくイベント。
        /// 列の高さを変更するだけならTableの外部でデータスロットを直接、操作する必要がないので、
        /// OKである。
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void PART_CustomRowHeader_RowResized(object sender, RoutedEventArgs e)
        {
            SetBorderSize();

            // Only a detail-row resize is copied to the body grid; other row resizes just resize
            // the border.
            var re = e as RowResizedEventArgs;
            if (re.IsDetail)
            {
                var table = FindControl(CustomerControl, "PART_CustomTable") as EditorTablePanel;
                table.SetGridRowHeight(re.RowHeight);
            }
        }

        /// <summary>
        /// 明細エリアのリサイズをしたときに行ヘッダーの行数を変更する
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void PART_CustomTable_RowResized(object sender, RoutedEventArgs e)
        {
            SetBorderSize();

            // Mirror of the row header handler: a detail-row height changed in the body is pushed
            // to the row header, so the two stay aligned whichever side is dragged.
            var re = e as RowResizedEventArgs;
            if (re.IsDetail)
            {
                var header = FindControl(CustomerControl, "PART_CustomRowHeader") as RowHeader;
                header.SetGridRowHeight(re.RowHeight);
            }
        }

        /// <summary>
        /// 列ヘッダーサイズを変更時、表本体の表示更新を行う
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void PART_CustomColumnHeader_ColumnResized(object sender, RoutedEventArgs e)
        {
            SetBorderSize();

            // After a column header resize, the body is redrawn so that its cells follow the new
            // column widths.
            var table = FindControl(CustomerControl, "PART_CustomTable") as EditorTablePanel;
            table.DisplayReflesh();
        }

        /// <summary>
        /// 明細エリアのサイズ変更時、表本体の表示更新を行う
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void PART_CustomTable_ColumnResized(object sender, RoutedEventArgs e)
        {
            SetBorderSize();

            // Same redraw as for a header resize, but triggered by a column resize inside the
            // body.
            var table = FindControl(CustomerControl, "PART_CustomTable") as EditorTablePanel;
            table.DisplayReflesh();
        }

        private void CustomControl_PreviewContextMenu(object sender, RoutedEventArgs e)
        {
            // Keyboard focus moves to CustomerControl only when exactly one item is selected on
            // the canvas and neither Ctrl nor Shift is held.
            if (LayoutCanvas.GetCanvasFrom(this).Selection.Count() != 1)
                return;
            if ((Keyboard.Modifiers & (ModifierKeys.Control | ModifierKeys.Shift)) != ModifierKeys.None)
            {
                return;
            }
            if (!CustomerControl.IsFocused)
            {
                CustomerControl.Focus();
                Keyboard.Focus(CustomerControl);
            }
        }

        /// <summary>
        /// 外枠の線のサイズを変更する
        /// </summary>
        private void SetBorderSize(bool isExpand = false)
        {
            //明細幅を計算する
            var width = TableInfo.TableColumns.Sum(cell => cell.ColumnWidth);
            //明細高を計算する
            var height = TableInfo.TableHeaderRow.TableRowLayout.RowHeight;
            // Height is the header row plus one item row per RowCount, plus the footer row when it
            // is shown; for example 20 + 15 × 10 + 18 = 188 when the footer is visible.
            height += TableInfo.TableItemRowLayout.TableRowLayout.RowHeight * TableInfo.TableLayout.RowCount;
            // フッターが表示されている場合、フッターの高さを足す
            if (TableInfo.TableLayout.IsShowFooter)
                height += TableInfo.TableFooterRow.TableRowLayout.RowHeight;

            //フッター部分の行の幅を計算する
            var footerWidth = TableInfo.TableFooterRow.TableCells.Sum(cell => cell.SectionIndex == 0 ? cell.ColumnWidth : 0);

            // With isExpand, the narrower of body and footer is widened to match the other.
            // Otherwise the wider one is shrunk, with no column or footer cell going below 0.5 cm.
            if (isExpand)
            {
                if (footerWidth > width)
                {
                    // テーブルの幅が変わる場合は一番右の列幅を調整する
                    var col = TableInfo.TableColumns.SingleOrDefault(c => c.ColumnIndex == (TableInfo.TableColumns.Count - 1));
                    // Adds the whole surplus to the column whose index is Count - 1; for example a
                    // body of 300, a footer of 340 and a last column of 50 give a last column of
                    // 90.
                    col.ColumnWidth = col.ColumnWidth + footerWidth - width; //フッター行セクションの幅 - テーブル本体の幅
                }
                else
                {
                    // テーブルの幅が変わらない場合はフッター行セクションの右端の幅を調整する
                    // セクション1のカテゴリインデックスから、セクションNのカテゴリインデックスへの段飛ばしなしの変換をする
                    int maxIndex = (TableInfo.TableFooterRow.TableCells.Count / TableInfo.TableFooterRow.TableRowLayout.SectionCount) - 1;
                    // maxIndex is the last column index within one section; for example 12 footer
                    // cells in 3 sections give 4 cells per section and maxIndex 3. The gap is
                    // added to the cell at that index in every section.
                    foreach (var footerCell in TableInfo.TableFooterRow.TableCells.Where(cell => cell.Column.ColumnIndex == maxIndex))
                        footerCell.ColumnWidth += width - footerWidth;
                }
                // 実行後は幅を外枠として見たときにサイズを合わせる
                width = Math.Max(width, footerWidth);
            }
            else
            {
                // The footer is narrower: the gap is taken from body columns starting at the
                // rightmost. A column that would drop below 0.5 cm is set to 0.5 cm, and the rest
                // of the gap moves on to the next column to the left.
                if (footerWidth < width)
                {
                    // 余らせる幅
                    var disableWidth = width - footerWidth;
                    // 右から0.5 CM足させるように、幅を削っていく
                    foreach (var column in TableInfo.TableColumns.OrderByDescending(col => col.ColumnIndex))
                    {
                        // Example: with a gap of 60 and a rightmost column of 40, 40 - 60 is not
                        // above the floor, so that column is set to the floor and the gap becomes
                        // 60 - (40 - floor). The next column takes the remainder if it stays above
                        // the floor.
                        if (((column.ColumnWidth) - disableWidth) > DoubleHelper.CmToPixcel(0.5))
                        {
                            column.ColumnWidth -= disableWidth;
                            break;
                        }
                        disableWidth -= ((column.ColumnWidth) - DoubleHelper.CmToPixcel(0.5));
                        column.ColumnWidth = DoubleHelper.CmToPixcel(0.5);
                    }
                }
                else
                {
                    // セクションごとにオーバーしている幅を調整する
                    int currentIndex = -1;
                    double beforeWidth = 0.0;
                    //余分な幅
                    var extraWidth = footerWidth - width;
                    // Cells are ordered by column index, highest first, and the stable sort keeps
                    // cells of the same column from different sections together. The first cell of
                    // each column absorbs the excess and the later cells copy its width.
                    foreach (var footerCell in TableInfo.TableFooterRow.TableCells.OrderByDescending(cell => cell.Column.ColumnIndex))
                    {
                        if (currentIndex != footerCell.Column.ColumnIndex)
                        {
                            // The loop stops at the first new column after the excess is used up,
                            // so the cells of columns to the left keep their widths.
                            if (extraWidth == 0.0)
                                break;
                            // Same 0.5 cm floor as for body columns: a cell that would go below it
                            // is set to the floor and the rest of the excess carries to the next
                            // column to the left.
                            if (footerCell.ColumnWidth - extraWidth > DoubleHelper.CmToPixcel(0.5))
                            {
                                footerCell.ColumnWidth -= extraWidth;
                                extraWidth = 0.0;
                            }
                            else
                            {
                                extraWidth -= footerCell.ColumnWidth - DoubleHelper.CmToPixcel(0.5);
                                footerCell.ColumnWidth = DoubleHelper.CmToPixcel(0.5);
                            }
                            beforeWidth = footerCell.ColumnWidth;
                            currentIndex = footerCell.Column.ColumnIndex;
                        }
                        else
                        {
                            // 集合結合していて後の列幅を丸める必要があるなら、その結果を反映する
                            footerCell.ColumnWidth = beforeWidth;
                        }
                    }
                }
                // If every column reached its floor before the excess was used up, the border
                // still takes the narrower width.
                width = Math.Min(width, footerWidth);
            }

            var border = FindControl(CustomerControl, "PART_CustomRichBorder") as RichBorder;
            border.Width = width;
            border.Height = height;
        }

        /// <summary>
        /// Depth-first search that tests each child's Name before descending into it, and returns
        /// the first match or null.
        /// </summary>
        private static FrameworkElement FindControl(DependencyObject item, string ctlName)
        {
            for (int i = 0; i < VisualTreeHelper.GetChildrenCount(item); i++)
            {
                FrameworkElement ctl;
                ctl = VisualTreeHelper.GetChild(item, i) as FrameworkElement;
                if (ctl.Name == ctlName) { return ctl; }
                ctl = FindControl(VisualTreeHelper.GetChild(item, i), ctlName);
                if (ctl != null) { return ctl; }
            }
            return null;
        }

        protected override void OnMouseDown(System.Windows.Input.MouseButtonEventArgs e)
        {
            base.OnMouseDown(e);
            // Marking mouse down as handled stops it bubbling to ancestors, unless they registered
            // to receive handled events too.
            e.Handled = true;
        }

        #region Layoutコントロールをオブジェクトグラフから消す

        /// <summary>
        /// The item is deselected on its canvas first; its content is then deleted as an
        /// IInputtable through the view model.
        /// </summary>
        public void Remove(LayoutItem item)
        {
            if (item.IsSelected)
            {
                var canvas = LayoutCanvas.GetCanvasFrom(this);
                if (canvas != null)
                    canvas.Deselect(item);
            }
            var inputtable = item.Content as IInputtable;
            DeleteControl(new[] { inputtable });
        }

        /// <summary>
        /// All items go to DeleteControl as one batch, so the deletion happens within a single
        /// begin and end record pair.
        /// </summary>
        public void Remove(IEnumerable<LayoutItem> items)
        {
            var deleteItems = new List<IInputtable>();
            foreach (var item in items)
            {
                if (item.IsSelected)
                {
                    var canvas = LayoutCanvas.GetCanvasFrom(this);
                    if (canvas != null)
                        canvas.Deselect(item);
                }
                deleteItems.Add(item.Content as IInputtable);
            }
            DeleteControl(deleteItems);
        }

        private List<LayoutItem> GetChildLayoutItems()
        {
            var result = new List<LayoutItem>();
            GetChildLayoutItemsLogic(this, result);
            return result;
        }

        /// <summary>
        /// Recursion stops at the first LayoutItem on each branch, so a LayoutItem nested inside
        /// another one is not collected.
        /// </summary>
        private static void GetChildLayoutItemsLogic(DependencyObject target, List<LayoutItem> items)
        {
            if (target is LayoutItem)
            {
                items.Add(target as LayoutItem);
                return;
            }

            for (int i = 0; i < System.Windows.Media.VisualTreeHelper.GetChildrenCount(target); i++)
            {
                GetChildLayoutItemsLogic(System.Windows.Media.VisualTreeHelper.GetChild(target, i), items);
            }
        }

        /// <summary>
        /// Does nothing when the list is null or DataContext is not a TableViewModel. Otherwise the
        /// delete command runs between begin and end record-changes on the canvas.
        /// </summary>
        private void DeleteControl(IEnumerable<IInputtable> controls)
        {
            if (controls == null)
                return;
            var viewModel = DataContext as TableViewModel;
            if (viewModel == null)
                return;

            LayoutCanvas.GetCanvasFrom(this).ExecuteBeginRecordChangesCommand();
            viewModel.DeleteControlCommand.Execute(controls);
            LayoutCanvas.GetCanvasFrom(this).ExecuteEndRecordChangesCommand();
        }

        private void RaiseUpdateRequest()
        {
            // The update request is raised with EditorTableRow's routed event, so it bubbles up
            // from this control under that event's identity.
            var args = new EditorTableUpdateRequestEventArgs(EditorTableRow.UpdateRequestEvent);
            RaiseEvent(args);
        }

        private void DeleteSelectedItems()
        {
            LayoutCanvas.GetCanvasFrom(this).ExecuteBeginRecordChangesCommand();

            // Selection is lazily re-evaluated over the visual tree, so it is copied to a list
            // before items are deleted.
            foreach (LayoutItem item in Selection.ToList())
            {
                item.Delete();
            }

            LayoutCanvas.GetCanvasFrom(this).ExecuteEndRecordChangesCommand();
        }

        /// <summary>
        /// Recomputed on every access by walking the whole visual tree below this control.
        /// </summary>
        private IEnumerable<LayoutItem> Selection => GetChildLayoutItems().Where(item => item.IsSelected);


        #endregion
    }

    /// <summary>
    /// Routed event arguments for a column resize, carrying the affected row view model.
    /// </summary>
    public class ColumnResizedEventArgs : RoutedEventArgs
    {
        public ColumnResizedEventArgs()
            : base()
        {
        }
        public ColumnResizedEventArgs(RoutedEvent routedEvent)
            : base(routedEvent)
        {
        }

        public ColumnResizedEventArgs(RoutedEvent routedEvent, object source)
            : base(routedEvent, source)
        {
        }

        public TableRowViewModel TableRowInfo { get; set; }

    }
}
