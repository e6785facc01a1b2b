/*
 * Lets a dropped file request a restore of enterprise data on any element marked with the
 * IsDropTarget attached property. Setting that property to true subscribes the element's drag
 * events to one shared instance, and setting it to false removes them, so every target shares the
 * drag fields below. Enter and over accept the drag only when it carries exactly one file, its
 * extension matches Resources.EnterpriseDataExtension (case ignored), and no modal state is
 * reported; they then show a DraggedAdorner built from the element's DragDropTemplate. Leave and
 * drop remove that adorner. An accepted drop runs WindowSetupManager setup and then posts
 * RestoreEnterpriseDataMessage with the path through the Mediator.
 */
using System;
using System.IO;
using System.Windows;
using System.Windows.Documents;
using Obtato.Elvevio.Presentation.Views.MainWindow.UIComponents.Adorner;
using Obtato.Elvevio.Presentation.Helpers;
using Obtato.Elvevio.Presentation.Properties;

namespace Obtato.Elvevio.Presentation.Views.MainWindow.UIComponents.Behaviors
{
    // 企業データファイルをドロップによって復元するための動作
    public class EnterpriseDataDropBehavior
    {
        // DraggedAdorner
        private DraggedAdorner _draggedAdorner;
        private Point _initialMousePosition;
        private Vector _initialMouseOffset;
        /// <summary>
        /// Element that raised the latest enter or over event; the adorner is attached to it, and
        /// leave or drop set it back to null.
        /// </summary>
        private UIElement _adornerElement;

        // Notes: The call to the static method of the property registers it, which doesn't take place until after
        // you've called its getter and setter, which can therefore not contain logic or you'll get errors.
        // https://msdn.microsoft.com/en-us/library/bb613566.aspx
        public static readonly DependencyProperty IsDropTargetProperty =
            DependencyProperty.RegisterAttached("IsDropTarget", typeof(bool), typeof(EnterpriseDataDropBehavior),
                new UIPropertyMetadata(false, OnIsDropTargetChanged));

        /// <summary>
        /// Template handed to DraggedAdorner for the drag visual; it is null unless the element
        /// sets it.
        /// </summary>
        public static readonly DependencyProperty DragDropTemplateProperty =
            DependencyProperty.RegisterAttached("DragDropTemplate", typeof(DataTemplate), typeof(EnterpriseDataDropBehavior),
                new UIPropertyMetadata(null));

        #region Singleton

        /// <summary>
        /// Created lazily on first use. Because every subscribe and unsubscribe goes through this
        /// one instance, the delegates passed to -= match those added by +=, so removal works.
        /// </summary>
        private static EnterpriseDataDropBehavior instance = null;
        private static EnterpriseDataDropBehavior Instance
        {
            get
            {
                if (instance == null) instance = new EnterpriseDataDropBehavior();
                return instance;
            }
        }

        #endregion

        #region IsDropTargetProperty

        // Handle become the owner of uiElement having IsDropTargetProperty set true
        private static void OnIsDropTargetChanged(DependencyObject depObj, DependencyPropertyChangedEventArgs e)
        {
            if (depObj is UIElement uiElement)
            {
                // Any new value other than boxed true, including false, unsubscribes; removing
                // handlers from an element that never had them has no effect.
                if (object.Equals(e.NewValue, true))
                {
                    uiElement.DragEnter += Instance.UIElement_DragEnter;
                    uiElement.DragOver += Instance.UIElement_DragOver;
                    uiElement.DragLeave += Instance.UIElement_DragLeave;
                    uiElement.Drop += Instance.UIElement_Drop;
                }
                else
                {
                    uiElement.DragEnter -= Instance.UIElement_DragEnter;
                    uiElement.DragOver -= Instance.UIElement_DragOver;
                    uiElement.DragLeave -= Instance.UIElement_DragLeave;
                    uiElement.Drop -= Instance.UIElement_Drop;
                }
            }
        }

        public static bool GetIsDropTarget(UIElement element) => (bool)element.GetValue(IsDropTargetProperty);
        public static void SetIsDropTarget(UIElement element, bool value) => element.SetValue(IsDropTargetProperty, value);

        #endregion

        #region Property

        public static DataTemplate GetDragDropTemplate(UIElement element) => (DataTemplate)element.GetValue(DragDropTemplateProperty);
        public static void SetDragDropTemplate(UIElement element, DataTemplate value) => element.SetValue(DragDropTemplateProperty, value);

        #endregion

        #region event handlers

