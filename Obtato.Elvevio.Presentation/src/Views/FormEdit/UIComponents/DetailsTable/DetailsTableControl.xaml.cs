/*
 * Code-behind for a WPF user control that shows a detail table as several parts: a column of
 * row-select toggles, three ComboBox columns (kind, tax and calc), each held in its own grid, and
 * a DetailsTablePanel that holds the data cells. Dependency properties carry the table view model,
 * the row collection and the layout flags. Once the control is loaded, a change to these rebuilds
 * the side grids' row definitions, and each change is re-raised as a bubbling routed event. Key,
 * focus and click handlers update a shared cursor made of four indices, and SetCurrentFocus turns
 * that cursor into focus on a combo or on a table cell. ClearControlValue resets the cursor to -1,
 * and Unloaded detaches the handlers and strips the bindings.
 */
using System;
using System.Collections.ObjectModel;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;
using System.Windows.Input;
using Obtato.Elvevio.Presentation.ViewModels.FormEdit.Common.UIComponents;
using System.Windows.Media;
using Obtato.Elvevio.Presentation.ViewModels.FormEdit.DataEditor;
using Obtato.Elvevio.Presentation.Utility;

namespace Obtato.Elvevio.Presentation.Views.FormEdit.UIComponents.DetailsTable
{
    public sealed partial class DetailsTableControl : UserControl
    {
        #region プロパティ/イベント

        #region IsInEdit

        /// <summary>
        /// 編集中かどうか
        /// </summary>
        public Boolean IsInEdit
        {
            // Set to false by LostFocus and by any move that leaves the control; the registered
            // change callback is empty, and no routed event is raised for this property.
            get { return (Boolean)GetValue(IsInEditProperty); }
            set { SetValue(IsInEditProperty, value); }
        }

        /// <summary>
        /// 依存プロパティ: IsInEdit
        /// </summary>
        public static readonly DependencyProperty IsInEditProperty = DependencyProperty.Register(
            "IsInEdit",
            typeof(Boolean),
            typeof(DetailsTableControl),
            new UIPropertyMetadata(false, (d, e) =>
            {
            })
        );

        #endregion


        #region Tableユーザー情報プロパティ

        /// <summary>
        /// Tableユーザー情報
        /// </summary>
        public TableViewModel TableInfo
        {
            // Read for the table layout (RowCount, IsShowFooter, header row height) and for the
            // parent form that Escape uses; it need not be the same object as DataContext, which
            // Loaded uses to subscribe to LayoutUpdated.
            get { return (TableViewModel)GetValue(TableInfoProperty); }
            set { SetValue(TableInfoProperty, value); }
        }

        /// <summary>
        /// 依存プロパティ: TableViewModel
        /// </summary>
        public static readonly DependencyProperty TableInfoProperty = DependencyProperty.Register("TableInfo", typeof(TableViewModel), typeof(DetailsTableControl), new FrameworkPropertyMetadata(null, OnTableInfoChanged));

        /// <summary>
        /// Grid rows are rebuilt only once the control is loaded, because TemplateGridInit finds
        /// its parts in the visual tree; before that, the Loaded handler does the first build.
        /// </summary>
        private static void OnTableInfoChanged(DependencyObject sender, DependencyPropertyChangedEventArgs args)
        {
            var self = (DetailsTableControl)sender;

            if (self.IsLoaded)
            {
                self.TemplateGridInit();
            }

            // The change is always re-raised as the bubbling TableInfoChanged event, whether or
            // not the control is loaded, and also when Unloaded sets the property to null.
            var armsg = new RoutedPropertyChangedEventArgs<TableViewModel>((TableViewModel)args.OldValue, (TableViewModel)args.NewValue, TableInfoChangedEvent);
            self.OnTableInfoChanged(armsg);
        }

        /// <summary>
        /// Tableユーザー情報プロパティ変更時に発生するルーティングイベント
        /// </summary>
        public event RoutedPropertyChangedEventHandler<TableViewModel> TableInfoChanged
        {
            add { this.AddHandler(TableInfoChangedEvent, value); }
            remove { this.RemoveHandler(TableInfoChangedEvent, value); }
        }

        /// <summary>
        /// Tableユーザー情報プロパティ変更時に発生するルーティングイベントのハンドラ
        /// </summary>
        /// <param name="args"></param>
        private void OnTableInfoChanged(RoutedPropertyChangedEventArgs<TableViewModel> args)
        {
            // RaiseEvent starts the route at this control, and the Bubble strategy carries it up
            // through the ancestors.
            this.RaiseEvent(args);
        }

        /// <summary>
        /// Tableユーザー情報ルーティングイベント
        /// </summary>
        public static readonly RoutedEvent TableInfoChangedEvent = EventManager.RegisterRoutedEvent(
            "TableInfoChanged",
            RoutingStrategy.Bubble,
            typeof(RoutedPropertyChangedEventHandler<TableViewModel>),
            typeof(DetailsTableControl));

        #endregion


        #region Dataプロパティ

        /// <summary>
        /// 明細行データ
        /// </summary>
        public ObservableCollection<TableItemRowViewModel> ItemRows
        {
            // The item count sets how many auto-height rows each side grid gets in
            // TemplateGridInit; assigning a new collection triggers that rebuild through the
            // change callback.
            get { return (ObservableCollection<TableItemRowViewModel>)GetValue(ItemRowsProperty); }
            set { SetValue(ItemRowsProperty, value); }
        }

        /// <summary>
        /// 依存プロパティ: ItemRowsProperty
        /// </summary>
        public static readonly DependencyProperty ItemRowsProperty = DependencyProperty.Register("ItemRows", typeof(ObservableCollection<TableItemRowViewModel>), typeof(DetailsTableControl), new FrameworkPropertyMetadata(null, OnItemRowsChanged));

        /// <summary>
        /// Follows the same pattern as TableInfo: it rebuilds only when loaded, then always raises
        /// ItemRowsChanged with the old and new collections.
        /// </summary>
        private static void OnItemRowsChanged(DependencyObject sender, DependencyPropertyChangedEventArgs args)
        {
            var self = (DetailsTableControl)sender;

            if (self.IsLoaded)
            {
                self.TemplateGridInit();
            }

            var armsg = new RoutedPropertyChangedEventArgs<ObservableCollection<TableItemRowViewModel>>(
                (ObservableCollection<TableItemRowViewModel>)args.OldValue,
                (ObservableCollection<TableItemRowViewModel>)args.NewValue,
                ItemRowsChangedEvent);

            self.OnItemRowsChanged(armsg);
        }

        /// <summary>
        /// Dataプロパティ変更時に発生するルーティングイベント
        /// </summary>
        public event RoutedPropertyChangedEventHandler<ObservableCollection<TableItemRowViewModel>> ItemRowsChanged
        {
            add { this.AddHandler(ItemRowsChangedEvent, value); }
            remove { this.RemoveHandler(ItemRowsChangedEvent, value); }
        }

