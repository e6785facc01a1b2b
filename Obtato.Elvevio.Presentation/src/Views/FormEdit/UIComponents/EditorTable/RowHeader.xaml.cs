/*
 * Builds and maintains a row-header strip for an editable table. It is a one-column Grid whose
 * rows mirror the table's header, detail header, plain detail rows, detail footer rows and
 * optional footer, with a zero-height dummy row last. DisplayGridInit is the single rebuild path:
 * it runs on Loaded, when TableInfo changes while loaded, when the table's column collection
 * changes, and through DisplayReflesh, and it adds or trims rows, drops a hidden footer, rewires
 * context menus and splitter handlers, and rebinds row heights to the table's row-layout view
 * models. Each row holds a Border with an optional selection highlight and a bottom-aligned
 * GridSplitter, and splitter drags and menu commands are bracketed by the canvas's begin and end
 * record-changes commands. The canvas is found on Loaded, so handlers that use it assume the
 * control has loaded, and unloading tears the grid down and detaches the table.
 */
using System;
using System.Collections.Generic;
using System.Collections.Specialized;
using System.Diagnostics.CodeAnalysis;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Data;
using System.Windows.Input;
using System.Windows.Markup;
using System.Windows.Media;
using Obtato.Elvevio.Presentation.Helpers;
using Obtato.Elvevio.Presentation.ViewModels.FormEdit.Common.UIComponents;
using Obtato.Elvevio.Presentation.Utility;

namespace Obtato.Elvevio.Presentation.Views.FormEdit.UIComponents.EditorTable
{
    /// <summary>
    /// RowHeader.xaml の相互作用ロジック
    /// </summary>
    public partial class RowHeader : UserControl
    {
        #region メンバ変数

        /// <summary>
        /// Canvas that owns this header, looked up on Loaded and null until then; used to bracket
        /// edits with the begin and end record-changes commands and to read the current selection.
        /// </summary>
        private LayoutCanvas canvas;

        /// <summary>
        /// Shared by every row's selection highlight in every instance; created and frozen once in
        /// the static constructor.
        /// </summary>
        private static readonly System.Windows.Media.SolidColorBrush _selectBorderBrush;
        private static readonly System.Windows.Media.SolidColorBrush _selectBackgroundBrush;

        #endregion
        #region 依存プロパティ

        /// <summary>
        /// Setting this while the control is loaded rebuilds the grid at once; the callback also
        /// moves the column-collection subscription from the old table to the new one and raises
        /// TableInfoChanged.
        /// </summary>
        public static readonly DependencyProperty TableInfoProperty =
            DependencyProperty.Register("TableInfo", typeof(TableViewModel), typeof(RowHeader),
            new FrameworkPropertyMetadata((TableViewModel)null,
                new PropertyChangedCallback(OnTableInfoChanged)));

        private static void OnTableInfoChanged(DependencyObject sender, DependencyPropertyChangedEventArgs args)
        {
            var control = (RowHeader)sender;
            // When the control is not yet loaded, the build is left to RowHeader_Loaded, which
            // locates the canvas first.
            if (control.IsLoaded)
            {
                control.DisplayGridInit();
            }
            //行幅再描画用イベント
            TableViewModel oldTableVm = args.OldValue as TableViewModel;
            if (oldTableVm != null)
            {
                // Detaching from the old table stops a replaced table, or one cleared on unload,
                // from triggering rebuilds of this control.
                oldTableVm.TableColumns.CollectionChanged -=
                    control.TableColumns_CollectionChanged;
            }
            if (control.TableInfo != null)
            {
                TableViewModel newTableVm = args.NewValue as TableViewModel;
                if (newTableVm != null)
                {
                    // Removing before adding keeps at most one subscription even if the same
                    // collection is attached again.
                    newTableVm.TableColumns.CollectionChanged -=
                        control.TableColumns_CollectionChanged;
                    newTableVm.TableColumns.CollectionChanged +=
                        control.TableColumns_CollectionChanged;
                }
            }
            // Old and new values are wrapped in a bubbling routed event so ancestors can react to
            // the table swap.
            var _eventArg =
                new RoutedPropertyChangedEventArgs<TableViewModel>(
                    (TableViewModel)args.OldValue, (TableViewModel)args.NewValue, TableInfoChangedEvent);
            control.OnTableInfoChanged(_eventArg);
        }

        /// <summary>
        /// Any change to the table's column collection triggers a full rebuild of the rows.
        /// </summary>
        private void TableColumns_CollectionChanged(object sender, NotifyCollectionChangedEventArgs e)
        {
            DisplayGridInit();
        }

        /// <summary>
        /// ハンドリングするコントロールに対して依存プロパティ TableInfoChanged イベントのイベント ハンドラを追加する
        /// </summary>
        public event RoutedPropertyChangedEventHandler<TableViewModel> TableInfoChanged
        {
            add { AddHandler(TableInfoChangedEvent, value); }
            remove { RemoveHandler(TableInfoChangedEvent, value); }
        }

        /// <summary>
        /// TableInfoChangedイベントを発行する
        /// </summary>
        /// <param name="args">引数</param>
        protected virtual void OnTableInfoChanged(RoutedPropertyChangedEventArgs<TableViewModel> args)
        {
            RaiseEvent(args);
        }

        /// <summary>
        /// Propertyの値を設定、または取得する
        /// </summary>
        public TableViewModel TableInfo
        {
            get
            {
                return (TableViewModel)GetValue(TableInfoProperty);
            }
            set
            {
                SetValue(TableInfoProperty, value);
            }
        }

        /// <summary>
        /// 依存プロパティ：テーブル情報変更イベント
        /// </summary>
        public static readonly RoutedEvent TableInfoChangedEvent =
            EventManager.RegisterRoutedEvent("TableInfoChanged", RoutingStrategy.Bubble,
            typeof(RoutedPropertyChangedEventHandler<TableViewModel>), typeof(RowHeader));

        //依存プロパティのアクティブ判定
        public static readonly DependencyProperty IsActiveProperty =
            DependencyProperty.Register("IsActive", typeof(bool), typeof(RowHeader),
            new UIPropertyMetadata(false));

