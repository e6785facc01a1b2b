/*
 * Lays out form items in a single row, splitting its current width evenly among them and giving
 * each its full height. Its children are LayoutContainerItem objects built from the ViewModels
 * collection and kept in step with that collection's change events. Deletion runs the other way:
 * Remove and the Delete key only deselect items and raise ItemRemoved with each view model. The
 * child disappears only when its view model leaves ViewModels. Drag-over accepts only certain
 * input form item view models, and a drop raises ToolDropped with a view model made from the
 * dragged data's control type.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Collections.Specialized;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using Obtato.Elvevio.Presentation.ViewModels.FormEdit.Arguments;
using Obtato.Elvevio.Presentation.ViewModels.FormEdit.Common.UIComponents;
using Obtato.Elvevio.Presentation.ViewModels.FormEdit.Helpers;
using Obtato.Elvevio.Presentation.Views.FormEdit.UIComponents.EditorTable;

namespace Obtato.Elvevio.Presentation.Views.FormEdit.UIComponents
{
    public class LeftAlignPanel : ItemsControl, IChildRemoveableContainer
    {
        /// <summary>
        /// Data format whose name is used to read the dragged tool box data in
        /// GetToolBoxItemDragArgs.
        /// </summary>
        DataFormat _format = DataFormats.GetDataFormat("ToolBoxItem");

        public LeftAlignPanel() : base() { }

        public ObservableCollection<ViewModels.FormEdit.Common.UIComponents.LayoutControlViewModel> ViewModels
        {
            get { return (ObservableCollection<ViewModels.FormEdit.Common.UIComponents.LayoutControlViewModel>)GetValue(ViewModelsProperty); }
            set { SetValue(ViewModelsProperty, value); }
        }

        /// <summary>
        /// 選択されたアイテムの集合を取得する
        /// </summary>
        public IEnumerable<LayoutItem> Selection
        {
            // Evaluated lazily on each enumeration, so callers that change the selection while
            // looping copy it first, as DeleteSelectedItems does with ToList.
            get { return Items.OfType<LayoutItem>().Where(item => item.IsSelected); }
        }

        public static readonly DependencyProperty ViewModelsProperty =
                                 DependencyProperty.Register("ViewModels", typeof(ObservableCollection<ViewModels.FormEdit.Common.UIComponents.LayoutControlViewModel>),
                                                             typeof(LeftAlignPanel), new UIPropertyMetadata(null, (DependencyObject d, DependencyPropertyChangedEventArgs o) =>
                                                             {
                                                                 // Moves the CollectionChanged subscription from the
                                                                 // old collection to the new one, then rebuilds all
                                                                 // children. A null new value leaves the panel empty.
                                                                 LeftAlignPanel panel = d as LeftAlignPanel;
                                                                 var oldValue = o.OldValue as ObservableCollection<ViewModels.FormEdit.Common.UIComponents.LayoutControlViewModel>;
                                                                 if (oldValue is not null)
                                                                 {
                                                                     oldValue.CollectionChanged -= panel.OnViewModelsCollectionChanged;
                                                                 }
                                                                 if (panel.ViewModels is not null)
                                                                 {
                                                                     panel.ViewModels.CollectionChanged += panel.OnViewModelsCollectionChanged;
                                                                 }
                                                                 panel.SyncChildren();
                                                             }));
        /// <summary>
        /// ツールがドロップされた時に発生する
        /// </summary>
        public event EventHandler<ViewModels.FormEdit.Arguments.LayoutCanvasToolDroppedEventArgs> ToolDropped;
        /// <summary>
        /// 入力フォームコンテナからItemが削除された時に発生
        /// </summary>
        public event EventHandler<ViewModels.FormEdit.Arguments.LayoutControlViewModelEventArgs> ItemRemoved;
        /// <summary>
        /// アイテムを削除する
        /// </summary>
        /// <param name="item"></param>
        public void Remove(LayoutItem item)
        {
            // Deselects through the canvas found from this panel first, so the canvas selection
            // does not keep an item that is going away. With no canvas this step is skipped.
            if (item.IsSelected)
            {
                LayoutCanvas c = LayoutCanvas.GetCanvasFrom(this);
                if (c is not null)
                {
                    c.Deselect(item);
                }
            }
            // The child stays in Items here. It is removed only when a listener takes the view
            // model out of ViewModels, which reaches RemoveLayoutItem. A DataContext that is not a
            // LayoutControlViewModel is reported as null.
            OnItemRemoved(item.DataContext as ViewModels.FormEdit.Common.UIComponents.LayoutControlViewModel);
        }

        /// <summary>
        /// アイテム郡を削除する
        /// </summary>
        /// <param name="items"></param>
        public void Remove(IEnumerable<LayoutItem> items)
        {
            // Each item goes through the single-item Remove, so one ItemRemoved event is raised
            // per item.
            foreach (LayoutItem item in items)
            {
                Remove(item);
            }
        }

        #region Overrides
        protected override void OnKeyDown(System.Windows.Input.KeyEventArgs e)
        {
            base.OnKeyDown(e);
            if (e.Key == System.Windows.Input.Key.Delete)
            {
                // Delete on the panel removes every selected child through each item's own Delete,
                // which honours CanDelete.
                DeleteSelectedItems();
                e.Handled = true;
            }
        }
        #region アルゴリズム変更

        protected override void OnItemsChanged(NotifyCollectionChangedEventArgs e)
        {
            base.OnItemsChanged(e);
            // Any change to the children needs a new arrange, where item widths are reassigned.
            InvalidateArrange();
        }

        protected override void OnRenderSizeChanged(SizeChangedInfo sizeInfo)
        {
            base.OnRenderSizeChanged(sizeInfo);
            // A size change triggers a new measure, which leads to a new arrange and new item
            // widths.
            InvalidateMeasure();
        }




        protected override Size ArrangeOverride(Size arrangeBounds)
        {
            // Sizes and places the items before the base arrange runs.
            ChangeItemsWidth();
            return base.ArrangeOverride(arrangeBounds);
        }
        #endregion

        protected override void OnMouseDown(System.Windows.Input.MouseButtonEventArgs e)
        {
            base.OnMouseDown(e);
            // Marks every mouse press reaching the panel as handled so it does not bubble further
            // up.
            e.Handled = true;
        }

        private ViewModels.FormEdit.Arguments.ToolBoxItemDragArgs GetToolBoxItemDragArgs(DragEventArgs e)
        {
            return e.Data.GetData(_format.Name) as ViewModels.FormEdit.Arguments.ToolBoxItemDragArgs;
        }

        protected override void OnDragOver(DragEventArgs e)
        {
            base.OnDragOver(e);
            ViewModels.FormEdit.Arguments.ToolBoxItemDragArgs dragArgs = GetToolBoxItemDragArgs(e);
            // Effects stay None unless the dragged data is an input form item view model outside
            // the excluded text box, page number and form number kinds. Only then is Copy shown.
            if (dragArgs is null)
            {
                e.Effects = DragDropEffects.None;
            }
            else if (dragArgs.ViewModelToDrop is not InputFormItemViewModel)
            {
                e.Effects = DragDropEffects.None;
            }
            else if (dragArgs.ViewModelToDrop is StringTextBoxViewModel
                    || dragArgs.ViewModelToDrop is NumTextBoxViewModel
                    || dragArgs.ViewModelToDrop is DateTextBoxViewModel
                    || dragArgs.ViewModelToDrop is PageNumLabelViewModel
                    || dragArgs.ViewModelToDrop.LayoutControlType == LayoutControlType.FormNo
                    || dragArgs.ViewModelToDrop.LayoutControlType == LayoutControlType.FormNoStart
                    || dragArgs.ViewModelToDrop.LayoutControlType == LayoutControlType.FormNoEnd)
            {
                e.Effects = DragDropEffects.None;
            }
            else
            {
                e.Effects = DragDropEffects.Copy;
            }
            // Handled so an outer drop target does not overwrite the effects chosen here.
            e.Handled = true;
        }

        protected override void OnDrop(DragEventArgs e)
        {
            base.OnDrop(e);
            ViewModels.FormEdit.Arguments.ToolBoxItemDragArgs dragArgs = GetToolBoxItemDragArgs(e);
            // Data in another format yields null, and the drop is ignored without being marked
            // handled.
            if (dragArgs is null)
            {
                return;
            }
            Point p = e.GetPosition(this);
            ViewModels.FormEdit.Common.UIComponents.DragSourceControlViewModel vmToDrop = dragArgs.DraggingData;
            OnToolDropped(vmToDrop, p);
            e.Handled = true;
        }

        #endregion
        #region Privates
        private void DeleteSelectedItems()
        {
            // ToList copies the selection first, because each Delete can change IsSelected and the
            // children while the loop runs.
            foreach (LayoutItem it in Selection.ToList())
            {
                it.Delete();
            }
        }

        #region アルゴリズム変更
        private void ChangeItemsWidth()
        {
            // An empty panel leaves layout entirely to the base arrange.
            if (Items == null || Items.Count == 0)
            {
                return;
            }

            // Example: with ActualWidth 300 and three items, each becomes 100 wide and is placed
            // at x 0, 100 and 200. All sit at y 0 with the full height.
            var itemWidth = ActualWidth / Items.Count;
            var itemHeight = ActualHeight;

            double posX = 0;
            double posY = 0;
            foreach (FrameworkElement item in Items.OfType<FrameworkElement>())
            {
                item.Width = itemWidth;
                item.Height = itemHeight;
                Rect rArrange = new(posX, posY, itemWidth, itemHeight);
                item.Arrange(rArrange);

                posX = posX + itemWidth;
            }
        }
        #endregion

        /// <summary>
        /// チルドレンを同期する
        /// ※ViewModels内の要素をもとにチルドレンを構築する
        /// </summary>
        private void SyncChildren()
        {
            // Clearing first means a rebuild creates fresh items, so their IsSelected starts false
            // again.
            Items.Clear();
            if (ViewModels is null)
            {
                return;
            }
            foreach (ViewModels.FormEdit.Common.UIComponents.LayoutControlViewModel vm in ViewModels)
            {
                AddLayoutItem(vm);
            }
        }
        private void OnViewModelsCollectionChanged(object sender, NotifyCollectionChangedEventArgs e)
        {
            switch (e.Action)
            {
                // Add and Remove are applied item by item. New items are appended at the end
                // whatever index the event carries.
                case NotifyCollectionChangedAction.Add:
                    foreach (ViewModels.FormEdit.Common.UIComponents.LayoutControlViewModel newVm in e.NewItems)
                    {
                        AddLayoutItem(newVm);
                    }
                    break;
                case NotifyCollectionChangedAction.Remove:
                    foreach (ViewModels.FormEdit.Common.UIComponents.LayoutControlViewModel oldVm in e.OldItems)
                    {
                        RemoveLayoutItem(oldVm);
                    }
                    break;
                // Replace, Move and Reset rebuild every child from scratch.
                case NotifyCollectionChangedAction.Replace:
                case NotifyCollectionChangedAction.Move:
                case NotifyCollectionChangedAction.Reset:
                    SyncChildren();
                    break;
                default:
                    break;
            }
        }

        private void AddLayoutItem(ViewModels.FormEdit.Common.UIComponents.LayoutControlViewModel vm)
        {
            LayoutContainerItem item = CreateLayoutItem(vm);
            Items.Add(item);
        }

        private void RemoveLayoutItem(ViewModels.FormEdit.Common.UIComponents.LayoutControlViewModel vm)
        {
            // Matches each child's Content to the view model by reference. The first match is
            // removed, and a view model with no match is ignored.
            LayoutItem itemToRemove = Items.Cast<LayoutItem>().Where(i => i.Content == vm).FirstOrDefault();
            if (itemToRemove is not null)
            {
                Items.Remove(itemToRemove);
            }
        }

        private static LayoutContainerItem CreateLayoutItem(ViewModels.FormEdit.Common.UIComponents.LayoutControlViewModel vm)
        {
            // The view model serves as both Content and DataContext, so the content template and
            // bindings both see it. RemoveLayoutItem also finds the item by this Content.
            LayoutContainerItem item = new()
            {
                Content = vm,
                DataContext = vm,
                VerticalAlignment = VerticalAlignment.Stretch
            };
            return item;
        }

        private void OnToolDropped(ViewModels.FormEdit.Common.UIComponents.DragSourceControlViewModel vm, Point pos)
        {
            // Nothing is raised when no handler is attached or when the control type has no view
            // model mapping.
            if (ToolDropped is null)
            {
                return;
            }
            var t = LayoutControlTypeHelper.ToViewModel(vm.LayoutControlType);
            if (t is null)
            {
                return;
            }
            var args = new ViewModels.FormEdit.Arguments.LayoutCanvasToolDroppedEventArgs(t);
            ToolDropped(this, args);
        }

        private void OnItemRemoved(ViewModels.FormEdit.Common.UIComponents.LayoutControlViewModel vm)
        {
            if (ItemRemoved is null)
            {
                return;
            }
            ItemRemoved(this, new ViewModels.FormEdit.Arguments.LayoutControlViewModelEventArgs(vm));
        }
        #endregion
    }
}
