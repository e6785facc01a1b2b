/*
 * Fills the table-border part of the property popup from the controls currently selected, and only
 * when every selected control implements ITableBorder. For each of twelve border lines it compares
 * the first control's line against all the others and sets a brush, a theme flag and a line type
 * for that line. When the controls disagree, the brush and theme become null and the type becomes
 * LineType.None. Each line then gets an IsSet flag built from the agreed type and brush. Within
 * each line the brush is set before the type, because the IsSet test reads the brush property that
 * was just assigned.
 */
using System.Linq;
using System.Windows.Media;
using Obtato.Elvevio.Domain.Model;
using Obtato.Elvevio.Presentation.ViewModels.FormEdit.Common;
using Obtato.Elvevio.Presentation.ViewModels.FormEdit.Common.UIComponents;

namespace Obtato.Elvevio.Presentation.ViewModels.FormEdit.LayoutEditor
{
    /// <summary>
    /// <see cref="LayoutPropertyPopupView"/>のコンポーネントのプロパティを制御するためのビューモデル
    /// </summary>
    public partial class LayoutPropertyPopupViewModel : ChildViewModelBase
    {
        /// <summary>
        /// テーブルボーダーのコントロールの情報を表示する
        /// </summary>
        private void SetTableBorder()
        {
            // The Any() check matters: All() on an empty sequence returns true, so without it an
            // empty selection would enable table-border editing and tbList[0] below would throw.
            // Mixing a table with any other control also turns the feature off.
            IsUseTableBorder = SelectedControls.Any() && SelectedControls.All(c => c is ITableBorder);

            if (!IsUseTableBorder)
            {
                // On this path none of the line properties below are touched, so they keep
                // whatever values an earlier selection left in them. Only IsUseTableBorder tells
                // the view they are not in use.
                return;
            }

            // Every selected control passed the ITableBorder test above, so this list holds the
            // same controls in the same order and has at least one item. That makes tbList[0]
            // valid as the reference for every comparison below.
            var tbList = SelectedControls.OfType<ITableBorder>().ToList();

            #region 線コントロール

            #region 左線の色

            {
                // The first control's brush is the reference value. The All() below includes that
                // control, so with one control selected the check compares it against itself. The
                // `as SolidColorBrush` casts turn any non-solid brush into null before
                // IsBrushEquals sees it, so how gradient or other brushes compare depends on how
                // IsBrushEquals treats null.
                var brush = (Brush)tbList[0].TableBorder.LeftLine.LineBrush;
                if (tbList.All(c =>
                       IsBrushEquals(c.TableBorder.LeftLine.LineBrush as SolidColorBrush, brush as SolidColorBrush)))
                {
                    // All selected controls share this colour, so the view shows the first
                    // control's brush object.
                    LeftLineBrush = brush;
                }
                else
                {
                    // Null stands for "mixed colours" across the selection. It also makes
                    // IsSetLeftLine false further down.
                    LeftLineBrush = null;
                }
            }

            #endregion

            #region 左線のテーマ

            {
                // The theme flag is three-state here. true or false means all controls agree, and
                // null (assigned in the else branch) means the selection holds both values.
                var isTheme = tbList[0].TableBorder.LeftLine.IsUseLineTheme;
                if (tbList.All(c => c.TableBorder.LeftLine.IsUseLineTheme == isTheme))
                {
                    IsUseLeftLineTheme = isTheme;
                }
                else
                {
                    // Mixed theme use shows as null, and it has no effect on IsSetLeftLine.
                    IsUseLeftLineTheme = null;
                }
            }

            #endregion

            #region 左線のタイプ

            {
                // The line type is compared with ==, so it is a plain value comparison, unlike the
                // brush check.
                var type = tbList[0].TableBorder.LeftLine.LineType;
                if (tbList.All(c => c.TableBorder.LeftLine.LineType == type))
                {
                    LeftLineType = type;
                }
                else
                {
                    // Unlike the brush and theme, the type has no separate "mixed" value.
                    // Disagreement is shown as LineType.None, so a mixed selection looks the same
                    // as a selection where every left line is None.
                    LeftLineType = Domain.Model.LineType.None;
                }

                // A line counts as set only when all controls share the same non-None type and
                // IsBrushEquals accepted every brush. Example: two tables whose left lines have
                // the same non-None type but different colours leave LeftLineBrush null, so
                // IsSetLeftLine is false even though the type agreed. The theme flag plays no
                // part. This line must stay after the brush block, since it reads LeftLineBrush.
                IsSetLeftLine = !(LeftLineType == Domain.Model.LineType.None) && LeftLineBrush is not null;
            }

            #endregion

            #region Headerの上線の色

            {
                // The model's HeaderTopLine feeds the view model's TopLine properties
                // (TopLineBrush, IsUseTopLineTheme, TopLineType, IsSetTopLine). The naming
                // differs, so check this mapping when adding or renaming properties.
                var brush = (Brush)tbList[0].TableBorder.HeaderTopLine.LineBrush;
                if (tbList.All(c =>
                        IsBrushEquals(c.TableBorder.HeaderTopLine.LineBrush as SolidColorBrush, brush as SolidColorBrush)))
                {
                    TopLineBrush = brush;
                }
                else
                {
                    TopLineBrush = null;
                }
            }

            #endregion

            #region Headerの上線のテーマ

            {
                // Same three-state rule as the left line: null means the header top lines disagree
                // on using the theme.
                var isTheme = tbList[0].TableBorder.HeaderTopLine.IsUseLineTheme;
                if (tbList.All(c => c.TableBorder.HeaderTopLine.IsUseLineTheme == isTheme))
                {
                    IsUseTopLineTheme = isTheme;
                }
                else
                {
                    IsUseTopLineTheme = null;
                }
            }

            #endregion

            #region Headerの上線のタイプ

            {
                // A disagreement falls back to LineType.None, the same value used for "no line".
                var type = tbList[0].TableBorder.HeaderTopLine.LineType;
                if (tbList.All(c => c.TableBorder.HeaderTopLine.LineType == type))
                {
                    TopLineType = type;
                }
                else
                {
                    TopLineType = Domain.Model.LineType.None;
                }

                // This reads TopLineBrush from the colour block above, so that block must stay
                // first.
                IsSetTopLine = !(TopLineType == Domain.Model.LineType.None) && TopLineBrush is not null;
            }

            #endregion

            #region Rightの右線の色

            {
                // RightLine maps directly to the RightLine* properties. The reference is again the
                // first control, and non-solid brushes reach IsBrushEquals as null.
                var brush = (Brush)tbList[0].TableBorder.RightLine.LineBrush;
                if (tbList.All(c =>
                        IsBrushEquals(c.TableBorder.RightLine.LineBrush as SolidColorBrush, brush as SolidColorBrush)))
                {
                    RightLineBrush = brush;
                }
                else
                {
                    RightLineBrush = null;
                }
            }

            #endregion

            #region Rightの右線のテーマ

            {
                // Three-state theme flag for the right line, where null means mixed.
                var isTheme = tbList[0].TableBorder.RightLine.IsUseLineTheme;
                if (tbList.All(c => c.TableBorder.RightLine.IsUseLineTheme == isTheme))
                {
                    IsUseRightLineTheme = isTheme;
                }
                else
                {
                    IsUseRightLineTheme = null;
                }
            }

            #endregion

            #region Rightの右線のタイプ

            {
                var type = tbList[0].TableBorder.RightLine.LineType;
                if (tbList.All(c => c.TableBorder.RightLine.LineType == type))
                {
                    RightLineType = type;
                }
                else
                {
                    RightLineType = Domain.Model.LineType.None;
                }

                // False when the type is None or mixed, or when the right-line colours differ
                // across the selection.
                IsSetRightLine = !(RightLineType == Domain.Model.LineType.None) && RightLineBrush is not null;
            }

            #endregion

            #region Footerの下線の色

            {
                // The model's FooterBottomLine feeds the BottomLine* properties, which follows the
                // same pattern as HeaderTopLine feeding TopLine*. Together they give the table's
                // outer top and bottom edges.
                var brush = (Brush)tbList[0].TableBorder.FooterBottomLine.LineBrush;
                if (tbList.All(c => IsBrushEquals(c.TableBorder.FooterBottomLine.LineBrush as SolidColorBrush,
                       brush as SolidColorBrush)))
                {
                    BottomLineBrush = brush;
                }
                else
                {
                    BottomLineBrush = null;
                }
            }

            #endregion

            #region Footerの下線のテーマ

            {
                var isTheme = tbList[0].TableBorder.FooterBottomLine.IsUseLineTheme;
                if (tbList.All(c => c.TableBorder.FooterBottomLine.IsUseLineTheme == isTheme))
                {
                    IsUseBottomLineTheme = isTheme;
                }
                else
                {
                    IsUseBottomLineTheme = null;
                }
            }

            #endregion

            #region Footerの下線のタイプ

            {
                var type = tbList[0].TableBorder.FooterBottomLine.LineType;
                if (tbList.All(c => c.TableBorder.FooterBottomLine.LineType == type))
                {
                    BottomLineType = type;
                }
                else
                {
                    BottomLineType = Domain.Model.LineType.None;
                }

                // Depends on BottomLineBrush from the block above, so the order of these blocks
                // matters.
                IsSetBottomLine = !(BottomLineType == Domain.Model.LineType.None) && BottomLineBrush is not null;
            }

            #endregion

            #region Headerの下線の色

            {
                // HeaderBottomLine keeps its own name in the view model (HeaderBottomLine*),
                // unlike the header top line.
                var brush = (Brush)tbList[0].TableBorder.HeaderBottomLine.LineBrush;
                if (tbList.All(c => IsBrushEquals(c.TableBorder.HeaderBottomLine.LineBrush as SolidColorBrush,
                       brush as SolidColorBrush)))
                {
                    HeaderBottomLineBrush = brush;
                }
                else
                {
                    HeaderBottomLineBrush = null;
                }
            }

            #endregion

            #region Headerの下線のテーマ

            {
                var isTheme = tbList[0].TableBorder.HeaderBottomLine.IsUseLineTheme;
                if (tbList.All(c => c.TableBorder.HeaderBottomLine.IsUseLineTheme == isTheme))
                {
                    IsUseHeaderBottomLineTheme = isTheme;
                }
                else
                {
                    IsUseHeaderBottomLineTheme = null;
                }
            }

            #endregion

            #region Headerの下線のタイプ

            {
                var type = tbList[0].TableBorder.HeaderBottomLine.LineType;
                if (tbList.All(c => c.TableBorder.HeaderBottomLine.LineType == type))
                {
                    HeaderBottomLineType = type;
                }
                else
                {
                    HeaderBottomLineType = Domain.Model.LineType.None;
                }

                // The same rule as the other lines: a shared non-None type plus an agreed,
                // non-null brush.
                IsSetHeaderBottomLine = !(HeaderBottomLineType == Domain.Model.LineType.None) && HeaderBottomLineBrush is not null;
            }

            #endregion

            #region 明細行の横線の色

            {
                // ItemHorizontalLine maps to the ItemHorizontalLine* properties, using the same
                // first-control comparison and the same null-for-mixed colour rule.
                var brush = (Brush)tbList[0].TableBorder.ItemHorizontalLine.LineBrush;
                if (tbList.All(c => IsBrushEquals(c.TableBorder.ItemHorizontalLine.LineBrush as SolidColorBrush,
                       brush as SolidColorBrush)))
                {
                    ItemHorizontalLineBrush = brush;
                }
                else
                {
                    ItemHorizontalLineBrush = null;
                }
            }

            #endregion

            #region 明細行の横線のテーマ

            {
                // Null here means the selection mixes themed and unthemed item horizontal lines.
                var isTheme = tbList[0].TableBorder.ItemHorizontalLine.IsUseLineTheme;
                if (tbList.All(c => c.TableBorder.ItemHorizontalLine.IsUseLineTheme == isTheme))
                {
                    IsUseItemHorizontalLineTheme = isTheme;
                }
                else
                {
                    IsUseItemHorizontalLineTheme = null;
                }
            }

            #endregion

            #region 明細行の横線のタイプ

            {
                var type = tbList[0].TableBorder.ItemHorizontalLine.LineType;
                if (tbList.All(c => c.TableBorder.ItemHorizontalLine.LineType == type))
                {
                    ItemHorizontalLineType = type;
                }
                else
                {
                    ItemHorizontalLineType = Domain.Model.LineType.None;
                }

                // Depends on ItemHorizontalLineBrush, so it must follow the item horizontal colour
                // block.
                IsSetItemHorizontalLine = !(ItemHorizontalLineType == Domain.Model.LineType.None) && ItemHorizontalLineBrush is not null;
            }

            #endregion

            #region Footerの上線の色

            {
                // FooterTopLine maps to the FooterTopLine* properties, the counterpart of
                // HeaderBottomLine on the footer side.
                var brush = (Brush)tbList[0].TableBorder.FooterTopLine.LineBrush;
                if (tbList.All(c => IsBrushEquals(c.TableBorder.FooterTopLine.LineBrush as SolidColorBrush,
                       brush as SolidColorBrush)))
                {
                    FooterTopLineBrush = brush;
                }
                else
                {
                    FooterTopLineBrush = null;
                }
            }

            #endregion

            #region Footerの上線のテーマ

            {
                var isTheme = tbList[0].TableBorder.FooterTopLine.IsUseLineTheme;
                if (tbList.All(c => c.TableBorder.FooterTopLine.IsUseLineTheme == isTheme))
                {
                    IsUseFooterTopLineTheme = isTheme;
                }
                else
                {
                    IsUseFooterTopLineTheme = null;
                }
            }

            #endregion

            #region Footerの上線のタイプ

            {
                var type = tbList[0].TableBorder.FooterTopLine.LineType;
                if (tbList.All(c => c.TableBorder.FooterTopLine.LineType == type))
                {
                    FooterTopLineType = type;
                }
                else
                {
                    FooterTopLineType = Domain.Model.LineType.None;
                }

                // False for a mixed or None type, or when the footer top colours differ.
                IsSetFooterTopLine = !(FooterTopLineType == Domain.Model.LineType.None) && FooterTopLineBrush is not null;
            }

            #endregion

            #region 枠左上の色

            {
                // The four corner arcs swap word order between model and view model:
                // LeftTopArcLine feeds TopLeftCorner*, RightTopArcLine feeds TopRightCorner*,
                // RightBottomArcLine feeds BottomRightCorner* and LeftBottomArcLine feeds
                // BottomLeftCorner*. Keep this in mind when tracing a corner property back to its
                // source.
                var brush = (Brush)tbList[0].TableBorder.LeftTopArcLine.LineBrush;
                if (tbList.All(c => IsBrushEquals(c.TableBorder.LeftTopArcLine.LineBrush as SolidColorBrush,
                       brush as SolidColorBrush)))
                {
                    TopLeftCornerLineBrush = brush;
                }
                else
                {
                    TopLeftCornerLineBrush = null;
                }
            }

            #endregion

            #region 枠左上のテーマ

            {
                var isTheme = tbList[0].TableBorder.LeftTopArcLine.IsUseLineTheme;
                if (tbList.All(c => c.TableBorder.LeftTopArcLine.IsUseLineTheme == isTheme))
                {
                    IsUseTopLeftCornerLineTheme = isTheme;
                }
                else
                {
                    IsUseTopLeftCornerLineTheme = null;
                }
            }

            #endregion

            #region 枠左上のタイプ

            {
                var type = tbList[0].TableBorder.LeftTopArcLine.LineType;
                if (tbList.All(c => c.TableBorder.LeftTopArcLine.LineType == type))
                {
                    TopLeftCornerLineType = type;
                }
                else
                {
                    TopLeftCornerLineType = Domain.Model.LineType.None;
                }

                // Uses the TopLeftCornerLineBrush set from LeftTopArcLine above.
                IsSetTopLeftCornerLine = !(TopLeftCornerLineType == Domain.Model.LineType.None) && TopLeftCornerLineBrush is not null;
            }

            #endregion

            #region 枠右上の色

            {
                // RightTopArcLine feeds the TopRightCorner* properties.
                var brush = (Brush)tbList[0].TableBorder.RightTopArcLine.LineBrush;
                if (tbList.All(c => IsBrushEquals(c.TableBorder.RightTopArcLine.LineBrush as SolidColorBrush,
                       brush as SolidColorBrush)))
                {
                    TopRightCornerLineBrush = brush;
                }
                else
                {
                    TopRightCornerLineBrush = null;
                }
            }

            #endregion

            #region 枠右上のテーマ

            {
                var isTheme = tbList[0].TableBorder.RightTopArcLine.IsUseLineTheme;
                if (tbList.All(c => c.TableBorder.RightTopArcLine.IsUseLineTheme == isTheme))
                {
                    IsUseTopRightCornerLineTheme = isTheme;
                }
                else
                {
                    IsUseTopRightCornerLineTheme = null;
                }
            }

            #endregion

            #region 枠右上のタイプ

            {
                var type = tbList[0].TableBorder.RightTopArcLine.LineType;
                if (tbList.All(c => c.TableBorder.RightTopArcLine.LineType == type))
                {
                    TopRightCornerLineType = type;
                }
                else
                {
                    TopRightCornerLineType = Domain.Model.LineType.None;
                }

                // Relies on TopRightCornerLineBrush already holding the agreed colour or null.
                IsSetTopRightCornerLine = !(TopRightCornerLineType == Domain.Model.LineType.None) && TopRightCornerLineBrush is not null;
            }

            #endregion

            #region 枠右下の色

            {
                // RightBottomArcLine feeds the BottomRightCorner* properties.
                var brush = (Brush)tbList[0].TableBorder.RightBottomArcLine.LineBrush;
                if (tbList.All(c => IsBrushEquals(c.TableBorder.RightBottomArcLine.LineBrush as SolidColorBrush,
                       brush as SolidColorBrush)))
                {
                    BottomRightCornerLineBrush = brush;
                }
                else
                {
                    BottomRightCornerLineBrush = null;
                }
            }

            #endregion

            #region 枠右下のテーマ

            {
                var isTheme = tbList[0].TableBorder.RightBottomArcLine.IsUseLineTheme;
                if (tbList.All(c => c.TableBorder.RightBottomArcLine.IsUseLineTheme == isTheme))
                {
                    IsUseBottomRightCornerLineTheme = isTheme;
                }
                else
                {
                    IsUseBottomRightCornerLineTheme = null;
                }
            }

            #endregion

            #region 枠右下のタイプ

            {
                var type = tbList[0].TableBorder.RightBottomArcLine.LineType;
                if (tbList.All(c => c.TableBorder.RightBottomArcLine.LineType == type))
                {
                    BottomRightCornerLineType = type;
                }
                else
                {
                    BottomRightCornerLineType = Domain.Model.LineType.None;
                }

                // Same rule as the other corners: the type must agree and not be None, and the
                // brush must be non-null.
                IsSetBottomRightCornerLine = !(BottomRightCornerLineType == Domain.Model.LineType.None) && BottomRightCornerLineBrush is not null;
            }

            #endregion

            #region 枠左下の色

            {
                // LeftBottomArcLine feeds the BottomLeftCorner* properties. This is the last
                // corner block.
                var brush = (Brush)tbList[0].TableBorder.LeftBottomArcLine.LineBrush;
                if (tbList.All(c => IsBrushEquals(c.TableBorder.LeftBottomArcLine.LineBrush as SolidColorBrush,
                       brush as SolidColorBrush)))
                {
                    BottomLeftCornerLineBrush = brush;
                }
                else
                {
                    BottomLeftCornerLineBrush = null;
                }
            }

            #endregion

            #region 枠左下のテーマ

            {
                var isTheme = tbList[0].TableBorder.LeftBottomArcLine.IsUseLineTheme;
                if (tbList.All(c => c.TableBorder.LeftBottomArcLine.IsUseLineTheme == isTheme))
                {
                    IsUseBottomLeftCornerLineTheme = isTheme;
                }
                else
                {
                    IsUseBottomLeftCornerLineTheme = null;
                }
            }

            #endregion

            #region 枠左下のタイプ

            {
                var type = tbList[0].TableBorder.LeftBottomArcLine.LineType;
                if (tbList.All(c => c.TableBorder.LeftBottomArcLine.LineType == type))
                {
                    BottomLeftCornerLineType = type;
                }
                else
                {
                    BottomLeftCornerLineType = Domain.Model.LineType.None;
                }

                // Uses BottomLeftCornerLineBrush, which was set from LeftBottomArcLine above.
                IsSetBottomLeftCornerLine = !(BottomLeftCornerLineType == Domain.Model.LineType.None) && BottomLeftCornerLineBrush is not null;
            }

            #endregion

            #region 列位置線の色

            {
                // VerticalLine maps to the VerticalLine* properties and is the last of the twelve
                // lines handled here.
                var brush = (Brush)tbList[0].TableBorder.VerticalLine.LineBrush;
                if (tbList.All(c => IsBrushEquals(c.TableBorder.VerticalLine.LineBrush as SolidColorBrush,
                       brush as SolidColorBrush)))
                {
                    VerticalLineBrush = brush;
                }
                else
                {
                    VerticalLineBrush = null;
                }
            }

            #endregion

            #region 列位置線のテーマ

            {
                var isTheme = tbList[0].TableBorder.VerticalLine.IsUseLineTheme;
                if (tbList.All(c => c.TableBorder.VerticalLine.IsUseLineTheme == isTheme))
                {
                    IsUseVerticalLineTheme = isTheme;
                }
                else
                {
                    IsUseVerticalLineTheme = null;
                }
            }

            #endregion

            #region 列位置線のタイプ

            {
                var type = tbList[0].TableBorder.VerticalLine.LineType;
                if (tbList.All(c => c.TableBorder.VerticalLine.LineType == type))
                {
                    VerticalLineType = type;
                }
                else
                {
                    VerticalLineType = Domain.Model.LineType.None;
                }

                // The last IsSet flag. Like the others, it stays false for any line whose colour
                // could not be shown as one shared value.
                IsSetVerticalLine = !(VerticalLineType == Domain.Model.LineType.None) && VerticalLineBrush is not null;
            }

            #endregion

            #endregion
        }
    }
}
