/*
 * Lays out one row of a print table by shaping the items panel inside CustomItemsControl as a
 * Grid. The grid gets one or two equal rows from TableRowInfo's SectionCount, and one fixed-width
 * column for each section-0 cell, in column order. The grid is rebuilt on Loaded, on every render
 * size change, and when TableRowData changes while the control is loaded. Each of the four
 * dependency properties raises a matching bubbling routed event when it changes, and a
 * TableRowData change also sets IsEven from the row index. On Unloaded the control detaches its
 * handlers, clears its properties and calls the helper's binding and child removal.
 */
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;
using System.Windows.Media;
using Obtato.Elvevio.Presentation.ViewModels.FormEdit.Common.UIComponents;
using Obtato.Elvevio.Presentation.Utility;

namespace Obtato.Elvevio.Presentation.Views.FormEdit.UIComponents.PrintTable
{
    /// <summary>
    /// PrintTableRow.xaml の相互作用ロジック
    /// </summary>
    public sealed partial class PrintTableRow : UserControl
    {
        public PrintTableRow()
        {
            this.InitializeComponent();

            // Both handlers are removed again in PrintTableRow_Unloaded, so they run only for the
            // first load and unload of this instance.
            this.Loaded += new RoutedEventHandler(this.PrintTableRow_Loaded);
            this.Unloaded += new RoutedEventHandler(this.PrintTableRow_Unloaded);
        }

        #region [イベント]

        private void PrintTableRow_Loaded(object sender, RoutedEventArgs e)
        {
            // By Loaded the template has been applied, so the items host panel can be found in the
            // visual tree.
            this.InitTemplateGrid();
        }

        private void PrintTableRow_Unloaded(object sender, RoutedEventArgs e)
        {
            // Removing the handlers here means a later reload of the same instance no longer
            // rebuilds the grid through Loaded.
            this.Loaded -= new System.Windows.RoutedEventHandler(this.PrintTableRow_Loaded);
            this.Unloaded -= new System.Windows.RoutedEventHandler(this.PrintTableRow_Unloaded);

            // TableRowInfo is cleared before TableRowData, so any InitTemplateGrid call that the
            // data change callback makes stops at the null guard.
            this.TableRowInfo = null;
            this.TableRowData = null;
            WindowResouceHelper.RemoveChildsBindings<DependencyObject>(this);
            WindowResouceHelper.RemoveChildren(this);
            this.DataContext = null;
        }

        protected override void OnRenderSizeChanged(SizeChangedInfo sizeInfo)
        {
            base.OnRenderSizeChanged(sizeInfo);
            // Runs on every size change, including changes before Loaded; InitTemplateGrid returns
            // early while TableRowInfo is still null.
            this.InitTemplateGrid();
        }

        protected override void OnRender(DrawingContext drawingContext)
        {
            base.OnRender(drawingContext);
        }

        #endregion