        public bool IsActive
        {
            get
            {
                return (bool)GetValue(IsActiveProperty);
            }
            set
            {
                SetValue(IsActiveProperty, value);
            }
        }

        //行サイズ変更イベント
        public static RoutedEvent RowResizedEvent =
            EventManager.RegisterRoutedEvent("RowResized", RoutingStrategy.Bubble,
            typeof(RoutedEventHandler), typeof(RowHeader));

        //レイアウト表示コンテキストメニュー表示時イベント
        public static RoutedEvent PreviewContextMenuEvent =
            EventManager.RegisterRoutedEvent("PreviewContextMenu", RoutingStrategy.Bubble,
            typeof(RoutedEventHandler), typeof(RowHeader));

        #endregion

        #region プロパティ
        /// <summary>
        /// Context menus are loaded lazily from the control's resources and cached here; each is
        /// null until first needed, then one instance is shared by all borders of that kind.
        /// </summary>
        private ContextMenu headerContextMenu;
        private ContextMenu detailHeaderContextMenu;
        private ContextMenu detailFooterContextMenu;
        private ContextMenu footerContextMenu;

        #endregion

        #region イベント

        /// <summary>
        /// 行サイズ変更イベント
        /// </summary>
        public event RoutedEventHandler RowResized
        {
            add { AddHandler(RowResizedEvent, value); }
            remove { RemoveHandler(RowResizedEvent, value); }
        }

        /// <summary>
        /// Raises the row resized event.
        /// </summary>
        /// <param name="height">The height.</param>
        /// <param name="isItemRow">if set to <c>true</c> [is item row].</param>
        protected void RaiseRowResized(double height, bool isItemRow)
        {
            // Carries the new pixel height and whether it came from the detail rows (true) or from
            // the header or footer (false).
            RowResizedEventArgs e = new RowResizedEventArgs(RowResizedEvent)
            {
                RowHeight = height,
                IsDetail = isItemRow
            };
            RaiseEvent(e);
        }

        /// <summary>
        /// コンテキストメニュー表示時イベント
        /// </summary>
        public event RoutedEventHandler PreviewContextMenu
        {
            add { AddHandler(PreviewContextMenuEvent, value); }
            remove { RemoveHandler(PreviewContextMenuEvent, value); }
        }

        /// <summary>
        /// Raises the preview context menu event.
        /// </summary>
        protected void RaisePreviewContextMenuEvent()
        {
            RaiseEvent(new RoutedEventArgs(PreviewContextMenuEvent));
        }

        #endregion

        #region 初期化

        /// <summary>
        /// RowHeaderの静的初期化
        /// </summary>
        static RowHeader()
        {
            _selectBorderBrush = new System.Windows.Media.SolidColorBrush((System.Windows.Media.Color)System.Windows.Media.ColorConverter.ConvertFromString("#FFFF93A2"));
            // Freezing makes the brushes immutable so one instance can be shared by every control.
            _selectBorderBrush.Freeze();
            _selectBackgroundBrush = new System.Windows.Media.SolidColorBrush((System.Windows.Media.Color)System.Windows.Media.ColorConverter.ConvertFromString("#FFFFB6C1"));
            _selectBackgroundBrush.Freeze();
        }

        /// <summary>
        /// RowHeader.
        /// </summary>
        public RowHeader()
        {
            // Grid rows are not built here; RowHeader_Loaded builds them after the canvas has been
            // found.
            this.InitializeComponent();

            this.Loaded += RowHeader_Loaded;
            this.Unloaded += RowHeader_Unloaded;
        }

        #endregion

        #region 描画位置記録

        /// <summary>
        /// 行幅の一括変更処理
        /// </summary>
        /// <param name="height">セル幅</param>
        public void SetGridRowHeight(double height)
        {
            // Applies one height to every detail row, rows 1 through RowCount, which includes the
            // detail header and detail footers. lastRowIndex starts at the dummy row and steps
            // back past the footer when it is shown, so the exclusive loop bound ends right after
            // the last detail row. Example: RowCount 3 with footer gives rows 0 header, 1-3
            // detail, 4 footer, 5 dummy; Count 6 yields 5, minus 1 is 4, so rows 1, 2 and 3 are
            // set. Requires TableInfo once rows exist.
            if (CustomBaseGrid.RowDefinitions.Count > 0)
            {
                int lastRowIndex = CustomBaseGrid.RowDefinitions.Count - 1;
                if (TableInfo.TableLayout.IsShowFooter)
                {
                    lastRowIndex -= 1;
                }

                for (int i = 1; i < lastRowIndex; i++)
                {
                    CustomBaseGrid.RowDefinitions[i].Height = new GridLength(height, GridUnitType.Pixel);
                }
            }
        }
        #endregion

        #region LayoutPageの再描画用メソッド

        /// <summary>
        /// Public entry for page-level redraws; runs the same rebuild as every other trigger.
        /// </summary>
        public void DisplayReflesh()
        {
            DisplayGridInit();
        }

        #endregion

        #region 内部イベントメソッド

        /// <summary>
        /// 表示イベント
        /// </summary>
        /// <param name="sender">送信元</param>
        /// <param name="e">イベントパラメータ</param>
        private void RowHeader_Loaded(object sender, RoutedEventArgs e)
        {
            // The canvas is stored before the rebuild so the drag and menu handlers it wires up
            // can use it.
            canvas = LayoutCanvas.GetCanvasFrom(this);
            DisplayGridInit();
        }

        /// <summary>
        /// 非表示イベントです
        /// </summary>
        /// <param name="sender">送信元</param>
        /// <param name="e">イベントパラメータ</param>
        private void RowHeader_Unloaded(object sender, RoutedEventArgs e)
        {
            // Teardown removes every child and row definition, then detaches the load handlers, so
            // it runs once and a later Loaded does not rebuild the grid.
            for (int i = CustomBaseGrid.Children.Count - 1; i >= 0; i--)
            {
                CustomBaseGrid.Children.RemoveAt(i);
            }
            for (int i = CustomBaseGrid.RowDefinitions.Count - 1; i >= 0; i--)
            {
                CustomBaseGrid.RowDefinitions.RemoveAt(i);
            }
            this.Loaded -= RowHeader_Loaded;
            this.Unloaded -= RowHeader_Unloaded;

            // Clearing TableInfo runs OnTableInfoChanged, which unsubscribes from the old table's
            // column collection and raises TableInfoChanged with a null new value; no rebuild
            // happens because TableInfo is now null.
            TableInfo = null;

            WindowResouceHelper.RemoveChildsBindings<DependencyObject>(this);
            WindowResouceHelper.RemoveChildren(this);
            this.DataContext = null;

        }

