/*
 * Lets tab headers be dragged within a tab strip to reorder workspaces, with one shared instance
 * holding all drag state. A mouse-down on a TabHeader marked IsDragSource records the start point
 * and the header's WorkspaceViewModelBase; once the pointer moves past the system drag distance,
 * DoDragDrop starts with that view model stored under a private data format. While the drag runs,
 * handlers on the top window keep a DraggedAdorner under the pointer. A TabPanelEx marked
 * IsDropTarget computes an insertion index from the pointer and draws an InsertionAdorner. A drop
 * on the panel sends MoveWorkspaceMessage with the view model and index through the Mediator, and
 * the listener of that message performs the move.
 */
using System;
using System.Collections;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Documents;
using Obtato.Elvevio.Presentation.Helpers;
using Obtato.Elvevio.Presentation.ViewModels;
using Obtato.Elvevio.Presentation.ViewModels.Arguments;
using Obtato.Elvevio.Presentation.Views.MainWindow.UIComponents.Adorner;

namespace Obtato.Elvevio.Presentation.Views.MainWindow.UIComponents.Behaviors
{
    // タブのドラッグアンドドロップによって、宛先項目が変わるのではなく、タブのオーダーが並べ替わるための動作
    public class TabDragDropBehavior
    {
        // See the DragDropItemsControl class in a sample of the WPF toolkit
        // https://wpftoolkit.codeplex.com/SourceControl/latest#Main/Toolkit/DragDrop/DragDropItemsControl.cs
        private Window _topWindow;
        /// <summary>
        /// Header that got the last left-button down; it is cleared on button up and after a drag,
        /// which stops later moves from starting a drag.
        /// </summary>
        private TabHeader _sourceItem;
        /// <summary>
        /// View model carried by the drag; null when the header's DataContext is not a
        /// WorkspaceViewModelBase, and then no drag starts.
        /// </summary>
        private WorkspaceViewModelBase _draggedData;
        private DraggedAdorner _draggedAdorner;
        /// <summary>
        /// Pointer at mouse-down in top-window coordinates, and that point minus the header's
        /// top-left corner in the same coordinates.
        /// </summary>
        private Point _initialMousePosition;
        private Vector _initialMouseOffset;

        /// <summary>
        /// TabControl that templates the panel under the pointer, and the tab container chosen from
        /// the pointer; both are set during enter and over.
        /// </summary>
        private TabControl _targetItem;
        private FrameworkElement _targetItemContainer;
        private InsertionAdorner _insertionAdorner;

        // Whether the children of the panel are oriented vertically
        private bool _hasVerticalOrientation;
        /// <summary>
        /// Whether the pointer is in the leading half of _targetItemContainer, and the index the
        /// dropped tab should take; -1 marks data the target does not accept.
        /// </summary>
        private bool _isInFirstHalf;
        private int _insertionIndex;

        /// <summary>
        /// Named format under which the view model is stored, so only drags started here carry a
        /// WorkspaceViewModelBase the drop handlers can read.
        /// </summary>
        private DataFormat _format = DataFormats.GetDataFormat("DragDropItemsControl");

        // Notes: The call to the static method of the property registers it, which doesn't take place until after
        // you've called its getter and setter, which can therefore not contain logic or you'll get errors.
        // https://msdn.microsoft.com/en-us/library/bb613566.aspx
        public static readonly DependencyProperty IsDragSourceProperty =
            DependencyProperty.RegisterAttached("IsDragSource", typeof(bool), typeof(TabDragDropBehavior),
                new UIPropertyMetadata(false, IsDragSourceChanged));

        /// <summary>
        /// This property applies to TabPanelEx, while IsDragSource applies to TabHeader; the change
        /// callbacks ignore other element types.
        /// </summary>
        public static readonly DependencyProperty IsDropTargetProperty =
            DependencyProperty.RegisterAttached("IsDropTarget", typeof(bool), typeof(TabDragDropBehavior),
                new UIPropertyMetadata(false, IsDropTargetChanged));