        #region [作成処理]
        /// <summary>
        /// Rebuilds the row and column definitions from scratch on each call, so calling it
        /// repeatedly does not accumulate definitions. It expects the items host of
        /// CustomItemsControl to be a Grid.
        /// </summary>
        private void InitTemplateGrid()
        {
            if (this.TableRowInfo == null)
            {
                return;
            }

            // The found panel is cached, so later calls skip the tree walk; while the lookup
            // returns null, each call searches again.
            if (this.tempGrid == null)
            {
                this.tempGrid = FindPanelForInternal(this.CustomItemsControl) as Grid;
            }

            // 行の高さの設定
            this.tempGrid.MinHeight = this.TableRowInfo.TableRowLayout.RowHeight;
            // Only section-0 cells add to the width. For example, section-0 cells of 80 and 120
            // plus a section-1 cell of 50 give a width of 200.
            this.tempGrid.Width = this.TableRowInfo.TableCells.Sum(cell => cell.SectionIndex == 0 ? cell.ColumnWidth : 0);
            // Clearing first keeps a second call from adding a third or fourth row.
            this.tempGrid.RowDefinitions.Clear();

            // 2段制
            if (this.TableRowInfo.TableRowLayout.SectionCount == 2)
            {
                // Two star rows of 0.5 each split the grid height equally. With a RowHeight of 40,
                // each row gets at least 20.
                RowDefinition row = new RowDefinition();
                row.Height = new GridLength(0.5, GridUnitType.Star);
                this.tempGrid.RowDefinitions.Add(row);

                row = new RowDefinition();
                row.Height = new GridLength(0.5, GridUnitType.Star);
                this.tempGrid.RowDefinitions.Add(row);
            }
            else
            {
                // Any SectionCount other than 2 gives one row, whose default star height fills the
                // grid.
                RowDefinition row = new RowDefinition();
                this.tempGrid.RowDefinitions.Add(row);
            }

            // 項目の列の定義
            this.tempGrid.ColumnDefinitions.Clear();
            // Columns come only from section-0 cells, ordered by Column.ColumnIndex, so the column
            // order does not depend on the order of the TableCells list.
            List<TableCellViewModel> displayCells = this.TableRowInfo.TableCells.Where
                (cell => (cell.SectionIndex == 0)).OrderBy
                (col => col.Column.ColumnIndex).ToList();
            foreach (var layoutCol in displayCells)
            {
                ColumnDefinition col = new ColumnDefinition();
                // Pixel widths keep each column at exactly the cell's ColumnWidth, whatever the
                // size of the control.
                col.Width = new GridLength(layoutCol.ColumnWidth, GridUnitType.Pixel);
                this.tempGrid.ColumnDefinitions.Add(col);
            }
        }

        /// <summary>
        /// Depth-first search that tests each child before descending into it. It returns the first
        /// Panel with IsItemsHost set, or null when the subtree has none.
        /// </summary>
        private static Panel FindPanelForInternal(DependencyObject item)
        {
            for (int i = 0; i < VisualTreeHelper.GetChildrenCount(item); i++)
            {
                Panel panel = VisualTreeHelper.GetChild(item, i) as Panel;

                if (panel != null && panel.IsItemsHost)
                {

                    return panel;
                }

                // A Panel that is not the items host is still searched, since the host can be
                // nested inside other panels.
                panel = FindPanelForInternal(VisualTreeHelper.GetChild(item, i));
                if (panel != null)
                    return panel;

            }

            return null;
        }
        #endregion

        #region [プロパティ]
        /// <summary>
        /// The change callback for this property only raises TableRowInfoChanged; it does not
        /// rebuild the grid itself.
        /// </summary>
        public static readonly DependencyProperty TableRowInfoProperty =
              DependencyProperty.Register("TableRowInfo", typeof(TableRowViewModel), typeof(PrintTableRow),
                  new FrameworkPropertyMetadata(null, OnTableRowInfoChanged));

        public TableRowViewModel TableRowInfo
        {
            get
            {
                return (TableRowViewModel)GetValue(TableRowInfoProperty);
            }
            set
            {
                SetValue(TableRowInfoProperty, value);
            }
        }

        #region TableRowInfoChanged

        /// <summary>
        /// Bubbling routing lets ancestor elements handle a change from any row without subscribing
        /// to each row.
        /// </summary>
        public static readonly RoutedEvent TableRowInfoChangedEvent
                     = EventManager.RegisterRoutedEvent("TableRowInfoChanged",
                                                         RoutingStrategy.Bubble,
                                                         typeof(RoutedPropertyChangedEventHandler<TableRowViewModel>),
                                                         typeof(PrintTableRow));

        public event RoutedPropertyChangedEventHandler<TableRowViewModel> TableRowInfoChanged
        {
            add
            {
                this.AddHandler(TableRowInfoChangedEvent, value);
            }
            remove
            {
                this.RemoveHandler(TableRowInfoChangedEvent, value);
            }
        }

        private void OnTableRowInfoChanged(RoutedPropertyChangedEventArgs<TableRowViewModel> args)
        {
            this.RaiseEvent(args);
        }
        #endregion