        /// <summary>
        /// セル明細行幅変更完了時の処理
        /// </summary>
        /// <param name="sender">イベント発生元</param>
        /// <param name="e">イベントパラメータ</param>
        private void TableDetail_DragCompleted(object sender, System.Windows.Controls.Primitives.DragCompletedEventArgs e)
        {
            // The dragged splitter sits in the row it resizes, so that row's ActualHeight after
            // the drag is the new height.
            GridSplitter splitter = sender as GridSplitter;
            int rowIndex = Grid.GetRow(splitter);
            double height = CustomBaseGrid.RowDefinitions[rowIndex].ActualHeight;

            // A detail drag resizes all detail rows to the same height before reporting it as a
            // detail resize; the End command closes the recording opened in
            // TableDetail_DragStarted.
            SetGridRowHeight(height);

            RaiseRowResized(height, true);
            canvas.ExecuteEndRecordChangesCommand();
        }

        /// <summary>
        /// ヘッダー、フッター行幅変更完了時の処理
        /// </summary>
        /// <param name="sender">イベント発生元</param>
        /// <param name="e">イベントパラメータ</param>
        private void TableHeaderFooter_DragCompleted(object sender, System.Windows.Controls.Primitives.DragCompletedEventArgs e)
        {
            GridSplitter splitter = sender as GridSplitter;
            int rowIndex = Grid.GetRow(splitter);
            double height = CustomBaseGrid.RowDefinitions[rowIndex].ActualHeight;

            // Header and footer drags only report the single row's new height; no other row is
            // changed.
            RaiseRowResized(height, false);
            canvas.ExecuteEndRecordChangesCommand();
        }

        /// <summary>
        /// セル明細行幅変更開始時の処理
        /// </summary>
        /// <param name="sender">イベント発生元</param>
        /// <param name="e">イベントパラメータ</param>
        private void TableDetail_DragStarted(object sender, System.Windows.Controls.Primitives.DragStartedEventArgs e)
        {
            // Opens a change recording that the matching DragCompleted handler closes, so the
            // whole drag counts as one recorded change.
            canvas.ExecuteBeginRecordChangesCommand();
        }

        /// <summary>
        /// ヘッダー、フッター行幅変更開始時の処理
        /// </summary>
        /// <param name="sender">イベント発生元</param>
        /// <param name="e">イベントパラメータ</param>
        private void TableHeaderFooter_DragStarted(object sender, System.Windows.Controls.Primitives.DragStartedEventArgs e)
        {
            // Same bracket as the detail drag, closed by TableHeaderFooter_DragCompleted.
            canvas.ExecuteBeginRecordChangesCommand();
        }

        /// <summary>
        /// ヘッダー、明細行コンテキストメニューの表示制御
        /// </summary>
        /// <param name="sender">イベント発生元</param>
        /// <param name="e">イベントパラメータ</param>
        private void ContextMenu_PreviewMouseRightButtonDown(object sender, MouseButtonEventArgs e)
        {
            // Menus are shared per kind, so the sender border's ContextMenu identifies which kind
            // of row was right-clicked. Items are re-enabled on each click before the rules below
            // disable them again. Single throws unless the menu holds exactly one MenuItem with
            // the given name.
            Border targetElement = sender as Border;
            if (targetElement != null && targetElement.ContextMenu == this.detailHeaderContextMenu)
            {
                 // 明細ヘッダーの場合、有効
                this.detailHeaderContextMenu.Items.OfType<MenuItem>().Single(m => m.Name == "DetailHeaderItemAdd").IsEnabled = true;
                this.detailHeaderContextMenu.Items.OfType<MenuItem>().Single(m => m.Name == "DetailHeaderItemDelete").IsEnabled = true;

                // 明細行数が1以下場合、アイテム削除不可
                if (this.TableInfo.TableLayout.RowCount - this.TableInfo.TableItemFooterRows.Count <= 1)
                {
                    this.detailHeaderContextMenu.Items.OfType<MenuItem>().Single(m => m.Name == "DetailHeaderItemDelete").IsEnabled = false;
                }
                // 明細行数が30以上の場合、アイテム追加不可
                if (this.TableInfo.TableLayout.RowCount >= 30)
                {
                    this.detailHeaderContextMenu.Items.OfType<MenuItem>().Single(m => m.Name == "DetailHeaderItemAdd").IsEnabled = false;
                }

                // The selection check is queued on the dispatcher so it runs after the current
                // mouse-down handling, which may change the selection; with more than one selected
                // item both add and delete are disabled.
                this.Dispatcher.BeginInvoke((Action)(() =>
                {
                    if (this.canvas.Selection.Count() > 1)
                    {
                        this.detailHeaderContextMenu.Items.OfType<MenuItem>().Single(m => m.Name == "DetailHeaderItemAdd").IsEnabled = false;
                        this.detailHeaderContextMenu.Items.OfType<MenuItem>().Single(m => m.Name == "DetailHeaderItemDelete").IsEnabled = false;
                    }
                }));
            }
            else if (targetElement.ContextMenu == this.detailFooterContextMenu)
            {
                // 明細フッターの場合、有効
                this.detailFooterContextMenu.Items.OfType<MenuItem>().Single(m => m.Name == "DetailFooterAdd").IsEnabled = true;
                this.detailFooterContextMenu.Items.OfType<MenuItem>().Single(m => m.Name == "DetailFooterDelete").IsEnabled = true;

                // フッターを追加できない場合、アイテム追加不可
                if (!this.TableInfo.CanAddItemFooter())
                {
                    this.detailFooterContextMenu.Items.OfType<MenuItem>().Single(m => m.Name == "DetailFooterAdd").IsEnabled = false;
                }

                this.Dispatcher.BeginInvoke((Action)(() =>
                {
                    if (this.canvas.Selection.Count() > 1)
                    {
                        this.detailFooterContextMenu.Items.OfType<MenuItem>().Single(m => m.Name == "DetailFooterAdd").IsEnabled = false;
                        this.detailFooterContextMenu.Items.OfType<MenuItem>().Single(m => m.Name == "DetailFooterDelete").IsEnabled = false;
                    }
                }));
            }
            else if (targetElement.ContextMenu == this.footerContextMenu)
            {
                // Only the hide item is toggled for the footer; the header menu has no dynamic
                // items, so a header right-click only raises the event below.
                this.footerContextMenu.Items.OfType<MenuItem>().Single(m => m.Name == "FooterHide").IsEnabled = true;

                this.Dispatcher.BeginInvoke((Action)(() =>
                {
                    if (this.canvas.Selection.Count() > 1)
                    {
                        this.footerContextMenu.Items.OfType<MenuItem>().Single(m => m.Name == "FooterHide").IsEnabled = false;
                    }
                }));
            }

            //イベント発行
            RaisePreviewContextMenuEvent();
        }

