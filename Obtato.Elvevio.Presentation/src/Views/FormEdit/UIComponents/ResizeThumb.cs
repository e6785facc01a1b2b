/*
 * Lets the user resize all selected layout items on the canvas at once by dragging a thumb whose
 * own VerticalAlignment and HorizontalAlignment choose the edge that moves. DragStarted captures
 * the item and its canvas, then opens change recording and suspends margin recalculation.
 * DragDelta resizes the selection, and DragCompleted snaps the results and closes both. DragDelta
 * and DragCompleted do nothing when DragStarted found no LayoutItem.
 */
using System;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;

namespace Obtato.Elvevio.Presentation.Views.FormEdit.UIComponents
{
    /// <summary>
    /// 帳票レイアウト部品のリサイズを担当するコントロールです。
    /// </summary>
    public class ResizeThumb : Thumb
    {
        /// <summary>
        /// The thumb's item and its canvas are captured in DragStarted and read by the later drag
        /// events. _item becomes null at a drag start whose DataContext isn't a LayoutItem.
        /// </summary>
        private LayoutItem _item;
        private LayoutCanvas _canvas;

        /// <summary>
        /// <see cref="ResizeThumb"/>クラスの新しいインスタンスを初期化します。
        /// </summary>
        public ResizeThumb()
        {
            // ドラッグ操作のイベントハンドラを設定します。
            DragStarted += new DragStartedEventHandler(this.ResizeThumb_DragStarted);
            DragDelta += new DragDeltaEventHandler(this.ResizeThumb_DragDelta);
            DragCompleted += new DragCompletedEventHandler(this.ResizeThumb_DragCompleted);
        }

        private void ResizeThumb_DragStarted(object sender, DragStartedEventArgs e)
        {
            _item = this.DataContext as LayoutItem;
            if (_item == null)
            {
                return;
            }

            _canvas = LayoutCanvas.GetCanvasFrom(_item);

            // 記録や再計算の余分な処理を抑制する
            _canvas.ExecuteBeginRecordChangesCommand();
            // These calls pair with the end and resume calls in DragCompleted, so every change
            // made during the drag happens between them.
            _canvas.ExecuteSuspendRecalcMarginCommand();
        }

        private void ResizeThumb_DragDelta(object sender, DragDeltaEventArgs e)
        {
            // This runs only while the thumb's own item is selected, and it resizes the whole
            // selection, not just that item.
            if (_item != null && _canvas != null && _item.IsSelected)
            {
                //リサイズでMarginを負数にしないため、選択行の中でもっとも小さなLineのwidth defferenceをマックスとして制限する
                double maxWidthDefference = Double.MaxValue;
                double maxHeightDefference = Double.MaxValue;
                foreach (LayoutItem li in _canvas.Selection)
                {
                    // A shrink is capped by the smallest slack above minimum size in the
                    // selection, so every item shrinks by the same amount without going under its
                    // MinHeight or MinWidth. Example: heights 50 and 40 with minimums 20 and 30
                    // give slacks of 30 and 10, so the cap is 10.
                    maxHeightDefference = Math.Min(maxHeightDefference, li.ActualHeight - li.MinHeight);
                    maxWidthDefference = Math.Min(maxWidthDefference, li.ActualWidth - li.MinWidth);
                }

                double changedValue;
                foreach (LayoutItem li in _canvas.Selection)
                {
                    switch (this.VerticalAlignment)
                    {
                        case System.Windows.VerticalAlignment.Top:
                            // For the top edge, dragging down moves the top down and cuts the
                            // height by the same amount, which keeps the bottom fixed. With a cap
                            // of 10, a drag of 15 moves each top by 10. Growth from a negative
                            // change is not capped.
                            changedValue = Math.Min(e.VerticalChange, maxHeightDefference);
                            Canvas.SetTop(li, Canvas.GetTop(li) + changedValue);
                            li.Height = li.ActualHeight - changedValue;
                            break;
                        case System.Windows.VerticalAlignment.Bottom:
                            // For the bottom edge the sign is flipped: a drag down of 5 gives -5,
                            // so the height grows by 5. A drag up shrinks the height, up to the
                            // cap.
                            changedValue = Math.Min(-e.VerticalChange, maxHeightDefference);
                            li.Height = li.ActualHeight - changedValue;
                            break;
                    }

                    switch (this.HorizontalAlignment)
                    {
                        case HorizontalAlignment.Left:
                            // The left and right edges mirror the top and bottom cases using
                            // widths. Any other alignment leaves that axis unchanged.
                            changedValue = Math.Min(e.HorizontalChange, maxWidthDefference);
                            Canvas.SetLeft(li, Canvas.GetLeft(li) + changedValue);
                            li.Width = li.ActualWidth - changedValue;
                            break;
                        case HorizontalAlignment.Right:
                            changedValue = Math.Min(-e.HorizontalChange, maxWidthDefference);
                            li.Width = li.ActualWidth - changedValue;
                            break;
                    }
                }

                e.Handled = true;
            }
        }

        private void ResizeThumb_DragCompleted(object sender, DragCompletedEventArgs e)
        {
            if (_item == null)
            {
                return;
            }

            foreach (LayoutItem li in _canvas.Selection)
            {
                // Position and size are snapped before ExecuteEndRecordChangesCommand, while
                // change recording is still open.
                Canvas.SetLeft(li, AdjustPosision(Canvas.GetLeft(li)));
                Canvas.SetTop(li, AdjustPosision(Canvas.GetTop(li)));
                li.Height = AdjustPosision(li.Height);
                li.Width = AdjustPosision(li.Width);
            }

            _canvas.ExecuteEndRecordChangesCommand();
            _canvas.ExecuteResumeRecalcMarginCommand();
        }
        private double AdjustPosision(double posision)
        {
            // The XOR means snapping applies when exactly one of the grid setting and the Alt key
            // is on, so holding Alt inverts the setting. The value is divided by GridLineUnitX,
            // rounded to a whole number with ties going to even, and multiplied by GridLineUnitY.
            // If both units were 10, 23 gives 20, 25 gives 20 and 35 gives 40.
            if (_canvas.IsSnapToGrid ^ _canvas.IsAltPressing)
            {
                return Math.Round(posision / LayoutCanvas.GridLineUnitX, 0, MidpointRounding.ToEven) * LayoutCanvas.GridLineUnitY;
            }
            return posision;
        }
    }
}