        // DependencyProperty 変更コールバック
        private static void OnTableRowInfoChanged(DependencyObject sender, DependencyPropertyChangedEventArgs args)
        {
            // The cast is valid because the property is registered with PrintTableRow as its
            // owner.
            var c = (PrintTableRow)sender;
            var eventArgs = new RoutedPropertyChangedEventArgs<TableRowViewModel>((TableRowViewModel)args.OldValue, (TableRowViewModel)args.NewValue, TableRowInfoChangedEvent);
            c.OnTableRowInfoChanged(eventArgs);
        }

        public static readonly DependencyProperty TableRowDataProperty =
                  DependencyProperty.Register("TableRowData", typeof(TableItemRowViewModel), typeof(PrintTableRow),
                      new FrameworkPropertyMetadata(null, OnTableRowDataChanged));

        public TableItemRowViewModel TableRowData
        {
            get
            {
                return (TableItemRowViewModel)GetValue(TableRowDataProperty);
            }
            set
            {
                SetValue(TableRowDataProperty, value);
            }
        }

        #region TableRowDataChanged

        public static readonly RoutedEvent TableRowDataChangedEvent
                     = EventManager.RegisterRoutedEvent("TableRowDataChanged",
                                                         RoutingStrategy.Bubble,
                                                         typeof(RoutedPropertyChangedEventHandler<TableItemRowViewModel>),
                                                         typeof(PrintTableRow));

        public event RoutedPropertyChangedEventHandler<TableItemRowViewModel> TableRowDataChanged
        {
            add
            {
                this.AddHandler(TableRowDataChangedEvent, value);
            }
            remove
            {
                this.RemoveHandler(TableRowDataChangedEvent, value);
            }
        }

        private void OnTableRowDataChanged(RoutedPropertyChangedEventArgs<TableItemRowViewModel> args)
        {
            this.RaiseEvent(args);
        }
        #endregion

        // DependencyProperty 変更コールバック
        private static void OnTableRowDataChanged(DependencyObject sender, DependencyPropertyChangedEventArgs args)
        {
            PrintTableRow source = (PrintTableRow)sender;

            // Before Loaded, the template panel may not be reachable yet, and PrintTableRow_Loaded
            // will build the grid instead.
            if (source.IsLoaded)
            {
                source.InitTemplateGrid();
            }

            // IsEven is set only for non-null data that has cells, where the first cell is not in
            // the footer. Otherwise IsEven keeps its previous value, which is null at first.
            if (args.NewValue != null &&
                ((TableItemRowViewModel)args.NewValue).TableCells.Count > 0 &&
                !((TableItemRowViewModel)args.NewValue).TableCells[0].IsInFooter)
            {
                // RowIndex is made one-based before the parity test. For example, RowIndex 0
                // becomes 1, which is odd, so IsEven is false; RowIndex 1 becomes 2, so IsEven is
                // true.
                int tmepRowIndex = ((TableItemRowViewModel)args.NewValue).RowIndex + 1;
                source.IsEven = (tmepRowIndex % 2) == 0;
            }

            // This is the same instance as source; it raises TableRowDataChanged after IsEven has
            // been updated.
            var c = (PrintTableRow)sender;
            var eventArgs = new RoutedPropertyChangedEventArgs<TableItemRowViewModel>((TableItemRowViewModel)args.OldValue, (TableItemRowViewModel)args.NewValue, TableRowDataChangedEvent);
            c.OnTableRowDataChanged(eventArgs);
        }

        /// <summary>
        /// Defaults to true; a change only raises IsFullLayoutChanged and does not change the
        /// layout here.
        /// </summary>
        public static readonly DependencyProperty IsFullLayoutProperty =
                  DependencyProperty.Register("IsFullLayout", typeof(bool), typeof(PrintTableRow),
                      new FrameworkPropertyMetadata(true, OnIsFullLayoutChanged));

        public bool IsFullLayout
        {
            get
            {
                return (bool)GetValue(IsFullLayoutProperty);
            }
            set
            {
                SetValue(IsFullLayoutProperty, value);
            }
        }

