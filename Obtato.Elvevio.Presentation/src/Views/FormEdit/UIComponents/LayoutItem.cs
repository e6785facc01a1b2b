/*
 * Implements the base editable element of the form editor: a content control that tracks
 * selection, drag-over and deletability through dependency properties and reacts to keyboard,
 * mouse, drag and context-menu input. Input handlers first resolve the nearest LayoutItem to the
 * event source so that only that item acts. They then ask the enclosing LayoutCanvas to change the
 * selection. Deletion goes up the tree to the nearest IChildRemoveableContainer, which does the
 * removal. The Delete key only raises a bubbling DeleteKeyDown event for an ancestor to handle.
 */
using System;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Media;
using Obtato.Elvevio.Presentation.Helpers;

namespace Obtato.Elvevio.Presentation.Views.FormEdit.UIComponents
{
    public class LayoutItem : ContentControl
    {
        static LayoutItem()
        {
            // Rejects selection while CanSelect is false by setting the value back to false. That
            // reset re-enters this callback with a false value and takes the else branch, so
            // IsSelectedChanged still fires once even though the value ends where it started.
            IsSelectedProperty = DependencyProperty.Register("IsSelected", typeof(bool), typeof(LayoutItem),
                                                             new FrameworkPropertyMetadata(false, (d, e) =>
                                                             {
                                                                 var item = d as LayoutItem;
                                                                 if (!item.CanSelect && (bool)e.NewValue)
                                                                 {
                                                                     item.IsSelected = false;
                                                                 }
                                                                 else
                                                                 {
                                                                     item.OnIsSelectedChanged();
                                                                 }
                                                             }));
            IsDraggedOverProperty = DependencyProperty.Register("IsDraggedOver", typeof(bool), typeof(LayoutItem), new UIPropertyMetadata(false));
            // CanSelect defaults to true and is checked only when IsSelected turns true, so
            // clearing it does not deselect an item that is already selected.
            CanSelectProperty = DependencyProperty.Register("CanSelect", typeof(bool), typeof(LayoutItem), new UIPropertyMetadata(true));
            SelectionContentProperty = DependencyProperty.Register("SelectionContent", typeof(object), typeof(LayoutItem), new UIPropertyMetadata(null));
            IsUseDataContextFOrSelectionProperty = DependencyProperty.Register("IsUseDataContextFOrSelection", typeof(bool), typeof(LayoutItem), new UIPropertyMetadata(false));
            CanDeleteProperty = DependencyProperty.Register("CanDelete", typeof(bool), typeof(LayoutItem), new UIPropertyMetadata(true));
            IsUseDefaultContextMenuProperty = DependencyProperty.Register("IsUseDefaultContextMenu", typeof(bool), typeof(LayoutItem), new UIPropertyMetadata(false));
            // The bubbling strategy lets an ancestor handle DeleteKeyDown raised by any item below
            // it.
            DeleteKeyDownEvent = EventManager.RegisterRoutedEvent("DeleteKeyDown", RoutingStrategy.Bubble, typeof(RoutedEventHandler), typeof(LayoutItem));
            DefaultStyleKeyProperty.OverrideMetadata(typeof(LayoutItem),new FrameworkPropertyMetadata(typeof(LayoutItem)));
        }

        /// <summary>
        /// 選択肢等で使うコンテンツを取得する
        /// IsUseDataContextForSelectionがtrueならデータコンテキスト
        /// trueでなくSelectionContentが設定されていればそのコンテンツを返す
        /// それ以外ならコンテントを返す
        /// </summary>
        public object ContentForSelection
        {
            get
            {
                // DataContext is returned even when it is null, without falling back to
                // SelectionContent or Content.
                if (IsUseDataContextForSelection)
                {
                    return DataContext;
                }
                return SelectionContent is not null ? SelectionContent : Content;
            }
        }

        /// <summary>
        /// コンポーネント選択用のコンテンツ
        /// </summary>
        public object SelectionContent
        {
            get { return GetValue(SelectionContentProperty); }
            set { SetValue(SelectionContentProperty, value); }
        }