        /// <summary>
        /// Dataプロパティ変更時に発生するルーティングイベントのハンドラ
        /// </summary>
        /// <param name="args"></param>
        private void OnItemRowsChanged(RoutedPropertyChangedEventArgs<ObservableCollection<TableItemRowViewModel>> args)
        {
            this.RaiseEvent(args);
        }

        /// <summary>
        /// データルーティングイベント
        /// </summary>
        public static readonly RoutedEvent ItemRowsChangedEvent = EventManager.RegisterRoutedEvent(
            "ItemRowsChanged",
            RoutingStrategy.Bubble,
            typeof(RoutedPropertyChangedEventHandler<ObservableCollection<TableItemRowViewModel>>),
            typeof(DetailsTableControl));

        #endregion


        #region IsFullLayoutプロパティ

        /// <summary>
        /// 全体レイアウト表示かどうか
        /// </summary>
        public Boolean IsFullLayout
        {
            // Defaults to true.
            get { return (Boolean)GetValue(IsFullLayoutProperty); }
            set { SetValue(IsFullLayoutProperty, value); }
        }

        /// <summary>
        /// 依存プロパティ: IsFullLayout
        /// </summary>
        public static readonly DependencyProperty IsFullLayoutProperty = DependencyProperty.Register("IsFullLayout",
           typeof(Boolean),
           typeof(DetailsTableControl),
           new FrameworkPropertyMetadata(true, OnIsFullLayoutChanged));

        /// <summary>
        /// When loaded, the new value is pushed to the item panel before TemplateGridInit
        /// recomputes the rows and the header offset; the null check covers a panel that was not
        /// found in the template.
        /// </summary>
        private static void OnIsFullLayoutChanged(DependencyObject sender, DependencyPropertyChangedEventArgs args)
        {
            var self = (DetailsTableControl)sender;

            if (self.IsLoaded)
            {
                if (self.TempItemTable != null)
                {
                    self.TempItemTable.IsFullLayout = (Boolean)args.NewValue;
                }

                self.TemplateGridInit();
            }
            // Raised on every change, including changes made before the control is loaded.
            var armsg = new RoutedPropertyChangedEventArgs<Boolean>((Boolean)args.OldValue, (Boolean)args.NewValue, IsFullLayoutChangedEvent);
            self.OnIsFullLayoutChanged(armsg);
        }

        /// <summary>
        /// IsFullLayoutプロパティ変更時に発生するルーティングイベント
        /// </summary>
        public event RoutedPropertyChangedEventHandler<Boolean> IsFullLayoutChanged
        {
            add { this.AddHandler(IsFullLayoutChangedEvent, value); }
            remove { this.RemoveHandler(IsFullLayoutChangedEvent, value); }
        }

        /// <summary>
        /// IsFullLayoutプロパティ変更時に発生するルーティングイベントのハンドラ
        /// </summary>
        /// <param name="args"></param>
        private void OnIsFullLayoutChanged(RoutedPropertyChangedEventArgs<Boolean> args)
        {
            this.RaiseEvent(args);
        }

        /// <summary>
        /// IsFullLayoutルーティングイベント
        /// </summary>
        public static readonly RoutedEvent IsFullLayoutChangedEvent = EventManager.RegisterRoutedEvent(
            "IsFullLayoutChanged",
            RoutingStrategy.Bubble,
            typeof(RoutedPropertyChangedEventHandler<Boolean>),
            typeof(DetailsTableControl));

        #endregion

        #region IsFreezeプロパティ

        /// <summary>
        /// 固定状態かどうか
        /// </summary>
        public Boolean IsFreeze
        {
            // Defaults to false; LostFocus and moves that leave the control reset it, and a change
            // only raises IsFreezeChanged without touching the grids.
            get { return (Boolean)GetValue(IsFreezeProperty); }
            set { SetValue(IsFreezeProperty, value); }
        }

        /// <summary>
        /// 依存プロパティ: IsFreeze
        /// </summary>
        public static readonly DependencyProperty IsFreezeProperty = DependencyProperty.Register("IsFreeze",
           typeof(Boolean),
           typeof(DetailsTableControl),
           new FrameworkPropertyMetadata((Boolean)default(Boolean), OnIsFreezeChanged));

        private static void OnIsFreezeChanged(DependencyObject sender, DependencyPropertyChangedEventArgs args)
        {
            var self = (DetailsTableControl)sender;
            var armsg = new RoutedPropertyChangedEventArgs<Boolean>((Boolean)args.OldValue, (Boolean)args.NewValue, IsFreezeChangedEvent);
            self.OnIsFreezeChanged(armsg);
        }

        /// <summary>
        /// IsFreezeプロパティ変更時に発生するルーティングイベント
        /// </summary>
        public event RoutedPropertyChangedEventHandler<Boolean> IsFreezeChanged
        {
            add { this.AddHandler(IsFreezeChangedEvent, value); }
            remove { this.RemoveHandler(IsFreezeChangedEvent, value); }
        }

        /// <summary>
        /// IsFreezeプロパティ変更時に発生するルーティングイベントのハンドラ
        /// </summary>
        /// <param name="args"></param>
        private void OnIsFreezeChanged(RoutedPropertyChangedEventArgs<Boolean> args)
        {
            this.RaiseEvent(args);
        }

        /// <summary>
        /// IsFreezeルーティングイベント
        /// </summary>
        public static readonly RoutedEvent IsFreezeChangedEvent = EventManager.RegisterRoutedEvent(
            "IsFreezeChanged",
            RoutingStrategy.Bubble,
            typeof(RoutedPropertyChangedEventHandler<Boolean>),
            typeof(DetailsTableControl));

        #endregion

        #region テンプレート内コントロール取得

        /// <summary>
        /// Cache for the template parts, filled lazily by the properties below. A null result is
        /// not cached, so a failed lookup is retried on the next access. Unloaded passes these
        /// fields straight to the cleanup helpers.
        /// </summary>
        private Grid tempSelectGrid;
        private Grid tempKindGrid;
        private Grid tempTaxGrid;
        private Grid tempCalcGrid;
        private DetailsTablePanel tempItemTable;
        /// <summary>
        /// テーブル内の選択パーツ
        /// </summary>
        Grid TempSelectGrid
        {
            get
            {
                if (tempSelectGrid == null)
                {
                    // The lookup takes two steps: first the named outer grid under
                    // CustomerControl, then the PART_CustomerGrid inside it, whose children and
                    // RowDefinitions the rest of the code uses. Every side grid uses that same
                    // inner name, so a search from CustomerControl alone would return whichever
                    // one comes first.
                    tempSelectGrid = FindPanelForInternal(CustomerControl, "PART_CustomSelectGrid") as Grid;
                    tempSelectGrid = FindPanelForInternal(tempSelectGrid, "PART_CustomerGrid") as Grid;
                }
                return tempSelectGrid;
            }
        }

        /// <summary>
        /// テーブル内の区分パーツ
        /// </summary>
        Grid TempKindGrid
        {
            get
            {
                if (tempKindGrid == null)
                {
                    tempKindGrid = FindPanelForInternal(CustomerControl, "PART_CustomKindGrid") as Grid;
                    tempKindGrid = FindPanelForInternal(tempKindGrid, "PART_CustomerGrid") as Grid;
                }
                return tempKindGrid;
            }
        }