        #endregion

        #region 行幅再描画
        /// <summary>
        /// グリッド行初期描画
        /// </summary>
        private void DisplayGridInit()
        {
            // Rebuild order: strip the trailing dummy row so the count reflects real rows, grow or
            // shrink to RowCount + 2 rows (header, RowCount detail rows, footer), drop the footer
            // row if hidden, rewire menus, splitter handlers and height bindings, and append the
            // dummy row last. Example: RowCount 3 on a first build adds rows 0 to 4; with the
            // footer hidden row 4 is dropped and the dummy becomes row 4.
            if (TableInfo == null) return;
            if (CustomBaseGrid.RowDefinitions.Count > 0)
            {
                //末行のGridSplitterを削除しておく
                RemoveGridSplitter();

                //行数間違え防止のため、初めに末行（ダミー行）を削除する
                for (int i = CustomBaseGrid.Children.Count - 1; i >= 0; i--)
                {
                    // Every child in the last row goes with its definition, so no element is left
                    // pointing at a removed row.
                    if (CustomBaseGrid.RowDefinitions.Count - 1 == Grid.GetRow(CustomBaseGrid.Children[i]))
                    {
                        CustomBaseGrid.Children.RemoveAt(i);
                    }
                }
                CustomBaseGrid.RowDefinitions.RemoveAt(CustomBaseGrid.RowDefinitions.Count - 1);

            }

            //枠数が不足しているとき
            if (CustomBaseGrid.RowDefinitions.Count < TableInfo.TableLayout.RowCount + 2)
            {
                //追加枠分ループ
                for (int i = CustomBaseGrid.RowDefinitions.Count; i < TableInfo.TableLayout.RowCount + 2; i++)
                {
                    //枠追加
                    CreateRowDefinition();

                    //行の枠
                    Border targetBorder = CreateBorder(i);

                    //セレクタ
                    CreateSelector(i, targetBorder);

                    // Rows are appended from the current count, so existing rows keep their
                    // border, selector and splitter; a border can therefore change role on a
                    // rebuild, e.g. an old footer becoming a detail row.
                    CreateGridSplitter(i);
                }
            }
            //枠数が過剰なとき
            else if (CustomBaseGrid.RowDefinitions.Count > TableInfo.TableLayout.RowCount + 2)
            {
                //過剰な枠をすべて削除
                RemoveChildren();
            }

            // フッターの表示制御
            RemoveFooter();

            // Supply forms get no context menus, matching their disabled splitters and missing
            // selectors.
            if (TableInfo != null && !TableInfo.IsSupplyForm)
            {
                //コンテキストメニュー追加
                SetContextMenu();
            }

            // Handlers are reassigned on every rebuild because RowCount and the footer row index
            // may have changed, moving a splitter between the detail and header/footer groups.
            SetGridSplitterEvent();

            // Bindings are set after the row count is final so each index maps to the right
            // row-layout view model.
            SetDataBinding();

            //最後にダミー行を追加する
            CreateDummyRowDefinition();
        }

        /// <summary>
        /// 明細行のグリッド削除
        /// </summary>
        private void RemoveChildren()
        {
            //必要な行数を超える枠を削除
            for (int i = CustomBaseGrid.RowDefinitions.Count - 1; i >= TableInfo.TableLayout.RowCount + 2; i--)
            {
                // Works from the last row down to index RowCount + 2, removing each row's children
                // before its definition. Example: RowCount falling from 5 to 3 with the footer
                // shown leaves 7 rows after the dummy is stripped; rows 6 and 5 are removed and
                // the old detail row 4 becomes the footer row.
                for (int j = CustomBaseGrid.Children.Count - 1; j >= 0; j--)
                {
                    if (i == Grid.GetRow(CustomBaseGrid.Children[j]))
                    {
                        CustomBaseGrid.Children.RemoveAt(j);
                    }

                }
                CustomBaseGrid.RowDefinitions.RemoveAt(i);
            }
        }

        private void RemoveFooter()
        {
            // With the footer shown the row at RowCount + 1 stays; otherwise the last row, which
            // is the footer since the dummy is not yet added, is removed with its children.
            if (TableInfo.TableLayout.IsShowFooter)
            {
                return;
            }

            var rowIndex = CustomBaseGrid.RowDefinitions.Count - 1;
            for (int i = CustomBaseGrid.Children.Count - 1; i >= 0; i--)
            {
                if (rowIndex == Grid.GetRow(CustomBaseGrid.Children[i]))
                {
                    CustomBaseGrid.Children.RemoveAt(i);
                }
            }

            CustomBaseGrid.RowDefinitions.RemoveAt(rowIndex);
        }
        /// <summary>
        /// 末行のGridSplitterを削除
        /// </summary>
        private void RemoveGridSplitter()
        {
            // Scans from the end and removes at most one splitter: the first found in the current
            // last row.
            for (int i = CustomBaseGrid.Children.Count - 1; i >= 0; i--)
            {
                GridSplitter splitter = CustomBaseGrid.Children[i] as GridSplitter;
                if (splitter != null && CustomBaseGrid.RowDefinitions.Count - 1 == Grid.GetRow(splitter))
                {
                    CustomBaseGrid.Children.Remove(splitter);
                    break;
                }
            }
        }