        /// <summary>
        /// このコンポーネントが編集対象となっているか
        /// </summary>
        public bool IsSelected
        {
            get { return (bool)GetValue(IsSelectedProperty); }
            set { SetValue(IsSelectedProperty, value); }
        }
        /// <summary>
        /// ドラッグ中かを表す変数
        /// </summary>
        public bool IsDraggedOver
        {
            get { return (bool)GetValue(IsDraggedOverProperty); }
            set { SetValue(IsDraggedOverProperty, value); }
        }
        /// <summary>
        /// このコンポーネントが選択対象となれるか？
        /// </summary>
        public bool CanSelect
        {
            get { return (bool)GetValue(CanSelectProperty); }
            set { SetValue(CanSelectProperty, value); }
        }
        /// <summary>
        /// 削除可能か
        /// </summary>
        public bool CanDelete
        {
            get { return (bool)GetValue(CanDeleteProperty); }
            set { SetValue(CanDeleteProperty, value); }
        }
        /// <summary>
        /// デフォルトのコンテキストメニューを使用するか
        /// </summary>
        public bool IsUseDefaultContextMenu
        {
            get { return (bool)GetValue(IsUseDefaultContextMenuProperty); }
            set { SetValue(IsUseDefaultContextMenuProperty, value); }
        }
        /// <summary>
        /// 選択肢等でコンテンツを表示する時にデータコンテキストを使用する場合はtrue
        /// </summary>
        public bool IsUseDataContextForSelection
        {
            get { return (bool)GetValue(IsUseDataContextFOrSelectionProperty); }
            set { SetValue(IsUseDataContextFOrSelectionProperty, value); }
        }

        public static readonly DependencyProperty IsSelectedProperty;
        public static readonly DependencyProperty IsDraggedOverProperty;
        public static readonly DependencyProperty CanSelectProperty;
        public static readonly DependencyProperty SelectionContentProperty;
        public static readonly DependencyProperty IsUseDataContextFOrSelectionProperty;
        public static readonly DependencyProperty CanDeleteProperty;
        public static readonly DependencyProperty IsUseDefaultContextMenuProperty;

        public event EventHandler IsSelectedChanged;
        /// <summary>
        /// Called from the IsSelected property callback for every accepted change and for the reset
        /// that follows a rejected selection. Does nothing when no handler is attached.
        /// </summary>
        protected void OnIsSelectedChanged()
        {
            if (IsSelectedChanged is null)
            {
                return;
            }
            IsSelectedChanged(this, EventArgs.Empty);
        }

        public static RoutedEvent DeleteKeyDownEvent;

        /// <summary>
        /// Raised only from OnKeyDown. This class does not call Delete in response, so deletion on
        /// the Delete key depends on a handler of this event calling Delete.
        /// </summary>
        private void RaiseDeleteKeyDown()
        {
            RoutedEventArgs args = new RoutedEventArgs(DeleteKeyDownEvent);
            RaiseEvent(args);
        }

        public event RoutedEventHandler DeleteKeyDown
        {
            add { AddHandler(DeleteKeyDownEvent, value); }
            remove { RemoveHandler(DeleteKeyDownEvent, value); }
        }
        /// <summary>
        /// このアイテムを削除する
        /// </summary>
        public void Delete()
        {
            if (!CanDelete)
            {
                return;
            }
            // Removal is handed to the nearest IChildRemoveableContainer ancestor, and with none
            // found nothing happens. LeftAlignPanel, for one, deselects the item and raises
            // ItemRemoved instead of removing the child itself.
            var container = GetParentChildRemoveableContainer();
            if (container is not null)
            {
                container.Remove(this);
            }
        }
        #region Overrides
        protected override void OnKeyDown(KeyEventArgs e)
        {
            base.OnKeyDown(e);
            // Marks the key handled so it stops as a key event and is reported instead through the
            // routed DeleteKeyDown event.
            if (e.Key == Key.Delete)
            {
                e.Handled = true;
                RaiseDeleteKeyDown();
            }
        }