        /// <summary>
        /// テーブル内の税区分パーツ
        /// </summary>
        Grid TempTaxGrid
        {
            get
            {
                if (tempTaxGrid == null)
                {
                    tempTaxGrid = FindPanelForInternal(CustomerControl, "PART_CustomTaxGrid") as Grid;
                    tempTaxGrid = FindPanelForInternal(tempTaxGrid, "PART_CustomerGrid") as Grid;
                }
                return tempTaxGrid;
            }
        }

        /// <summary>
        /// テーブル内の計算区分パーツ
        /// </summary>
        Grid TempCalcGrid
        {
            get
            {
                if (tempCalcGrid == null)
                {
                    tempCalcGrid = FindPanelForInternal(CustomerControl, "PART_CustomCalcGrid") as Grid;
                    tempCalcGrid = FindPanelForInternal(tempCalcGrid, "PART_CustomerGrid") as Grid;
                }
                return tempCalcGrid;
            }
        }

        /// <summary>
        /// テーブル内の明細(データ)テーブルパーツ
        /// </summary>
        DetailsTablePanel TempItemTable
        {
            get
            {
                if (tempItemTable == null)
                {
                    // The panel is reached through PART_CustomItemdGrid, the same grid that
                    // TemplateGridInit adjusts for the header offset.
                    var gridPanel = FindPanelForInternal(CustomerControl, "PART_CustomItemdGrid");
                    tempItemTable = FindPanelForInternal(gridPanel, "PART_CustomItemControl") as DetailsTablePanel;
                }
                return tempItemTable;
            }
        }
        #endregion

        /// <summary>
        /// Read-only outside the class; TemplateGridInit sets it to the negated header padding, or
        /// to 0 when there is none, and the metadata default is also 0.
        /// </summary>
        public double HeaderOffset
        {
            get { return (double)GetValue(HeaderOffsetProperty); }
            private set { SetValue(HeaderOffsetKey, value); }
        }
        /// <summary>
        /// Only this class holds the key, so only writes from inside the class can change the
        /// value.
        /// </summary>
        private static readonly DependencyPropertyKey HeaderOffsetKey = DependencyProperty.RegisterReadOnly(
            "HeaderOffset",
            typeof(double),
            typeof(DetailsTableControl),
            new PropertyMetadata());

        public static readonly DependencyProperty HeaderOffsetProperty = HeaderOffsetKey.DependencyProperty;

        #endregion

        #region メソッド
        #region コンストラクタ
        public DetailsTableControl()
        {
            // Both handlers are removed again in Unloaded, so after the first unload, loading this
            // instance again runs neither of them.
            this.InitializeComponent();
            this.Loaded += DetailsTableControl_Loaded;
            this.Unloaded += DetailsTableControl_Unloaded;
        }
        #endregion

        /// <summary>
        /// Shared navigation cursor. gridColIndex selects the column: 0 is the kind combo, 1 the
        /// item table, 2 the tax combo, 3 the calc combo, and -1 after a row toggle is checked.
        /// gridRowIndex is the row in the side grids, and itemRowIndex is the item table row, kept
        /// one higher (side-grid row 2 pairs with item row 3). itemColIndex is the cell column
        /// passed to the panel. -1 in all four means no position, which blocks arrow moves and
        /// bringing items into view.
        /// </summary>
        private int gridRowIndex = -1;
        private int gridColIndex = -1;
        private int itemColIndex = -1;
        private int itemRowIndex = -1;

        #region イベント

        /// <summary>
        /// ロード時
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void DetailsTableControl_Loaded(object sender, RoutedEventArgs e)
        {
            (this.DataContext as TableViewModel).LayoutUpdated += Table_LayoutUpdated;
            // DataContext must be a TableViewModel at this point, because the cast result is used
            // directly. Its LayoutUpdated event resets the cell selection, and the grids are built
            // here because the template parts now exist in the visual tree.
            TemplateGridInit();
        }

        /// <summary>
        /// アンロード時
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void DetailsTableControl_Unloaded(object sender, RoutedEventArgs e)
        {
            // The handlers are detached first, so a later reload of this instance skips both the
            // setup and this teardown.
            this.Loaded -= DetailsTableControl_Loaded;
            this.Unloaded -= DetailsTableControl_Unloaded;
            // Setting these to null fires their change callbacks, which raise TableInfoChanged and
            // ItemRowsChanged with a null new value.
            this.TableInfo = null;
            this.ItemRows = null;
            // Removes the LayoutUpdated subscription made in Loaded before DataContext is cleared;
            // the check tolerates a DataContext that is no longer a TableViewModel.
            var tableVm = this.DataContext as TableViewModel;
            if (tableVm != null)
            {
                tableVm.LayoutUpdated -= Table_LayoutUpdated;
            }
            this.DataContext = null;
            this.Content = null;
            // The cached fields are used rather than the lazy properties, so no visual-tree search
            // runs during teardown; the control itself is processed last.
            var containers = new DependencyObject[] { tempSelectGrid, tempKindGrid, tempTaxGrid, tempCalcGrid, tempItemTable, this };

            foreach (var container in containers)
            {
                WindowResouceHelper.RemoveChildsBindings<DependencyObject>(container);
                WindowResouceHelper.RemoveChildren(container);
            }
        }

        /// <summary>
        /// テーブルの描画処理更新時
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void Table_LayoutUpdated(object sender, EventArgs e)
        {
            // When the view model reports a layout update, any cell selection in the current item
            // row is cleared and the panel's current cell is reset; the cursor indices are kept.
            TempItemTable.ClearSelectCell(itemRowIndex);
            TempItemTable.ResetCurrentCell();
        }