        #region IsFullLayoutChanged

        public static readonly RoutedEvent IsFullLayoutChangedEvent
                     = EventManager.RegisterRoutedEvent("IsFullLayoutChanged",
                                                         RoutingStrategy.Bubble,
                                                         typeof(RoutedPropertyChangedEventHandler<bool>),
                                                         typeof(PrintTableRow));

        public event RoutedPropertyChangedEventHandler<bool> IsFullLayoutChanged
        {
            add
            {
                this.AddHandler(IsFullLayoutChangedEvent, value);
            }
            remove
            {
                this.RemoveHandler(IsFullLayoutChangedEvent, value);
            }
        }

        private void OnIsFullLayoutChanged(RoutedPropertyChangedEventArgs<bool> args)
        {
            this.RaiseEvent(args);
        }
        #endregion

        // DependencyProperty 変更コールバック
        private static void OnIsFullLayoutChanged(DependencyObject sender, DependencyPropertyChangedEventArgs args)
        {
            var c = (PrintTableRow)sender;
            var eventArgs = new RoutedPropertyChangedEventArgs<bool>((bool)args.OldValue, (bool)args.NewValue, IsFullLayoutChangedEvent);
            c.OnIsFullLayoutChanged(eventArgs);
        }


        /// <summary>
        /// A plain CLR property with no change notification. It returns the one-based
        /// TableRowData.RowIndex when data is set and the stored ctrlRowIndex otherwise, so a value
        /// set while data exists is ignored until the data is cleared.
        /// </summary>
        public int RowIndex
        {
            get
            {
                if (this.TableRowData == null)
                    return this.ctrlRowIndex;

                return this.TableRowData.RowIndex + 1;
            }
            set
            {
                this.ctrlRowIndex = value;
            }
        }

        /// <summary>
        /// Nullable, so null means no parity has been set yet.
        /// </summary>
        public static readonly DependencyProperty IsEvenProperty =
                  DependencyProperty.Register("IsEven", typeof(bool?), typeof(PrintTableRow),
                      new FrameworkPropertyMetadata(null, OnIsEvenChanged));

        public bool? IsEven
        {
            get
            {
                return (bool?)GetValue(IsEvenProperty);
            }
            set
            {
                SetValue(IsEvenProperty, value);
            }
        }

        #region IsEvenChanged

        public static readonly RoutedEvent IsEvenChangedEvent
                     = EventManager.RegisterRoutedEvent("IsEvenChanged",
                                                         RoutingStrategy.Bubble,
                                                         typeof(RoutedPropertyChangedEventHandler<bool?>),
                                                         typeof(PrintTableRow));

        public event RoutedPropertyChangedEventHandler<bool?> IsEvenChanged
        {
            add
            {
                this.AddHandler(IsEvenChangedEvent, value);
            }
            remove
            {
                this.RemoveHandler(IsEvenChangedEvent, value);
            }
        }

        private void OnIsEvenChanged(RoutedPropertyChangedEventArgs<bool?> args)
        {
            this.RaiseEvent(args);
        }
        #endregion

        // DependencyProperty 変更コールバック
        private static void OnIsEvenChanged(DependencyObject sender, DependencyPropertyChangedEventArgs args)
        {
            // Raises IsEvenChanged with the old and new nullable values, so handlers can tell null
            // from false.
            var c = (PrintTableRow)sender;
            var eventArgs = new RoutedPropertyChangedEventArgs<bool?>((bool?)args.OldValue, (bool?)args.NewValue, IsEvenChangedEvent);
            c.OnIsEvenChanged(eventArgs);
        }

        /// <summary>
        /// The items host Grid cached by InitTemplateGrid; null until the first successful lookup.
        /// </summary>
        private Grid tempGrid = null;

        /// <summary>
        /// Fallback for RowIndex when no TableRowData is set; it is zero unless assigned.
        /// </summary>
        private int ctrlRowIndex;
        #endregion
    }
}