        public static readonly DependencyProperty DragDropTemplateProperty =
            DependencyProperty.RegisterAttached("DragDropTemplate", typeof(DataTemplate), typeof(TabDragDropBehavior),
                new UIPropertyMetadata(null));

        #region Singleton

        /// <summary>
        /// Lazily created single instance shared by all headers and panels, so the state recorded
        /// by the drag source is the state the drop target reads. Because every += and -= refers to
        /// this same object, removal matches.
        /// </summary>
        private static TabDragDropBehavior instance = null;
        private static TabDragDropBehavior Instance
        {
            get
            {
                if (instance == null) instance = new TabDragDropBehavior();
                return instance;
            }
        }

        #endregion

        #region IsDragSourceProperty

        private static void IsDragSourceChanged(DependencyObject obj, DependencyPropertyChangedEventArgs e)
        {
            // Only TabHeader elements get the mouse handlers; setting the property on any other
            // type does nothing.
            if (obj is TabHeader tabHeader)
            {
                if (object.Equals(e.NewValue, true))
                {
                    tabHeader.PreviewMouseLeftButtonDown += Instance.DragSource_PreviewMouseLeftButtonDown;
                    tabHeader.PreviewMouseLeftButtonUp += Instance.DragSource_PreviewMouseLeftButtonUp;
                    tabHeader.PreviewMouseMove += Instance.DragSource_PreviewMouseMove;
                }
                else
                {
                    tabHeader.PreviewMouseLeftButtonDown -= Instance.DragSource_PreviewMouseLeftButtonDown;
                    tabHeader.PreviewMouseLeftButtonUp -= Instance.DragSource_PreviewMouseLeftButtonUp;
                    tabHeader.PreviewMouseMove -= Instance.DragSource_PreviewMouseMove;
                }
            }
        }

        public static bool GetIsDragSource(TabHeader tabHeader) => (bool)tabHeader.GetValue(IsDragSourceProperty);
        public static void SetIsDragSource(TabHeader tabHeader, bool value) => tabHeader.SetValue(IsDragSourceProperty, value);

        #endregion

        #region IsDropTargetProperty

        // Handle becomig the owner of tabPanelEx having IsDropTargetProperty set true
        private static void IsDropTargetChanged(DependencyObject obj, DependencyPropertyChangedEventArgs e)
        {
            if (obj is TabPanelEx tabPanelEx)
            {
                if (object.Equals(e.NewValue, true))
                {
                    // AllowDrop follows the property, so the panel receives drag events only while
                    // it is a drop target.
                    tabPanelEx.AllowDrop = true;
                    tabPanelEx.PreviewDrop += Instance.DropTarget_PreviewDrop;
                    tabPanelEx.PreviewDragEnter += Instance.DropTarget_PreviewDragEnter;
                    tabPanelEx.PreviewDragOver += Instance.DropTarget_PreviewDragOver;
                    tabPanelEx.PreviewDragLeave += Instance.DropTarget_PreviewDragLeave;
                }
                else
                {
                    tabPanelEx.AllowDrop = false;
                    tabPanelEx.PreviewDrop -= Instance.DropTarget_PreviewDrop;
                    tabPanelEx.PreviewDragEnter -= Instance.DropTarget_PreviewDragEnter;
                    tabPanelEx.PreviewDragOver -= Instance.DropTarget_PreviewDragOver;
                    tabPanelEx.PreviewDragLeave -= Instance.DropTarget_PreviewDragLeave;
                }
            }
        }

        public static bool GetIsDropTarget(TabPanelEx tabPanelEx) => (bool)tabPanelEx.GetValue(IsDropTargetProperty);
        public static void SetIsDropTarget(TabPanelEx tabPanelEx, bool value) => tabPanelEx.SetValue(IsDropTargetProperty, value);

        #endregion

        #region Property

        public static DataTemplate GetDragDropTemplate(TabHeader tabHeader) => (DataTemplate)tabHeader.GetValue(DragDropTemplateProperty);
        public static void SetDragDropTemplate(TabHeader tabHeader, DataTemplate value) => tabHeader.SetValue(DragDropTemplateProperty, value);