        private void UIElement_DragEnter(object sender, DragEventArgs e)
        {
            // Effects become All only for one file with the right extension while nothing is
            // modal; a single file with an upper-case extension passes because the compare ignores
            // case. Handled is set only when a single file path is present, so other drag data is
            // left to other handlers.
            _adornerElement = sender as UIElement;
            var path = GetDragFilePath(e);
            if (!string.IsNullOrEmpty(path))
            {
                if (!GetModalState() && string.Compare(Path.GetExtension(path), Resources.EnterpriseDataExtension, ignoreCase: true) == 0)
                {
                    ShowDraggedAdorner(e.GetPosition(_adornerElement));
                    e.Effects = DragDropEffects.All;
                }
                else
                {
                    e.Effects = DragDropEffects.None;
                }
                e.Handled = true;
            }
            else
            {
                e.Effects = DragDropEffects.None;
            }
        }

        private void UIElement_DragOver(object sender, DragEventArgs e)
        {
            // Repeats the enter check on every move, so the adorner follows the pointer and a
            // modal state that begins mid-drag switches the effect to None.
            _adornerElement = sender as UIElement;
            var path = GetDragFilePath(e);
            if (!string.IsNullOrEmpty(path))
            {
                if (!GetModalState() && string.Compare(Path.GetExtension(path), Resources.EnterpriseDataExtension, ignoreCase: true) == 0)
                {
                    ShowDraggedAdorner(e.GetPosition(_adornerElement));
                    e.Effects = DragDropEffects.All;
                }
                else
                {
                    e.Effects = DragDropEffects.None;
                }
                e.Handled = true;
            }
            else
            {
                e.Effects = DragDropEffects.None;
            }
        }

        private void UIElement_DragLeave(object sender, DragEventArgs e)
        {
            // The adorner is removed whatever the data is; Handled is set only for a single-file
            // drag, matching the enter and over handlers.
            _adornerElement = null;
            RemoveDraggedAdorner();
            var path = GetDragFilePath(e);
            if (!string.IsNullOrEmpty(path))
            {
                e.Handled = true;
            }
        }

        private void UIElement_Drop(object sender, DragEventArgs e)
        {
            _adornerElement = null;
            RemoveDraggedAdorner();

            var dropFilePath = GetDragFilePath(e);
            if (!string.IsNullOrEmpty(dropFilePath))
            {
                // The checks are repeated at drop time, so a drop is ignored if a modal state is
                // reported at that moment even after over events accepted it.
                if (!GetModalState() && string.Compare(Path.GetExtension(dropFilePath), Resources.EnterpriseDataExtension, ignoreCase: true) == 0)
                {
                    //ハンハンⅢの起動時相当の情報をセットアップする
                    new WindowSetupManager().Setup();

                    if (sender is UIElement uiElement)
                    {
                        // BeginInvoke queues the message, so the restore runs after this drop
                        // handler has returned rather than inside it.
                        uiElement.Dispatcher.BeginInvoke(new Action(() => 
                        {
                            Mediator.Instance.NotifyColleagues("RestoreEnterpriseDataMessage", dropFilePath);
                        }));
                    }
                }
                e.Handled = true;
            }
        }

        #endregion

        private void ShowDraggedAdorner(Point currentPosition)
        {
            // Nothing is shown without an element; when the element has no adorner layer, no
            // adorner is created but the caller still sets the drop effect.
            if (_adornerElement == null) return;

            if (_draggedAdorner == null)
            {
                var adornerLayer = AdornerLayer.GetAdornerLayer(_adornerElement);
                if (adornerLayer == null) return;

                _draggedAdorner = new DraggedAdorner(null, GetDragDropTemplate(_adornerElement), _adornerElement, adornerLayer);
            }

            // The position passed is current minus initial position plus offset; for example
            // current (100,30), initial (10,10) and offset (4,2) give (94,22).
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

        /// <summary>
        /// The flag is read right after NotifyColleagues, so only an answer given through the
        /// callback during that call counts; with no answer it stays false and drops are allowed.
        /// </summary>
        private static bool GetModalState()
        {
            var isModal = false;
            Mediator.Instance.NotifyColleagues("GetModalStateMessage", new Action<bool>(b =>
            {
                isModal = b;
            }));
            return isModal;
        }

        /// <summary>
        /// Returns the path only for a file drop of exactly one file; zero or several files, or
        /// non-file data, give null, which every handler here treats as not its drag.
        /// </summary>
        private static string GetDragFilePath(DragEventArgs e)
        {
            if (e.Data.GetDataPresent(DataFormats.FileDrop))
            {
                var files = (string[])e.Data.GetData(DataFormats.FileDrop);
                if (files.Length != 1)
                {
                    return null;
                }
                return files[0];
            }
            return null;
        }
    }
}