        /// <summary>
        /// テーブルレイアウトに応じたデータバインド
        /// </summary>
        private void SetDataBinding()
        {
            // Walks row indices in layout order: header 0, detail header 1, then RowCount - 1 -
            // footerCount plain detail rows, one row per detail footer, and the footer if shown.
            // Example: RowCount 4 with 1 footer gives header 0, detail header 1, plain rows 2 and
            // 3, detail footer 4, footer 5.
            var rowIndex = 0;
            //ヘッダー
            this.SetHeaderBinding(rowIndex++);
            //明細ヘッダー
            this.SetDetailHeaderBinding(rowIndex++);

            //明細フッター以外の明細行
            for (int i = TableInfo.TableItemFooterRows.Count; i < TableInfo.TableLayout.RowCount - 1; i++)
            {
                this.SerDummyBinding(rowIndex++);
            }

            // 明細フッター
            for (int i = 0; i < TableInfo.TableItemFooterRows.Count; i++)
            {
                this.SetDetailFooterBinding(rowIndex++, TableInfo.TableItemFooterRows[i].TableRowLayout);
            }

            //フッター
            if (TableInfo.TableLayout.IsShowFooter)
            {
                this.SetFooterBinding(rowIndex);
            }
        }

        /// <summary>
        /// ヘッダー行バインドを行う
        /// </summary>
        private void SetHeaderBinding(int rowIndex)
        {
            //バインドクリア
            BindingOperations.ClearBinding(
                CustomBaseGrid.RowDefinitions[rowIndex], RowDefinition.HeightProperty);

            // The header binds TwoWay, so view-model changes move the row and drags write back;
            // the saved value is then assigned locally, which a TwoWay binding passes on to the
            // source.
            double rowHeight = TableInfo.TableHeaderRow.TableRowLayout.RowHeight;

            //バインディングでペイントする行の高さを合わせる
            Binding binding = new Binding("RowHeight");
            binding.Source = TableInfo.TableHeaderRow.TableRowLayout;
            binding.Mode = BindingMode.TwoWay;
            binding.Converter = new GridLengthConverter();
            CustomBaseGrid.RowDefinitions[rowIndex].SetBinding(
                RowDefinition.HeightProperty, binding);
            CustomBaseGrid.RowDefinitions[rowIndex].Height =
                new GridLength(rowHeight, GridUnitType.Pixel);
        }

        /// <summary>
        /// 明細ヘッダー行バインドを行う
        /// </summary>
        private void SetDetailHeaderBinding(int rowIndex)
        {
            //バインドクリア
            BindingOperations.ClearBinding(
                CustomBaseGrid.RowDefinitions[rowIndex], RowDefinition.HeightProperty);

            // The height is read before binding because a OneWayToSource binding pushes the row's
            // current height into the source when attached; assigning the saved value afterwards
            // restores it, and later changes of this row flow only to the view model.
            double rowHeight = TableInfo.TableItemRowLayout.TableRowLayout.RowHeight;

            //バインディングでペイントする行の高さを合わせる
            Binding binding = new Binding("RowHeight");
            binding.Source = TableInfo.TableItemRowLayout.TableRowLayout;
            binding.Mode = BindingMode.OneWayToSource;
            binding.Converter = new GridLengthConverter();
            CustomBaseGrid.RowDefinitions[rowIndex].SetBinding(
                RowDefinition.HeightProperty, binding);
            CustomBaseGrid.RowDefinitions[rowIndex].Height =
                new GridLength(rowHeight, GridUnitType.Pixel);
        }

        /// <summary>
        /// 明細行の高さを設定する
        /// </summary>
        private void SerDummyBinding(int rowIndex)
        {
            //バインドクリア
            BindingOperations.ClearBinding(
                CustomBaseGrid.RowDefinitions[rowIndex], RowDefinition.HeightProperty);

            // Plain detail rows carry no binding: any earlier one is cleared and the row takes the
            // detail row height, following later changes only through a rebuild or
            // SetGridRowHeight.
            double rowHeight = TableInfo.TableItemRowLayout.TableRowLayout.RowHeight;

            CustomBaseGrid.RowDefinitions[rowIndex].Height =
                new GridLength(rowHeight, GridUnitType.Pixel);
        }

        /// <summary>
        /// 明細フッターバインドを行う
        /// </summary>
        private void SetDetailFooterBinding(int rowIndex,
            TableRowLayoutArgsViewModel footerRowVm)
        {
            //バインドクリア
            BindingOperations.ClearBinding(
                CustomBaseGrid.RowDefinitions[rowIndex], RowDefinition.HeightProperty);

            // Same read, bind, assign order as the detail header, with each footer row bound to
            // its own row layout.
            double rowHeight = footerRowVm.RowHeight;

            //バインディングでペイントする行の高さを合わせる
            Binding binding = new Binding("RowHeight");
            binding.Source = footerRowVm;
            binding.Mode = BindingMode.OneWayToSource;
            binding.Converter = new GridLengthConverter();
            CustomBaseGrid.RowDefinitions[rowIndex].SetBinding(
                RowDefinition.HeightProperty, binding);
            CustomBaseGrid.RowDefinitions[rowIndex++].Height =
                new GridLength(rowHeight, GridUnitType.Pixel);
        }