        #endregion

        #region DragSource.EventHandlers

        private void DragSource_PreviewMouseLeftButtonDown(object sender, System.Windows.Input.MouseButtonEventArgs e)
        {
            _sourceItem = sender as TabHeader;
            if (_sourceItem == null) return;
            // The start point is taken in window coordinates so that move positions, taken the
            // same way, are compared on one scale.
            _topWindow = Window.GetWindow(_sourceItem);
            _initialMousePosition = e.GetPosition(_topWindow);
            _draggedData = _sourceItem.DataContext as WorkspaceViewModelBase;
        }

        private void DragSource_PreviewMouseMove(object sender, System.Windows.Input.MouseEventArgs e)
        {
            if (_draggedData == null) return;
            if (_sourceItem == null) return;
            // A move over a header other than the one pressed does not start a drag.
            if (sender as TabHeader != _sourceItem) return;

            // Only drag when user moved the mouse by a reasonable amount.
            if (IsMovementBigEnough(_initialMousePosition, e.GetPosition(_topWindow)))
            {
                // Get the offset of the TabHeader relative to the pointer
                _initialMouseOffset = _initialMousePosition - _sourceItem.TranslatePoint(new Point(0, 0), _topWindow);

                // The data object is keyed by _format's name, and the drop target handlers read it
                // back by that name.
                var data = new DataObject(_format.Name, _draggedData);

                // The window's AllowDrop is saved and forced on so that its drag events fire and
                // the adorner follows the pointer across the whole window; the saved value is
                // restored after the drag.
                var previousTopWindowAllowDrop = _topWindow.AllowDrop;
                _topWindow.AllowDrop = true;

                _topWindow.DragEnter += TopWindow_DragEnter;
                _topWindow.DragOver += TopWindow_DragOver;
                _topWindow.DragLeave += TopWindow_DragLeave;

                // DoDragDrop blocks until the drag ends with a drop or a cancel, so the code after
                // it is cleanup that runs once per drag.
                DragDrop.DoDragDrop(_sourceItem, data, DragDropEffects.Move);

                // Clearing these keeps the next move from starting another drag before a new
                // button-down, and makes ShowDraggedAdorner return early.
                _sourceItem = null;
                _draggedData = null;
                RemoveDraggedAdorner();

                _topWindow.AllowDrop = previousTopWindowAllowDrop;
                _topWindow.DragEnter -= TopWindow_DragEnter;
                _topWindow.DragOver -= TopWindow_DragOver;
                _topWindow.DragLeave -= TopWindow_DragLeave;
            }
        }

        private void DragSource_PreviewMouseLeftButtonUp(object sender, System.Windows.Input.MouseButtonEventArgs e)
        {
            _sourceItem = null;
            _draggedData = null;
        }

        /// <summary>
        /// Outside the tab panel the window refuses the drop with Effects None. Over the panel, the
        /// preview handlers mark the shared event arguments handled, so these bubbling handlers do
        /// not run there.
        /// </summary>
        private void TopWindow_DragEnter(object sender, DragEventArgs e)
        {
            ShowDraggedAdorner(e.GetPosition(_topWindow));
            e.Effects = DragDropEffects.None;
            e.Handled = true;
        }

        private void TopWindow_DragOver(object sender, DragEventArgs e)
        {
            ShowDraggedAdorner(e.GetPosition(_topWindow));
            e.Effects = DragDropEffects.None;
            e.Handled = true;
        }

        private void TopWindow_DragLeave(object sender, DragEventArgs e)
        {
            // The adorner is removed when the pointer leaves the window; the next enter or over
            // event creates a new one.
            RemoveDraggedAdorner();
            e.Handled = true;
        }

        #endregion

        #region DropTarget.EventHandlers

