/*
 * Builds and maintains the column header strip of a table in the layout editor. It is a Grid whose
 * column 0 is a fixed 20-pixel corner cell, whose columns 1 to N mirror the table's columns in
 * ColumnIndex order, and which ends with a zero-width closing column. Setting TableInfo, loading
 * the control and any change to TableColumns all lead to DisplayGridInit, which adds or removes
 * grid columns to match and then rebinds every width two-way to its column's ColumnWidth. Dragging
 * a splitter rescales the footer row cells to the new header total, raises ColumnResized and ends
 * the canvas change recording opened at drag start. A right click sets which items of the shared
 * header context menu are enabled, and its handlers run the table's add and delete commands inside
 * the same begin/end recording pair.
 */
using System;
using System.Collections.Generic;
using System.Collections.Specialized;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;
using System.Windows.Data;
using Obtato.Elvevio.Presentation.Helpers;
using Obtato.Elvevio.Presentation.ViewModels.FormEdit.Common.UIComponents;
using Obtato.Elvevio.Presentation.ViewModels.FormEdit.LayoutEditor;
using System.Windows.Input;
using System.Windows.Media;
using Obtato.Elvevio.Presentation.Utility;

namespace Obtato.Elvevio.Presentation.Views.FormEdit.UIComponents.EditorTable
{
    /// <summary>
    /// ColumnHeader.xaml の相互作用ロジック
    /// </summary>
    /// <remarks>
    ///  レイアウト編集の列ヘッダ部
    /// </remarks>
    public sealed partial class ColumnHeader : UserControl
    {
        /// <summary>
        /// Registers the dependency properties and routed events once per type, and creates the
        /// selection brushes shared by every instance.
        /// </summary>
        static ColumnHeader()
        {
            //TableInfo 依存プロパティ初期化 モデルと結びつける
            TableInfoProperty = DependencyProperty.Register(
                "TableInfo",
                typeof(TableViewModel),
                typeof(ColumnHeader),
                new FrameworkPropertyMetadata(null, OnTableInfoChanged));

            //TableInfoChangedEvent イベント初期化
            TableInfoChangedEvent = EventManager.RegisterRoutedEvent(
                "TableInfoChanged",
                RoutingStrategy.Bubble,
                typeof(RoutedPropertyChangedEventHandler<TableViewModel>),
                typeof(ColumnHeader));

            //IsActive 依存プロパティ初期化
            IsActiveProperty = DependencyProperty.Register(
                "IsActive",
                typeof(bool),
                typeof(ColumnHeader),
                new UIPropertyMetadata(false));

            //ColumnResizedEvent イベント初期化
            ColumnResizedEvent = EventManager.RegisterRoutedEvent(
                "ColumnResized",
                RoutingStrategy.Bubble,
                typeof(RoutedEventHandler),
                typeof(ColumnHeader));

            //PreviewContextMenuEvent イベント初期化
            PreviewContextMenuEvent = EventManager.RegisterRoutedEvent(
                "PreviewContextMenu",
                RoutingStrategy.Bubble,
                typeof(RoutedEventHandler),
                typeof(ColumnHeader));

            //カラム選択表示用ブラシ 枠色
            _selectBorderBrush = new SolidColorBrush(
                (Color)ColorConverter.ConvertFromString("#FFFF93A2"));
            // Freezing makes the static brush immutable, so one instance can be shared by all
            // controls and used from any thread.
            _selectBorderBrush.Freeze();

            //カラム選択表示用ブラシ 背景色
            _selectBackgroundBrush = new SolidColorBrush(
                    (Color)ColorConverter.ConvertFromString("#FFFFB6C1"));
            _selectBackgroundBrush.Freeze();
        }

        /// <summary>コンストラクタ</summary>
        public ColumnHeader()
        {
            InitializeComponent();
            // Loaded caches the canvas and builds the grid; until then OnTableInfoChanged skips
            // the build because IsLoaded is false.
            this.Loaded += ColumnHeader_Loaded;
            this.Unloaded += ColumnHeader_Unloaded;
        }

