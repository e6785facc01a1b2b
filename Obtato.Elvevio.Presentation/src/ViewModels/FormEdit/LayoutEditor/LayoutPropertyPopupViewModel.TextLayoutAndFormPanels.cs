/*
 * Fills the layout property popup's panels from the current selection. For text style, layout,
 * image and form settings, each Set method first sets an IsUse flag and returns early when it is
 * false, so that panel's properties keep their previous values. When the panel applies, it shows
 * values shared by every selected control and null where they differ. Form-level panels show only
 * when nothing is selected, and they read from the first entry of ParentContent.Pages. The
 * remaining helpers refresh table layouts on the current page or across the whole form, and sync
 * table row counts or footer rows for selected tables.
 */
#region namespace

using System.Linq;
using System.Windows;
using System.Windows.Markup;
using System.Windows.Media;
using Obtato.Elvevio.Domain.Model;
using Obtato.Elvevio.Presentation.Helpers;
using Obtato.Elvevio.Presentation.Properties;
using Obtato.Elvevio.Presentation.ViewModels.FormEdit.Common;
using Obtato.Elvevio.Presentation.ViewModels.FormEdit.Common.UIComponents;
using ILayout = Obtato.Elvevio.Presentation.ViewModels.FormEdit.Common.UIComponents.ILayout;
#endregion

// ReSharper disable once CheckNamespace
namespace Obtato.Elvevio.Presentation.ViewModels.FormEdit.LayoutEditor
{
    // XAMLで使うためパブリッククラスにしている
    /// <summary>レイアウトプロパティポップアップ</summary>
    public partial class LayoutPropertyPopupViewModel : ChildViewModelBase
    {
        /// <summary>テキストパネルを設定する</summary>
        private void SetTextPanel()
        {
            // テキストスタイルが共通かどうか検査し設定する
            IsUseTextStyle = SelectedControls.Any() && SelectedControls.All(c => c is ITextStyle) &&
                             SelectedControls.OfType<ITextStyle>().All(c => c.IsUseTextStyle);
            // When the panel is not used, the early return leaves FontFamily, FontSize and the
            // other text properties as they were, so the caller must rely on IsUseTextStyle rather
            // than on those values.
            if (!IsUseTextStyle)
            {
                return;
            }

            // IsUseTextStyle already required at least one selected control and that every one is
            // ITextStyle, so this list is non-empty and holds every selection, which makes
            // controls[0] safe.
            var controls = SelectedControls.OfType<ITextStyle>().ToList();

            // 共通フォントの種類を設定する
            var fontFamily = controls[0].FontFamily;
            // Fonts are compared by their Source string, not by object identity, so two separately
            // created families both named "Arial" still count as shared.
            if (controls.All(c => c.FontFamily.Source == fontFamily.Source))
            {
                FontFamily = fontFamily;
            }
            else
            {
                // Null marks a mixed value across the selection; each text property below follows
                // the same pattern of taking the first control's value and keeping it only if all
                // others match.
                FontFamily = null;
            }

            // 共通フォントサイズを設定する
            var fontSize = controls[0].FontSize;
            if (controls.All(c => c.FontSize == fontSize))
            {
                FontSize = fontSize;
            }
            else
            {
                FontSize = null;
            }

            // 共通フォントの太字を設定する
            var isBold = controls[0].IsBold;
            if (controls.All(c => c.IsBold == isBold))
            {
                IsBold = isBold;
            }
            else
            {
                IsBold = null;
            }

            // 共通フォントの斜体を設定する
            var isItalic = controls[0].IsItalic;
            if (controls.All(c => c.IsItalic == isItalic))
            {
                IsItalic = isItalic;
            }
            else
            {
                IsItalic = null;
            }

            // 共通フォントの下線を設定する
            var isUnderline = controls[0].IsUnderline;
            if (controls.All(c => c.IsUnderline == isUnderline))
            {
                IsUnderline = isUnderline;
            }
            else
            {
                IsUnderline = null;
            }


            // 共通テキスト横位置の位置揃えを設定する
            HorizontalAlignment = Obtato.Elvevio.Domain.Model.HorizontalAlignment.Left;
            var horizontalAlignment = controls[0].HorizontalAlignment;
            // Alignment values are compared as enum values, so two controls set to Left and Right
            // give null.
            if (controls.All(c => c.HorizontalAlignment == horizontalAlignment))
            {
                HorizontalAlignment = horizontalAlignment;
            }
            else
            {
                HorizontalAlignment = null;
            }

            // 共通テキスト縦位置の位置揃えを設定する
            VerticalAlignment = Obtato.Elvevio.Domain.Model.VerticalAlignment.Top;
            var verticalAlignment = controls[0].VerticalAlignment;
            if (controls.All(c => c.VerticalAlignment == verticalAlignment))
            {
                VerticalAlignment = verticalAlignment;
            }
            else
            {
                VerticalAlignment = null;
            }

            // 共通文字色を設定する
            var foreground = controls[0].Foreground;
            // Both brushes pass through an "as SolidColorBrush" cast, so any non-solid brush
            // reaches IsBrushEquals as null, and the outcome for gradients or images depends on
            // how that helper treats null.
            if (controls.All(c => IsBrushEquals(c.Foreground as SolidColorBrush, foreground as SolidColorBrush)))
            {
                Foreground = foreground;
            }
            else
            {
                Foreground = null;
            }

            // 共通フォントテーマを使用するかどうかを設定する
            var isUseFontTheme = controls[0].IsUseFontTheme;
            if (controls.All(c => c.IsUseFontTheme == isUseFontTheme))
            {
                IsUseFontTheme = isUseFontTheme;
            }
            else
            {
                IsUseFontTheme = null;
            }
        }