        protected override void OnGotKeyboardFocus(KeyboardFocusChangedEventArgs e)
        {
            base.OnGotKeyboardFocus(e);
            // Focus events bubble up from inner elements. Only the item nearest to the element
            // that actually received focus goes on, so enclosing items do not also change the
            // selection.
            LayoutItem src = GetNearestLayoutItem(e.OriginalSource as DependencyObject);
            if (src != this)
            {
                return;
            }
            // When the item itself took focus, focus is pushed on to the first visual child of its
            // content presenter.
            if (e.OriginalSource == this)
            {
                SetKeyboardFocusOnInnerContent();
            }
            // Focus selects a container only when focus moves in from an element on the same
            // canvas. Focus arriving from no element or from another canvas leaves the selection
            // unchanged.
            if (this is LayoutContainer)
            {
                var from = e.OldFocus as DependencyObject;
                if (from is null)
                {
                    return;
                }
                if (LayoutCanvas.GetCanvasFrom(from) != GetCanvas())
                {
                    return;
                }
            }
            // An item already selected is left alone, so an existing multi-selection is not
            // collapsed.
            if (!IsSelected)
            {
                GetCanvas()?.SelectOnly(this);
            }
        }
        protected override void OnPreviewMouseDown(MouseButtonEventArgs e)
        {
            base.OnPreviewMouseDown(e);


            // Either Ctrl or Shift sends the press to the modified branch below and also stops the
            // item from taking focus.
            bool isModifiedPress = (Keyboard.Modifiers & (ModifierKeys.Control | ModifierKeys.Shift)) != 0;
            LayoutItem src = GetNearestLayoutItem(e.OriginalSource as DependencyObject);
            if (src != this)
            {
                return;
            }
            ISelectableContainer parent = GetParentSelectableContainer();
            if (parent != null)
            {
                // A parent container that disallows selection stops the press here, before any
                // selection change or focus.
                if (!parent.AllowSelectItem)
                {
                    return;
                }
                LayoutCanvas c = GetCanvas();
                // With a modifier, a selected item stays as it is and the method returns without
                // focusing. An unselected item is passed to InvertSelection.
                if (isModifiedPress)
                {
                    if (IsSelected)
                    {

                        return;
                    }
                    else
                    {
                        c.InvertSelection(this);
                    }
                }
                else
                {
                    // A plain press on an already selected item keeps the whole selection, so
                    // MoveThumb can then drag every selected item together.
                    if (!IsSelected)
                    {
                        c.SelectOnly(this);
                    }
                }
            }
            // Right presses do not take focus, so opening a context menu does not move keyboard
            // focus to the item.
            if (!isModifiedPress && e.RightButton != MouseButtonState.Pressed)
            {
                Focus();
            }


            // Leaves the tunnelling press unhandled so inner template elements still receive it.
            e.Handled = false;
        }

        protected override void OnPreviewDragEnter(DragEventArgs e)
        {
            base.OnPreviewDragEnter(e);
            // IsDraggedOver is set on entry and cleared on drag leave or mouse leave. This class
            // sets it and nothing else.
            IsDraggedOver = true;
        }

        protected override void OnPreviewDragLeave(DragEventArgs e)
        {
            base.OnPreviewDragLeave(e);
            IsDraggedOver = false;
        }

        protected override void OnMouseLeave(System.Windows.Input.MouseEventArgs e)
        {
            base.OnMouseLeave(e);
            IsDraggedOver = false;
        }

        protected ISelectableContainer GetParentSelectableContainer()
        {
            return DependencyObjectHelper.GetParentObject<ISelectableContainer>(this);
        }

        #region OnContextMenuOpening

