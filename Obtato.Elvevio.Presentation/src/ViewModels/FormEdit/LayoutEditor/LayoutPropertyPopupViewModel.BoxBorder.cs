/*
 * Fills the layout property popup's box-border settings from the current selection of controls.
 * When every selected control supports box borders, each of nine border parts (four sides, four
 * corners and the inner vertical line) gets one shown brush, theme flag and line type. The first
 * selected control is the reference for each value, and any disagreement among the controls turns
 * that value into its "mixed" form: null for brushes and theme flags, LineType.None for line
 * types. An IsSet flag per part is then derived from that part's line type and brush. The
 * vertical-line part is read only when every control has the vertical line turned on.
 */
using System.Linq;
using System.Windows.Media;
using Obtato.Elvevio.Domain.Model;
using Obtato.Elvevio.Presentation.ViewModels.FormEdit.Common.UIComponents;

namespace Obtato.Elvevio.Presentation.ViewModels.FormEdit.LayoutEditor
{
    /// <summary>
    /// LayoutProperty
    /// </summary>
    public partial class LayoutPropertyPopupViewModel : ChildViewModelBase
    {
        /// <summary>
        /// ボックス型罫線
        /// </summary>
        private void SetBoxBorder()
        {
            // The Any() check matters because All() returns true for an empty sequence, so an
            // empty selection would otherwise enable the section and then fail at controls[0]
            // below.
            IsUseBoxBorder = SelectedControls.Any() && SelectedControls.All(c =>
                                                        c is IBoxBorder);
            if (!IsUseBoxBorder)
                return;

            // Both guards above passed, so this list holds at least one element and indexing the
            // first entry as the reference value is safe for every part below.
            var controls = SelectedControls.OfType<IBoxBorder>().ToList();
            // The reference brush comes from the first control, and every control, including that
            // first one, is compared to it through IsBrushEquals. Both sides are cast with "as
            // SolidColorBrush", so a brush of any other type reaches IsBrushEquals as null.
            var tempBrush = controls[0].BoxBorder.LeftLineArgs.LineBrush;
            if (controls.All(c => IsBrushEquals(c.BoxBorder.LeftLineArgs.LineBrush as SolidColorBrush, tempBrush as SolidColorBrush)))
            {
                LeftLineBrush = tempBrush;
            }
            else
            {
                // Null is the "mixed" value for a brush. For example, one control with a red left
                // line and another with a blue one leave LeftLineBrush null.
                LeftLineBrush = null;
            }
            // Declared once and reused by all nine parts as a three-state result. It is true or
            // false when every control agrees and null when they differ, e.g. theme flags true and
            // false across two controls give null.
            bool? isSameValue;
            var isUseLineTheme = controls[0].BoxBorder.LeftLineArgs.IsUseLineTheme;
            if (controls.All(c => c.BoxBorder.LeftLineArgs.IsUseLineTheme == isUseLineTheme))
            {
                isSameValue = isUseLineTheme;
            }
            else
            {
                isSameValue = null;
            }
            IsUseLeftLineTheme = isSameValue;

            // Line types follow the same first-control comparison, except that the mixed case is
            // shown with LineType.None instead of null.
            LineType lineType = controls[0].BoxBorder.LeftLineArgs.LineType;
            if (controls.All(c => c.BoxBorder.LeftLineArgs.LineType == lineType))
            {
                LeftLineType = lineType;
            }
            else
            {
                // Because None doubles as the mixed marker, a selection whose controls all have no
                // line looks the same here as one whose line types differ.
                LeftLineType = Domain.Model.LineType.None;
            }
            // True only when both a common line type other than None and a common brush were
            // found. Two controls that both use the same type but have red and blue brushes give a
            // null brush, so the flag is false.
            IsSetLeftLine = LeftLineType != Domain.Model.LineType.None && LeftLineBrush != null;

            // Same three comparisons for the top line. tempBrush, isUseLineTheme and lineType are
            // overwritten here, so each part must reload its own reference before its All() check
            // runs.
            tempBrush = controls[0].BoxBorder.TopLineArgs.LineBrush;
            if (controls.All(c => IsBrushEquals(c.BoxBorder.TopLineArgs.LineBrush as SolidColorBrush, tempBrush as SolidColorBrush)))
            {
                TopLineBrush = tempBrush;
            }
            else
            {
                TopLineBrush = null;
            }
            isUseLineTheme = controls[0].BoxBorder.TopLineArgs.IsUseLineTheme;
            if (controls.All(c => c.BoxBorder.TopLineArgs.IsUseLineTheme == isUseLineTheme))
            {
                isSameValue = isUseLineTheme;
            }
            else
            {
                isSameValue = null;
            }
            IsUseTopLineTheme = isSameValue;

            lineType = controls[0].BoxBorder.TopLineArgs.LineType;
            if (controls.All(c => c.BoxBorder.TopLineArgs.LineType == lineType))
            {
                TopLineType = lineType;
            }
            else
            {
                TopLineType = Domain.Model.LineType.None;
            }
            IsSetTopLine = TopLineType != Domain.Model.LineType.None && TopLineBrush != null;

            // Same three comparisons for the right line.
            tempBrush = controls[0].BoxBorder.RightLineArgs.LineBrush;
            if (controls.All(c => IsBrushEquals(c.BoxBorder.RightLineArgs.LineBrush as SolidColorBrush, tempBrush as SolidColorBrush)))
            {
                RightLineBrush = tempBrush;
            }
            else
            {
                RightLineBrush = null;
            }
            isUseLineTheme = controls[0].BoxBorder.RightLineArgs.IsUseLineTheme;
            if (controls.All(c => c.BoxBorder.RightLineArgs.IsUseLineTheme == isUseLineTheme))
            {
                isSameValue = isUseLineTheme;
            }
            else
            {
                isSameValue = null;
            }
            IsUseRightLineTheme = isSameValue;

            lineType = controls[0].BoxBorder.RightLineArgs.LineType;
            if (controls.All(c => c.BoxBorder.RightLineArgs.LineType == lineType))
            {
                RightLineType = lineType;
            }
            else
            {
                RightLineType = Domain.Model.LineType.None;
            }
            IsSetRightLine = RightLineType != Domain.Model.LineType.None && RightLineBrush != null;

            // The model's ButtomLineArgs feeds the view model's Bottom* properties. The same
            // naming pairs up for the two bottom corner args below.
            tempBrush = controls[0].BoxBorder.ButtomLineArgs.LineBrush;
            if (controls.All(c => IsBrushEquals(c.BoxBorder.ButtomLineArgs.LineBrush as SolidColorBrush, tempBrush as SolidColorBrush)))
            {
                BottomLineBrush = tempBrush;
            }
            else
            {
                BottomLineBrush = null;
            }
            isUseLineTheme = controls[0].BoxBorder.ButtomLineArgs.IsUseLineTheme;
            if (controls.All(c => c.BoxBorder.ButtomLineArgs.IsUseLineTheme == isUseLineTheme))
            {
                isSameValue = isUseLineTheme;
            }
            else
            {
                isSameValue = null;
            }
            IsUseBottomLineTheme = isSameValue;

            lineType = controls[0].BoxBorder.ButtomLineArgs.LineType;
            if (controls.All(c => c.BoxBorder.ButtomLineArgs.LineType == lineType))
            {
                BottomLineType = lineType;
            }
            else
            {
                BottomLineType = Domain.Model.LineType.None;
            }
            // Uses the same rule as IsSetLeftLine: a common type other than None and a non-null
            // common brush.
            IsSetBottomLine = BottomLineType != Domain.Model.LineType.None && BottomLineBrush != null;

            // The four corners repeat the side pattern, in the order top-left, top-right,
            // bottom-right, bottom-left.
            tempBrush = controls[0].BoxBorder.TopLeftCornerLineArgs.LineBrush;
            if (controls.All(c => IsBrushEquals(c.BoxBorder.TopLeftCornerLineArgs.LineBrush as SolidColorBrush, tempBrush as SolidColorBrush)))
            {
                TopLeftCornerLineBrush = tempBrush;
            }
            else
            {
                TopLeftCornerLineBrush = null;
            }
            isUseLineTheme = controls[0].BoxBorder.TopLeftCornerLineArgs.IsUseLineTheme;
            if (controls.All(c => c.BoxBorder.TopLeftCornerLineArgs.IsUseLineTheme == isUseLineTheme))
            {
                isSameValue = isUseLineTheme;
            }
            else
            {
                isSameValue = null;
            }
            IsUseTopLeftCornerLineTheme = isSameValue;

            lineType = controls[0].BoxBorder.TopLeftCornerLineArgs.LineType;
            if (controls.All(c => c.BoxBorder.TopLeftCornerLineArgs.LineType == lineType))
            {
                TopLeftCornerLineType = lineType;
            }
            else
            {
                TopLeftCornerLineType = Domain.Model.LineType.None;
            }
            IsSetTopLeftCornerLine = TopLeftCornerLineType != Domain.Model.LineType.None && TopLeftCornerLineBrush != null;

            tempBrush = controls[0].BoxBorder.TopRightCornerLineArgs.LineBrush;
            if (controls.All(c => IsBrushEquals(c.BoxBorder.TopRightCornerLineArgs.LineBrush as SolidColorBrush, tempBrush as SolidColorBrush)))
            {
                TopRightCornerLineBrush = tempBrush;
            }
            else
            {
                TopRightCornerLineBrush = null;
            }
            isUseLineTheme = controls[0].BoxBorder.TopRightCornerLineArgs.IsUseLineTheme;
            if (controls.All(c => c.BoxBorder.TopRightCornerLineArgs.IsUseLineTheme == isUseLineTheme))
            {
                isSameValue = isUseLineTheme;
            }
            else
            {
                isSameValue = null;
            }
            IsUseTopRightCornerLineTheme = isSameValue;

            lineType = controls[0].BoxBorder.TopRightCornerLineArgs.LineType;
            if (controls.All(c => c.BoxBorder.TopRightCornerLineArgs.LineType == lineType))
            {
                TopRightCornerLineType = lineType;
            }
            else
            {
                TopRightCornerLineType = Domain.Model.LineType.None;
            }
            IsSetTopRightCornerLine = TopRightCornerLineType != Domain.Model.LineType.None && TopRightCornerLineBrush != null;

            // Reads ButtomRightCornerLineArgs and writes the BottomRightCorner* properties.
            tempBrush = controls[0].BoxBorder.ButtomRightCornerLineArgs.LineBrush;
            if (controls.All(c => IsBrushEquals(c.BoxBorder.ButtomRightCornerLineArgs.LineBrush as SolidColorBrush, tempBrush as SolidColorBrush)))
            {
                BottomRightCornerLineBrush = tempBrush;
            }
            else
            {
                BottomRightCornerLineBrush = null;
            }
            isUseLineTheme = controls[0].BoxBorder.ButtomRightCornerLineArgs.IsUseLineTheme;
            if (controls.All(c => c.BoxBorder.ButtomRightCornerLineArgs.IsUseLineTheme == isUseLineTheme))
            {
                isSameValue = isUseLineTheme;
            }
            else
            {
                isSameValue = null;
            }
            IsUseBottomRightCornerLineTheme = isSameValue;

            lineType = controls[0].BoxBorder.ButtomRightCornerLineArgs.LineType;
            if (controls.All(c => c.BoxBorder.ButtomRightCornerLineArgs.LineType == lineType))
            {
                BottomRightCornerLineType = lineType;
            }
            else
            {
                BottomRightCornerLineType = Domain.Model.LineType.None;
            }
            IsSetBottomRightCornerLine = BottomRightCornerLineType != Domain.Model.LineType.None && BottomRightCornerLineBrush != null;

            // Reads ButtomLeftCornerLineArgs and writes the BottomLeftCorner* properties.
            tempBrush = controls[0].BoxBorder.ButtomLeftCornerLineArgs.LineBrush;
            if (controls.All(c => IsBrushEquals(c.BoxBorder.ButtomLeftCornerLineArgs.LineBrush as SolidColorBrush, tempBrush as SolidColorBrush)))
            {
                BottomLeftCornerLineBrush = tempBrush;
            }
            else
            {
                BottomLeftCornerLineBrush = null;
            }
            isUseLineTheme = controls[0].BoxBorder.ButtomLeftCornerLineArgs.IsUseLineTheme;
            if (controls.All(c => c.BoxBorder.ButtomLeftCornerLineArgs.IsUseLineTheme == isUseLineTheme))
            {
                isSameValue = isUseLineTheme;
            }
            else
            {
                isSameValue = null;
            }
            IsUseBottomLeftCornerLineTheme = isSameValue;

            lineType = controls[0].BoxBorder.ButtomLeftCornerLineArgs.LineType;
            if (controls.All(c => c.BoxBorder.ButtomLeftCornerLineArgs.LineType == lineType))
            {
                BottomLeftCornerLineType = lineType;
            }
            else
            {
                BottomLeftCornerLineType = Domain.Model.LineType.None;
            }
            IsSetBottomLeftCornerLine = BottomLeftCornerLineType != Domain.Model.LineType.None && BottomLeftCornerLineBrush != null;

            // Unlike the theme flags, this is two-valued. The vertical line counts as used only if
            // every control has it turned on, so a mixed selection shows it as off.
            IsUseVerticalLine = controls.All(c => c.BoxBorder.IsUseVerticalLine);
            if (!IsUseVerticalLine)
            {
                // Only the brush and line type are cleared on this path. IsUseVerticalLineTheme
                // and IsSetVerticalLine are not assigned before the return, so they keep whatever
                // values they already held.
                VerticalLineBrush = null;
                VerticalLineType = Domain.Model.LineType.None;
                return;
            }
            // Reached only when every selected control has its vertical line on. The vertical
            // line's brush, theme flag and type are then compared the same way as the other eight
            // parts.
            tempBrush = controls[0].BoxBorder.VerticalLineArgs.LineBrush;
            if (controls.All(c => IsBrushEquals(c.BoxBorder.VerticalLineArgs.LineBrush as SolidColorBrush, tempBrush as SolidColorBrush)))
            {
                VerticalLineBrush = tempBrush;
            }
            else
            {
                VerticalLineBrush = null;
            }
            isUseLineTheme = controls[0].BoxBorder.VerticalLineArgs.IsUseLineTheme;
            if (controls.All(c => c.BoxBorder.VerticalLineArgs.IsUseLineTheme == isUseLineTheme))
            {
                isSameValue = isUseLineTheme;
            }
            else
            {
                isSameValue = null;
            }
            IsUseVerticalLineTheme = isSameValue;

            // The vertical-line type is the last of the three comparisons for this part, with None
            // again marking a mixed selection.
            lineType = controls[0].BoxBorder.VerticalLineArgs.LineType;
            if (controls.All(c => c.BoxBorder.VerticalLineArgs.LineType == lineType))
            {
                VerticalLineType = lineType;
            }
            else
            {
                VerticalLineType = Domain.Model.LineType.None;
            }
            // Set last, since it depends on both VerticalLineType and VerticalLineBrush having
            // been assigned just above.
            IsSetVerticalLine = VerticalLineType != Domain.Model.LineType.None && VerticalLineBrush != null;
        }
    }
}
