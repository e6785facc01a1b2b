/*
 * Pushes edits made in the layout property popup onto each selected control that supports the
 * edited aspect: seal settings, background, stripes, general line style, and per-side or corner
 * border lines. Every handler returns at once while IsLoading is set, which lets loading code and
 * the theme handlers change popup properties without echoing them back. Otherwise the handler
 * filters SelectedControls by interface and writes the popup's value into each match. Theme
 * brushes come from the parent LayoutViewModel, so ParentContent must be one. The side and corner
 * handlers share one pattern: checking a side copies the general line brush and type onto it, and
 * unchecking clears it only while it still matches them.
 */
using System;
using System.Linq;
using System.Windows;
using System.Windows.Media;
using Obtato.Elvevio.Domain.Model;
using Obtato.Elvevio.Presentation.ViewModels.FormEdit.Common;
using Obtato.Elvevio.Presentation.ViewModels.FormEdit.Common.UIComponents;

namespace Obtato.Elvevio.Presentation.ViewModels.FormEdit.LayoutEditor
{
    public partial class LayoutPropertyPopupViewModel : ChildViewModelBase
    {
        #region Seal

        protected virtual void OnSealCountChanged()
        {
            if (IsLoading)
            {
                return;
            }
            // SealCount is nullable, so it must hold a value whenever this runs past the IsLoading
            // guard, because Value is read for every ISeal control.
            foreach (ISeal c in SelectedControls.OfType<ISeal>())
            {
                c.SealCount = this.SealCount.Value;
            }
        }

        protected virtual void OnStringOrientationChanged()
        {
            if (IsLoading)
            {
                return;
            }
            // StringOrientation is nullable too, and its Value is copied unchanged to every ISeal
            // control in the selection.
            foreach (ISeal c in SelectedControls.OfType<ISeal>())
            {
                c.StringOrientation = this.StringOrientation.Value;
            }
        }

        #endregion

        #region Background

        protected virtual void OnBackgroundChanged()
        {
            if (IsLoading)
            {
                return;
            }
            // An explicitly chosen background means the controls no longer follow the layout
            // theme, so the theme flag is cleared before the new brush is written to each
            // IBackground control.
            IsUseBackgroundTheme = false;
            foreach (IBackground c in SelectedControls.OfType<IBackground>())
            {
                c.Background = this.Background;
            }
        }

        protected virtual void OnIsUseBackgroundThemeChanged()
        {
            if (IsLoading)
            {
                return;
            }

            // The cast needs the parent to be a LayoutViewModel; any other parent type throws
            // InvalidCastException here.
            var backgroundTheme = ((LayoutViewModel)ParentContent).BackgroundTheme;
            if (this.IsUseBackgroundTheme.Value)
            {
                // IsLoading is raised around this assignment so that, if it runs
                // OnBackgroundChanged, that handler returns at once instead of clearing
                // IsUseBackgroundTheme and undoing the switch just made.
                IsLoading = true;
                this.Background = backgroundTheme;
                IsLoading = false;
            }

            // When the theme is turned off, each control only has its flag cleared; its current
            // background stays as it was.
            foreach (IBackground c in SelectedControls.OfType<IBackground>())
            {
                c.IsUseBackgroundTheme = this.IsUseBackgroundTheme.Value;
                if (this.IsUseBackgroundTheme.Value)
                {
                    c.Background = backgroundTheme;
                }
            }
        }

        protected virtual void OnIsBackgroundStripeChanged()
        {
            if (IsLoading)
            {
                return;
            }
            // Stripe settings live on a nested BackgroundStripe object, which each
            // IBackgroundStripe control must supply non-null.
            foreach (IBackgroundStripe c in SelectedControls.OfType<IBackgroundStripe>())
            {
                c.BackgroundStripe.IsStripe = this.IsBackgroundStripe.Value;
            }
        }

        protected virtual void OnBackgroundStripeChanged()
        {
            if (IsLoading)
            {
                return;
            }
            foreach (IBackgroundStripe c in SelectedControls.OfType<IBackgroundStripe>())
            {
                // The popup's stripe value is assigned as is to every matching control's
                // BackgroundStripe.Stripe.
                c.BackgroundStripe.Stripe = this.BackgroundStripe;
            }
        }