        protected override void OnContextMenuOpening(ContextMenuEventArgs e)
        {
            if (IsUseDefaultContextMenu)
            {
                // The default path only calls the base method and leaves the event unhandled.
                base.OnContextMenuOpening(e);
                return;
            }

            // Items inside an EditorTableControl return without marking the event handled and
            // without opening the content menu.
            if (GetParentChildRemoveableContainer() is Obtato.Elvevio.Presentation.Views.FormEdit.UIComponents.EditorTable.EditorTableControl)
            {
                return;
            }

            // Otherwise the menu from the content is opened by hand. The event is marked handled
            // so the normal context-menu opening is cancelled.
            ShowContentsContextMenu();
            e.Handled = true;
        }

        protected ContentPresenter FindContentPresenter()
        {
            if (Template is null)
            {
                return null;
            }
            // Returns null until a template is applied, or when the template has no part of that
            // name and type.
            return Template.FindName("PART_ContentPresenter", this) as ContentPresenter;
        }

        private MoveThumb GetMoveThumb()
        {
            if (Template is null)
            {
                return null;
            }
            return Template.FindName("PART_MoveThumb", this) as MoveThumb;
        }

        private void ShowContentsContextMenu()
        {
            var presenter = FindContentPresenter();
            if (presenter is null)
            {
                return;
            }
            // Opens the first context menu found under the content presenter, placed against this
            // item rather than against the inner element that owns it.
            var container = FindContextMenuOwner(presenter);
            if (container is null)
            {
                return;
            }
            container.ContextMenu.PlacementTarget = this;
            container.ContextMenu.IsOpen = true;
        }
        /// <summary>
        /// Depth-first search that returns the first element, the target itself included, whose
        /// ContextMenu is set. Children that are not a FrameworkElement become null, so their
        /// subtrees are not searched.
        /// </summary>
        private static FrameworkElement FindContextMenuOwner(FrameworkElement target)
        {
            if (target is null)
            {
                return null;
            }
            if (target.ContextMenu is not null)
            {
                return target;
            }
            int childCount = VisualTreeHelper.GetChildrenCount(target);
            if (childCount == 0)
            {
                return null;
            }
            for (int i = 0; i < childCount; i++)
            {
                var found = FindContextMenuOwner(VisualTreeHelper.GetChild(target, i) as FrameworkElement);
                if (found is not null)
                {
                    return found;
                }
            }
            return null;
        }

        private FrameworkElement FindTemplateRoot()
        {
            var presenter = FindContentPresenter();
            // Takes the first visual child of the content presenter, which is the root of the
            // content's template. With no children the method returns null.
            int childCount = VisualTreeHelper.GetChildrenCount(presenter);
            if (childCount == 0)
            {
                return null;
            }
            return VisualTreeHelper.GetChild(presenter, 0) as FrameworkElement;
        }

        #endregion

        protected internal IChildRemoveableContainer GetParentChildRemoveableContainer()
        {
            // Searches the ancestors via DependencyObjectHelper. The same lookup drives Delete and
            // the EditorTableControl check in OnContextMenuOpening.
            return DependencyObjectHelper.GetParentObject<IChildRemoveableContainer>(this);
        }

        protected LayoutCanvas GetCanvas()
        {
            return DependencyObjectHelper.GetParentObject<LayoutCanvas>(this);
        }

        /// <summary>
        /// 対象オブジェクトを持つ、最も近いLayoutItemを取得する
        /// </summary>
        /// <param name="target"></param>
        /// <returns></returns>
        protected static LayoutItem GetNearestLayoutItem(DependencyObject target)
        {
            // A null source, such as an event source that is not a DependencyObject, gives null.
            // Null never equals this item, so callers return early.
            if (target is null)
            {
                return null;
            }
            return DependencyObjectHelper.GetParentObject<LayoutItem>(target);
        }

        private void SetKeyboardFocusOnInnerContent()
        {
            var root = FindTemplateRoot();
            if (root is null)
            {
                return;
            }
            // Keyboard.Focus moves focus to the template root, which raises focus events again
            // with that root as the source.
            Keyboard.Focus(root);
        }

        #endregion
    }
}