        /// <summary>レイアウトを設定する</summary>
        private void SetLayout()
        {
            // レイアウトが共通かどうか検査し設定する
            IsUseLayout = SelectedControls.Any() && SelectedControls.All(c => c is ILayout) &&
                          SelectedControls.OfType<ILayout>().All(c => c.IsUseLayout);
            // Layout needs every selected control to be ILayout and to opt in through IsUseLayout;
            // when it fails, the coordinate, height, width and page-only flags below are not
            // recomputed.
            if (!IsUseLayout)
            {
                return;
            }

            var controls = SelectedControls.OfType<ILayout>().ToList();

            // The four sub-steps each recompute their own IsUse flag from SelectedControls and are
            // independent of one another, so their order does not matter.
            SetCoordinate();

            SetHeight();

            SetWidth();

            SetPageOnly();
        }

        /// <summary>座標を設定する</summary>
        private void SetCoordinate()
        {
            // 座標が共通かどうか検査し設定する
            IsUseCoordinate = SelectedControls.Any() && SelectedControls.OfType<ILayout>().All(c => c.IsUseCoordinate);
            // OfType filters silently here, but because SetLayout has already confirmed that every
            // selected control is ILayout, the check covers the whole selection.
            if (!IsUseCoordinate)
            {
                return;
            }

            var controls = SelectedControls.OfType<ILayout>().ToList();

            // 共通X座標を設定する
            var x = controls[0].X;
            // X and Y are judged separately, so controls at (10, 20) and (10, 30) show X = 10 and
            // Y = null.
            if (controls.All(c => c.X == x))
            {
                X = x;
            }
            else
            {
                X = null;
            }

            // 共通Y座標を設定する
            var y = controls[0].Y;
            if (controls.All(c => c.Y == y))
            {
                Y = y;
            }
            else
            {
                Y = null;
            }
        }

        /// <summary>高さを設定する</summary>
        private void SetHeight()
        {
            // 高さが共通かどうか検査し設定する
            IsUseHeight = SelectedControls.Any() && SelectedControls.OfType<ILayout>().All(c => c.IsUseHeight);
            if (!IsUseHeight)
            {
                return;
            }

            var controls = SelectedControls.OfType<ILayout>().ToList();

            // 共通高さを設定する
            var height = controls[0].Height;
            // Heights must match exactly for a shared value to be shown.
            if (controls.All(c => c.Height == height))
            {
                Height = height;
            }
            else
            {
                Height = null;
            }
        }

        /// <summary>幅を設定する</summary>
        private void SetWidth()
        {
            // 幅が共通かどうか検査し設定する
            IsUseWidth = SelectedControls.Any() && SelectedControls.OfType<ILayout>().All(c => c.IsUseWidth);
            if (!IsUseWidth)
            {
                return;
            }

            var controls = SelectedControls.OfType<ILayout>().ToList();

            // 共通幅を設定する
            var width = controls[0].Width;
            if (controls.All(c => c.Width == width))
            {
                Width = width;
            }
            else
            {
                Width = null;
            }
        }