        /// <summary>
        /// フッター行バインドを行う
        /// </summary>
        private void SetFooterBinding(int rowIndex)
        {
            //バインドクリア
            BindingOperations.ClearBinding(
                CustomBaseGrid.RowDefinitions[rowIndex], RowDefinition.HeightProperty);

                    // Like the header, the footer binds TwoWay to its own row layout.
                    double rowHeight = TableInfo.TableFooterRow.TableRowLayout.RowHeight;

            //バインディングでペイントする行の高さを合わせる
            Binding binding = new Binding("RowHeight");
            binding.Source = TableInfo.TableFooterRow.TableRowLayout;
            binding.Mode = BindingMode.TwoWay;
            binding.Converter = new GridLengthConverter();
            CustomBaseGrid.RowDefinitions[rowIndex].SetBinding(
                RowDefinition.HeightProperty, binding);
            CustomBaseGrid.RowDefinitions[rowIndex].Height =
                new GridLength(rowHeight, GridUnitType.Pixel);
        }
        /// <summary>
        /// ヘッダー部コンテキストメニューを設定
        /// </summary>
        private void SetContextMenu()
        {
            // Index order must match SetDataBinding, since both walk the same row layout.
            int index = 0;

            //ヘッダー
            Border borderTarget = FindTarget(index++);
            // Header, detail header and footer borders get their menu only once. Because of the
            // null check, a rebuild keeps an existing menu.
            if (borderTarget.ContextMenu == null)
            {
                borderTarget.PreviewMouseRightButtonDown -= ContextMenu_PreviewMouseRightButtonDown;
                borderTarget.PreviewMouseRightButtonDown += ContextMenu_PreviewMouseRightButtonDown;
                borderTarget.ContextMenu = CreateHeaderContextMenu();
            }
            // A border's DataContext flows to its ContextMenu and menu items, which is how
            // Property_Click reaches the row's view model.
            borderTarget.DataContext = TableInfo.TableHeaderRow;

            //明細ヘッダー
            borderTarget = FindTarget(index++);
            if (borderTarget.ContextMenu == null)
            {
                borderTarget.PreviewMouseRightButtonDown -= ContextMenu_PreviewMouseRightButtonDown;
                borderTarget.PreviewMouseRightButtonDown += ContextMenu_PreviewMouseRightButtonDown;
                borderTarget.ContextMenu = CreateDetailHeaderContextMenu();
            }
            borderTarget.DataContext = TableInfo.TableItemRowLayout;

            // 明細フッター以外の明細行はコンテキストメニューを解除
            for (int i = TableInfo.TableItemFooterRows.Count; i < TableInfo.TableLayout.RowCount - 1; i++)
            {
                // Plain detail rows lose any menu and right-click handler carried over from an
                // earlier role, such as a former detail footer.
                borderTarget = FindTarget(index++);
                if (borderTarget != null)
                {
                    borderTarget.PreviewMouseRightButtonDown -= ContextMenu_PreviewMouseRightButtonDown;
                    borderTarget.ContextMenu = null;
                }
            }

            // 明細フッター
            for (int i = 0; i < TableInfo.TableItemFooterRows.Count; i++)
            {
                // Detail footer borders always get the menu and their footer view model again,
                // since which rows are footers can shift between rebuilds.
                borderTarget = FindTarget(index++);
                borderTarget.PreviewMouseRightButtonDown -= ContextMenu_PreviewMouseRightButtonDown;
                borderTarget.PreviewMouseRightButtonDown += ContextMenu_PreviewMouseRightButtonDown;
                borderTarget.ContextMenu = CreateDetailFooterContextMenu();
                borderTarget.DataContext = TableInfo.TableItemFooterRows[i];
            }

            //フッター
            if (TableInfo.TableLayout.IsShowFooter)
            {
                borderTarget = FindTarget(index);
                // The footer border can be a former detail row holding another menu, so anything
                // other than the footer menu is replaced.
                if (borderTarget.ContextMenu == null || borderTarget.ContextMenu != this.footerContextMenu)
                {
                    borderTarget.PreviewMouseRightButtonDown -= ContextMenu_PreviewMouseRightButtonDown;
                    borderTarget.PreviewMouseRightButtonDown += ContextMenu_PreviewMouseRightButtonDown;
                    borderTarget.ContextMenu = CreateFooterContextMenu();
                }
                borderTarget.DataContext = TableInfo.TableFooterRow;
            }

        }

        /// <summary>
        /// 枠追加
        /// </summary>
        private void CreateRowDefinition()
        {
            // Bounds are given in centimetres through DoubleHelper.CmToPixcel; the Grid keeps each
            // real row within them while splitters are dragged.
            RowDefinition rowDef = new RowDefinition();
            //枠最小幅設定
            rowDef.MinHeight = DoubleHelper.CmToPixcel(0.1);
            rowDef.MaxHeight = DoubleHelper.CmToPixcel(99.99);
            CustomBaseGrid.RowDefinitions.Add(rowDef);
        }

        /// <summary>
        /// ダミー行追加
        /// </summary>
        private void CreateDummyRowDefinition()
        {
            // Always last, with no children and zero height, so it takes no space; a
            // bottom-aligned splitter resizes its own row against the next one, and this row is
            // that next row for the last real row.
            var rowDef = new RowDefinition();
            rowDef.MinHeight = 0;
            rowDef.Height = new GridLength(0, GridUnitType.Pixel);
            CustomBaseGrid.RowDefinitions.Add(rowDef);
        }

        private Border CreateBorder(int rowIndex)
        {
            // This border is the row's visible cell and the element FindTarget returns when menus
            // and view models are attached.
            Border targetBorder = new Border();
            targetBorder.Background = Brushes.Gray;
            targetBorder.BorderBrush = Brushes.Black;
            targetBorder.BorderThickness = new Thickness(1, 0, 1, 1);
            Grid.SetRow(targetBorder, rowIndex);
            Grid.SetColumn(targetBorder, 0);
            this.CustomBaseGrid.Children.Add(targetBorder);
            return targetBorder;
        }