        /// <summary>
        /// データテーブルからのキー押下操作
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void CustomerControl_PreviewKeyDown(object sender, KeyEventArgs e)
        {
            // Tunnelling handler, so it sees each key before the focused child does. While a table
            // cell is being edited, only Enter is taken: plain Enter moves like Tab and
            // Shift+Enter like Shift+Tab. Outside editing, Tab and Enter move forward or back and
            // the arrows move one column or row. Setting Handled keeps the key away from the
            // focused control.
            var fe = Keyboard.FocusedElement as FrameworkElement;

            if (fe != null)
            {
                var vm = fe.DataContext as DetailInputFormItemViewModel;

                if (vm != null)
                {
                    // The edit rules apply only when the focused element's DataContext is a
                    // DetailInputFormItemViewModel whose Parent is a TableCellViewModel that is in
                    // editing state.
                    var parentCell = vm.Parent as TableCellViewModel;

                    if (parentCell != null && parentCell.IsEditing)
                    {
                        // 編集セルの場合は改行以外のFocus制御はしない。
                        if (e.Key == Key.Return)
                        {
                            if (Keyboard.Modifiers == ModifierKeys.None)
                            {
                                MoveTab();
                                e.Handled = true;
                            }
                            else if (Keyboard.Modifiers == ModifierKeys.Shift)
                            {
                                MoveShiftTab();
                                e.Handled = true;
                            }
                        }
                        // Returning without setting Handled lets the focused editor process the
                        // key itself.
                        return;
                    }
                }
            }

            // On a drop-down item, or on a combo whose list is open, keys are left to the ComboBox
            // so the list can be operated.
            if (fe is ComboBoxItem)
            {
                return;
            }

            var comb = fe as ComboBox;
            if (comb != null && comb.IsDropDownOpen)
            {
                return;
            }

            // Only no modifier or Shift alone get past this check; Ctrl and Alt combinations go
            // untouched to the focused element, so shortcuts such as Ctrl+C still reach it.
            if (Keyboard.Modifiers != ModifierKeys.None && Keyboard.Modifiers != ModifierKeys.Shift)
            {
                return;
            }

            // The modifiers here are either None or Shift, so this test means Shift alone; Shift
            // with an arrow key falls through unhandled.
            if ((Keyboard.Modifiers & ModifierKeys.Shift) == ModifierKeys.Shift)
            {
                if (e.Key == Key.Tab || e.Key == Key.Return)
                {
                    MoveShiftTab();
                    e.Handled = true;
                }
            }
            else
            {
                if (e.Key == Key.Tab || e.Key == Key.Return)
                {
                    MoveTab();
                    e.Handled = true;
                }
                else if (e.Key == Key.Left)
                {
                    MoveLeft();
                    e.Handled = true;
                }
                else if (e.Key == Key.Right)
                {
                    MoveRight();
                    e.Handled = true;
                }
                else if (e.Key == Key.Up)
                {
                    MoveUp();
                    e.Handled = true;
                }
                else if (e.Key == Key.Down)
                {
                    MoveDown();
                    e.Handled = true;
                }
            }
        }

        /// <summary>
        /// コンボボックスにフォーカスが当たった時に発生
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void PART_KindComboBox_GotFocus(object sender, RoutedEventArgs e)
        {
            // Clears the cell highlight in the previous item row before the cursor moves. The
            // combo's templated parent carries Grid.Row within the kind grid, and the item row is
            // set one higher. itemColIndex is kept, so a later Up or Down into the table can reuse
            // that column.
            TempItemTable.ClearSelectCell(itemRowIndex);

            var comb = sender as ComboBox;
            gridRowIndex = Grid.GetRow(comb.TemplatedParent as UIElement);
            gridColIndex = 0;
            itemRowIndex = gridRowIndex + 1;

            // Marked handled so the focus event does not bubble on to other handlers.
            e.Handled = true;
        }

        /// <summary>
        /// コンボボックスにフォーカスが当たった時に発生
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void PART_TaxComboBox_GotFocus(object sender, RoutedEventArgs e)
        {
            // Same steps as the kind combo, with the cursor placed in column 2.
            TempItemTable.ClearSelectCell(itemRowIndex);

            var comb = sender as ComboBox;
            gridRowIndex = Grid.GetRow(comb.TemplatedParent as UIElement);
            gridColIndex = 2;
            itemRowIndex = gridRowIndex + 1;

            e.Handled = true;
        }

        /// <summary>
        /// コンボボックスにフォーカスが当たった時に発生
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void PART_CalcComboBox_GotFocus(object sender, RoutedEventArgs e)
        {
            // Same steps as the kind combo, with the cursor placed in column 3.
            TempItemTable.ClearSelectCell(itemRowIndex);

            var comb = sender as ComboBox;
            gridRowIndex = Grid.GetRow(comb.TemplatedParent as UIElement);
            gridColIndex = 3;
            itemRowIndex = gridRowIndex + 1;

            e.Handled = true;
        }

        /// <summary>
        /// チェックボックスをクリック時に発生
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void PART_SelectToggleButton_Click(object sender, RoutedEventArgs e)
        {
            // The row toggles act as a single-choice group: the clicked toggle keeps its state,
            // and every other toggle found in the select grid is unchecked. After that, the cell
            // selection in the current row and all row highlights are cleared.
            var toggle = sender as ToggleButton;
            var gridItemRowIndex = Grid.GetRow(toggle.TemplatedParent as UIElement) + 1;
            foreach (var temp in TempSelectGrid.Children)
            {
                var itemToggle = FindToggleForInternal(temp as UIElement);
                if (itemToggle != null && !itemToggle.Equals(toggle))
                {
                    itemToggle.IsChecked = false;
                }
            }

            TempItemTable.ClearSelectCell(itemRowIndex);
            TempItemTable.RowControls.ForEach(row => { row.IsSelected = false; });
            // When the toggle ends up checked, the matching item row is highlighted and the cursor
            // moves there with gridColIndex -1. For example, a toggle in side-grid row 2 selects
            // RowControls[3] and sets itemRowIndex to 3 and gridRowIndex to 2. Unchecking the
            // toggle leaves the cursor where it was.
            if (toggle.IsChecked.HasValue && toggle.IsChecked.Value == true)
            {
                // RowControls is indexed by item row, which is why the side-grid row was
                // incremented by one.
                TempItemTable.RowControls[gridItemRowIndex].IsSelected = true;
                itemRowIndex = gridItemRowIndex;
                gridItemRowIndex -= 1;
                gridRowIndex = gridItemRowIndex;
                gridColIndex = -1;
            }
        }

        /// <summary>
        /// データテーブルのレコードが選択された際に発生
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void PART_CustomDataControl_RowSelected(object sender, RoutedEventArgs e)
        {
            // Keyboard focus is pulled to CustomerControl so that the following key presses arrive
            // there; e must be a RowPointEventArgs.
            if (!CustomerControl.IsFocused)
            {
                CustomerControl.Focus();
                Keyboard.Focus(CustomerControl);
            }

            var ep = e as RowPointEventArgs;

            // Only a change of row clears the old row's cell selection, and only when a row was
            // set (>= 0); clicking another cell in the same row just updates the column.
            if (itemRowIndex != ep.RowIndex)
            {
                if (itemRowIndex >= 0)
                {
                    TempItemTable.ClearSelectCell(itemRowIndex);
                }
                itemRowIndex = ep.RowIndex;
            }
            itemColIndex = ep.ColumnIndex;
            // The cursor now sits in the table column, with the side-grid row one below the item
            // row (item row 4 maps to grid row 3). Toggles and row highlights are cleared because
            // a cell selection replaces a row selection.
            gridRowIndex = itemRowIndex - 1;
            gridColIndex = 1;

            foreach (var temp in TempSelectGrid.Children)
            {
                var itemToggle = FindToggleForInternal(temp as UIElement);
                if (itemToggle != null)
                {
                    itemToggle.IsChecked = false;
                }
            }
            TempItemTable.RowControls.ForEach(row => { row.IsSelected = false; });
        }

        /// <summary>
        /// コントロールがフォーカスを失った時
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void CustomerControl_LostFocus(object sender, RoutedEventArgs e)
        {
            // LostFocus bubbles up from every child, so it fires on each internal focus move; the
            // state is reset only when the mouse is not over the control and keyboard focus has
            // left it.
            if (IsMouseOver || IsKeyboardFocusWithin)
            {
                return;
            }

            IsFreeze = false;
            IsInEdit = false;
            ClearControlValue();
        }