        #endregion

        #region Line

        /// <summary>
        /// Compares two solid brushes by their ARGB colour bytes only. A null on either side,
        /// including both null or a non-solid brush passed through an as cast, gives false.
        /// </summary>
        private static bool IsBrushEquals(SolidColorBrush b1, SolidColorBrush b2)
        {
            if (b1 == null || b2 == null)
            {
                return false;
            }

            // For example, two separate brushes both holding A=255, R=0, G=0, B=0 count as equal
            // even though they are different objects.
            if (b1.Color.A != b2.Color.A ||
                b1.Color.R != b2.Color.R ||
                b1.Color.G != b2.Color.G ||
                b1.Color.B != b2.Color.B)
            {
                return false;
            }

            return true;
        }
        protected virtual void OnLineBrushChanged()
        {
            if (IsLoading)
            {
                return;
            }
            // A hand-picked line colour stops the selection from following the layout line theme,
            // mirroring OnBackgroundChanged.
            IsUseLineTheme = false;
            foreach (ILineStyle c in SelectedControls.OfType<ILineStyle>())
            {
                c.LineArgs.LineBrush = this.LineBrush;
            }
        }

        protected virtual void OnIsUseLineThemeChanged()
        {
            if (IsLoading)
            {
                return;
            }

            var lineTheme = ((LayoutViewModel)ParentContent).LineTheme;
            if (this.IsUseLineTheme.Value)
            {
                // The guard keeps OnLineBrushChanged from resetting IsUseLineTheme to false while
                // the theme brush is copied into the popup.
                IsLoading = true;
                this.LineBrush = lineTheme;
                IsLoading = false;
            }

            // Each ILineStyle control gets the flag; only when it is on is the theme brush also
            // written, so turning it off keeps existing line colours.
            foreach (ILineStyle c in SelectedControls.OfType<ILineStyle>())
            {
                c.LineArgs.IsUseLineTheme = this.IsUseLineTheme.Value;
                if (this.IsUseLineTheme.Value)
                {
                    c.LineArgs.LineBrush = lineTheme;
                }
            }
        }

        protected virtual void OnLineTypeChanged()
        {
            if (IsLoading)
            {
                return;
            }
            foreach (ILineStyle c in SelectedControls.OfType<ILineStyle>())
            {
                c.LineArgs.LineType = LineType.Value;
            }
        }

        protected virtual void OnIsSetLeftLineChanged()
        {
            if (IsLoading)
            {
                return;
            }
            // The reference brush for a side is the layout line theme when the theme is in use,
            // else the popup's LineBrush, falling back to black when that is null.
            Brush orgBrush =
                IsUseLineTheme.Value ? ((LayoutViewModel)ParentContent).LineTheme :
                (this.LineBrush == null ? Brushes.Black : this.LineBrush);

            if (this.IsSetLeftLine)
            {
                LeftLineBrush = orgBrush;
                // A side that is switched on must be visible, so a general type of None becomes
                // Thin; any other general type, such as Thin itself, is copied as is.
                LeftLineType = (LineType.Value == Domain.Model.LineType.None) ? Domain.Model.LineType.Thin : LineType.Value;
            }
            else
            {
                // Unchecking is accepted only while the side still has the reference colour and
                // the general line type, meaning it has not been styled separately.
                // LineType.Equals compares the nullable values, so both null also counts as a
                // match.
                if (IsBrushEquals(orgBrush as SolidColorBrush, LeftLineBrush as SolidColorBrush) && LineType.Equals(LeftLineType))
                {
                }
                else
                {
                    // Otherwise the checkbox is turned back on, queued on the dispatcher so it
                    // runs after the current change completes. IsLoading is raised so this handler
                    // does not run again, and the earlier value is restored afterwards, so an
                    // outer load is not ended early.
                    Application.Current.Dispatcher.BeginInvoke(new Action(() => { var wasLoading = IsLoading; IsLoading = true; this.IsSetLeftLine = true; IsLoading = wasLoading; }));
                    return;
                }

                // An accepted uncheck resets the side to black with no line before it is written
                // to the controls.
                LeftLineBrush = Brushes.Black;
                LeftLineType = Domain.Model.LineType.None;
            }

            // Box borders and table borders keep the left line in different members, so both kinds
            // of selected control are updated with the same three values.
            foreach (IBoxBorder c in SelectedControls.OfType<IBoxBorder>())
            {
                c.BoxBorder.LeftLineArgs.LineBrush = LeftLineBrush;
                // The theme flag is written false when the general LineType is None and otherwise
                // follows IsUseLineTheme; the side's own type does not affect it.
                c.BoxBorder.LeftLineArgs.IsUseLineTheme = (LineType == Domain.Model.LineType.None) ? false : IsUseLineTheme.Value;
                c.BoxBorder.LeftLineArgs.LineType = LeftLineType.Value;
            }
            foreach (ITableBorder c in SelectedControls.OfType<ITableBorder>())
            {
                // On tables the left side maps to TableBorder.LeftLine.
                c.TableBorder.LeftLine.LineBrush = LeftLineBrush;
                c.TableBorder.LeftLine.IsUseLineTheme = (LineType == Domain.Model.LineType.None) ? false : IsUseLineTheme.Value;
                c.TableBorder.LeftLine.LineType = LeftLineType.Value;
            }
        }

