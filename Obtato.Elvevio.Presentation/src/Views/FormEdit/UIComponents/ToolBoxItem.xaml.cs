/*
 * Toolbox entry that starts a copy drag-and-drop of itself. A left-button press records the press
 * point and builds a ToolBoxItemDragArgs from this control and its DataContext. Once the pointer
 * has moved far enough, those args go into a DataObject under the ToolBoxItem format and
 * DragDrop.DoDragDrop runs. The press state is cleared after the drag and on button release, and
 * setting CanStartDrag to false turns off press and move handling.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using Obtato.Elvevio.Presentation.ViewModels.FormEdit.Arguments;
using Obtato.Elvevio.Presentation.ViewModels.FormEdit.Common.UIComponents;

namespace Obtato.Elvevio.Presentation.Views.FormEdit.UIComponents
{
    /// <summary>
    /// ToolBoxItem.xaml の相互作用ロジック
    /// </summary>
    public sealed partial class ToolBoxItem
    {
        // Unloaded handler named in the XAML.
        private void ReleaseChiledItemsCommon(object sender, RoutedEventArgs e)
        {
            Obtato.Elvevio.Presentation.Utility.WindowResouceHelper.ReleaseChiledItemsCommon(this);
        }

        /// <summary>
        /// 描画コントロール以外の情報を保持するフォーマット
        /// </summary>
        private readonly DataFormat _format = DataFormats.GetDataFormat(DataFormatKey);

        /// <summary>
        /// アイテム情報が格納されるデータのフォーマット
        /// </summary>
        public const string DataFormatKey = "ToolBoxItem";

        /// <summary>
        /// ドラッグ開始位置保持情報
        /// </summary>
        Point? _dragStartPos;

        /// <summary>
        /// ドラッグ情報
        /// </summary>
        ToolBoxItemDragArgs _draggingData;

        /// <summary>
        /// <see cref="ToolBoxItem"/>のインスタンスを初期化します。
        /// </summary>
        public ToolBoxItem()
        {
            this.InitializeComponent();
        }

        /// <summary>
        /// ドラッグ可否プロパティ(依存関係プロパティ)
        /// </summary>
        public static readonly DependencyProperty CanStartDragProperty =
            DependencyProperty.Register("CanStartDrag",
                                        typeof(bool),
                                        typeof(ToolBoxItem),
                                        new UIPropertyMetadata(true));

        /// <summary>
        /// ドラッグ可否プロパティ
        /// </summary>
        public bool CanStartDrag
        {
            get { return (bool)GetValue(CanStartDragProperty); }
            set { SetValue(CanStartDragProperty, value); }
        }

        protected override void OnPreviewMouseLeftButtonDown(MouseButtonEventArgs e)
        {
            base.OnPreviewMouseLeftButtonDown(e);
            if (!this.CanStartDrag) return;

            this._dragStartPos = e.GetPosition(this);
            // The view model is null when the DataContext isn't a DragSourceControlViewModel, but
            // the args are built anyway.
            this._draggingData = new ToolBoxItemDragArgs(this, this.DataContext as DragSourceControlViewModel);
        }

        protected override void OnMouseMove(MouseEventArgs e)
        {
            base.OnMouseMove(e);
            if (!this.CanStartDrag) return;

            // With no press recorded on this item, or after cleanup, the move is marked handled
            // and no drag starts.
            if (this._dragStartPos == null)
            {
                e.Handled = true;
                return;
            }

            Point mousePos = e.GetPosition(this);
            if (IsMovementBigEnough(this._dragStartPos.Value, mousePos))
            {
                DataObject dataObject = new DataObject(this._format.Name, this._draggingData);
                // DoDragDrop returns only when the drag ends, so the cleanup below runs once per
                // drag.
                DragDrop.DoDragDrop(this, dataObject, DragDropEffects.Copy);

                CleanUp();
            }

            e.Handled = true;
        }


        protected override void OnPreviewMouseLeftButtonUp(MouseButtonEventArgs e)
        {
            base.OnPreviewMouseLeftButtonUp(e);
            // Clearing the press means a later move without a new press can't start a drag.
            CleanUp();
        }

        private void CleanUp()
        {
            _dragStartPos = null;
            _draggingData = null;
        }

        private static bool IsMovementBigEnough(Point initialMousePosition, Point currentPosition)
        {
            // Reaching the system threshold on either axis is enough: with thresholds of 4, moving
            // 4 right and 0 down starts a drag.
            return Math.Abs(currentPosition.X - initialMousePosition.X) >= SystemParameters.MinimumHorizontalDragDistance ||
                   Math.Abs(currentPosition.Y - initialMousePosition.Y) >= SystemParameters.MinimumVerticalDragDistance;
        }
    }
}