        /// <summary>表示を更新します。</summary>
        public void DisplayReflesh()
        {
            // Rebuilds against the current TableInfo; it does nothing while TableInfo is null.
            DisplayGridInit();
        }

        /// <summary>コントロールのロード時に呼び出されます。</summary>
        private void ColumnHeader_Loaded(object sender, RoutedEventArgs e)
        {
            // The canvas is cached for the splitter drag and context menu handlers, which call it
            // without a null check, so those handlers rely on Loaded having run.
            this.canvas = LayoutCanvas.GetCanvasFrom(this);
            this.DisplayGridInit();
        }

        /// <summary>
        /// Tears the control down: it unhooks its own Loaded and Unloaded handlers, then clears
        /// TableInfo, child bindings, children and DataContext.
        /// </summary>
        private void ColumnHeader_Unloaded(object sender, RoutedEventArgs e)
        {
            this.Loaded -= this.ColumnHeader_Loaded;
            this.Unloaded -= this.ColumnHeader_Unloaded;

            // Setting null goes through OnTableInfoChanged, which detaches
            // TableColumns_CollectionChanged from the old table; the rebuild there is skipped
            // because the control is no longer loaded.
            this.TableInfo = null;
            WindowResouceHelper.RemoveChildsBindings<DependencyObject>(this);
            WindowResouceHelper.RemoveChildren(this);
            this.DataContext = null;
        }


        /// <summary>GridSplitter でカラムサイズ変更時に呼び出されます。</summary>
        private void GridSplitter_DragCompleted(object sender, DragCompletedEventArgs e)
        {
            // Footer cells are grouped by SectionIndex, and section 0 serves as the reference
            // width that is compared with the header total.
            double columnSumWidth = this.TableInfo.TableColumns
                .Sum(cell => cell.ColumnWidth);
            double sectionSumWidth =
                this.TableInfo.TableFooterRow.TableCells.Where(cell => cell.SectionIndex == 0)
                .Sum(col => col.ColumnWidth);

            // When the header grew, the whole difference goes to the last column of each section.
            // Example: header 300 and section 280, so each footer cell whose Column.ColumnIndex
            // equals maxIndex gains 20.
            if (columnSumWidth > sectionSumWidth)
            {
                // This is the cells per section minus one, the index of a section's last column;
                // with 12 footer cells in 3 sections it is 12 / 3 - 1 = 3, using integer division.
                int maxIndex = 
                    this.TableInfo.TableFooterRow.TableCells.Count 
                        / this.TableInfo.TableFooterRow.TableRowLayout.SectionCount -1;
                foreach (TableCellViewModel tcell
                    in this.TableInfo.TableFooterRow.TableCells
                        .Where(cell => cell.Column.ColumnIndex == maxIndex))
                {
                    tcell.ColumnWidth = tcell.ColumnWidth + columnSumWidth - sectionSumWidth;
                }
            }
            else
            {
                // When the header shrank or stayed equal, every footer cell in every section is
                // scaled by the same factor. Example: header 240 and section 300 give 0.8, so a
                // 100-wide cell becomes 80; equal totals give 1 and leave the widths unchanged.
                double extension = columnSumWidth / sectionSumWidth;
                for (int sectionIndex = 0;
                    sectionIndex < this.TableInfo.TableFooterRow.TableRowLayout.SectionCount;
                    sectionIndex++)
                {
                    foreach (TableCellViewModel tcell in
                        this.TableInfo.TableFooterRow.TableCells
                            .Where(cell => cell.SectionIndex == sectionIndex))
                    {
                        tcell.ColumnWidth *= extension;
                    }
                }
            }

            // Routed event handlers run synchronously, so any changes that listeners make also
            // happen before the recording started in GridSplitter_DragStarted is ended.
            this.RaiseColumnResized();
            this.canvas.ExecuteEndRecordChangesCommand();
        }