        protected virtual void OnIsSetTopLineChanged()
        {
            if (IsLoading)
            {
                return;
            }
            Brush orgBrush =
                IsUseLineTheme.Value ? ((LayoutViewModel)ParentContent).LineTheme :
                (this.LineBrush == null ? Brushes.Black : this.LineBrush);

            if (this.IsSetTopLine)
            {
                TopLineBrush = orgBrush;
                TopLineType = (LineType.Value == Domain.Model.LineType.None) ? Domain.Model.LineType.Thin : LineType.Value;
            }
            else
            {
                // Same guard as for the left side: the top line is cleared only while it still
                // equals the reference brush and general type.
                if (IsBrushEquals(orgBrush as SolidColorBrush, TopLineBrush as SolidColorBrush) && LineType.Equals(TopLineType))
                {
                }
                else
                {
                    // Re-checks the top box asynchronously under IsLoading, leaving the controls
                    // untouched because of the return that follows.
                    Application.Current.Dispatcher.BeginInvoke(new Action(() => { var wasLoading = IsLoading; IsLoading = true; this.IsSetTopLine = true; IsLoading = wasLoading; }));
                    return;
                }

                TopLineBrush = Brushes.Black;
                TopLineType = Domain.Model.LineType.None;
            }

            foreach (IBoxBorder c in SelectedControls.OfType<IBoxBorder>())
            {
                c.BoxBorder.TopLineArgs.LineBrush = TopLineBrush;
                c.BoxBorder.TopLineArgs.IsUseLineTheme = (LineType == Domain.Model.LineType.None) ? false : IsUseLineTheme.Value;
                c.BoxBorder.TopLineArgs.LineType = TopLineType.Value;
            }
            foreach (ITableBorder c in SelectedControls.OfType<ITableBorder>())
            {
                // On tables the top side maps to the header's top line rather than to a
                // whole-table edge.
                c.TableBorder.HeaderTopLine.LineBrush = TopLineBrush;
                c.TableBorder.HeaderTopLine.IsUseLineTheme = (LineType == Domain.Model.LineType.None) ? false : IsUseLineTheme.Value;
                c.TableBorder.HeaderTopLine.LineType = TopLineType.Value;
            }
        }

