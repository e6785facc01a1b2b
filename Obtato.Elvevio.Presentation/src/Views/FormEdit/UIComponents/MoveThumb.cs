/*
 * Drags the canvas selection as a group: dragging moves every selected item on the LayoutCanvas
 * found from the thumb's DataContext item. Drag start opens a change-recording block and suspends
 * margin recalculation. Drag completion snaps positions and then closes both, so the start and end
 * calls stay paired. While dragging, positions are clamped to a fixed limit in both directions.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;

namespace Obtato.Elvevio.Presentation.Views.FormEdit.UIComponents
{
    /// <summary>
    /// Thumb for internal use; handles moving
    /// </summary>
    public class MoveThumb : Thumb
    {
        /// <summary>
        /// Set at drag start and reused by the delta and completion handlers of the same drag.
        /// </summary>
        LayoutItem _item;
        LayoutCanvas _canvas;

        /// <summary>
        /// レイアウト表での移動の最大値
        /// </summary>
        private const double MaxMoveThreshold = 3779.15;


        public MoveThumb()
        {
            DragStarted += MoveThumb_DragStarted;
            DragDelta += MoveThumb_DragDelta;
            DragCompleted += MoveThumb_DragCompleted;
        }

        private void MoveThumb_DragStarted(object sender, DragStartedEventArgs e)
        {
            _item = DataContext as LayoutItem;
            if (_item is null)
            {
                return;
            }
            _canvas = LayoutCanvas.GetCanvasFrom(_item);
            _canvas.ExecuteBeginRecordChangesCommand();
            _canvas.ExecuteSuspendRecalcMarginCommand();

        }

        private void MoveThumb_DragDelta(object sender, DragDeltaEventArgs e)
        {
            // Only a selected item moves the group. A drag on an unselected item changes nothing.
            if (_item is not null && _canvas is not null && _item.IsSelected)
            {
                double minChangeHorizontal = double.MaxValue;
                double minChangeVertical = double.MaxValue;

                var cappedHorizontalChange = Math.Max(-minChangeHorizontal, e.HorizontalChange);

                var cappedVerticalChange = Math.Max(-minChangeVertical, e.VerticalChange);


                foreach (LayoutItem i in _canvas.Selection)
                {
                    double l = Canvas.GetLeft(i);
                    double t = Canvas.GetTop(i);

                    // Example: Left 3700 with a change of +100 gives 3800, which is above the
                    // limit, so Left becomes 3779.15.
                    if (l + cappedHorizontalChange < -MaxMoveThreshold)
                    {
                        Canvas.SetLeft(i, -MaxMoveThreshold);
                    }
                    else if (l + cappedHorizontalChange > MaxMoveThreshold)
                    {
                        Canvas.SetLeft(i, MaxMoveThreshold);
                    }
                    else
                    {
                        Canvas.SetLeft(i, l + cappedHorizontalChange);
                    }

                    if (t + cappedVerticalChange < -MaxMoveThreshold)
                    {
                        Canvas.SetTop(i, -MaxMoveThreshold);
                    }
                    else if (t + cappedVerticalChange > MaxMoveThreshold)
                    {
                        Canvas.SetTop(i, MaxMoveThreshold);
                    }
                    else
                    {
                        Canvas.SetTop(i, t + cappedVerticalChange);
                    }
                }
                // Re-measures the canvas so it can account for the moved items.
                _canvas.InvalidateMeasure();
                e.Handled = true;
            }
        }

        private void MoveThumb_DragCompleted(object sender, DragCompletedEventArgs e)
        {
            if (_item is null || _canvas is null)
            {
                return;
            }
            // A press with no movement skips snapping.
            if (e.VerticalChange != 0 || e.HorizontalChange != 0)
            {
                foreach (LayoutItem i in _canvas.Selection)
                {
                    Canvas.SetLeft(i, AdjustPosision(Canvas.GetLeft(i)));
                    Canvas.SetTop(i, AdjustPosision(Canvas.GetTop(i)));
                }
            }
            // Both calls run even when nothing moved, closing what drag start opened.
            _canvas.ExecuteEndRecordChangesCommand();
            _canvas.ExecuteResumeRecalcMarginCommand();

        }

        private double AdjustPosision(double posision)
        {
            // Snapping happens when exactly one of snap-to-grid and Alt is on, so Alt inverts the
            // grid setting. The value is divided by GridLineUnitX, rounded with ties to even and
            // multiplied by GridLineUnitY. With both units at 10, 25 gives 2.5, which rounds to 2,
            // so the result is 20.
            return (_canvas.IsSnapToGrid ^ _canvas.IsAltPressing)
                    ? Math.Round(posision / LayoutCanvas.GridLineUnitX, 0, MidpointRounding.ToEven) * LayoutCanvas.GridLineUnitY
                    : posision;
        }




    }
}