        /// <summary>
        /// Opens the change recording that DragCompleted ends, so the width change made by the
        /// splitter and the footer adjustment are recorded together.
        /// </summary>
        private void GridSplitter_DragStarted(object sender, DragStartedEventArgs e)
        {
            this.canvas.ExecuteBeginRecordChangesCommand();
        }

        /// <summary>コンテキストメニュー起動時に。</summary>
        private void ContextMenu_PreviewMouseRightButtonDown(object sender, MouseButtonEventArgs e)
        {
            // Only borders are handled here; each right click first re-enables all three items,
            // and the column limits below are applied afterwards.
            var border = sender as Border;
            if (border != null)
            {
                // Only borders carrying the shared header menu get their items reset; CreateBorder
                // gives the corner border in column 0 no menu.
                if (border.ContextMenu == this._contextMenu)
                {
                    HeaderContextMenu.Items.OfType<MenuItem>().Single(m => m.Name == "Delete").IsEnabled = true;
                    HeaderContextMenu.Items.OfType<MenuItem>().Single(m => m.Name == "AddLeft").IsEnabled = true;
                    HeaderContextMenu.Items.OfType<MenuItem>().Single(m => m.Name == "AddRight").IsEnabled = true;

                    // At 10 or more columns both insert items are disabled; with one column or
                    // none, delete is disabled, so this menu cannot remove the last column.
                    if (this.TableInfo.TableColumns.Count >= 10)
                    {
                        HeaderContextMenu.Items.OfType<MenuItem>().Single(m => m.Name == "AddLeft").IsEnabled = false;
                        HeaderContextMenu.Items.OfType<MenuItem>().Single(m => m.Name == "AddRight").IsEnabled = false;
                    }
                    else if (this.TableInfo.TableColumns.Count <= 1)
                    {
                        HeaderContextMenu.Items.OfType<MenuItem>().Single(m => m.Name == "Delete").IsEnabled = false;
                    }
                }
            }

            //MenuItem 操作不能
            this.Dispatcher.BeginInvoke(new Action(() =>
            {
                // Queued with BeginInvoke, so this check runs after the current mouse event has
                // been processed and sees the canvas selection as it stands then; unless exactly
                // one item is selected, all three items are disabled, whatever the checks above
                // decided.
                if (this.canvas.Selection.Count() != 1)
                {
                    HeaderContextMenu.Items.OfType<MenuItem>().Single(m => m.Name == "Delete").IsEnabled = false;
                    HeaderContextMenu.Items.OfType<MenuItem>().Single(m => m.Name == "AddLeft").IsEnabled = false;
                    HeaderContextMenu.Items.OfType<MenuItem>().Single(m => m.Name == "AddRight").IsEnabled = false;
                }
            }));

            // Bubbles PreviewContextMenu to ancestors; the queued selection check above may still
            // be pending at this point.
            RaisePreviewContextMenuEvent();
        }

        /// <summary>
        /// ColumnResized イベントを発生させます。
        /// </summary>
        public event RoutedEventHandler ColumnResized
        {
            add { AddHandler(ColumnResizedEvent, value); }
            remove { RemoveHandler(ColumnResizedEvent, value); }
        }

        private void RaiseColumnResized()
        {
            // TableRowInfo is always null when this control raises the event.
            var eventArgs =
                new ColumnResizedEventArgs(ColumnResizedEvent)
                {
                    TableRowInfo = null
                };

            RaiseEvent(eventArgs);
        }

        /// <summary>PreviewContextMenu イベントを発生させます。</summary>
        public event RoutedEventHandler PreviewContextMenu
        {
            add { AddHandler(PreviewContextMenuEvent, value); }
            remove { RemoveHandler(PreviewContextMenuEvent, value); }
        }

        private void RaisePreviewContextMenuEvent()
        {
            var eventArgs = new RoutedEventArgs(PreviewContextMenuEvent);
            RaiseEvent(eventArgs);
        }