        /// <summary>
        /// 右クリック後発生
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void Grid_PreviewMouseRightButtonDown(object sender, MouseButtonEventArgs e)
        {
            // Assumes the row grid's first child is its ToggleButton. A right-click checks and
            // focuses that toggle and runs the click logic, so the row is selected before its
            // context menu opens.
            var toggle = (sender as Grid).Children[0] as ToggleButton;
            toggle.IsChecked = true;
            toggle.Focus();
            Keyboard.Focus(toggle);
            PART_SelectToggleButton_Click(toggle, e);
        }

        /// <summary>
        /// コンテキストメニュー生成後発生
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void PART_SelectToggleButton_ContextMenuOpening(object sender, ContextMenuEventArgs e)
        {
            // Shows the shared RowContextMenu resource, placed at the element that raised the
            // event; marking the event handled stops the element's own context menu from opening.
            var menu = this.Resources["RowContextMenu"] as ContextMenu;
            menu.PlacementTarget = e.Source as UIElement;
            menu.IsOpen = true;
            e.Handled = true;
        }

        /// <summary>
        /// キー押下時に発生
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void PART_SelectToggleButton_KeyDown(object sender, KeyEventArgs e)
        {
            // Ctrl alone with C, X or V on a row toggle runs the form's copy, cut or paste command
            // with the row's Data. The toggle's DataContext must be a TableItemRowViewModel whose
            // ParentContent is a FormViewModel. CanExecute is queried with null, while Execute
            // receives the data.
            if (e.Key == Key.C && e.KeyboardDevice.Modifiers == ModifierKeys.Control)
            {
                var item = ((ToggleButton)e.Source).DataContext as TableItemRowViewModel;
                var parent = item.ParentContent as FormViewModel;
                if (parent.AddCopyClipboardCommand.CanExecute(null))
                {
                    parent.AddCopyClipboardCommand.Execute(item.Data);
                }
            }

            if (e.Key == Key.X && e.KeyboardDevice.Modifiers == ModifierKeys.Control)
            {
                var item = ((ToggleButton)e.Source).DataContext as TableItemRowViewModel;
                var parent = item.ParentContent as FormViewModel;
                if (parent.AddCutClipboardCommand.CanExecute(null))
                {
                    parent.AddCutClipboardCommand.Execute(item.Data);
                }
            }

            if (e.Key == Key.V && e.KeyboardDevice.Modifiers == ModifierKeys.Control)
            {
                var item = ((ToggleButton)e.Source).DataContext as TableItemRowViewModel;
                var parent = item.ParentContent as FormViewModel;
                if (parent.PasteFormItemRowsCommand.CanExecute(null))
                {
                    parent.PasteFormItemRowsCommand.Execute(item.Data);
                }
            }
        }

        /// <summary>
        /// データテーブルからのキー押下操作
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void CustomerControl_KeyDown(object sender, KeyEventArgs e)
        {
            // Tab is handled here as well: with Shift it moves backward, otherwise forward.
            if (e.Key == Key.Tab)
            {
                if ((e.KeyboardDevice.Modifiers & ModifierKeys.Shift) == ModifierKeys.Shift)
                {
                    MoveShiftTab();
                }
                else
                {
                    MoveTab();
                }
                e.Handled = true;
            }
            else if ((Keyboard.Modifiers & ModifierKeys.None) == ModifierKeys.None && e.Key == Key.Escape)
            {
                // ESK再上位単位のクリップボードクリア
                var formVm = TableInfo.ParentContent as FormViewModel;
                // ModifierKeys.None is zero, so the mask test above always passes and Escape acts
                // with any modifiers held. Both commands run without a CanExecute check, and
                // TableInfo.ParentContent must be a FormViewModel.
                formVm.RemoveCopyClipboardCommand.Execute(null);
                formVm.RemoveCutClipboardCommand.Execute(null);
                e.Handled = true;
            }
        }

        /// <summary>
        /// 更新要求(変更)時に発生
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void CustomerControl_RequestBringIntoView(object sender, RequestBringIntoViewEventArgs e)
        {
            // With no cursor position at all, bring-into-view requests from children are
            // swallowed, so focus changes after a reset do not scroll the view; once any index is
            // set, scrolling is allowed.
            if (gridColIndex < 0 && gridRowIndex < 0 && itemColIndex < 0 && itemRowIndex < 0)
            {
                e.Handled = true;
            }
        }

        #endregion

        #region ユーティリティメソッド

        /// <summary>
        /// テーブル内グリッド行の初期化
        /// </summary>
        private void TemplateGridInit()
        {
            // Dataの取り込みを待機する
            if (TableInfo == null || ItemRows == null)
            {
                // The row count comes from ItemRows and the header height from TableInfo, so the
                // build waits until both are set; the change callback of whichever arrives later
                // runs it again.
                return;
            }

            // Each side grid is rebuilt from scratch with one auto-height row per item, so its
            // rows match ItemRows.Count; an empty collection leaves no rows, and a part that was
            // not found is skipped.
            if (TempSelectGrid != null)
            {
                TempSelectGrid.RowDefinitions.Clear();
                for (int i = 0; i < ItemRows.Count; i++)
                {
                    var row = new RowDefinition() { Height = new GridLength(0, GridUnitType.Auto) };
                    TempSelectGrid.RowDefinitions.Add(row);
                }
            }

            if (TempKindGrid != null)
            {

                TempKindGrid.RowDefinitions.Clear();
                for (int i = 0; i < ItemRows.Count; i++)
                {
                    var row = new RowDefinition() { Height = new GridLength(0, GridUnitType.Auto) };
                    TempKindGrid.RowDefinitions.Add(row);
                }
            }

            if (TempTaxGrid != null)
            {
                TempTaxGrid.RowDefinitions.Clear();
                for (int i = 0; i < ItemRows.Count; i++)
                {
                    var row = new RowDefinition() { Height = new GridLength(0, GridUnitType.Auto) };
                    TempTaxGrid.RowDefinitions.Add(row);
                }
            }

            if (TempCalcGrid != null)
            {
                TempCalcGrid.RowDefinitions.Clear();
                for (int i = 0; i < ItemRows.Count; i++)
                {
                    var row = new RowDefinition() { Height = new GridLength(0, GridUnitType.Auto) };
                    TempCalcGrid.RowDefinitions.Add(row);
                }
            }
            // Header alignment uses the outer named grids: when the item header row is shorter
            // than MinHeight of the calc grid's first row, the item grid's first row gets the
            // difference. For example, a header of 20 against a MinHeight of 28 gives an 8-unit
            // first row and HeaderOffset -8; otherwise both are 0. The calc grid must be found,
            // with a first row, whenever the item grid is.
            var calcGrid = FindPanelForInternal(CustomerControl, "PART_CustomCalcGrid") as Grid;
            var itemGrid = FindPanelForInternal(CustomerControl, "PART_CustomItemdGrid") as Grid;
            if (itemGrid != null)
            {
                // 先頭行の高さが入力フォームの高さより、低い場合はオフセットを取る。
                if (TableInfo.TableHeaderRow.TableRowLayout.RowHeight < calcGrid.RowDefinitions[0].MinHeight)
                {
                    var offset = calcGrid.RowDefinitions[0].MinHeight - TableInfo.TableHeaderRow.TableRowLayout.RowHeight;
                    itemGrid.RowDefinitions[0].Height = new GridLength(offset);
                    this.HeaderOffset = offset * -1;
                }
                else
                {
                    itemGrid.RowDefinitions[0].Height = new GridLength(0);
                    this.HeaderOffset = 0;
                }
            }
        }

