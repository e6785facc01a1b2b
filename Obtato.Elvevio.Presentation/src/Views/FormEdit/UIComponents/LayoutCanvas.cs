/*
 * Hosts one LayoutItem per view model in Items on a WPF canvas, keeps Children and Items mirrored
 * in both directions, and handles selection, arrow-key moves, deletion, toolbox drops, lasso
 * starts and the grid and focus adorners. Changes to Items flow in through
 * OnItemsCollectionChanged, while removals made on the canvas flow back through SyncItems;
 * _isSynchronizing stops each direction from echoing into the other. Every selection change ends
 * in OnSelectionChanged, which rebuilds SelectedItems and raises SelectionChanged. A drop stores
 * the new view model in _droppedControl so that the later Add notification can make it the sole
 * selection, and _maxZindex gives each dropped item a Z above every item loaded so far.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Collections.Specialized;
using System.ComponentModel;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Data;
using System.Windows.Documents;
using System.Windows.Input;
using System.Windows.Media;
using Obtato.Elvevio.Presentation.Helpers;
using Obtato.Elvevio.Presentation.ViewModels.FormEdit.Arguments;
using Obtato.Elvevio.Presentation.ViewModels.FormEdit.Common;
using Obtato.Elvevio.Presentation.ViewModels.FormEdit.Common.UIComponents;
using Obtato.Elvevio.Presentation.ViewModels.FormEdit.Helpers;
using Obtato.Elvevio.Presentation.Views.FormEdit.UIComponents.Adorners;

namespace Obtato.Elvevio.Presentation.Views.FormEdit.UIComponents
{
    public class LayoutCanvas : Canvas, ISelectableContainer, IChildRemoveableContainer
    {
        /// <summary>
        /// A tenth of a centimetre converted to pixels; AdjustMousePoint rounds drop positions to
        /// multiples of this unit, and the Y unit has the same value.
        /// </summary>
        public static readonly double GridLineUnitX = DoubleHelper.CmToPixcel(0.1);

        public static readonly double GridLineUnitY = DoubleHelper.CmToPixcel(0.1);

        /// <summary>
        /// Defaults to true; its change callback is empty, so changing it has no effect inside this
        /// class.
        /// </summary>
        public static readonly DependencyProperty IsShowSupplyFormItemsProperty =
            DependencyProperty.Register(nameof(IsShowSupplyFormItems), typeof(bool), typeof(LayoutCanvas), new UIPropertyMetadata(true, (d, e) =>
            {
            }));

        /// <summary>
        /// Read only when keyboard focus enters or leaves the canvas, so changing it while focused
        /// does not add or remove the adorner already shown.
        /// </summary>
        public static readonly DependencyProperty IsShowFocusRectProperty =
            DependencyProperty.Register(nameof(IsShowFocusRect), typeof(bool), typeof(LayoutCanvas), new UIPropertyMetadata(false));

        /// <summary>
        /// The change callback adds or removes the grid-line adorner through
        /// OnIsShowGridLineChanged.
        /// </summary>
        public static readonly DependencyProperty IsShowGridLineProperty =
            DependencyProperty.Register(nameof(IsShowGridLine), typeof(bool), typeof(LayoutCanvas), new UIPropertyMetadata(false, (d, e) =>
            {
                LayoutCanvas canvas = d as LayoutCanvas;
                canvas.OnIsShowGridLineChanged((bool)e.NewValue);
            }));

        /// <summary>
        /// Combined with IsAltPressing by exclusive or: holding Alt turns snapping off when this is
        /// true and on when it is false.
        /// </summary>
        public static readonly DependencyProperty IsSnapToGridProperty =
            DependencyProperty.Register(nameof(IsSnapToGrid), typeof(bool), typeof(LayoutCanvas), new UIPropertyMetadata(false, (d, e) =>
            {
            }));

        /// <summary>
        /// On each change the handler is detached from the old collection and attached to the new
        /// one, and then the Children are rebuilt from scratch by SyncChildren.
        /// </summary>
        public static readonly DependencyProperty ItemsProperty =
            DependencyProperty.Register(nameof(Items), typeof(ObservableCollection<LayoutControlViewModel>), typeof(LayoutCanvas), new UIPropertyMetadata(null, (d, o) =>
            {
                LayoutCanvas canvas = d as LayoutCanvas;
                ObservableCollection<LayoutControlViewModel> oc = o.OldValue as ObservableCollection<LayoutControlViewModel>;
                if (oc != null)
                {
                    oc.CollectionChanged -= canvas.OnItemsCollectionChanged;
                }

                if (o.NewValue != null)
                {
                    // canvas.Items already returns the new value here, so this subscribes to the
                    // same collection as o.NewValue.
                    canvas.Items.CollectionChanged += new NotifyCollectionChangedEventHandler(canvas.OnItemsCollectionChanged);
                }

                canvas.SyncChildren();
            }));

        /// <summary>
        /// Assigning any value, including the lazy query built by OnSelectionChanged, runs
        /// OnSelectedItemsChanged.
        /// </summary>
        public static readonly DependencyProperty SelectedItemsProperty =
            DependencyProperty.Register(nameof(SelectedItems), typeof(IEnumerable<ISelectable>), typeof(LayoutCanvas), new UIPropertyMetadata(null, (d, o) =>
            {
                ((LayoutCanvas)d).OnSelectedItemsChanged(o);
            }));

        /// <summary>
        /// Defaults to true; when false, input handlers return early, no focus adorner is shown and
        /// every view model gets a plain LayoutItem.
        /// </summary>
        public static readonly DependencyProperty AllowEditProperty =
            DependencyProperty.Register(nameof(AllowEdit), typeof(bool), typeof(LayoutCanvas), new UIPropertyMetadata(true));

        /// <summary>
        /// Set by a mouse press on the empty canvas and cleared when the mouse moves with the left
        /// button up; while set, dragging adds a lasso from this point.
        /// </summary>
        private Point? _dragStart;

        /// <summary>
        /// Kept so that the adorner added when grid lines are turned on can be removed when they
        /// are turned off.
        /// </summary>
        private GridLineAdorner _gridLineAdorner;

        /// <summary>
        /// Kept so that the adorner added when focus enters can be removed when focus leaves.
        /// </summary>
        private FocusAdorner _focusAdorner;

        /// <summary>
        /// View model created by the last drop; the Add branch of OnItemsCollectionChanged selects
        /// its new LayoutItem and then clears this field.
        /// </summary>
        private LayoutControlViewModel _droppedControl;

        /// <summary>
        /// Drag data is read under this format's name, so only payloads stored under the same name
        /// are treated as toolbox drops.
        /// </summary>
        private DataFormat _format = DataFormats.GetDataFormat("ToolBoxItem");

        /// <summary>
        /// Highest Z seen so far; for example, loading items with Z 3 and 7 leaves 7 here, and the
        /// next drop gets 8 from GetHighestZIndex.
        /// </summary>
        private int _maxZindex = 0;

        /// <summary>
        /// True while SyncChildren or SyncItems rewrites a collection, so OnItemsCollectionChanged
        /// ignores the notifications these rewrites cause.
        /// </summary>
        private bool _isSynchronizing = false;

        public LayoutCanvas()
        {
            // Set before the design-mode check, so SelectedItems is never null even in the
            // designer; the empty collection selects nothing.
            SelectedItems = new ObservableCollection<ISelectable>();
            if (DesignerProperties.GetIsInDesignMode(this))
            {
                return;
            }

            // Delete requests raised by child items are routed here and go through the same
            // deletion path as the Delete key.
            AddHandler(LayoutItem.DeleteKeyDownEvent, new RoutedEventHandler(OnDeleteKeyDown));
        }

        /// <summary>
        /// Set by OnKeyDown and cleared by OnKeyUp when either Alt key goes down or up; it inverts
        /// the snap setting while held.
        /// </summary>
        public bool IsAltPressing { get; set; }

        /// <summary>
        /// Covers top-level items and the children of their containers, one level deep, as
        /// collected by AllDescendantItems.
        /// </summary>
        public IEnumerable<LayoutItem> Selection => AllDescendantItems.Where(item => item.IsSelected);

        protected IEnumerable<IEnumerable<LayoutItem>> SelectionByContainer
        {
            get
            {
                // Filters each group from AllDescendantItemsByContainer down to its selected items
                // and keeps only groups that still contain an item, so DeleteSelectedItems can
                // remove each group through the container that owns it.
                var results = new List<IEnumerable<LayoutItem>>();

                foreach (var itemsList in AllDescendantItemsByContainer)
                {
                    var selectedItems = itemsList.Where(item => item.IsSelected);
                    if (selectedItems.Any())
                    {
                        results.Add(selectedItems);
                    }
                }

                return results;
            }
        }

        public IEnumerable<ISelectable> SelectedItems
        {
            get { return (IEnumerable<ISelectable>)GetValue(SelectedItemsProperty); }
            set { SetValue(SelectedItemsProperty, value); }
        }

        public bool IsShowGridLine
        {
            get { return (bool)GetValue(IsShowGridLineProperty); }
            set { SetValue(IsShowGridLineProperty, value); }
        }

        public bool IsSnapToGrid
        {
            get { return (bool)GetValue(IsSnapToGridProperty); }
            set { SetValue(IsSnapToGridProperty, value); }
        }

        public ObservableCollection<LayoutControlViewModel> Items
        {
            get { return (ObservableCollection<LayoutControlViewModel>)GetValue(ItemsProperty); }
            set { SetValue(ItemsProperty, value); }
        }

        public bool AllowEdit
        {
            get { return (bool)GetValue(AllowEditProperty); }
            set { SetValue(AllowEditProperty, value); }
        }

        public bool AllowSelectItem
        {
            // Item selection follows the edit flag, with no separate setting.
            get { return AllowEdit; }
        }

        /// <summary>
        /// 供給元フォームの項目を表示するかどうかの設定値を取得または設定します。
        /// </summary>
        public bool IsShowSupplyFormItems
        {
            get { return (bool)GetValue(IsShowSupplyFormItemsProperty); }
            set { SetValue(IsShowSupplyFormItemsProperty, value); }
        }

        /// <summary>
        /// フォーカス時の外枠表示設定値を取得または設定します。
        /// </summary>
        public bool IsShowFocusRect
        {
            get { return (bool)GetValue(IsShowFocusRectProperty); }
            set { SetValue(IsShowFocusRectProperty, value); }
        }

        /// <summary>
        /// 各コントロール内のアイテム選択状況に変化があった時に発生します。
        /// </summary>
        public event System.EventHandler SelectionChanged;

        /// <summary>
        /// 各コントロール内のアイテム選択状況に変化があったことを通知します。
        /// </summary>
        protected void OnSelectionChanged()
        {
            // Selection builds its item list now, but the IsSelected filter runs each time the
            // result is enumerated; OfType also drops entries whose ContentForSelection is null or
            // not ISelectable.
            var result = Selection.Select(li => li.ContentForSelection).OfType<ISelectable>();
            // This assignment re-enters OnSelectedItemsChanged; every entry it lists is already
            // selected, so the Select calls there return without raising events.
            this.SelectedItems = result;

            if (this.SelectionChanged is not null)
            {
                SelectionChanged(this, EventArgs.Empty);
            }
        }

        /// <summary>
        /// ビューモデルの生成要求が行われたことを通知するイベントを定義します。
        /// </summary>
        public event System.EventHandler<LayoutCanvasToolDroppedEventArgs> ToolDropped;

        /// <summary>
        /// ツールボックスにあるコントロールがドロップされたことを通知します。
        /// </summary>
        /// <param name="vm">ドロップ対象コントロールのViewModel</param>
        /// <param name="pos">ドロップ位置</param>
        private void OnToolDropped(DragSourceControlViewModel vm, Point pos)
        {
            // Nothing is created when no handler is attached, so a drop on a canvas without
            // ToolDropped subscribers has no effect.
            if (this.ToolDropped is not null)
            {
                var args = CreateLayoutCanvasToolDroppedEventArgs(vm, pos);
                // Stored before raising the event, so that a handler adding the view model to
                // Items triggers the Add branch, which then selects it.
                this._droppedControl = args.ViewModel;
                this.ToolDropped(this, args);

                // Takes keyboard focus so that arrow keys and Delete act on the new item at once.
                Focus();
            }
        }

        /// <summary>
        /// 指定のアイテムを追加選択状態にします。
        /// </summary>
        /// <param name="item">選択するアイテム</param>
        public void Select(LayoutItem item)
        {
            // Returning early means repeated calls raise no extra SelectionChanged.
            if (item.IsSelected) return;

            item.IsSelected = true;
            OnSelectionChanged();
        }

        /// <summary>
        /// 指定のアイテムを選択から外します。
        /// </summary>
        /// <param name="item">選択から外すアイテム</param>
        public void Deselect(LayoutItem item)
        {
            if (!item.IsSelected) return;

            item.IsSelected = false;
            OnSelectionChanged();
        }

        /// <summary>
        /// 指定のアイテムを選択します（既にある選択はクリアします）。
        /// </summary>
        /// <param name="item">選択するアイテム</param>
        public void SelectOnly(LayoutItem item)
        {
            var changed = false;

            // Clears every top-level and container item; the false assigned above is always
            // replaced by this result.
            changed = ChangeAllDescendantItemsSelectionTo(false);

            // If item lives on this canvas it was just cleared, so this branch runs and the event
            // is raised whenever item belongs to the canvas.
            if (!item.IsSelected)
            {
                changed = true;
            }

            item.IsSelected = true;

            if (changed) OnSelectionChanged();
        }

        ///  <summary>
        /// 指定のアイテムの選択状態を反転します。選択されていなければ選択し次に呼び出すと非選択状態にします。
        ///  </summary>
        ///  <param name="item">対象のアイテム</param>
        public void InvertSelection(LayoutItem item)
        {
            // Always raises the event, since the state changes on every call.
            item.IsSelected = !item.IsSelected;
            OnSelectionChanged();
        }

        /// <summary>
        /// 指定の領域内に完全に収まるアイテムを選択状態にします。そうでないアイテムは選択から外します。
        /// </summary>
        /// <param name="rect">選択領域</param>
        public void SelectWithinRect(Rect rect)
        {
            var changed = false;

            // Only top-level children are tested, and the typed foreach casts each child, so every
            // child is expected to be a LayoutItem.
            foreach (LayoutItem child in Children)
            {
                // The child's drawn bounds are in its own coordinates; they are mapped to canvas
                // coordinates before the containment test.
                var bounds = VisualTreeHelper.GetDescendantBounds(child);
                var contAppBounds = child.TransformToAncestor(this).TransformBounds(bounds);
                // Only full containment counts; for a lasso (0,0,100,100), an item spanning x 90
                // to 110 is left unselected.
                var isWithin = rect.Contains(contAppBounds);
                if (child.IsSelected != isWithin)
                {
                    changed = true;
                }
                child.IsSelected = isWithin;
            }

            if (changed) OnSelectionChanged();
        }

        /// <summary>
        /// 存在する全てのアイテムを選択状態にします。
        /// </summary>
        public void SelectAll()
        {
            // Top-level only; this is the overload that Ctrl+A uses.
            SelectAll(false);
        }

        /// <summary>
        /// 存在する全てのアイテムを選択状態にします。
        /// 引数 <paramref name="isRecursive"/> がtrueの場合は子アイテムに対しても設定します。
        /// </summary>
        /// <param name="isRecursive">子アイテムも選択するかどうか</param>
        public void SelectAll(bool isRecursive)
        {
            var isChanged = false;
            if (isRecursive)
            {
                // Also selects items inside containers, one level deep.
                isChanged = ChangeAllDescendantItemsSelectionTo(true);
            }
            else
            {
                // Sets only direct children of the canvas.
                isChanged = ChangeAllSelectionTo(true);
            }

            if (isChanged) OnSelectionChanged();
        }

        /// <summary>
        /// 存在する全てのアイテムを選択状態をクリアします。
        /// </summary>
        public void DeselectAll()
        {
            DeselectAll(false);
        }

        /// <summary>
        /// 存在する全てのアイテムを選択状態をクリアします。
        /// 引数 <paramref name="isRecursive"/> がtrueの場合は子アイテムに対しても設定します。
        /// </summary>
        /// <param name="isRecursive">子アイテムは選択状態をクリアするかどうか</param>
        public void DeselectAll(bool isRecursive)
        {
            var isChanged = false;
            if (isRecursive)
            {
                // Also clears items inside containers, one level deep.
                isChanged = ChangeAllDescendantItemsSelectionTo(false);
            }
            else
            {
                // Clears only direct children, which is what a click on the empty canvas uses.
                isChanged = ChangeAllSelectionTo(false);
            }

            if (isChanged) OnSelectionChanged();
        }

        /// <summary>
        /// 指定のアイテムをキャンバスから削除します。
        /// </summary>
        /// <param name="item">削除するアイテム</param>
        public void Remove(LayoutItem item)
        {
            if (item.IsSelected)
            {
                // Deselected while still in Children, so the rebuilt SelectedItems no longer lists
                // it and SelectionChanged is raised before it disappears.
                Deselect(item);
            }

            Children.Remove(item);

            // Rebuilds Items from the remaining Children; the flag set there stops the Clear and
            // re-Add from coming back as canvas changes.
            SyncItems();
        }

        /// <summary>
        /// 指定のアイテムをキャンバスから削除します。
        /// </summary>
        /// <param name="items">削除するアイテム</param>
        public void Remove(IEnumerable<LayoutItem> items)
        {
            foreach (var item in items)
            {
                if (item.IsSelected)
                {
                    // Each selected item raises its own SelectionChanged, while Items is rebuilt
                    // only once after the loop.
                    Deselect(item);
                }

                Children.Remove(item);
            }

            SyncItems();
        }

        /// <summary>
        /// 記録を開始します。
        /// </summary>
        public void ExecuteBeginRecordChangesCommand()
        {
            // Each of these four helpers does nothing unless the DataContext is a PageViewModel
            // and the command can run.
            var vm = this.DataContext as PageViewModel;
            if (vm is null) return;

            if (vm.BeginRecordChangesCommand.CanExecute(null)) vm.BeginRecordChangesCommand.Execute(null);
        }

        /// <summary>
        /// 記録を停止します。
        /// </summary>
        public void ExecuteEndRecordChangesCommand()
        {
            var vm = this.DataContext as PageViewModel;
            if (vm is null) return;

            if (vm.EndRecordChangesCommand.CanExecute(null)) vm.EndRecordChangesCommand.Execute(null);

            // 変更時はOnSelectionChangedを発行する
            OnSelectionChanged();
        }

        /// <summary>
        /// 余白の再計算を停止します。
        /// </summary>
        public void ExecuteSuspendRecalcMarginCommand()
        {
            var vm = this.DataContext as PageViewModel;
            if (vm is null) return;

            if (vm.SuspendRecalcMarginCommand.CanExecute(null)) vm.SuspendRecalcMarginCommand.Execute(null);
        }

        /// <summary>
        /// 余白の再計算を再開します。
        /// </summary>
        public void ExecuteResumeRecalcMarginCommand()
        {
            var vm = this.DataContext as PageViewModel;
            if (vm is null) return;

            if (vm.ResumeRecalcMarginCommand.CanExecute(null)) vm.ResumeRecalcMarginCommand.Execute(null);
        }

        /// <summary>
        /// Canvas内の最上位に存在するアイテムとコンテナ内のアイテムをすべて取得します。
        /// </summary>
        protected IEnumerable<LayoutItem> AllDescendantItems
        {
            get
            {
                // Order is each top-level LayoutItem followed by its container's children;
                // children that are not LayoutItems are skipped, and deeper nesting is not
                // searched.
                var results = new List<LayoutItem>();
                foreach (var child in Children)
                {
                    if (child is not LayoutItem ctl) continue;
                    results.Add(ctl);

                    if (child is not LayoutContainer container) continue;
                    foreach (var item in container.ChildLayoutItems)
                    {
                        results.Add(item);
                    }
                }

                return results;
            }
        }

        /// <summary>
        /// Canvas内の最上位に存在するアイテムを親コンテナごとに分割して取得します。
        /// </summary>
        protected IEnumerable<IEnumerable<LayoutItem>> AllDescendantItemsByContainer
        {
            get
            {
                // For a canvas with item A and container B holding C and D, the result is [[C, D],
                // [A, B]]: one list per non-empty container, with the top-level list last.
                var results = new List<IEnumerable<LayoutItem>>();
                var parentItems = new List<LayoutItem>(); // Canvasにホストされている項目
                foreach (var child in Children)
                {
                    if (child is not LayoutItem ctl) continue;
                    parentItems.Add(ctl);

                    if (child is not LayoutContainer container) continue;
                    var childItems = container.ChildLayoutItems;
                    var childs = new List<LayoutItem>(); // Container内にホストされている項目
                    foreach (var item in childItems) childs.Add(item);

                    if (childs.Count > 0) results.Add(childs);
                }
                if (parentItems.Count > 0) results.Add(parentItems);

                return results;
            }
        }

        /// <summary>
        /// 引数で指定したViewModelに紐づくLayoutItemを走査して検索します。見つからない場合はnullを返却
        /// </summary>
        protected LayoutItem FindLayoutItem(ISelectable viewModel)
        {
            // Matches by reference on Content, which CreateLayoutItem sets to the view model;
            // returns the first match in AllDescendantItems order.
            return AllDescendantItems.Where(li => li.Content == viewModel).FirstOrDefault();
        }

        protected override void OnIsKeyboardFocusWithinChanged(DependencyPropertyChangedEventArgs e)
        {
            base.OnIsKeyboardFocusWithinChanged(e);

            if (IsShowFocusRect)
            {
                // No adorner is added or removed when editing is off.
                if (!AllowEdit) return;

                if ((bool)e.NewValue)
                {
                    _focusAdorner = new FocusAdorner(this);
                    AdornerLayer.GetAdornerLayer(this).Add(_focusAdorner);
                }
                else
                {
                    AdornerLayer.GetAdornerLayer(this).Remove(_focusAdorner);
                    _focusAdorner = null;
                }
            }
        }

        protected override void OnKeyDown(KeyEventArgs e)
        {
            base.OnKeyDown(e);
            if (AllowEdit)
            {
                // Alt arrives as SystemKey rather than Key, which is why SystemKey is checked
                // here.
                if (e.SystemKey == Key.LeftAlt || e.SystemKey == Key.RightAlt)
                {
                    IsAltPressing = true;
                    e.Handled = true;
                }

                if (e.Key == Key.A && (Keyboard.Modifiers & ModifierKeys.Control) == ModifierKeys.Control)
                {
                    SelectAll();
                    e.Handled = true;
                }

                if (e.Key == Key.Delete)
                {
                    DeleteSelectedItems();
                    e.Handled = true;
                }

                if (e.Key == Key.Left || e.Key == Key.Right || e.Key == Key.Up || e.Key == Key.Down)
                {
                    // Moves the selection by one unit in the arrow's direction; see
                    // MoveSelectedItems.
                    MoveSelectedItems(e.Key);
                    e.Handled = true;
                }
            }
        }

        protected override void OnKeyUp(KeyEventArgs e)
        {
            base.OnKeyUp(e);

            if (e.SystemKey == Key.LeftAlt || e.SystemKey == Key.RightAlt)
            {
                IsAltPressing = false;
            }

            // Every key-up is marked handled, even when editing is off or the key is not Alt.
            e.Handled = true;
        }

        protected internal List<FrameworkElement> GetDirectlySelectedElements()
        {
            // Returns only top-level selected items and leaves out items inside containers.
            return this.Children.OfType<LayoutItem>().Where(e => e.IsSelected).OfType<FrameworkElement>().ToList();
        }

        protected override void OnDragOver(DragEventArgs e)
        {
            base.OnDragOver(e);

            if (!AllowEdit)
            {
                return;
            }

            var dragArgs = GetToolBoxItemDragArgs(e);
            if (dragArgs is null)
            {
                return;
            }

            // Toolbox data carrying a DetailInputFormItemViewModel is left unhandled here, while
            // other toolbox data is marked handled.
            if (dragArgs.ViewModelToDrop is DetailInputFormItemViewModel)
            {
                return;
            }

            e.Handled = true;
        }

        protected override void OnDrop(DragEventArgs e)
        {
            base.OnDrop(e);

            if (!AllowEdit)
            {
                return;
            }

            var dragArgs = GetToolBoxItemDragArgs(e);
            if (dragArgs is null)
            {
                return;
            }

            // The drop point is taken relative to this canvas and becomes the new item's X and Y,
            // snapped if needed.
            Point pos = e.GetPosition(this);
            var dragViewModel = dragArgs.DraggingData;
            OnToolDropped(dragViewModel, pos);
            e.Handled = true;
        }

        protected override void OnMouseDown(MouseButtonEventArgs e)
        {
            base.OnMouseDown(e);
            if (!AllowEdit)
            {
                return;
            }

            // Focus is taken before the source check, so even clicks on child items let the canvas
            // receive keyboard shortcuts.
            Keyboard.Focus(this);

            // Only presses on the bare canvas, not on an item, start a lasso and clear the
            // top-level selection.
            if (e.Source != this)
            {
                return;
            }

            _dragStart = e.GetPosition(this);
            DeselectAll();
            e.Handled = true;
        }

        protected override void OnMouseMove(MouseEventArgs e)
        {
            base.OnMouseMove(e);
            if (!AllowEdit)
            {
                return;
            }

            // Moving with the button up ends any pending lasso start.
            if (e.LeftButton != MouseButtonState.Pressed)
            {
                _dragStart = null;
                return;
            }

            if (!_dragStart.HasValue)
            {
                return;
            }

            AdornerLayer layer = AdornerLayer.GetAdornerLayer(this);
            // Added on each move while the button is held and a start point exists, anchored at
            // the press position.
            var lasso = new LassoAdorner(this, _dragStart);
            layer.Add(lasso);
            e.Handled = true;
        }

        /// <summary>
        /// 選択している項目を、押下したキーに対応する方向に移動します。
        /// </summary>
        private void MoveSelectedItems(Key key)
        {
            // One unit per key press along a single axis; a key outside the four arrows leaves
            // both deltas at zero.
            var deltaX = 0;
            var deltaY = 0;
            switch (key)
            {
                case Key.Right:
                    deltaX = 1;
                    break;
                case Key.Left:
                    deltaX = -1;
                    break;
                case Key.Up:
                    deltaY = -1;
                    break;
                case Key.Down:
                    deltaY = 1;
                    break;
            }

            // なぜだかシンクロするせいでIsSnapToGridで移動量が壊滅的になるので
            // Undo記録を無効にして処理してしまう
            ExecuteBeginRecordChangesCommand();
            // Only FormItemViewModel selections move, and items whose IsSupplyForm is true stay
            // put; X and Y reach the canvas through the two-way bindings set in CreateLayoutItem.
            foreach (FormItemViewModel item in SelectedItems.OfType<FormItemViewModel>())
            {
                if (!item.IsSupplyForm)
                {
                    item.X += deltaX;
                    item.Y += deltaY;
                }
            }
            // Ends the recorded block and, through ExecuteEndRecordChangesCommand, refreshes
            // SelectedItems.
            ExecuteEndRecordChangesCommand();
        }

        private void OnIsShowGridLineChanged(bool isActive)
        {
            if (isActive)
            {
                // Not hit-testable, so clicks pass through the grid to the canvas and its items.
                _gridLineAdorner = new GridLineAdorner(this) { IsHitTestVisible = false };
                AdornerLayer.GetAdornerLayer(this).Add(_gridLineAdorner);
            }
            else
            {
                AdornerLayer.GetAdornerLayer(this).Remove(_gridLineAdorner);
                _gridLineAdorner = null;
            }
        }

        /// <summary>
        /// Containerの直下の選択状態をすべて設定します。
        /// </summary>
        private bool ChangeAllSelectionTo(bool isSelected)
        {
            // Sets every direct child and returns true if at least one child changed, so callers
            // raise SelectionChanged only on a real change.
            var isChanged = false;
            foreach (LayoutItem item in Children.OfType<LayoutItem>())
            {
                if (item.IsSelected != isSelected)
                {
                    isChanged = true;
                }
                item.IsSelected = isSelected;
            }

            return isChanged;
        }

        /// <summary>
        /// Container内のアイテムの選択状態をすべて設定します。
        /// </summary>
        private bool ChangeAllDescendantItemsSelectionTo(bool isSelected)
        {
            // Same as ChangeAllSelectionTo, but also covers items inside containers.
            var isChanged = false;
            foreach (LayoutItem item in AllDescendantItems)
            {
                if (item.IsSelected != isSelected)
                {
                    isChanged = true;
                }
                item.IsSelected = isSelected;
            }

            return isChanged;
        }

        /// <summary>
        /// ツールボックスコントロールのドロップ処理時引数オブジェクトを取得します。
        /// </summary>
        private ToolBoxItemDragArgs GetToolBoxItemDragArgs(DragEventArgs e)
        {
            // Returns null when the drag carries no data under the toolbox format or the data is
            // another type; callers then ignore the drag.
            return e.Data.GetData(_format.Name) as ToolBoxItemDragArgs;
        }

        /// <summary>
        /// 選択されているアイテムをすべて削除します。
        /// </summary>
        private void DeleteSelectedItems()
        {
            // ここから記録を開始
            ExecuteBeginRecordChangesCommand();
            // Each group is removed through the container returned for its first item, so items
            // are removed from the collection that actually holds them.
            foreach (var items in SelectionByContainer)
            {
                if (items.Any())
                {
                    var container = items.First().GetParentChildRemoveableContainer();
                    // Items whose CanDelete is false stay in place, and a group with no container
                    // found is skipped.
                    container?.Remove(items.Where(item => item.CanDelete));
                }
            }

            // ここまで
            ExecuteEndRecordChangesCommand();
        }

        /// <summary>
        /// ワークエリアで表示する設定バー・帳票アイテムをレイアウトするためのオブジェクトを生成して返却
        /// </summary>
        private LayoutItem CreateLayoutItem(LayoutControlViewModel vm)
        {
            LayoutItem layoutItem = CreateLayoutItemByViewModel(vm);
            // Content is what FindLayoutItem and RemoveLayoutItem match against, and DataContext
            // is what SyncItems reads back and the bindings below resolve against.
            layoutItem.Content = vm;
            layoutItem.DataContext = vm;
            // Once makes Tab enter the item a single time instead of cycling through its inner
            // elements.
            layoutItem.SetValue(KeyboardNavigation.TabNavigationProperty, KeyboardNavigationMode.Once);
            {
                var binding = new Binding(nameof(FormItemViewModel.Y));
                binding.Mode = BindingMode.TwoWay;
                // Two-way binding, so moving the item changes the view model's Y and changing Y
                // moves the item.
                layoutItem.SetBinding(Canvas.TopProperty, binding);
            }
            {
                var binding = new Binding(nameof(FormItemViewModel.X));
                binding.Mode = BindingMode.TwoWay;
                layoutItem.SetBinding(Canvas.LeftProperty, binding);
            }
            {
                var binding = new Binding(nameof(FormItemViewModel.ScreenZIndex));
                // Uses the default binding mode, so the view model's ScreenZIndex sets the
                // stacking order.
                layoutItem.SetBinding(Panel.ZIndexProperty, binding);
            }

            return layoutItem;
        }

        /// <summary>
        /// 設定バー・帳票アイテムのビューを継承したモデルを生成して返却する
        /// </summary>
        private LayoutItem CreateLayoutItemByViewModel(LayoutControlViewModel vm)
        {
            LayoutItem item = null;

            if (AllowEdit)
            {
                // Containers are created only while editing; with AllowEdit off, panels and tables
                // become plain items, so AllDescendantItems finds no nested items.
                if (vm is LeftAlignPanelViewModel)
                {
                    item = new LayoutContainer() { IsResizable = true };
                }
                else if (vm is TableViewModel)
                {
                    item = new LayoutContainer() { IsResizable = false, IsUseDefaultContextMenu = true };
                }
                else
                {
                    item = new LayoutItem();
                }
            }
            else
            {
                item = new LayoutItem();
            }

            return item;
        }

        /// <summary>
        /// Canvas と LayoutItems の内容を同一化するための処理（Canvasにあって内部リストにないもの除去、内部リストにあってアイテムにないもの追加）
        /// </summary>
        private void SyncChildren()
        {
            try
            {
                _isSynchronizing = true;
                // Children are dropped and recreated, so earlier LayoutItems and their selection
                // state are discarded.
                Children.Clear();

                if (Items != null)
                {
                    foreach (LayoutControlViewModel vm in Items)
                    {
                        AddLayoutItem(vm);
                    }
                }

                // デザイン時
                if (!AllowEdit)
                {
                    // Without editing, tab order follows screen position; with editing, it follows
                    // the order in Items.
                    RefreshTabIndexByCoodinate();
                    return;
                }

                // 開発時
                RefreshTabIndexByOrder();
            }
            finally
            {
                // Reset in finally, so an exception while rebuilding still lets later Items
                // changes reach the canvas.
                _isSynchronizing = false;
            }
        }

        /// <summary>
        /// アイテムをTabOrder順に設定し直します。(プロパティ表示用)
        /// LayoutContainerの対応を考慮していないので、コンテナが使用されうる場合は利用しないでください。
        /// </summary>
        private void RefreshTabIndexByCoodinate()
        {
            // Sorts by Top, then Left; for items at (Top 10, Left 50), (Top 10, Left 5) and (Top
            // 0, Left 80), the tab indexes are 2, 1 and 0.
            var elements = Children
                            .OfType<FrameworkElement>()
                            .OrderBy(c => c.GetValue(Canvas.TopProperty))
                            .ThenBy(c => c.GetValue(Canvas.LeftProperty));
            var order = 0;
            foreach (var e in elements)
            {
                e.SetValue(KeyboardNavigation.TabIndexProperty, order);
                ++order;
            }
        }

        /// <summary>
        /// アイテム内のプロパティ設定します。
        /// Childrenの順序に従う形になります。
        /// </summary>
        private void RefreshTabIndexByOrder()
        {
            var order = 0;
            // Indexes follow Children order, which SyncChildren fills in Items order.
            foreach (var e in Children.OfType<FrameworkElement>())
            {
                e.SetValue(KeyboardNavigation.TabIndexProperty, order);
                ++order;
            }
        }

        /// <summary>
        /// Canvasの内容とItemsを同期させます。
        /// </summary>
        private void SyncItems()
        {
            try
            {
                _isSynchronizing = true;
                if (Items is null)
                {
                    // The finally block still clears the flag on this early return.
                    return;
                }

                // Items is cleared and refilled in Children order; a child whose DataContext is
                // not a LayoutControlViewModel is left out.
                Items.Clear();
                foreach (LayoutItem item in Children)
                {
                    if (item != null)
                    {
                        if (item.DataContext is LayoutControlViewModel vm)
                            Items.Add(vm);
                    }
                }
            }
            finally
            {
                this._isSynchronizing = false;
            }
        }

        /// <summary>
        /// ItemsソースのコレクションChangedイベントをハンドリングする
        /// </summary>
        private void OnItemsCollectionChanged(object sender, NotifyCollectionChangedEventArgs e)
        {
            // Changes caused by SyncItems or SyncChildren are ignored here, so Children is not
            // rebuilt from notifications those methods produced.
            if (_isSynchronizing) return;

            switch (e.Action)
            {
                case NotifyCollectionChangedAction.Add:
                    foreach (LayoutControlViewModel modelItem in e.NewItems)
                    {
                        LayoutItem item = AddLayoutItem(modelItem);
                        // Reference match against the view model created by the last drop; only
                        // that one addition is auto-selected.
                        if (_droppedControl == modelItem)
                        {
                            SelectOnly(item);
                            // Cleared after use, so a later addition of the same instance is not
                            // auto-selected again.
                            _droppedControl = null;
                        }
                    }
                    break;
                case NotifyCollectionChangedAction.Remove:
                    foreach (LayoutControlViewModel modelItem in e.OldItems)
                    {
                        RemoveLayoutItem(modelItem);
                    }
                    break;
                case NotifyCollectionChangedAction.Reset:
                    // Reset only clears the children; Replace and Move actions fall through
                    // without changing Children.
                    Children.Clear();
                    break;
            }
        }

        /// <summary>
        /// LayoutCanvas.SelectedItemsプロパティの値が変更されたイベントハンドラ
        /// </summary>
        /// <param name="e">プロパティ変更イベントの引数</param>
        private void OnSelectedItemsChanged(DependencyPropertyChangedEventArgs e)
        {
            // Entries are matched to items by Content reference and selected one by one; entries
            // with no match are skipped, and items not listed keep their current state.
            if (this.SelectedItems is null) return;

            // SelectedItems から LayoutItem を得て Select する。
            foreach (var li in this.SelectedItems)
            {
                LayoutItem layoutItem = FindLayoutItem(li);
                // Select raises SelectionChanged and reassigns SelectedItems, which re-enters this
                // handler; the loop here keeps enumerating the collection it started with.
                if (layoutItem != null) this.Select(layoutItem);
            }
        }

        /// <summary>
        /// 指定のビューモデルを持つレイアウトアイテムを生成します。
        /// </summary>
        private LayoutItem AddLayoutItem(LayoutControlViewModel vm)
        {
            LayoutItem item = CreateLayoutItem(vm);

            var layoutItems = Children.OfType<LayoutItem>();
            if (!layoutItems.Any())
            {
                item.TabIndex = 0;
            }
            else
            {
                // One past the current highest index; for example, existing indexes 0, 1 and 4
                // give 5, and the first item gets 0.
                item.TabIndex = layoutItems.Max(item => item.TabIndex) + 1;
            }

            if (vm is FormItemViewModel fivm)
            {
                if (fivm.Z > _maxZindex)
                {
                    // Keeps _maxZindex at the highest loaded Z, so later drops stack above it.
                    _maxZindex = fivm.Z;
                }
            }

            this.Children.Add(item);
            return item;
        }

        /// <summary>
        /// 指定のビューモデルを持つレイアウトアイテムを削除します。
        /// </summary>
        private void RemoveLayoutItem(LayoutControlViewModel vm)
        {
            // Cast throws if any child is not a LayoutItem; only the first child whose Content is
            // vm is removed.
            LayoutItem layoutItem = this.Children.Cast<LayoutItem>().Where(i => i.Content == vm).FirstOrDefault();
            if (layoutItem != null) this.Children.Remove(layoutItem);
        }

        /// <summary>
        /// ポインタ位置をグリッドにフィットした座標に調整したものを返却
        /// </summary>
        /// <param name="mousePos"></param>
        private Point AdjustMousePoint(Point mousePos)
        {
            // Snaps when exactly one of the snap setting and Alt is on. With unit u, a value of
            // 2.5u rounds to 2u and 3.5u to 4u, because midpoints go to the even multiple.
            if(IsSnapToGrid ^ IsAltPressing)
            {
                var x = Math.Round(mousePos.X / GridLineUnitX, 0, MidpointRounding.ToEven) * GridLineUnitY;
                var y = Math.Round(mousePos.Y / GridLineUnitX, 0, MidpointRounding.ToEven) * GridLineUnitY;
                return new Point(x, y);
            }

            return mousePos;
        }

        /// <summary>
        /// ViewModelからLayoutCanvasToolDroppedEventArgsを生成する
        /// </summary>
        /// <param name="vm"></param>
        /// <param name="pos"></param>
        /// <returns></returns>
        private LayoutCanvasToolDroppedEventArgs CreateLayoutCanvasToolDroppedEventArgs(DragSourceControlViewModel vm, Point pos)
        {
            var itemVM = LayoutControlTypeHelper.ToViewModel(vm.LayoutControlType);

            if (itemVM == null)
            {
                // Fails the whole drop if the control type has no matching view model, so no event
                // is raised.
                throw new InvalidOperationException("LayoutControlTypeに対応するViewModelが生成されませんでした。");
            }

            Point mousePoint = pos;
            // グリッドスナップ時は位置調整する
            if(IsSnapToGrid ^ IsAltPressing)
            {
                mousePoint = AdjustMousePoint(pos);
            }

            if (itemVM is FormItemViewModel item)
            {
                item.X = mousePoint.X;
                item.Y = mousePoint.Y;
                // Each drop takes the next Z above all loaded and earlier dropped items; view
                // models that are not FormItemViewModel keep their default position and Z.
                item.Z = GetHighestZIndex();
            }

            return new LayoutCanvasToolDroppedEventArgs(itemVM);
        }

        /// <summary>
        /// deleteイベントのハンドラ
        /// </summary>
        private void OnDeleteKeyDown(object sender, RoutedEventArgs e)
        {
            // Shares the deletion path of the Delete key, including the recorded-change block.
            DeleteSelectedItems();
        }

        private int GetHighestZIndex()
        {
            // Pre-increment raises the stored maximum on every call, so two drops get two
            // increasing values.
            return ++_maxZindex;
        }

        public static LayoutCanvas GetCanvasFrom(DependencyObject searchFrom)
        {
            // Returns the LayoutCanvas that DependencyObjectHelper.GetParentObject finds above
            // searchFrom.
            return DependencyObjectHelper.GetParentObject<LayoutCanvas>(searchFrom);
        }
    }
}