        /// <summary>グリッドを初期化します。内部列、および罫線作成</summary>
        private void DisplayGridInit()
        {
            // Without a table there is nothing to build, and the grid keeps whatever it already
            // had.
            if (this.TableInfo == null)
            {
                return;
            }

            // A built grid ends with the zero-width closing column; it and anything placed in it
            // are removed first, so the count comparisons below see only the corner and header
            // columns.
            if (CustomBaseGrid.ColumnDefinitions.Count > 0)
            {
                this.RemoveGridSplitter();

                for (int childrenIndex = CustomBaseGrid.Children.Count - 1; childrenIndex >= 0; childrenIndex--)
                {
                    if (CustomBaseGrid.ColumnDefinitions.Count - 1 == Grid.GetColumn(CustomBaseGrid.Children[childrenIndex]))
                    {
                        CustomBaseGrid.Children.RemoveAt(childrenIndex);
                    }
                }

                CustomBaseGrid.ColumnDefinitions.RemoveAt(CustomBaseGrid.ColumnDefinitions.Count - 1);
            }

            // ColumnDefinitions.Count - 1 is the number of header columns already built, since
            // column 0 is the corner. Example: a first load with 3 columns starts at 0
            // definitions, adds the corner, then creates columns 1 to 3; if a fourth column is
            // added later, 4 definitions remain after removing the closing column and only column
            // 4 is created.
            if (CustomBaseGrid.ColumnDefinitions.Count - 1 < this.TableInfo.TableColumns.Count)
            {
                if (CustomBaseGrid.ColumnDefinitions.Count == 0)
                {
                    // Column 0 is the fixed 20-pixel corner cell; it gets a border but no selector
                    // and no splitter.
                    this.CreateColumnDefinition(20d);

                    this.CreateBorder(0);
                }

                // New grid columns are only appended at the end; SetDataBinding then reassigns
                // widths and DataContexts by ColumnIndex order, which settles which model column
                // each grid column shows.
                var columns = this.TableInfo.TableColumns.OrderBy(col => col.ColumnIndex).ToList();

                //表行 作成
                for (int i = CustomBaseGrid.ColumnDefinitions.Count; i <= columns.Count; i++)
                {
                    // Grid column i shows model column i - 1, because index 0 is the corner.
                    this.CreateColumnDefinition(columns[i - 1].ColumnWidth);
                    Border bor = this.CreateBorder(i);
                    this.CreateSelector(i, bor);

                    this.CreateGridSplitter(i);
                }
            }
            else if (CustomBaseGrid.ColumnDefinitions.Count - 1 > this.TableInfo.TableColumns.Count)
            {
                //不整合解消
                RemoveChildren();
            }

            // Re-adds the zero-width closing column removed at the start, so after each build that
            // runs, the definition count is the number of header columns plus two.
            this.CreateDummyColumnDefinition();

            //データバインド
            SetDataBinding();

        }

        /// <summary>作成した表行を削除します。</summary>
        private void RemoveChildren()
        {
            // Trims surplus header columns from the end, down to TableColumns.Count. Example: 4
            // built columns and 3 model columns leave 5 definitions once the closing column is
            // removed, so only column 4 is removed along with its border and splitter.
            for (int i = CustomBaseGrid.ColumnDefinitions.Count - 1;
                i > this.TableInfo.TableColumns.Count; i--)
            {
                // Children are scanned backwards so that RemoveAt does not shift the indexes still
                // to be visited.
                for (int j = CustomBaseGrid.Children.Count - 1; j >= 0; j--)
                {
                    if (i == Grid.GetColumn(CustomBaseGrid.Children[j]))
                    {
                        CustomBaseGrid.Children.RemoveAt(j);
                    }
                }

                CustomBaseGrid.ColumnDefinitions.RemoveAt(i);
            }
        }