        /// <summary>
        /// 選択状態と位置情報をクリアする
        /// </summary>
        private void ClearControlValue()
        {
            // The cell selection is cleared while itemRowIndex still points at the current row, so
            // this must come before the indices are reset to -1.
            foreach (var temp in TempSelectGrid.Children)
            {
                var itemToggle = FindToggleForInternal(temp as UIElement);
                if (itemToggle != null)
                {
                    itemToggle.IsChecked = false;
                }
            }

            TempItemTable.ClearSelectCell(itemRowIndex);

            TempItemTable.RowControls.ForEach(row => { row.IsSelected = false; });

            gridColIndex = -1;
            gridRowIndex = -1;
            itemColIndex = -1;
            itemRowIndex = -1;
        }

        /// <summary>
        /// Tab
        /// </summary>
        private void MoveTab()
        {
            // With no position yet, the move starts at item row 0, cell column 0, in the table
            // column, so the panel picks its start cell; gridRowIndex is left unchanged.
            if (itemColIndex < 0 && itemRowIndex < 0)
            {
                itemColIndex = 0;
                itemRowIndex = 0;
                gridColIndex = 1;
            }
            else
            {
                // From a combo or toggle column, the cursor first steps one column forward (toggle
                // -1 to kind 0, kind to table). If that is impossible, as at the last row's calc
                // column, the cursor is cleared and focus moves to the next element outside the
                // control. The loop returns on its first pass, so it acts as a single check.
                if (gridColIndex != 1)
                {
                    while (!(MoveToBack()))
                    {
                        ClearControlValue();
                        IsFreeze = false;
                        IsInEdit = false;
                        var direction = FocusNavigationDirection.Next;
                        this.MoveFocus(new TraversalRequest(direction));
                        return;
                    }
                }
            }

            // Tries to focus the target; each failure steps one column forward and tries again,
            // which skips a disabled tax combo, a hidden calc combo or a table row with no further
            // cell. For example, from the end of item row 2 in the table the order is tax, calc,
            // then the kind combo of item row 3. Past the last row's calc column, focus leaves the
            // control.
            while (!(SetCurrentFocus(Direction.Next | Direction.First)))
            {
                while (!(MoveToBack()))
                {
                    ClearControlValue();
                    IsFreeze = false;
                    IsInEdit = false;
                    var direction = FocusNavigationDirection.Next;
                    this.MoveFocus(new TraversalRequest(direction));
                    return;
                }
            }
        }

        /// <summary>
        /// SHIFT Tab
        /// </summary>
        private void MoveShiftTab()
        {
            // With no position yet, the move starts at the calc column of the last row: with a
            // footer the item row is RowCount + 1 and the side-grid row RowCount, without one
            // RowCount and RowCount - 1. For example, RowCount 5 with a footer gives grid row 5
            // and item row 6.
            if (itemColIndex < 0 && itemRowIndex < 0)
            {
                itemColIndex = 0;
                gridColIndex = 3;
                if (TableInfo.TableLayout.IsShowFooter)
                {
                    gridRowIndex = TableInfo.TableLayout.RowCount;
                    itemRowIndex = TableInfo.TableLayout.RowCount + 1;
                }
                else
                {
                    gridRowIndex = TableInfo.TableLayout.RowCount - 1;
                    itemRowIndex = TableInfo.TableLayout.RowCount;
                }
            }
            else if (gridColIndex != 1)
            {
                // A checked row toggle (-1) is treated as the kind column, so MoveToFront then
                // steps to the previous row's calc column.
                if (gridColIndex < 0)
                {
                    gridColIndex = 0;
                }
                // MoveToFront fails at the kind column of item row 0; the cursor is then cleared
                // and focus moves to the previous element outside the control.
                while (!(MoveToFront()))
                {
                    ClearControlValue();
                    IsFreeze = false;
                    IsInEdit = false;
                    var direction = FocusNavigationDirection.Previous;
                    this.MoveFocus(new TraversalRequest(direction));
                    return;
                }
            }

            // Same retry loop as MoveTab, run backward: each target that cannot take focus makes
            // MoveToFront step one column back, wrapping from kind to the previous row's calc
            // column.
            while (!(SetCurrentFocus(Direction.Previous | Direction.Last)))
            {
                while (!(MoveToFront()))
                {
                    ClearControlValue();
                    IsFreeze = false;
                    IsInEdit = false;
                    var direction = FocusNavigationDirection.Previous;
                    this.MoveFocus(new TraversalRequest(direction));
                    return;
                }
            }
        }

        /// <summary>
        /// 左移動
        /// </summary>
        private void MoveLeft()
        {
            // Does nothing without a position, and also at the kind column, which is the leftmost.
            if (itemColIndex < 0 && itemRowIndex < 0)
            {
                return;
            }
            if (gridColIndex == 0)
            {
                return;
            }

            var savedItemRowIndex = itemRowIndex;
            var savedItemColIndex = itemColIndex;
            var savedGridRowIndex = gridRowIndex;
            var savedGridColIndex = gridColIndex;

            // In the table column the first attempt stays in column 1 so the panel can move left
            // within the row; from any other column the cursor steps one column left first.
            if (gridColIndex != 1)
            {
                gridColIndex -= 1;
            }
            var isSuccess = false;
            // Walks leftward until a target takes focus, and entering the table from the tax
            // column selects the row's last cell. If the table step fails from tax (2), the walk
            // goes on to kind (0).
            while (gridColIndex >= 0)
            {
                isSuccess = SetCurrentFocus(Direction.Left | Direction.Last);
                if (isSuccess)
                {
                    break;
                }
                gridColIndex -= 1;
            }

            // Rest then re-focuses the original target: a combo gets focus again, and in the table
            // the current cell is reset when no cell is selected in the row.
            if (!isSuccess)
            {
                // 取得失敗時、元の値を適用する。
                itemRowIndex = savedItemRowIndex;
                itemColIndex = savedItemColIndex;
                gridRowIndex = savedGridRowIndex;
                gridColIndex = savedGridColIndex;
                SetCurrentFocus(Direction.Rest);
            }
        }
        /// <summary>
        /// 右移動
        /// </summary>
        private void MoveRight()
        {
            // Uses the same walk as MoveLeft, going right up to the calc column, and entering the
            // table from kind selects the row's first cell. From calc the loop never runs, so the
            // restore path re-focuses the current combo.
            if (itemColIndex < 0 && itemRowIndex < 0)
            {
                return;
            }

            var savedItemRowIndex = itemRowIndex;
            var savedItemColIndex = itemColIndex;
            var savedGridRowIndex = gridRowIndex;
            var savedGridColIndex = gridColIndex;

            if (gridColIndex != 1)
            {
                gridColIndex += 1;
            }
            var isSuccess = false;
            while (gridColIndex <= 3)
            {
                isSuccess = SetCurrentFocus(Direction.Right | Direction.First);
                if (isSuccess)
                {
                    break;
                }
                gridColIndex += 1;
            }

            if (!isSuccess)
            {
                // 取得失敗時、元の値を適用する。
                itemRowIndex = savedItemRowIndex;
                itemColIndex = savedItemColIndex;
                gridRowIndex = savedGridRowIndex;
                gridColIndex = savedGridColIndex;
                SetCurrentFocus(Direction.Rest);
            }
        }