        protected virtual void OnIsSetRightLineChanged()
        {
            if (IsLoading)
            {
                return;
            }

            Brush orgBrush =
                IsUseLineTheme.Value ? ((LayoutViewModel)ParentContent).LineTheme :
                (this.LineBrush == null ? Brushes.Black : this.LineBrush);

            if (this.IsSetRightLine)
            {
                RightLineBrush = orgBrush;
                RightLineType = (LineType.Value == Domain.Model.LineType.None) ? Domain.Model.LineType.Thin : LineType.Value;
            }
            else
            {
                // The right side follows the same uncheck rule, comparing RightLineBrush and
                // RightLineType against the reference brush and general type.
                if (IsBrushEquals(orgBrush as SolidColorBrush, RightLineBrush as SolidColorBrush) && LineType.Equals(RightLineType))
                {
                }
                else
                {
                    Application.Current.Dispatcher.BeginInvoke(new Action(() => { var wasLoading = IsLoading; IsLoading = true; this.IsSetRightLine = true; IsLoading = wasLoading; }));
                    return;
                }

                RightLineBrush = Brushes.Black;
                RightLineType = Domain.Model.LineType.None;
            }

            foreach (IBoxBorder c in SelectedControls.OfType<IBoxBorder>())
            {
                c.BoxBorder.RightLineArgs.LineBrush = RightLineBrush;
                c.BoxBorder.RightLineArgs.IsUseLineTheme = (LineType == Domain.Model.LineType.None) ? false : IsUseLineTheme.Value;
                c.BoxBorder.RightLineArgs.LineType = RightLineType.Value;
            }
            foreach (ITableBorder c in SelectedControls.OfType<ITableBorder>())
            {
                // On tables the right side maps to TableBorder.RightLine.
                c.TableBorder.RightLine.LineBrush = RightLineBrush;
                c.TableBorder.RightLine.IsUseLineTheme = (LineType == Domain.Model.LineType.None) ? false : IsUseLineTheme.Value;
                c.TableBorder.RightLine.LineType = RightLineType.Value;
            }
        }

        protected virtual void OnIsSetBottomLineChanged()
        {
            if (IsLoading)
            {
                return;
            }
            Brush orgBrush =
                IsUseLineTheme.Value ? ((LayoutViewModel)ParentContent).LineTheme :
                (this.LineBrush == null ? Brushes.Black : this.LineBrush);

            if (this.IsSetBottomLine)
            {
                BottomLineBrush = orgBrush;
                BottomLineType = (LineType.Value == Domain.Model.LineType.None) ? Domain.Model.LineType.Thin : LineType.Value;
            }
            else
            {
                // The bottom side is cleared only when its brush and type still equal the
                // reference ones; otherwise the check is restored below.
                if (IsBrushEquals(orgBrush as SolidColorBrush, BottomLineBrush as SolidColorBrush) && LineType.Equals(BottomLineType)) 
                {
                }
                else
                {
                    Application.Current.Dispatcher.BeginInvoke(new Action(() => { var wasLoading = IsLoading; IsLoading = true; this.IsSetBottomLine = true; IsLoading = wasLoading; }));
                    return;
                }

                BottomLineBrush = Brushes.Black;
                BottomLineType = Domain.Model.LineType.None;
            }

            foreach (IBoxBorder c in SelectedControls.OfType<IBoxBorder>())
            {
                // The box border member is named ButtomLineArgs; it receives the bottom side
                // values.
                c.BoxBorder.ButtomLineArgs.LineBrush = BottomLineBrush;
                c.BoxBorder.ButtomLineArgs.IsUseLineTheme = (LineType == Domain.Model.LineType.None) ? false : IsUseLineTheme.Value;
                c.BoxBorder.ButtomLineArgs.LineType = BottomLineType.Value;
            }
            foreach (ITableBorder c in SelectedControls.OfType<ITableBorder>())
            {
                // On tables the bottom side maps to the footer's bottom line.
                c.TableBorder.FooterBottomLine.LineBrush = BottomLineBrush;
                c.TableBorder.FooterBottomLine.IsUseLineTheme = (LineType == Domain.Model.LineType.None) ? false : IsUseLineTheme.Value;
                c.TableBorder.FooterBottomLine.LineType = BottomLineType.Value;
            }
        }