        /// <summary>最終列のグリッドスプリッターを削除します。</summary>
        private void RemoveGridSplitter()
        {
            // Removes at most one splitter: the first one, scanning from the end, whose column is
            // the current last definition.
            for (int i = CustomBaseGrid.Children.Count - 1; i >= 0; i--)
            {
                if (CustomBaseGrid.Children[i] is GridSplitter grTmp)
                {
                    if (CustomBaseGrid.ColumnDefinitions.Count - 1 == Grid.GetColumn(grTmp))
                    {
                        CustomBaseGrid.Children.Remove(grTmp);
                        return;
                    }
                }
            }
        }

        /// <summary>データバインドを行います。</summary>
        private void SetDataBinding()
        {
            // Rebinds every header column, not just new ones, so that after inserts and deletes
            // each grid column follows the model column at the same position in ColumnIndex order.
            var columns = this.TableInfo.TableColumns
                .OrderBy(col => col.ColumnIndex).ToList();

            for (int i = 1; i <= columns.Count; i++)
            {

                // Clearing first matters because, with the old TwoWay binding still in place,
                // assigning Width would write this width back into the previously bound column
                // instead of replacing the binding.
                BindingOperations.ClearBinding(
                    this.CustomBaseGrid.ColumnDefinitions[i],
                    ColumnDefinition.WidthProperty);

                CustomBaseGrid.ColumnDefinitions[i].Width =
                    new GridLength(columns[i - 1].ColumnWidth, GridUnitType.Pixel);

                // TwoWay means that a splitter drag changes Width, and the converter writes the
                // new width back to the column's ColumnWidth.
                var columnBinding = new Binding("ColumnWidth")
                {
                    Source = columns[i - 1],
                    Mode = BindingMode.TwoWay,
                    Converter = new GridLengthConverter()
                };

                CustomBaseGrid.ColumnDefinitions[i].SetBinding(ColumnDefinition.WidthProperty, columnBinding);

                foreach (object child in CustomBaseGrid.Children)
                {
                    if (child is Border border)
                    {
                        if (i == Grid.GetColumn(border))
                        {
                            // The border's DataContext becomes the column view model; the selector
                            // container inside inherits it, and the context menu handlers expect
                            // to find this column as the clicked MenuItem's DataContext.
                            border.DataContext = columns[i - 1];
                        }
                    }
                }

            }

        }


        /// <summary>表列を作成します。</summary>
        private void CreateColumnDefinition(double width)
        {
            var colDef = new ColumnDefinition();
            // MinWidth stops a splitter drag from shrinking a column below the value that
            // DoubleHelper.CmToPixcel(0.5) returns.
            colDef.MinWidth =
                DoubleHelper.CmToPixcel(0.5);

            colDef.Width = new GridLength(
                width,
                GridUnitType.Pixel);

            this.CustomBaseGrid.ColumnDefinitions.Add(colDef);
        }

        /// <summary>描画を止めるダミーを作る。最終の表を囲む罫線がコントロール占有部、外枠に設計させたい</summary>
        private void CreateDummyColumnDefinition()
        {
            // Zero width and zero MinWidth keep the closing column invisible. Each right-aligned
            // splitter resizes its own column and the next one, and for the last header column
            // that next one is this column.
            var colDef = new ColumnDefinition();
            colDef.MinWidth = 0d;

            colDef.Width = new GridLength(
                0d,
                GridUnitType.Pixel);

            this.CustomBaseGrid.ColumnDefinitions.Add(colDef);
        }