        private void DropTarget_PreviewDragEnter(object sender, DragEventArgs e)
        {
            // The TabControl is found as the panel's TemplatedParent; a panel not templated by a
            // TabControl leaves _targetItem null and the event unhandled.
            if (!(sender is TabPanelEx)) return;
            _targetItem = ((TabPanelEx)sender).TemplatedParent as TabControl;
            if (_targetItem == null) return;

            DecideDropTarget(e);

            // Adorners appear only for data from this behavior; the insertion adorner is built on
            // the container just chosen by DecideDropTarget.
            if (e.Data.GetData(_format.Name) is WorkspaceViewModelBase data)
            {
                ShowDraggedAdorner(e.GetPosition(_topWindow));
                CreateInsertionAdorner();
            }
            e.Handled = true;
        }

        private void DropTarget_PreviewDragOver(object sender, DragEventArgs e)
        {
            // This handler uses the _targetItem set by the preceding enter event; here the
            // insertion adorner is only updated, never created.
            DecideDropTarget(e);

            if (e.Data.GetData(_format.Name) is WorkspaceViewModelBase data)
            {
                ShowDraggedAdorner(e.GetPosition(_topWindow));
                UpdateInsertionAdornerPosition();
            }
            e.Handled = true;
        }

        private void DropTarget_PreviewDragLeave(object sender, DragEventArgs e)
        {
            // Both adorners are removed; the top window's handlers recreate the dragged adorner on
            // their next event.
            if (e.Data.GetData(_format.Name) is WorkspaceViewModelBase data)
            {
                RemoveDraggedAdorner();
                RemoveInsertionAdorner();
            }
            e.Handled = true;
        }

        private void DropTarget_PreviewDrop(object sender, DragEventArgs e)
        {
            // The drag source removes the dragged adorner after DoDragDrop returns, so only the
            // insertion adorner is removed here.
            var data = e.Data.GetData(_format.Name) as WorkspaceViewModelBase;
            if (data != null)
            {
                Mediator.Instance.NotifyColleagues("MoveWorkspaceMessage", new MoveWorkspaceArgs(data, _insertionIndex));
                RemoveInsertionAdorner();
            }
            e.Handled = true;
        }

        #endregion

        #region Helpers

        private static bool IsMovementBigEnough(Point initialMousePosition, Point currentPosition)
        {
            // A drag starts once either axis reaches the system threshold; with a threshold of 4,
            // a move of (4,0) starts it and a move of (3,3) does not.
            return (Math.Abs(currentPosition.X - initialMousePosition.X) >= SystemParameters.MinimumHorizontalDragDistance) ||
                   (Math.Abs(currentPosition.Y - initialMousePosition.Y) >= SystemParameters.MinimumVerticalDragDistance);
        }

        private static bool IsInFirstHalf(FrameworkElement element, Point point, bool hasVerticalOrientation)
        {
            // Compares the point, relative to the element, with half the element's size along the
            // strip axis; for a horizontal tab 80 wide, X 30 gives true and X 40 gives false.
            return hasVerticalOrientation ?
                point.Y < element.ActualHeight / 2 :
                point.X < element.ActualWidth / 2;
        }

        private void ShowDraggedAdorner(Point currentPosition)
        {
            // Works only during a drag started here; the adorner is created once per drag on the
            // source header's adorner layer and is then only repositioned.
            if (_sourceItem == null) return;
            if (_draggedAdorner == null)
            {
                var adornerLayer = AdornerLayer.GetAdornerLayer(_sourceItem);
                _draggedAdorner = new DraggedAdorner(_draggedData, GetDragDropTemplate(_sourceItem), _sourceItem, adornerLayer);
            }

            // For example, header corner (200,0) and press at (210,5) give offset (10,5); with the
            // pointer at (300,20) this passes (100,20).
            _draggedAdorner.SetPosition(
                currentPosition.X - _initialMousePosition.X + _initialMouseOffset.X,
                currentPosition.Y - _initialMousePosition.Y + _initialMouseOffset.Y);
        }

        private void RemoveDraggedAdorner()
        {
            if (_draggedAdorner != null)
            {
                _draggedAdorner.Detach();
                _draggedAdorner = null;
            }
        }