        /// <summary>
        /// 行選択セレクタを作成する
        /// </summary>
        private void CreateSelector(int rowIndex, Border border)
        {
            // サプライ帳票の場合準備中
            if (TableInfo.IsSupplyForm)
            {
                // Supply forms get no selector, so their row borders stay empty.
                return;
            }

            //選択機能
            LayoutContainerItem layoutItem = new LayoutContainerItem();
            // A transparent rather than null background keeps the whole item hit-testable, so a
            // click anywhere in the row reaches it.
            layoutItem.Background = Brushes.Transparent;
            layoutItem.IsUseDataContextForSelection = true;

            //表示タイトル部
            Border selectBorder = new Border();
            selectBorder.BorderBrush = _selectBorderBrush;
            selectBorder.CornerRadius = new CornerRadius(2);
            selectBorder.Background = _selectBackgroundBrush;
            selectBorder.Margin = new Thickness(1);
            // The highlight and its text ignore hit testing so clicks pass through to the layout
            // item.
            selectBorder.IsHitTestVisible = false;
            System.Windows.Controls.TextBlock textBlock = new System.Windows.Controls.TextBlock();
            textBlock.TextAlignment = TextAlignment.Center;
            textBlock.IsHitTestVisible = false;
            selectBorder.Child = textBlock;

            //選択されているかを判定して表示を制御
            Binding binding = new Binding();
            // The highlight is visible only while the layout item reports IsSelected.
            binding.Path = new PropertyPath("IsSelected");
            binding.Source = layoutItem;
            binding.Mode = BindingMode.OneWay;
            binding.Converter = new System.Windows.Controls.BooleanToVisibilityConverter();
            selectBorder.SetBinding(Border.VisibilityProperty, binding);

            layoutItem.Content = selectBorder;
            border.Child = layoutItem;
        }

        /// <summary>
        /// グリッドスプリッター追加
        /// </summary>
        /// <param name="rowIndex">行Index</param>
        private void CreateGridSplitter(int rowIndex)
        {
            //スプリッター
            GridSplitter splitter = new GridSplitter();
            splitter.Background = Brushes.Transparent;
            splitter.HorizontalAlignment = System.Windows.HorizontalAlignment.Stretch;
            splitter.VerticalAlignment = System.Windows.VerticalAlignment.Bottom;
            splitter.ResizeDirection = GridResizeDirection.Rows;
            // A 4-pixel strip on the row's bottom edge, drawn above the border by its z-index.
            splitter.Height = 4;
            splitter.IsTabStop = false;
            splitter.Focusable = false;
            splitter.AllowDrop = false;
            // Swallowing every key stops keyboard resizing of the splitter.
            splitter.PreviewKeyDown += (s, e) =>
            {
                // スプリッターにフォーカスが当たらないように。
                e.Handled = true;
            };
            Grid.SetColumnSpan(splitter, 1);
            Grid.SetRow(splitter, rowIndex);
            Panel.SetZIndex(splitter, 100);
            CustomBaseGrid.Children.Add(splitter);

            if (TableInfo != null)
            {
                // On supply forms splitters are disabled, so those rows cannot be resized.
                splitter.IsEnabled = !TableInfo.IsSupplyForm;
            }
        }

        /// <summary>
        /// 行サイズ変更イベント設定
        /// </summary>
        private void SetGridSplitterEvent()
        {
            foreach (UIElement element in CustomBaseGrid.Children)
            {
                GridSplitter splitterTarget = element as GridSplitter;
                if (splitterTarget != null)
                {
                    // All four handlers are removed before reassigning so rebuilds never stack
                    // duplicates. Rows 1 to RowCount form the detail group, rows 0 and RowCount +
                    // 1 the header/footer group; e.g. RowCount 3 puts rows 1-3 in the detail group
                    // and rows 0 and 4 in the other.
                    int rowIndex = Grid.GetRow(splitterTarget);

                    // drag start/complete event 解除
                    splitterTarget.DragStarted -= TableDetail_DragStarted;
                    splitterTarget.DragCompleted -= TableDetail_DragCompleted;
                    splitterTarget.DragStarted -= TableHeaderFooter_DragStarted;
                    splitterTarget.DragCompleted -= TableHeaderFooter_DragCompleted;

                    if (rowIndex > 0 && rowIndex < TableInfo.TableLayout.RowCount + 1)
                    {
                        splitterTarget.DragStarted += TableDetail_DragStarted;
                        splitterTarget.DragCompleted += TableDetail_DragCompleted;
                    }
                    else if (rowIndex == 0 || rowIndex == TableInfo.TableLayout.RowCount + 1)
                    {
                        splitterTarget.DragStarted += TableHeaderFooter_DragStarted;
                        splitterTarget.DragCompleted += TableHeaderFooter_DragCompleted;
                    }
                }
            }
        }

        /// <summary>
        /// GridからBorderオブジェクトを検索
        /// </summary>
        /// <param name="index">行Index.</param>
        /// <returns>Border objects.</returns>
        private Border FindTarget(int index)
        {

            Border borderTarget = null;

            // Only direct children are scanned, so highlight borders nested inside selectors never
            // match; the first Border in the row is the row's own border.
            foreach (UIElement element in CustomBaseGrid.Children)
            {
                borderTarget = element as Border;
                if (borderTarget != null && index == Grid.GetRow(borderTarget))
                {
                    return borderTarget;
                }
            }

            return borderTarget;
        }
        #endregion

        #region ヘッダーContextMenu関連の処理
        /// <summary>
        /// ヘッダーContextMenuをリソースから取得する。
        /// </summary>
        /// <returns>ヘッダーContextMenu</returns>
        private ContextMenu CreateHeaderContextMenu()
        {
            // Click handlers are attached only on this first load, so repeated calls never add
            // them twice.
            if (this.headerContextMenu == null)
            {
                this.headerContextMenu = this.Resources["HeaderContextMenu"] as ContextMenu;
                this.headerContextMenu.Items.OfType<MenuItem>().Single(m => m.Name == "HeaderProperty").Click += this.Property_Click;
            }
            return this.headerContextMenu;
        }

        /// <summary>
        /// 明細ヘッダーContextMenuをリソースから取得する。<br /> 
        /// クリックイベントは、<c>Property_Click</c><br />
        /// アイテム追加のクリックイベントは、<c>ItemAdd_Click</c><br />
        /// アイテム削除のクリックイベントは、<c>ItemDelete_Click</c><br />
        /// </summary>
        /// <returns>明細ヘッダーContextMenu</returns>
        private ContextMenu CreateDetailHeaderContextMenu()
        {
            if (this.detailHeaderContextMenu == null)
            {
                // Add and delete handlers are wired once here; their enabled state is reset on
                // every right-click.
                this.detailHeaderContextMenu = this.Resources["DetailHeaderContextMenu"] as ContextMenu;
                this.detailHeaderContextMenu.Items.OfType<MenuItem>().Single(m => m.Name == "DetailHeaderProperty").Click += this.Property_Click;
                this.detailHeaderContextMenu.Items.OfType<MenuItem>().Single(m => m.Name == "DetailHeaderItemAdd").Click += this.ItemAdd_Click;
                this.detailHeaderContextMenu.Items.OfType<MenuItem>().Single(m => m.Name == "DetailHeaderItemDelete").Click += this.ItemDelete_Click;
            }
            return this.detailHeaderContextMenu;
        }