        /// <summary>表列作成 列選択・移動は、表の入れている場所が背景色反映するように</summary>
        private Border CreateBorder(int colIndex)
        {
            // Every border, including the corner, routes right clicks to
            // ContextMenu_PreviewMouseRightButtonDown.
            var border = new Border();
            border.Background = Brushes.Gray;
            border.BorderBrush = Brushes.Black;
            border.PreviewMouseRightButtonDown += this.ContextMenu_PreviewMouseRightButtonDown;
            if (colIndex == 0)
            {
                // Only the corner draws a left edge; the other borders start at 0 on the left, so
                // neighbouring borders share one line instead of doubling it.
                border.BorderThickness = new Thickness(1, 1, 1, 1);
            }
            else
            {
                border.BorderThickness = new Thickness(0, 1, 1, 1);

                if (this.TableInfo != null && !this.TableInfo.IsSupplyForm)
                {
                    // All header borders share the single lazily created HeaderContextMenu, and
                    // supply forms get no menu.
                    border.ContextMenu = this.HeaderContextMenu;
                }
            }

            Grid.SetRowSpan(border, 1);
            Grid.SetColumn(border, colIndex);
            CustomBaseGrid.Children.Add(border);

            return border;
        }

        /// <summary>
        /// Puts a selectable container into a header border, with a highlight frame shown only
        /// while it is selected; supply forms get no selector.
        /// </summary>
        private void CreateSelector(int colIndex, Border border)
        {
            if (this.TableInfo.IsSupplyForm)
            {
                return;
            }

            // The transparent background keeps the container hit-testable across the whole cell,
            // while the highlight inside has IsHitTestVisible false so that clicks reach the
            // container.
            LayoutContainerItem container =
                new LayoutContainerItem()
                {
                    Background = Brushes.Transparent,
                    IsUseDataContextForSelection = true
                };

            var selectorBorder = new Border()
            {
                BorderBrush = _selectBorderBrush,
                CornerRadius = new CornerRadius(2),
                Background = _selectBackgroundBrush,
                Margin = new Thickness(1),
                IsHitTestVisible = false,
            };

            selectorBorder.Child = new TextBlock
            {
                TextAlignment = TextAlignment.Center,
                IsHitTestVisible = false,
            };

            // Visibility follows the container's IsSelected, so the highlight shows only for
            // selected columns.
            var visibilityBinding = new Binding()
            {
                Path = new PropertyPath("IsSelected"),
                Source = container,
                Mode = BindingMode.OneWay,
                Converter = new BooleanToVisibilityConverter()
            };
            selectorBorder.SetBinding(VisibilityProperty, visibilityBinding);

            container.Content = selectorBorder;

            border.Child = container;
        }

        private void CreateVisibilityBinding(FrameworkElement target)
        {
            var visibilityBinding = new Binding()
            {
                Path = new PropertyPath("IsActive"),
                Source = this,
                Mode = BindingMode.OneWay,
                Converter = new BooleanToVisibilityConverter()
            };
            target.SetBinding(VisibilityProperty, visibilityBinding);
        }

        /// <summary>
        /// Each header column gets a 4-pixel splitter on its right edge, kept above the border and
        /// selector by ZIndex 100.
        /// </summary>
        private void CreateGridSplitter(int colIndex)
        {
            GridSplitter splitter = new GridSplitter();
            splitter.Background = System.Windows.Media.Brushes.Transparent;
            splitter.Width = 4;
            splitter.Margin = new System.Windows.Thickness(0);
            splitter.HorizontalAlignment = System.Windows.HorizontalAlignment.Right;
            splitter.VerticalAlignment = System.Windows.VerticalAlignment.Stretch;
            splitter.ResizeDirection = GridResizeDirection.Columns;

            // KeyDown によって、GridSplitter が移動するのを防ぐ
            splitter.AllowDrop = false;
            splitter.IsTabStop = false;
            splitter.Focusable = false;
            // Marking every preview key event handled means no key ever reaches the splitter's own
            // keyboard resizing.
            splitter.PreviewKeyDown += (s, e) =>
            {
                e.Handled = true;
            };

            // DragStarted and DragCompleted bracket each resize with the canvas change recording.
            splitter.DragStarted += this.GridSplitter_DragStarted;
            splitter.DragCompleted += this.GridSplitter_DragCompleted;

            Grid.SetRowSpan(splitter, 1);
            Grid.SetColumn(splitter, colIndex);
            Panel.SetZIndex(splitter, 100);
            CustomBaseGrid.Children.Add(splitter);

            //ジャンボ以外の支給は変更不可
            if (this.TableInfo != null)
                splitter.IsEnabled = !this.TableInfo.IsSupplyForm;

        }