        /// <summary>
        /// 上方向 移動
        /// </summary>
        private void MoveUp()
        {
            if (itemColIndex < 0 && itemRowIndex < 0)
            {
                return;
            }

            // On the last row with a footer shown, the row does not change: the Top request goes
            // to the current target, and Rest is the fallback.
            if (IsLastRow() && TableInfo.TableLayout.IsShowFooter)
            {
                if (!SetCurrentFocus(Direction.Top))
                {
                    SetCurrentFocus(Direction.Rest);
                }
                return;
            }

            var savedItemRowIndex = itemRowIndex;
            var savedItemColIndex = itemColIndex;
            var savedGridRowIndex = gridRowIndex;
            var savedGridColIndex = gridColIndex;

            // Outside the table the row steps up before the first try, but not above grid row 0;
            // in the table the panel first tries to move up within its own cells.
            if (gridColIndex != 1 && gridRowIndex > 0)
            {
                gridRowIndex -= 1;
                itemRowIndex -= 1;
            }
            var isSuccess = false;
            // In the table column the walk may reach item row 0 (grid row -1), which has no
            // side-grid row. For example, if the panel cannot move up from item row 2, it tries
            // SelectBottomCell on item row 1 and then on item row 0.
            while (gridRowIndex >= 0 || (gridColIndex == 1 && itemRowIndex >= 0))
            {
                isSuccess = SetCurrentFocus(Direction.Top);
                if (isSuccess)
                {
                    break;
                }
                gridRowIndex -= 1;
                itemRowIndex -= 1;
            }

            // Nothing above took focus, so the saved cursor is restored and re-focused as in
            // MoveLeft.
            if (!isSuccess)
            {
                // 取得失敗時、元の値を適用する。
                itemRowIndex = savedItemRowIndex;
                itemColIndex = savedItemColIndex;
                gridRowIndex = savedGridRowIndex;
                gridColIndex = savedGridColIndex;
                SetCurrentFocus(Direction.Rest);
            }
        }

        /// <summary>
        /// 下方向 移動
        /// </summary>
        private void MoveDown()
        {
            if (itemColIndex < 0 && itemRowIndex < 0)
            {
                return;
            }

            // On the last row with a footer shown, this mirrors MoveUp: the Down request goes to
            // the current target without changing rows.
            if (IsLastRow() && TableInfo.TableLayout.IsShowFooter)
            {
                if (!SetCurrentFocus(Direction.Down))
                {
                    SetCurrentFocus(Direction.Rest);
                }
                return;
            }

            var savedItemRowIndex = itemRowIndex;
            var savedItemColIndex = itemColIndex;

            var savedGridRowIndex = gridRowIndex;
            var savedGridColIndex = gridColIndex;

            // Outside the table the row steps down first while itemRowIndex is at most RowCount;
            // in the table the panel first tries to move down within its cells.
            if (gridColIndex != 1 && itemRowIndex <= TableInfo.TableLayout.RowCount)
            {
                gridRowIndex += 1;
                itemRowIndex += 1;
            }
            var isSuccess = false;
            // The walk stops before grid row RowCount. For example, with RowCount 3 in the tax
            // column at grid row 1, the cursor steps to grid row 2 (item row 3) and tries that
            // combo; if it fails, the next step ends the loop and the cursor is restored.
            while (gridRowIndex < TableInfo.TableLayout.RowCount)
            {
                isSuccess = SetCurrentFocus(Direction.Down);
                if (isSuccess)
                {
                    break;
                }
                gridRowIndex += 1;
                itemRowIndex += 1;
            }

            if (!isSuccess)
            {
                // 取得失敗時、元の値を適用する。
                itemRowIndex = savedItemRowIndex;
                itemColIndex = savedItemColIndex;
                gridRowIndex = savedGridRowIndex;
                gridColIndex = savedGridColIndex;
                SetCurrentFocus(Direction.Rest);
            }
        }
        /// <summary>
        /// 後方へ移動
        /// </summary>
        private Boolean MoveToBack()
        {
            // Steps the cursor one column forward in Tab order. From the calc column of a row that
            // is not last, it wraps to the kind column of the next row: gridRowIndex takes the old
            // itemRowIndex and itemRowIndex is incremented, which keeps the one-row offset (grid
            // 1/item 2 becomes grid 2/item 3). Returns false at column 3 on the last row.
            if (!IsLastRow() && gridColIndex == 3)
            {
                gridColIndex = 0;
                gridRowIndex = itemRowIndex++;
                return true;
            }
            else if (gridColIndex < 3)
            {
                gridColIndex += 1;
                return true;
            }

            return false;
        }
        /// <summary>
        /// 前方へ移動
        /// </summary>
        private Boolean MoveToFront()
        {
            // Mirror of MoveToBack: from the kind column of any item row above 0, it wraps to the
            // calc column one row up; otherwise it steps one column back. Returns false at the
            // kind column of item row 0, or when the column is already below 0.
            if (itemRowIndex > 0 && gridColIndex == 0)
            {
                gridColIndex = 3;
                gridRowIndex -= 1;
                itemRowIndex -= 1;
                return true;
            }
            else if (gridColIndex > 0)
            {
                gridColIndex -= 1;
                return true;
            }
            return false;
        }
        /// <summary>
        /// 方向とセルに対して、適切なコントロールにフォーカスを当てる。
        /// </summary>
        /// <param name="direction"></param>
        /// <returns></returns>
        private Boolean SetCurrentFocus(Direction direction)
        {
            // Focuses the target under the cursor and reports success. The combo columns ignore
            // the direction and focus the combo in gridRowIndex. The table column uses the
            // direction flags. Any other column value, including -1, returns false.
            switch (gridColIndex)
            {
                case 0:
                    return SetKindFocus();
                case 1:
                    if (TempItemTable.IsCellSelected(itemRowIndex))
                    {
                        // セルが選択された状態

                        if ((direction & Direction.Next) == Direction.Next)
                        {
                            // With a cell selected in itemRowIndex, the panel moves from that
                            // cell; a false result tells the caller to step on to another column
                            // or row.
                            return TempItemTable.MoveCellToNext();
                        }
                        else if ((direction & Direction.Previous) == Direction.Previous)
                        {
                            return TempItemTable.MoveCellToPrevious();
                        }
                        else if ((direction & Direction.Left) == Direction.Left)
                        {
                            return TempItemTable.MoveCellToLeft();
                        }
                        else if ((direction & Direction.Right) == Direction.Right)
                        {
                            return TempItemTable.MoveCellToRight();
                        }
                        else if ((direction & Direction.Top) == Direction.Top)
                        {
                            return TempItemTable.MoveCellToUp();
                        }
                        else if ((direction & Direction.Down) == Direction.Down)
                        {
                            return TempItemTable.MoveCellToDown();
                        }
                    }
                    else
                    {
                        // With no cell selected in this row, an entry cell is chosen: First or
                        // Last for Tab moves, while Top enters at the bottom cell and Down at the
                        // top cell, both at itemColIndex. Only this branch checks Rest.
                        if ((direction & Direction.First) == Direction.First)
                        {
                            return TempItemTable.SelectStartCell(itemRowIndex);
                        }
                        else if ((direction & Direction.Last) == Direction.Last)
                        {
                            return TempItemTable.SelectLastCell(itemRowIndex);
                        }
                        else if ((direction & Direction.Top) == Direction.Top)
                        {
                            return TempItemTable.SelectBottomCell(itemRowIndex, itemColIndex);
                        }
                        else if ((direction & Direction.Down) == Direction.Down)
                        {
                            return TempItemTable.SelectTopCell(itemRowIndex, itemColIndex);
                        }

                        else if ((direction & Direction.Rest) == Direction.Rest)
                        {
                            TempItemTable.ResetCurrentCell();
                            return true;
                        }
                    }
                    break;
                case 2:
                    return SetTaxFocus();
                case 3:
                    return SetCalcFocus();
            }

            return false;
        }