        /// <summary>
        /// 明細フッターContextMenuをリソースから取得する。<br />
        /// クリックイベントは、<c>Property_Click</c><br />
        /// アイテム追加のクリックイベントは、<c>FooterAdd_Click</c><br />
        /// アイテム削除のクリックイベントは、<c>FooterDelete_Click</c><br />
        /// </summary>
        /// <returns>明細フッターContextMenu</returns>
        private ContextMenu CreateDetailFooterContextMenu()
        {
            if (this.detailFooterContextMenu == null)
            {
                // One instance serves all detail footer rows, so FooterDelete_Click takes the
                // footer to delete from the menu's placement target.
                this.detailFooterContextMenu = this.Resources["DetailFooterContextMenu"] as ContextMenu;
                this.detailFooterContextMenu.Items.OfType<MenuItem>().Single(
                    m => m.Name == "DetailFooterProperty").Click += this.Property_Click;
                this.detailFooterContextMenu.Items.OfType<MenuItem>().Single(
                    m => m.Name == "DetailFooterAdd").Click += this.FooterAdd_Click;
                this.detailFooterContextMenu.Items.OfType<MenuItem>().Single(
                    m => m.Name == "DetailFooterDelete").Click += this.FooterDelete_Click;
            }
            return this.detailFooterContextMenu;
        }

        /// <summary>
        /// フッターContextMenuをリソースから取得する。<br />
        /// クリックイベントは、<c>Property_Click</c><br />
        /// 非表示のクリックイベントは、<c>FooterHide_Click</c><br />
        /// </summary>
        /// <returns>フッターContextMenu</returns>
        private ContextMenu CreateFooterContextMenu()
        {
            if (this.footerContextMenu == null)
            {
                this.footerContextMenu = this.Resources["FooterContextMenu"] as ContextMenu;
                this.footerContextMenu.Items.OfType<MenuItem>().Single(m => m.Name == "FooterProperty").Click += this.Property_Click;
                this.footerContextMenu.Items.OfType<MenuItem>().Single(m => m.Name == "FooterHide").Click += this.FooterHide_Click;
            }
            return this.footerContextMenu;
        }

        /// <summary>
        /// プロパティ項目クリックイベント
        /// </summary>
        /// <param name="sender">送信元</param>
        /// <param name="e">イベント引数</param>
        private void Property_Click(object sender, System.Windows.RoutedEventArgs e)
        {
            // The command runs only when the row's table has a LayoutViewModel as its parent
            // content; otherwise the click does nothing.
            var layoutPageVm = ((sender as MenuItem).DataContext as TableRowViewModel).Table.ParentContent as ViewModels.FormEdit.LayoutEditor.LayoutViewModel;
            if (layoutPageVm == null)
            {
                return;
            }
            layoutPageVm.ShowLayoutPropertyCommand.Execute(null);
        }

        /// <summary>
        /// アイテム追加項目クリックイベント
        /// </summary>
        /// <param name="sender">送信元</param>
        /// <param name="e">イベント引数</param>
        private void ItemAdd_Click(object sender, System.Windows.RoutedEventArgs e)
        {
            // Begin and end bracket the command so the added row is recorded as one change.
            this.canvas.ExecuteBeginRecordChangesCommand();
            this.TableInfo.DetailItemAddCommand.Execute(null);
            this.canvas.ExecuteEndRecordChangesCommand();
        }

        /// <summary>
        /// アイテム削除項目クリックイベント
        /// </summary>
        /// <param name="sender">送信元</param>
        /// <param name="e">イベント引数</param>
        private void ItemDelete_Click(object sender, System.Windows.RoutedEventArgs e)
        {
            this.canvas.ExecuteBeginRecordChangesCommand();
            // Bracketed like the add, so the deletion is recorded as one change.
            this.TableInfo.DetailItemDeleteCommand.Execute(null);
            this.canvas.ExecuteEndRecordChangesCommand();
        }
        /// <summary>
        /// フッター追加項目クリックイベント
        /// </summary>
        /// <param name="sender">送信元</param>
        /// <param name="e">イベント引数</param>
        private void FooterAdd_Click(object sender, System.Windows.RoutedEventArgs e)
        {
            this.canvas.ExecuteBeginRecordChangesCommand();
            // Adds a detail footer inside a single recorded change.
            this.TableInfo.DetailFooterAddCommand.Execute(null);
            this.canvas.ExecuteEndRecordChangesCommand();
        }

        /// <summary>
        /// フッター削除項目クリックイベント
        /// </summary>
        /// <param name="sender">送信元</param>
        /// <param name="e">イベント引数</param>
        private void FooterDelete_Click(object sender, System.Windows.RoutedEventArgs e)
        {
            //削除対象のViewModelを取得
            var footerTableRowVm =
                ((((MenuItem)sender).Parent as ContextMenu)
                    .PlacementTarget as FrameworkElement).DataContext as TableItemFooterRowViewModel;

            // The footer row view model found from the right-clicked border is passed to the
            // delete command.
            this.canvas.ExecuteBeginRecordChangesCommand();
            this.TableInfo.DetailFooterDeleteCommand.Execute(footerTableRowVm);
            this.canvas.ExecuteEndRecordChangesCommand();
        }

        /// <summary>
        /// フッター非表示項目クリックイベント
        /// </summary>
        /// <param name="sender">送信元</param>
        /// <param name="e">イベント引数</param>
        private void FooterHide_Click(object sender, System.Windows.RoutedEventArgs e)
        {
            this.canvas.ExecuteBeginRecordChangesCommand();
            // Passes false as the footer visibility, inside one recorded change.
            this.TableInfo.ChangeFooterVisibilityCommand.Execute(false);
            this.canvas.ExecuteEndRecordChangesCommand();
        }
        #endregion
    }
}