        /// <summary>
        /// TableInfo 依存プロパティの定義
        /// </summary>
        public static readonly DependencyProperty TableInfoProperty;

        /// <summary>
        /// TableInfoChangedEventイベントをルーティングイベントとして定義
        /// </summary>
        public static readonly RoutedEvent TableInfoChangedEvent;

        /// <summary>
        /// IsActiveDependencyプロパティの定義
        /// </summary>
        public static readonly DependencyProperty IsActiveProperty;

        /// <summary>
        /// ColumnResizedEventイベントをルーティングイベント
        /// </summary>
        public static RoutedEvent ColumnResizedEvent;

        /// <summary>
        /// PreviewContextMenu イベントを定義します。
        /// </summary>       
        public static RoutedEvent PreviewContextMenuEvent;

        /// <summary>
        /// Runs on every TableInfo change, including changes to and from null.
        /// </summary>
        private static void OnTableInfoChanged(
            DependencyObject sender,
            DependencyPropertyChangedEventArgs args)
        {
            var control = (ColumnHeader)sender;

            // Before the control is loaded, the build is left to the Loaded handler.
            if (control.IsLoaded)
            {
                control.DisplayGridInit();
            }

            var oldTable = args.OldValue as TableViewModel;
            if (oldTable != null)
            {
                oldTable.TableColumns.CollectionChanged -= control.TableColumns_CollectionChanged;
            }

            if (control.TableInfo != null)
            {
                var table = args.NewValue as TableViewModel;
                if (table != null)
                {
                    // Removing before adding keeps the handler attached only once, even if it was
                    // already attached to this table.
                    table.TableColumns.CollectionChanged -= control.TableColumns_CollectionChanged;
                    table.TableColumns.CollectionChanged += control.TableColumns_CollectionChanged;
                }

            }

            // The change is raised again as the bubbling TableInfoChanged routed event, carrying
            // the old and new tables.
            var eventArgs = new RoutedPropertyChangedEventArgs<TableViewModel>(
                (TableViewModel)args.OldValue,
                (TableViewModel)args.NewValue,
                TableInfoChangedEvent);

            control.OnTableInfoChanged(eventArgs);
        }

        /// <summary>
        /// TableInfoChanged イベントを発生させます。
        /// </summary>
        public event RoutedPropertyChangedEventHandler<TableViewModel> TableInfoChanged
        {
            add { AddHandler(TableInfoChangedEvent, value); }
            remove { RemoveHandler(TableInfoChangedEvent, value); }
        }

        private void OnTableInfoChanged(RoutedPropertyChangedEventArgs<TableViewModel> args)
        {
            RaiseEvent(args);
        }

        private void TableColumns_CollectionChanged(object sender, NotifyCollectionChangedEventArgs e)
        {
            // Any change to the column collection rebuilds the grid; DisplayGridInit grows or
            // trims only the difference and then rebinds all columns.
            this.DisplayGridInit();
        }

        /// <summary>TableInfo を取得または設定します。</summary>
        public TableViewModel TableInfo
        {
            get { return (TableViewModel)GetValue(TableInfoProperty); }
            set { SetValue(TableInfoProperty, value); }
        }

        /// <summary>IsActive を取得または設定します。</summary>
        public bool IsActive
        {
            get { return (bool)GetValue(IsActiveProperty); }
            set { SetValue(IsActiveProperty, value); }
        }

        /// <summary>
        /// Set in the Loaded handler and null until then.
        /// </summary>
        private LayoutCanvas canvas;

        private readonly static SolidColorBrush _selectBorderBrush;

        private readonly static SolidColorBrush _selectBackgroundBrush;

        /// <summary>
        /// Backing field for HeaderContextMenu, which stays null until the menu is first requested.
        /// </summary>
        private ContextMenu _contextMenu;