        /// <summary>ページ点のみを設定する</summary>
        private void SetPageOnly()
        {
            // 配置ページで共通かどうか検査し設定する
            IsUsePageOnly = SelectedControls.Any() && SelectedControls.OfType<ILayout>().All(c => c.IsUsePageOnly) &&
                            ParentContent.Layout is SectionLayout;
            // Beyond the controls opting in, first- and last-page options only apply when the
            // parent content's Layout is a SectionLayout.
            if (!IsUsePageOnly)
            {
                return;
            }

            var controls = SelectedControls.OfType<ILayout>().ToList();

            IsFirstPageOnly = null;
            var isFirstPageOnly = controls[0].IsFirstPageOnly;
            // The first-page and last-page flags are compared independently, so one can be shared
            // while the other is mixed.
            if (controls.All(c => c.IsFirstPageOnly == isFirstPageOnly))
            {
                IsFirstPageOnly = isFirstPageOnly;
            }
            else
            {
                IsFirstPageOnly = null;
            }

            IsLastPageOnly = null;
            var isLastPageOnly = controls[0].IsLastPageOnly;
            if (controls.All(c => c.IsLastPageOnly == isLastPageOnly))
            {
                IsLastPageOnly = isLastPageOnly;
            }
            else
            {
                IsLastPageOnly = null;
            }
        }

        /// <summary>イメージパネルを設定する</summary>
        private void SetImagePanel()
        {
            // フォーム以下に要素が1以上存在し、イメージが共通かどうか検査して設定する
            IsUseImage = SelectedControls.Any() && SelectedControls.All(c => c is IImage);
            // Unlike text and layout, the image panel has no per-control opt-in flag; it only
            // requires a non-empty selection made entirely of IImage controls.
            if (!IsUseImage)
            {
                return;
            }

            var controls = SelectedControls.OfType<IImage>().ToList();

            var imageId = controls[0].Id;
            // Images are matched by Id, so the panel shows an ImageId only when every selected
            // image refers to the same one.
            if (controls.All(c => c.Id == imageId))
            {
                ImageId = imageId;
            }
            else
            {
                ImageId = null;
            }
        }

        /// <summary>フォームパネルを設定する</summary>
        private void SetFormPanel()
        {
            // フォーム以下に要素が0存在するかどうか検査して設定する
            IsUseForm = !SelectedControls.Any();
            // The form panel is for editing the form itself, so it applies only when no control is
            // selected.
            if (!IsUseForm)
            {
                return;
            }

            // Page size, height and width come from the first page alone, without comparing the
            // other pages, so Pages must hold at least one page.
            var items = ParentContent.Pages;

            // フォーム供給かどうかを設定する
            IsSupplyForm = (ParentContent as LayoutViewModel).IsSupplyForm;

            // フォームサイズを設定する
            PageSize = items[0].PageSize;

            // ページ高さを設定する
            PageHeight = items[0].PageHeight;

            // ページ幅を設定する
            PageWidth = items[0].PageWidth;

            // The section and tile panels are evaluated after the page values, and each re-checks
            // the empty selection together with its own page type.
            SetSection();

            SetTile();
        }

        /// <summary>セクションを設定する</summary>
        private void SetSection()
        {
            // フォーム以下の要素が全てセクションで共通かどうか検査し設定する
            IsUseSection = !SelectedControls.Any() && ParentContent.Pages.All(c => c is IFormSection);
            // All returns true on an empty Pages list, so items[0] below relies on the form having
            // at least one page.
            if (!IsUseSection)
            {
                return;
            }

            var items = ParentContent.Pages.OfType<IFormSection>().ToList();

            var viewModel = (ParentContent as LayoutViewModel);

            // セクション行を設定する
            IsUseRestPage = viewModel.IsUseRestPage;
            // IsUseRestPage is read from the LayoutViewModel, while SectionCount is taken from the
            // first section page only.
            SectionCount = items[0].SectionCount;
        }