        /// <summary>
        /// 最終行確認
        /// </summary>
        /// <returns></returns>
        private Boolean IsLastRow()
        {
            // With a footer, any itemRowIndex above RowCount counts as the last row; without one,
            // the test is itemRowIndex >= RowCount. For example, with RowCount 5 the last row is
            // item row 6 with a footer and item row 5 without one.
            if ((TableInfo.TableLayout.IsShowFooter && itemRowIndex > TableInfo.TableLayout.RowCount)
                || (TableInfo.TableLayout.IsShowFooter == false && itemRowIndex >= TableInfo.TableLayout.RowCount))
            {
                return true;
            }

            return false;
        }

        /// <summary>
        /// 区分データにフォーカスを当てる
        /// </summary>
        private Boolean SetKindFocus()
        {
            // Scans the kind grid's children for the one in Grid.Row gridRowIndex and focuses the
            // first ComboBox inside it. The local itemRowIndex holds that child's grid row and
            // hides the field of the same name. Unlike tax and calc, no IsEnabled check is made.
            foreach (UIElement item in TempKindGrid.Children)
            {
                var comb = FindComboForInternal(item);
                if (comb != null)
                {
                    var itemRowIndex = Grid.GetRow(item);
                    if (gridRowIndex == itemRowIndex)
                    {
                        comb.Focus();
                        Keyboard.Focus(comb);
                        return true;
                    }
                }
            }
            return false;
        }

        /// <summary>
        /// 税区分にフォーカスを当てる。
        /// </summary>
        private Boolean SetTaxFocus()
        {
            // Same scan as the kind column, but disabled combos are passed over, so Tab and the
            // arrow keys skip them.
            foreach (UIElement item in TempTaxGrid.Children)
            {
                var comb = FindComboForInternal(item);
                if (comb != null && comb.IsEnabled)
                {
                    var itemRowIndex = Grid.GetRow(item);
                    if (gridRowIndex == itemRowIndex)
                    {
                        comb.Focus();
                        Keyboard.Focus(comb);
                        return true;
                    }
                }
            }
            return false;
        }

        /// <summary>
        /// 計算区分にフォーカスを当てる
        /// </summary>
        private Boolean SetCalcFocus()
        {
            // Also requires the combo to be Visible, so hidden calc combos are skipped as well.
            foreach (UIElement item in TempCalcGrid.Children)
            {
                var comb = FindComboForInternal(item);
                if (comb != null && comb.IsEnabled && comb.Visibility == Visibility.Visible)
                {
                    var itemRowIndex = Grid.GetRow(item);
                    if (gridRowIndex == itemRowIndex)
                    {
                        comb.Focus();
                        Keyboard.Focus(comb);
                        return true;
                    }
                }
            }
            return false;
        }

        /// <summary>
        /// テンプレート内のFrameworkElementを探す。
        /// </summary>
        /// <param name="item"></param>
        /// <param name="ctlName"> Templateの Name</param>
        /// <returns></returns>
        private static FrameworkElement FindPanelForInternal(DependencyObject item, string ctlName)
        {
            // Depth-first search of the visual tree below item, in child order: each child's Name
            // is checked before its own subtree is searched, and the first match is returned, or
            // null when nothing matches. Because template content is searched too, a name repeated
            // in several subtrees resolves to the first one reached.
            for (int i = 0; i < VisualTreeHelper.GetChildrenCount(item); i++)
            {
                var ctl = VisualTreeHelper.GetChild(item, i) as FrameworkElement;
                if (ctl != null)
                {
                    if (ctl.Name == ctlName)
                    {
                        return ctl;
                    }
                }
                ctl = FindPanelForInternal(VisualTreeHelper.GetChild(item, i), ctlName);
                if (ctl != null)
                {
                    return ctl;
                }
            }
            return null;
        }

        /// <summary>
        /// テンプレート内のComboBoxを探す。
        /// </summary>
        /// <param name="item"></param>
        /// <returns></returns>
        private static ComboBox FindComboForInternal(DependencyObject item)
        {
            // Returns the first ComboBox found depth-first below item, never item itself.
            for (int i = 0; i < VisualTreeHelper.GetChildrenCount(item); i++)
            {
                var comb = VisualTreeHelper.GetChild(item, i) as ComboBox;
                if (comb != null)
                {
                    return comb;
                }

                comb = FindComboForInternal(VisualTreeHelper.GetChild(item, i));
                if (comb != null)
                {
                    return comb;
                }
            }
            return null;
        }

        /// <summary>
        /// テンプレート内のToggleButtonを探す。
        /// </summary>
        /// <param name="item"></param>
        /// <returns></returns>
        private static ToggleButton FindToggleForInternal(DependencyObject item)
        {
            // Returns the first ToggleButton found depth-first below item; this is how each row's
            // select toggle is reached from a select-grid child.
            for (int i = 0; i < VisualTreeHelper.GetChildrenCount(item); i++)
            {
                var comb = VisualTreeHelper.GetChild(item, i) as ToggleButton;
                if (comb != null)
                {
                    return comb;
                }

                comb = FindToggleForInternal(VisualTreeHelper.GetChild(item, i));
                if (comb != null)
                {
                    return comb;
                }
            }
            return null;
        }

        #endregion

        #endregion
    }
}