        /// <summary>列ヘッダー用コンテキストメニュー</summary>
        private ContextMenu HeaderContextMenu
        {
            // The menu is created once and then reused, so CreateContextMenu runs once per control
            // and its Click handlers are never attached twice.
            get
            {
                // 生成済み
                if (this._contextMenu != null)
                {
                    return this._contextMenu;
                }

                // 新規生成
                this._contextMenu = this.CreateContextMenu();
                return this._contextMenu;
            }
        }

        /// <summary>
        /// Takes the menu defined in this control's resources and wires the four items by Name;
        /// Single throws if any name is missing or appears twice.
        /// </summary>
        private ContextMenu CreateContextMenu()
        {
            // XAML に定義したリソースを取得
            var contextmenu = this.Resources["HeaderContextMenu"] as ContextMenu;

            //「プロパティ」
            contextmenu.Items.OfType<MenuItem>().Single(m => m.Name == "Property").Click += Property_Click;
            //「列削除」
            contextmenu.Items.OfType<MenuItem>().Single(m => m.Name == "Delete").Click += Delete_Click;
            //「左に1列を挿入」
            contextmenu.Items.OfType<MenuItem>().Single(m => m.Name == "AddLeft").Click += AddLeft_Click;
            //「右に1列を挿入」
            contextmenu.Items.OfType<MenuItem>().Single(m => m.Name == "AddRight").Click += AddRight_Click;

            return contextmenu;
        }

        /// <summary>列ヘッドコンテキストメニュー「プロパティ」クリック時</summary>
        private void Property_Click(object sender, RoutedEventArgs e)
        {
            // The column comes from the MenuItem's DataContext, meaning the column view model
            // assigned to the header border; a column whose ParentContent is not a LayoutViewModel
            // is ignored.
            var tableCol = ((sender as MenuItem).DataContext as TableColumnViewModel);
            var parent = tableCol.ParentContent as LayoutViewModel;
            if (parent == null)
            {
                return;
            }

            // The property command runs with a null parameter.
            parent.ShowLayoutPropertyCommand.Execute(null);
        }

        /// <summary>列ヘッドコンテキストメニュー「列削除」クリック時</summary>
        private void Delete_Click(object sender, RoutedEventArgs e)
        {
            // Deletion is wrapped in a begin/end recording pair; the resulting TableColumns change
            // triggers TableColumns_CollectionChanged, which rebuilds the grid.
            var tableCol = ((sender as MenuItem).DataContext as TableColumnViewModel);
            this.canvas.ExecuteBeginRecordChangesCommand();

            this.TableInfo.HeaderColumnDeleteCommand.Execute(tableCol);
            this.canvas.ExecuteEndRecordChangesCommand();
        }

        /// <summary>列ヘッドコンテキストメニュー「左に1列追加」クリック時</summary>
        private void AddLeft_Click(object sender, RoutedEventArgs e)
        {
            var tableCol = ((sender as MenuItem).DataContext as TableColumnViewModel);
            this.canvas.ExecuteBeginRecordChangesCommand();
            // Inserts a column beside the clicked one and is recorded like Delete_Click; the new
            // column reaches the header through the collection change handler.
            this.TableInfo.HeaderLeftColumnAddCommand.Execute(tableCol);
            this.canvas.ExecuteEndRecordChangesCommand();
        }

        /// <summary>列ヘッドコンテキストメニュー「右に1列追加」クリック時</summary>
        private void AddRight_Click(object sender, RoutedEventArgs e)
        {
            var tableCol = ((sender as MenuItem).DataContext as TableColumnViewModel);
            this.canvas.ExecuteBeginRecordChangesCommand();
            // Works like AddLeft_Click but runs the right-insert command.
            this.TableInfo.HeaderRightColumnAddCommand.Execute(tableCol);
            this.canvas.ExecuteEndRecordChangesCommand();
        }
    }
}