        protected virtual void OnIsSetTopLeftCornerLineChanged()
        {
            if (IsLoading)
            {
                return;
            }

            Brush orgBrush =
                IsUseLineTheme.Value ? ((LayoutViewModel)ParentContent).LineTheme :
                (this.LineBrush == null ? Brushes.Black : this.LineBrush);

            if (this.IsSetTopLeftCornerLine)
            {
                // Corner lines are seeded like the sides: reference brush, and Thin when the
                // general type is None.
                TopLeftCornerLineBrush = orgBrush;
                TopLeftCornerLineType = (LineType.Value == Domain.Model.LineType.None) ? Domain.Model.LineType.Thin : LineType.Value;
            }
            else
            {
                // As with the sides, a corner styled separately from the general line cannot be
                // unchecked; the checkbox is restored instead.
                if (IsBrushEquals(orgBrush as SolidColorBrush, TopLeftCornerLineBrush as SolidColorBrush) && LineType.Equals(TopLeftCornerLineType))
                {
                }
                else
                {
                    Application.Current.Dispatcher.BeginInvoke(new Action(() => { var wasLoading = IsLoading; IsLoading = true; this.IsSetTopLeftCornerLine = true; IsLoading = wasLoading; }));
                    return;
                }

                TopLeftCornerLineBrush = Brushes.Black;
                TopLeftCornerLineType = Domain.Model.LineType.None;
            }

            foreach (IBoxBorder c in SelectedControls.OfType<IBoxBorder>())
            {
                c.BoxBorder.TopLeftCornerLineArgs.LineBrush = TopLeftCornerLineBrush;
                c.BoxBorder.TopLeftCornerLineArgs.IsUseLineTheme = (LineType == Domain.Model.LineType.None) ? false : IsUseLineTheme.Value;
                c.BoxBorder.TopLeftCornerLineArgs.LineType = TopLeftCornerLineType.Value;
            }
            foreach (ITableBorder c in SelectedControls.OfType<ITableBorder>())
            {
                // The top-left corner maps to the table's LeftTopArcLine.
                c.TableBorder.LeftTopArcLine.LineBrush = TopLeftCornerLineBrush;
                c.TableBorder.LeftTopArcLine.IsUseLineTheme = (LineType == Domain.Model.LineType.None) ? false : IsUseLineTheme.Value;
                c.TableBorder.LeftTopArcLine.LineType = TopLeftCornerLineType.Value;
            }
        }

        protected virtual void OnIsSetTopRightCornerLineChanged()
        {
            if (IsLoading)
            {
                return;
            }

            Brush orgBrush =
                IsUseLineTheme.Value ? ((LayoutViewModel)ParentContent).LineTheme :
                (this.LineBrush == null ? Brushes.Black : this.LineBrush);

            if (this.IsSetTopRightCornerLine)
            {
                TopRightCornerLineBrush = orgBrush;
                // The top-right corner is seeded the same way, from the reference brush and the
                // general type or Thin.
                TopRightCornerLineType = (LineType.Value == Domain.Model.LineType.None) ? Domain.Model.LineType.Thin : LineType.Value;
            }
            else
            {
                if (IsBrushEquals(orgBrush as SolidColorBrush, TopRightCornerLineBrush as SolidColorBrush) && LineType.Equals(TopRightCornerLineType))
                {
                }
                else
                {
                    // Re-checks the top-right corner asynchronously under IsLoading, so this
                    // handler does not run again.
                    Application.Current.Dispatcher.BeginInvoke(new Action(() => { var wasLoading = IsLoading; IsLoading = true; this.IsSetTopRightCornerLine = true; IsLoading = wasLoading; }));
                    return;
                }

                TopRightCornerLineBrush = Brushes.Black;
                TopRightCornerLineType = Domain.Model.LineType.None;
            }

            foreach (IBoxBorder c in SelectedControls.OfType<IBoxBorder>())
            {
                c.BoxBorder.TopRightCornerLineArgs.LineBrush = TopRightCornerLineBrush;
                c.BoxBorder.TopRightCornerLineArgs.IsUseLineTheme = (LineType == Domain.Model.LineType.None) ? false : IsUseLineTheme.Value;
                c.BoxBorder.TopRightCornerLineArgs.LineType = TopRightCornerLineType.Value;
            }
            foreach (ITableBorder c in SelectedControls.OfType<ITableBorder>())
            {
                // The top-right corner maps to the table's RightTopArcLine.
                c.TableBorder.RightTopArcLine.LineBrush = TopRightCornerLineBrush;
                c.TableBorder.RightTopArcLine.IsUseLineTheme = (LineType == Domain.Model.LineType.None) ? false : IsUseLineTheme.Value;
                c.TableBorder.RightTopArcLine.LineType = TopRightCornerLineType.Value;
            }
        }

        #endregion
    }
}
