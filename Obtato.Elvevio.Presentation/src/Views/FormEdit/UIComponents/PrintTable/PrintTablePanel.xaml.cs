/*
 * Shows a print table inside an outer RichBorder, sizing and outlining it from a TableViewModel
 * and listing item rows through an ItemsControl. Each of the three dependency properties sets the
 * table up again when it changes after the control has loaded. It then raises a bubbling routed
 * event that carries the old and new values. Loading runs InitTableControl, which adds one Auto
 * row per item to the items host Grid, places the inner-line adorner and sizes the border, and
 * every render sizes the border again. Unloading detaches the handlers, clears the bound values
 * and tears down the cached Grid.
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
using Obtato.Elvevio.Presentation.Views.FormEdit.UIComponents.DetailsTable;
using Obtato.Elvevio.Presentation.Utility;

namespace Obtato.Elvevio.Presentation.Views.FormEdit.UIComponents.PrintTable
{
    /// <summary>
    /// PrintTablePanel.xaml の相互作用ロジック
    /// </summary>
    public sealed partial class PrintTablePanel
    {
        /// <summary>
        /// The items host Grid found inside CustomItemsControl. It is looked up once, gets its row
        /// definitions only on that first lookup, and is released on Unload.
        /// </summary>
        private Grid tempGrid;

        #region TableInfo変更プロパティ

        /// <summary>
        /// Defaults to null. A change made before Loaded only raises the event; the Loaded handler
        /// does the setup later.
        /// </summary>
        public static readonly DependencyProperty TableInfoProperty =
            DependencyProperty.Register("TableInfo", typeof(TableViewModel), typeof(PrintTablePanel),
                                         new FrameworkPropertyMetadata(null, OnTableInfoChanged));

        /// <summary>
        /// Bubbles, so an ancestor can handle it through AddHandler without a reference to this
        /// panel; the args carry the old and new TableViewModel.
        /// </summary>
        public static readonly RoutedEvent TableInfoChangedEvent = EventManager.RegisterRoutedEvent("TableInfoChanged",
                                                                                                     RoutingStrategy.Bubble, typeof(RoutedPropertyChangedEventHandler<TableViewModel>), typeof(PrintTablePanel));

        public TableViewModel TableInfo {
            get { return (TableViewModel)GetValue(TableInfoProperty); }
            set { SetValue(TableInfoProperty, value); }
        }

        /// <summary>
        /// Unlike the other two properties, a new TableInfo only reaches TemplateGridInit, which
        /// returns at once when tempGrid is already cached, so the adorner is not rebuilt here; the
        /// border size follows on the next render.
        /// </summary>
        private static void OnTableInfoChanged(DependencyObject sender, DependencyPropertyChangedEventArgs args) {
            var uc = (PrintTablePanel)sender;
            if (uc.IsLoaded) {
                uc.TemplateGridInit();
            }

            var arg = new RoutedPropertyChangedEventArgs<TableViewModel>((TableViewModel)args.OldValue,
                                                                         (TableViewModel)args.NewValue, TableInfoChangedEvent);
            uc.OnTableInfoChanged(arg);
        }

        /// <summary>
        /// CLR wrapper over the routed event, so handlers can attach with += while routing still
        /// goes through AddHandler.
        /// </summary>
        public event RoutedPropertyChangedEventHandler<TableViewModel> TableInfoChanged {
            add { AddHandler(TableInfoChangedEvent, value); }
            remove { RemoveHandler(TableInfoChangedEvent, value); }
        }

        private void OnTableInfoChanged(RoutedPropertyChangedEventArgs<TableViewModel> args) {
            RaiseEvent(args);
        }

        #endregion

        #region ItemRows変更プロパティ

        /// <summary>
        /// Defaults to null; a null sequence makes TemplateGridInit return without touching the
        /// Grid.
        /// </summary>
        public static readonly DependencyProperty ItemRowsProperty = DependencyProperty.Register("ItemRows",
                                                                                                 typeof(IEnumerable<TableItemRowViewModel>), typeof(PrintTablePanel),
                                                                                                 new FrameworkPropertyMetadata(null, OnItemRowsChanged));

        public static readonly RoutedEvent ItemRowsChangedEvent = EventManager.RegisterRoutedEvent("ItemRowsChanged",
                                                                         RoutingStrategy.Bubble,
                                                                         typeof(RoutedPropertyChangedEventHandler<IEnumerable<TableItemRowViewModel>>), typeof(PrintTablePanel));

        public IEnumerable<TableItemRowViewModel> ItemRows {
            get { return (IEnumerable<TableItemRowViewModel>)GetValue(ItemRowsProperty); }
            set { SetValue(ItemRowsProperty, value); }
        }

        /// <summary>
        /// Once loaded, runs the full InitTableControl sequence of rows, inner-line adorner and
        /// border size before raising ItemRowsChanged.
        /// </summary>
        private static void OnItemRowsChanged(DependencyObject sender, DependencyPropertyChangedEventArgs args) {
            var uc = (PrintTablePanel)sender;
            if (uc.IsLoaded) {
                uc.InitTableControl();
            }

            var arg = new RoutedPropertyChangedEventArgs<IEnumerable<TableItemRowViewModel>>((IEnumerable<TableItemRowViewModel>)args.OldValue,
                                                                                             (IEnumerable<TableItemRowViewModel>)args.NewValue, ItemRowsChangedEvent);
            uc.OnItemRowsChanged(arg);
        }

        public event RoutedPropertyChangedEventHandler<IEnumerable<TableItemRowViewModel>> ItemRowsChanged {
            add { AddHandler(ItemRowsChangedEvent, value); }
            remove { RemoveHandler(ItemRowsChangedEvent, value); }
        }

        private void OnItemRowsChanged(RoutedPropertyChangedEventArgs<IEnumerable<TableItemRowViewModel>> args) {
            RaiseEvent(args);
        }

        #endregion

        #region IsFullLayout変更プロパティ

        /// <summary>
        /// Defaults to true, the full layout with outer lines, fills and the inner-line adorner.
        /// </summary>
        public static readonly DependencyProperty IsFullLayoutProperty =
            DependencyProperty.Register("IsFullLayout", typeof(bool), typeof(PrintTablePanel),
                                        new FrameworkPropertyMetadata(true, OnIsFullLayoutChanged));


        public static readonly RoutedEvent IsFullLayoutChangedEvent = EventManager.RegisterRoutedEvent("IsFullLayoutChanged",
                                                                                                    RoutingStrategy.Bubble, typeof(RoutedPropertyChangedEventHandler<bool>), typeof(PrintTablePanel));

        public bool IsFullLayout {
            get { return (bool)GetValue(IsFullLayoutProperty); }
            set { SetValue(IsFullLayoutProperty, value); }
        }

        /// <summary>
        /// Takes the same path as ItemRows: a full setup when loaded, then the event; the switch
        /// between cleared and restored border styles happens inside RichBorderResize.
        /// </summary>
        private static void OnIsFullLayoutChanged(DependencyObject sender, DependencyPropertyChangedEventArgs args) {
            var uc = (PrintTablePanel)sender;
            if (uc.IsLoaded) {
                uc.InitTableControl();
            }

            var arg = new RoutedPropertyChangedEventArgs<bool>((bool)args.OldValue,
                                                                         (bool)args.NewValue, IsFullLayoutChangedEvent);
            uc.OnIsFullLayoutChanged(arg);
        }

        public event RoutedPropertyChangedEventHandler<bool> IsFullLayoutChanged {
            add { AddHandler(IsFullLayoutChangedEvent, value); }
            remove { RemoveHandler(IsFullLayoutChangedEvent, value); }
        }

        private void OnIsFullLayoutChanged(RoutedPropertyChangedEventArgs<bool> args) {
            RaiseEvent(args);
        }

        #endregion


        /// <summary>
        /// Loaded and Unloaded are wired here and unwired in the Unloaded handler.
        /// </summary>
        public PrintTablePanel() {
            InitializeComponent();

            Loaded += PrintTablePanel_Loaded;
            Unloaded += PrintTablePanel_Unloaded;
        }

        /// <summary>
        /// Public so callers can size the border on demand; without a TableInfo it returns before
        /// touching the border.
        /// </summary>
        public void RichBorderResize() {
            if (TableInfo == null) {
                return;
            }

            // ---- ヘッダー＆行＆フッター取得----
            var fHeight = TableInfo.TableHeaderRow.TableRowLayout.RowHeight;                     //ヘッダー行高さ
            // Height example: a header of 30, RowCount 3 with an item row height of 20 and a shown
            // footer of 25 give 30 + 3×20 + 25 = 115. RowCount from the layout, not the number of
            // ItemRows, sets how many item rows are added; with 0 only the header and footer
            // count.
            for (var i = 0; i < TableInfo.TableLayout.RowCount; i++) {
                fHeight += TableInfo.TableItemRowLayout.TableRowLayout.RowHeight;                 //明細行高さ
            }
            if (TableInfo.TableLayout.IsShowFooter) {
                fHeight += TableInfo.TableFooterRow.TableRowLayout.RowHeight;                     //フッター行高さ(負で計算しなくてよい)
            }

            // Width is the sum of every column width, so with no columns it is 0.
            CustomRichBorder.Width = TableInfo.TableColumns.Sum(col => col.ColumnWidth);
            CustomRichBorder.Height = fHeight;
            // In a partial layout the outer lines, corners and fills are cleared. When IsFullLayout
            // returns to true they are set back to the border's own values.
            if (!IsFullLayout) {
                CustomRichBorder.TopLeftCornerStyle = Elvevio.Domain.Model.LineType.None;
                CustomRichBorder.TopLineStyle = Elvevio.Domain.Model.LineType.None;
                CustomRichBorder.TopRightCornerStyle = Elvevio.Domain.Model.LineType.None;
                CustomRichBorder.LeftLineStyle = Elvevio.Domain.Model.LineType.None;
                CustomRichBorder.RightLineStyle = Elvevio.Domain.Model.LineType.None;
                CustomRichBorder.BottomLeftCornerStyle = Elvevio.Domain.Model.LineType.None;
                CustomRichBorder.BottomLineStyle = Elvevio.Domain.Model.LineType.None;
                CustomRichBorder.BottomRightCornerStyle = Elvevio.Domain.Model.LineType.None;
                CustomRichBorder.Innerground = null;
                CustomRichBorder.Background = null;
            }
            else {
                // ClearValue removes the local values set in the partial branch instead of
                // assigning concrete styles, so whatever style or default the RichBorder has
                // applies again.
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

        private void PrintTablePanel_Loaded(object sender, RoutedEventArgs e) {
            InitTableControl();
        }

        /// <summary>
        /// Setting TableInfo and ItemRows to null goes through their change callbacks, so
        /// TableInfoChanged and ItemRowsChanged are raised with null as the new value.
        /// </summary>
        private void PrintTablePanel_Unloaded(object sender, RoutedEventArgs e) {
            Loaded -= PrintTablePanel_Loaded;
            Unloaded -= PrintTablePanel_Unloaded;

            TableInfo = null;
            ItemRows = null;

            // Bindings on the Grid's descendants are removed before the children themselves, and
            // the cached reference is dropped so a later TemplateGridInit would search again.
            WindowResouceHelper.RemoveChildsBindings<DependencyObject>(tempGrid);
            WindowResouceHelper.RemoveChildren(tempGrid);
            tempGrid = null;

            // Children that inherit DataContext from this control lose it too.
            DataContext = null;
        }

        protected override void OnRenderSizeChanged(SizeChangedInfo sizeInfo) {
            base.OnRenderSizeChanged(sizeInfo);
        }

        protected override void OnRender(DrawingContext drawingContext) {
            base.OnRender(drawingContext);

            // The border is sized again on every render, so row height or column width changes in
            // TableInfo take effect without a property change. If TableInfo is null the resize is skipped.
            RichBorderResize();
        }

        private void InitTableControl() {

            // Visibility is set first because CreateGridLine returns early for anything but
            // Visible.
            Visibility = Visibility.Visible;

            TemplateGridInit();
            CreateGridLine();
            RichBorderResize();

        }

        /// <summary>
        /// Runs only while ItemRows is set and only on the call that finds no cached Grid; later
        /// calls, including those after ItemRows changes, keep the rows already added.
        /// </summary>
        private void TemplateGridInit() {
            if (ItemRows == null) {
                return;
            }

            if (tempGrid == null) {
                // The as-cast yields null when the items host is some other Panel type.
                tempGrid = FindPanelForInternal(CustomItemsControl) as Grid;
            }
            else {
                return;
            }

            // Example: three items give three Auto rows, each sized to its content.
            for (var i = 0; i < ItemRows.Count(); i++) {
                var rowDefinition = new RowDefinition();
                rowDefinition.Height = new GridLength(0, GridUnitType.Auto);
                tempGrid.RowDefinitions.Add(rowDefinition);
            }
        }


        /// <summary>
        /// Rebuilds the inner-line adorner for full layouts; existing InnerLineAdorner instances,
        /// subclasses included, are removed first so repeated calls do not stack adorners.
        /// </summary>
        private void CreateGridLine() {
            if (Visibility != Visibility.Visible) {
                return;
            }

            if (!IsFullLayout) {
                //まだ、内罫線のアドーナーを追加していないので
                return;
            }

            // ---- ComponentLayerの取得＆追加 ----
            var aLyr = AdornerLayer.GetAdornerLayer(this);
            // GetAdornerLayer returns null when no AdornerDecorator sits above the control in the
            // visual tree.
            if (aLyr != null) {
                var adorners = aLyr.GetAdorners(this);

                if (adorners != null) {
                    foreach (var adorner in adorners.Where(adorner => typeof(InnerLineAdorner).IsAssignableFrom(adorner.GetType()))) {
                        aLyr.Remove(adorner);
                    }
                }
            }

            // The adorner is built even when it will not be added; IsHitTestVisible false lets
            // mouse input pass through the lines to the table beneath.
            var adn = new InnerLineAdorner(this, TableInfo) {
                IsHitTestVisible = false,
            };

            // Nothing is added without a layer to hold it or a TableInfo to draw from.
            if (aLyr != null && TableInfo != null) {
                aLyr.Add(adn);
            }
        }

        /// <summary>
        /// 取得対象Visual再帰検索処理
        /// </summary>
        /// <param name="item">親</param>
        /// <returns>取得したPanel</returns>
        private static Panel FindPanelForInternal(DependencyObject item) {
            // Depth-first pre-order search: each child is tested, then its subtree is searched
            // before the next sibling, and the first Panel flagged as an items host is returned;
            // null means none exists, for example before the template has built any children.
            for (var i = 0; i < VisualTreeHelper.GetChildrenCount(item); i++) {
                var visual = VisualTreeHelper.GetChild(item, i) as Panel;

                if (visual != null && visual.IsItemsHost) {
                    return visual;
                }
                // The recursion uses the raw child, so children that are not Panels are searched
                // as well.
                visual = FindPanelForInternal(VisualTreeHelper.GetChild(item, i));

                if (visual != null) {
                    return visual;
                }
            }

            return null;
        }
    }
}
