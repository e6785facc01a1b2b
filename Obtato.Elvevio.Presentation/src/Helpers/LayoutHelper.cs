/*
 * Collects the body controls of a layout, leaving out headers and footers. GetControlsAll chooses
 * the source by layout kind: a tile layout's own controls, or a section layout's first page plus
 * its rest page when that page is enabled. GetControlsAllWithRecursive extends that list with the
 * controls held in left-align panels and in table header, footer and item cells. It expands only
 * one level, so panels nested inside those containers are not opened further.
 */
using System;
using System.Linq;
using Obtato.Elvevio.Domain.Model;

namespace Obtato.Elvevio.Presentation.Helpers
{
    /// <summary>
    /// レイアウト処理でよく使用される再利用性があり使い勝手のいい処理を集めたくらすです。
    /// </summary>
    public static class LayoutHelper
    {
        /// <summary>
        /// ヘッダーやフッターは考慮せず、Body部分のコントロールを取得します。
        /// セクションレイアウトの場合は、1ページのすべてが対象になるから、1ページ目と2ページ目の宇数クテンすべてのコントロールを取得します。
        /// </summary>
        /// <param name="layout">取得先のコントロールが格納されているレイアウトです。</param>
        /// <returns>ヘッダーやフッターは考慮せず、Body部分のコントロールです。</returns>
        /// <exception cref="ArgumentException">layout にタイル形式でもセクション形式ではないレイアウトが指定された</exception>
        public static System.Collections.Generic.List<ILayoutControl> GetControlsAll(this ILayout layout)
        {
            if (layout is TileLayout)
            {
                // A tile layout has a single control collection, so it is copied as is.
                return layout.Controls.ToList();
            }
            else if (layout is SectionLayout)
            {
                // The rest page is included only when enabled. Union drops any control that
                // appears on both pages.
                if (((SectionLayout)layout).RestPage.IsEnable)
                {
                    return ((SectionLayout)layout).FirstPage.Controls.Union(((SectionLayout)layout).RestPage.Controls).ToList();
                }
                else
                {
                    return ((SectionLayout)layout).FirstPage.Controls.ToList();
                }
            }
            else
            {
                // Any layout that is neither tile nor section is rejected, with no message.
                throw new ArgumentException();
            }
        }

        /// <summary>
        /// セクションレイアウト、タイルレイアウトに格納されている、ヘッダーやフッターは考慮せず、Body部分のコントロールを取得します。
        /// セクションレイアウトの場合は、1ページのすべてが対象になるから、1ページ目と2ページ目の宇数クテンすべてのコントロールを取得します。<br />
        /// 左寄せパネルやテーブルに格納されているコントロールもコントロール一覧に格納します。
        /// </summary>
        /// <param name="layout">取得先のコントロールが格納されているレイアウトです。</param>
        /// <returns>ヘッダーやフッターは考慮せず、Body部分のコントロールです。</returns>
        public static System.Collections.Generic.List<ILayoutControl> GetControlsAllWithRecursive(this ILayout layout)
        {
            var controls = layout.GetControlsAll();
            // Only direct children of top-level LeftAlignPanels are added, and nested containers
            // among them are not expanded.
            var l = controls.OfType<LeftAlignPanel>().SelectMany(l => l.Controls, (l, c) => c);
            // Cells with a null Control are empty and skipped. HeaderRow and ItemRow are read
            // without a null check, while FooterRow is optional.
            var th = controls.OfType<TablePanel>().SelectMany(t => t.HeaderRow.Cells, (t, c) => new { t, c })
                                            .Where(a => a.c.Control != null)
                                            .Select(a => a.c.Control);
            var tf = controls.OfType<TablePanel>().Where(t => t.FooterRow != null)
                                            .SelectMany(t => t.FooterRow.Cells, (t, c) => new { t, c })
                                            .Where(a => a.c.Control != null)
                                            .Select(a => a.c.Control);
            var ti = controls.OfType<TablePanel>()
                                            .SelectMany(t => t.ItemRow.Cells, (t, c) => new { t, c })
                                            .Where(a => a.c.Control != null)
                                            .Select(a => a.c.Control);

            // Union removes duplicates and keeps first-seen order: top-level controls first, then
            // panel contents, header, footer and item cells.
            return controls.Union(l).Union(th).Union(tf).Union(ti).ToList();
        }
    }
}
