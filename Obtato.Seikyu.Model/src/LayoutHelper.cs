/*
 * Flattens a layout into its controls: GetControlsAll reads a layout's top-level controls, and
 * GetControlsAllWithRecursive adds controls held one level down inside LeftAlignPanel and
 * TablePanel cells. Union removes duplicates by default equality and keeps first-seen order.
 */
using System;
using System.Collections.Generic;
using System.Linq;

namespace Obtato.Seikyu.Model
{
    /// <summary>制御メソッドへ処理を橋渡しする。</summary>
    public static class LayoutHelper
    {
        /// <summary>レイアウトが持つ全帳票項目を展開、取得</summary>
        /// <param name="layout">取得したいレイアウト</param>
        /// <returns>すべて展開したレイアウトが持つすべての帳票項目</returns>
        public static List<LayoutControlBase> GetControlsAll(this LayoutBase layout)
        {
            // TileLayout is checked first; any layout that is neither Tile nor Section throws
            // ArgumentException.
            if (layout is TileLayout)
            {
                return ((TileLayout)layout).Controls.ToList();
            }

            if (layout is SectionLayout)
            {
                var sectLayout = (SectionLayout)layout;
                // Rest-page controls count only while RestPage is enabled; Union puts first-page
                // controls first and drops any control present on both pages.
                if (sectLayout.RestPage.IsEnable)
                {
                    return sectLayout.FirstPage.Controls.Union(sectLayout.RestPage.Controls).ToList();
                }
                else
                {
                    return sectLayout.FirstPage.Controls.ToList();
                }
            }

            throw new ArgumentException(null, "layout");
        }

        /// <summary>レイアウトが持つ全帳票項目を再起用で展開、取得</summary>
        /// <param name="layout">取得したいレイアウト</param>
        /// <returns>すべて展開したレイアウトが持つすべての帳票項目</returns>
        public static List<LayoutControlBase> GetControlsAllWithRecursive(this LayoutBase layout)
        {
            var childControls = GetControlsAll(layout);
            var leftAlignTexts = childControls
                .OfType<LeftAlignPanel>()
                .SelectMany(l => l.Controls, (l, c) => c);

            // Cells with no Control are skipped, so a header of three cells with one empty adds
            // two controls.
            var headerItemTexts = childControls
                .OfType<TablePanel>()
                .SelectMany(t => t.HeaderRow.Cells, (t, c) => new { t = t, c = c })
                .Where(c => c.c.Control != null)
                .Select(c => c.c.Control);

            // Footer rows may be absent, so tables without one are filtered out before their cells
            // are read.
            var footerItemTexts = childControls
                .OfType<TablePanel>()
                .Where(t => t.FooterRow != null)
                .SelectMany(t => t.FooterRow.Cells, (t, c) => new { t = t, c = c })
                .Where(c => c.c.Control != null)
                .Select(c => c.c.Control);

            var rowItemTexts = childControls
                .OfType<TablePanel>()
                .SelectMany(t => t.ItemRow.Cells, (t, c) => new { t = t, c = c })
                .Where(c => c.c.Control != null)
                .Select(c => c.c.Control);

            // Only one level is expanded: panels found here are not searched again. Order is
            // top-level, left-aligned, header, footer, then item-row controls.
            return childControls
                .Union(leftAlignTexts)
                .Union(headerItemTexts)
                .Union(footerItemTexts)
                .Union(rowItemTexts)
                .ToList();
        }
    }
}