        /// <summary>タイルを設定する</summary>
        private void SetTile()
        {
            // フォーム以下の要素が全てタイルで共通かどうか検査し設定する
            IsUseTile = !SelectedControls.Any() && ParentContent.Pages.All(c => c is ITile);
            if (!IsUseTile)
            {
                return;
            }

            // Margins and column and row counts are read from the first tile page; the other pages
            // are not compared.
            var items = ParentContent.Pages.OfType<ITile>().ToList();

            // 上下余白を設定する
            TopBottomMargin = items[0].TopBottomMargin;

            // 左右余白を設定する
            RightLeftMargin = items[0].RightLeftMargin;


            // タイル列を設定する
            ColumnCount = items[0].ColumnCount;

            // タイル行を設定する
            RowCount = items[0].RowCount;
        }

        /// <summary>文字数制限の範囲外エラーメッセージを取得する</summary>
        /// <param name="name">文言項目名</param>
        /// <param name="min">文字数制限下限値</param>
        /// <param name="max">文字数制限上限値</param>
        private static string GetRangeErrorMessage(string name, string min, string max)
        {
            // The resource format receives name, min and max in that order, so for example
            // "Title", "1" and "20" fill its three placeholders.
            return string.Format(Resources.Message004_M027, name, min, max);
        }

        /// <summary>ページ上のテーブルレイアウトを更新する</summary>
        private void UpdateTableLayoutInPage()
        {
            // Delegates to the overload with refreshLayout set to false, so only a non-full
            // refresh is requested.
            UpdateTableLayoutInPage(false);
        }

        /// <summary>ページ上のテーブルレイアウトを更新する</summary>
        private void UpdateTableLayoutInPage(bool refreshLayout)
        {
            var viewModel = (ParentContent as LayoutViewModel);

            // Returns without changes when ParentContent is not a LayoutViewModel, so there is no
            // table to update.
            if (viewModel == null)
            {
                return;
            }

            // Only tables placed directly on the current page are refreshed, and the class's
            // isExpand state is passed through together with refreshLayout.
            var tables = viewModel.CurrentPage.Controls.OfType<TableViewModel>();
            foreach (var table in tables)
            {
                // Each table on the page is updated separately, so refreshLayout and isExpand
                // apply to every table alike.
                table.UpdateLayout(refreshLayout, isExpand);
            }
        }

        /// <summary>フォームレイアウトを更新する</summary>
        private void UpdateTableLayoutInForm()
        {
            var viewModel = (ParentContent as LayoutViewModel);

            // Same guard as the page-level update; a non-LayoutViewModel parent makes this a
            // no-op.
            if (viewModel == null)
            {
                return;
            }

            // Unlike the page-level update, this walks the form's child controls through
            // GetChildControls and always requests a full layout refresh.
            var tables = viewModel.GetChildControls().OfType<TableViewModel>();
            foreach (var table in tables)
            {
                // 全体レイアウト更新
                table.UpdateLayout(true);
            }
        }

        /// <summary>テーブルアイテムの行数を自動調整する</summary>
        private void SyncTableItemRowCount()
        {
            // 選択されている要素を走査する。
            foreach (var control in SelectedControls)
            {
                // The table is reset for each control, so controls that are neither a table nor
                // table content leave it null and are skipped.
                TableViewModel table = null;

                if (control is TableContentViewModel)
                {
                    // 単一のテーブル内容要素
                    table = ((TableContentViewModel)control).Table;
                }

                // A table can be reached either through a selected content element or by selecting
                // the table itself; both lead to the same sync call.
                if (control is TableViewModel)
                {
                    // 単一のテーブル要素
                    table = (TableViewModel)control;
                }

                // If several contents of one table are selected, that table is synced once per
                // selected content.
                table?.SyncItemRowCount();
            }
        }

        /// <summary>テーブルアイテムを同期合わせする</summary>
        private void SyncTableItemFooterRow()
        {
            // 選択されている要素を走査する。
            foreach (var control in SelectedControls)
            {
                TableViewModel table = null;

                if (control is TableContentViewModel)
                {
                    // 単一のテーブル内容要素
                    table = ((TableContentViewModel)control).Table;
                }

                if (control is TableViewModel)
                {
                    // 単一のテーブル要素
                    table = (TableViewModel)control;
                }

                // Unlike the row-count sync, this syncs only the first table found.
                if (table != null)
                {
                    table.SyncItemFooterRow();
                    // Returning here stops the loop, so footer rows are synced for a single table
                    // even when several are selected.
                    return;
                }
            }
        }
    }
}