        private void CreateInsertionAdorner()
        {
            // No insertion marker is drawn when no container was chosen, as with an empty tab
            // strip.
            if (_targetItemContainer != null)
            {
                var adornerLayer = AdornerLayer.GetAdornerLayer(_targetItemContainer);
                _insertionAdorner = new InsertionAdorner(_hasVerticalOrientation, _isInFirstHalf, _targetItemContainer, adornerLayer);
            }
        }

        private void UpdateInsertionAdornerPosition()
        {
            if (_insertionAdorner != null)
            {
                // The marker is redrawn for the current half; it stays attached to the element it
                // was created on.
                _insertionAdorner.IsInFirstHalf = _isInFirstHalf;
                _insertionAdorner.InvalidateVisual();
            }
        }

        private void RemoveInsertionAdorner()
        {
            if (_insertionAdorner != null)
            {
                _insertionAdorner.Detach();
                _insertionAdorner = null;
            }
        }

        /// <summary>
        /// Sets the orientation, container, half and insertion index from the pointer. With 4 tabs
        /// and the pointer in the right half of the tab at index 2, the index becomes 3; in its
        /// left half it stays 2.
        /// </summary>
        private void DecideDropTarget(DragEventArgs e)
        {
            int itemsControlCount = _targetItem.Items.Count;
            object draggedItem = e.Data.GetData(_format.Name);

            if (IsDropDataTypeAllowed(draggedItem))
            {
                if (itemsControlCount > 0)
                {
                    // Tabs placed left or right are stacked vertically, so their halves are split
                    // by height; other placements split by width.
                    _hasVerticalOrientation = _targetItem.TabStripPlacement == Dock.Left || _targetItem.TabStripPlacement == Dock.Right;
                    _targetItemContainer = _targetItem.ContainerFromElement((DependencyObject)e.OriginalSource) as FrameworkElement;

                    if (_targetItemContainer != null)
                    {
                        Point dropPosition = e.GetPosition(_targetItemContainer);
                        _isInFirstHalf = IsInFirstHalf(_targetItemContainer, dropPosition, _hasVerticalOrientation);
                        _insertionIndex = _targetItem.ItemContainerGenerator.IndexFromContainer(_targetItemContainer);
                        if (!_isInFirstHalf)
                            ++_insertionIndex;
                    }
                    else
                    {
                        // The pointer is over the panel but not over a tab, so the marker goes
                        // after the last tab and the index equals the count, for example 4 for 4
                        // tabs, moving the tab to the end.
                        _targetItemContainer = _targetItem.ItemContainerGenerator.ContainerFromIndex(itemsControlCount - 1) as FrameworkElement;
                        _isInFirstHalf = false;
                        _insertionIndex = itemsControlCount;
                    }
                }
                else
                {
                    // An empty TabControl gives index 0 and no container, so no insertion marker
                    // is drawn.
                    _targetItemContainer = null;
                    _insertionIndex = 0;
                }
            }
            else
            {
                // Data of a type the items source cannot hold gets index -1 and no drop effect.
                _targetItemContainer = null;
                _insertionIndex = -1;
                e.Effects = DragDropEffects.None;
            }
        }

        /// <summary>
        /// Null is refused, and a control with no ItemsSource accepts anything. A source
        /// implementing IList&lt;T&gt; accepts items assignable to T, so an
        /// ObservableCollection&lt;WorkspaceViewModelBase&gt; accepts any subclass. A non-generic
        /// IList accepts anything, and any other source refuses.
        /// </summary>
        private bool IsDropDataTypeAllowed(object draggedItem)
        {
            if (draggedItem == null)
                return false;

            var itemsSource = _targetItem.ItemsSource;

            if (itemsSource == null)
                return true;

            var draggedItemType = draggedItem.GetType();
            var targetItemsSourceType = itemsSource.GetType();

            var ilist1Type = targetItemsSourceType.GetInterface("IList`1");
            if (ilist1Type != null)
            {
                var itemType = ilist1Type.GetGenericArguments()[0];
                return itemType.IsAssignableFrom(draggedItemType);
            }

            if (typeof(IList).IsAssignableFrom(targetItemsSourceType))
                return true;

            return false;
        }

        #endregion
    }
}
