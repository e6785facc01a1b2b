/*
 * Pushes edits made in the layout property popup onto the selected controls: line toggles go to
 * box and table borders, and font, colour and position values go to text-style and layout
 * controls. Every handler returns at once while IsLoading is set. The same flag is raised around
 * the view model's own deferred reassignments, so those writes do not re-enter the handler.
 * Turning a line on copies the shared line brush and type into that line's fields. Turning a line
 * off is undone on the dispatcher unless the line still matches the shared settings. Range-checked
 * numbers show an error dialog and restore the old value asynchronously.
 */
using System;
using System.ComponentModel;
using System.Linq;
using System.Windows;
using System.Windows.Media;

using Obtato.Seikyu.BizLogic.DI;
using Obtato.Elvevio.Presentation.Dialog;
using Obtato.Elvevio.Presentation.Helpers;
using Obtato.Elvevio.Presentation.ViewModels.FormEdit.Common.UIComponents;
using Unity;

namespace Obtato.Elvevio.Presentation.ViewModels.FormEdit.LayoutEditor
{
    /// <summary>
    /// レイアウト プロパティ ポップアップ ViewModel
    /// </summary>
    public partial class LayoutPropertyPopupViewModel : ChildViewModelBase
    {
        #region イベント

        #region 共通プロパティ ビュー

        /// <summary>
        /// 右下角の線を引くかどうかの状態が変更されたときのイベント処理
        /// </summary>
        protected virtual void OnIsSetBottomRightCornerLineChanged()
        {
            // IsLoading is raised while the view model sets its own properties, such as the
            // deferred re-check below, so those assignments stop here instead of rewriting the
            // controls a second time.
            if (this.IsLoading)
            {
                return;
            }
            // The brush to compare or apply comes from the parent LayoutViewModel's LineTheme when
            // IsUseLineTheme is checked. Otherwise it comes from LineBrush, with black when
            // LineBrush is null.
            Brush theme;
            if (this.IsUseLineTheme.Value)
            {
                theme = (ParentContent as LayoutViewModel).LineTheme;
            }
            else
            {
                theme = this.LineBrush == null ? Brushes.Black : this.LineBrush;
            }
            if (this.IsSetBottomRightCornerLine)
            {
                this.BottomRightCornerLineBrush = theme;
                // A shared type of None would give the corner line no visible stroke, so enabling
                // it with LineType None stores Thin. Any other shared type is copied unchanged.
                this.BottomRightCornerLineType = this.LineType.Value != Domain.Model.LineType.None ? this.LineType.Value : Domain.Model.LineType.Thin;
            }
            else
            {
                // Unchecking is accepted only when the corner's brush, compared as SolidColorBrush
                // by IsBrushEquals, and its type both equal the current shared settings. For
                // example, with the shared type Thin and a corner type that differs, the box is
                // checked again and nothing is propagated.
                if (!(IsBrushEquals((theme as SolidColorBrush), (this.BottomRightCornerLineBrush as SolidColorBrush)) && this.LineType.Equals(this.BottomRightCornerLineType)))
                {
                    // The re-check is queued with BeginInvoke so that it runs after the current
                    // property change has finished. IsLoading wraps it so that this handler exits
                    // at once when the property flips back to true.
                    Application.Current.Dispatcher.BeginInvoke(new Action(() =>
                    {
                        this.IsLoading = true;
                        this.IsSetBottomRightCornerLine = true;
                        this.IsLoading = false;
                    }));
                    // Returning here leaves the controls' existing corner line untouched, because
                    // the popup state is about to be restored to checked.
                    return;
                }
                // A black brush with type None is the stored "no line" state. Enabling again later
                // overwrites both from the shared settings.
                this.BottomRightCornerLineBrush = Brushes.Black;
                this.BottomRightCornerLineType = Domain.Model.LineType.None;
            }
            // ボックス境界にも反映
            foreach (IBoxBorder control in SelectedControls.OfType<IBoxBorder>())
            {
                // Both branches above assign a non-null BottomRightCornerLineType before this
                // point, so reading its Value below is safe.
                control.BoxBorder.ButtomRightCornerLineArgs.LineBrush = this.BottomRightCornerLineBrush;
                // The control's theme flag follows the popup's flag only when the shared LineType
                // is not None. This test uses the shared type, not the corner's own type.
                control.BoxBorder.ButtomRightCornerLineArgs.IsUseLineTheme = this.LineType == Domain.Model.LineType.None ? false : this.IsUseLineTheme.Value;
                control.BoxBorder.ButtomRightCornerLineArgs.LineType = this.BottomRightCornerLineType.Value;
            }
            // 表境界にも反映
            foreach (ITableBorder control in SelectedControls.OfType<ITableBorder>())
            {
                // For tables the same corner is held in RightBottomArcLine. The values are the
                // same ones written to box borders above.
                control.TableBorder.RightBottomArcLine.LineBrush = this.BottomRightCornerLineBrush;
                control.TableBorder.RightBottomArcLine.IsUseLineTheme = this.LineType == Domain.Model.LineType.None ? false : this.IsUseLineTheme.Value;
                control.TableBorder.RightBottomArcLine.LineType = this.BottomRightCornerLineType.Value;
            }
        }

        /// <summary>
        /// 左下角の線を引くかどうかの状態が変更されたときのイベント処理
        /// </summary>
        protected virtual void OnIsSetBottomLeftCornerLineChanged()
        {
            // The bottom-left corner follows the same steps as the bottom-right handler, using its
            // own brush and type fields and the left-corner argument objects on each border.
            if (this.IsLoading)
            {
                return;
            }
            Brush theme;
            if (this.IsUseLineTheme.Value)
            {
                theme = (ParentContent as LayoutViewModel).LineTheme;
            }
            else
            {
                theme = this.LineBrush == null ? Brushes.Black : this.LineBrush;
            }
            // When checked, the corner takes the derived theme brush and the shared type, with
            // None replaced by Thin.
            if (this.IsSetBottomLeftCornerLine)
            {
                this.BottomLeftCornerLineBrush = theme;
                this.BottomLeftCornerLineType = this.LineType.Value != Domain.Model.LineType.None ? this.LineType.Value : Domain.Model.LineType.Thin;
            }
            else
            {
                // A mismatch in either brush or type between this corner and the shared settings
                // blocks the uncheck and re-checks the box asynchronously.
                if (!(IsBrushEquals((theme as SolidColorBrush), (this.BottomLeftCornerLineBrush as SolidColorBrush)) && this.LineType.Equals(this.BottomLeftCornerLineType)))
                {
                    // IsLoading is raised only inside the queued action, so the restoring
                    // assignment passes through the guard at the top without side effects.
                    Application.Current.Dispatcher.BeginInvoke(new Action(() => { this.IsLoading = true; this.IsSetBottomLeftCornerLine = true; this.IsLoading = false; }));
                    return;
                }
                this.BottomLeftCornerLineBrush = Brushes.Black;
                this.BottomLeftCornerLineType = Domain.Model.LineType.None;
            }
            // ボックス境界にも反映
            foreach (IBoxBorder control in SelectedControls.OfType<IBoxBorder>())
            {
                // Box borders store this corner in ButtomLeftCornerLineArgs. Each selected
                // IBoxBorder is updated regardless of its other line settings.
                control.BoxBorder.ButtomLeftCornerLineArgs.LineBrush = this.BottomLeftCornerLineBrush;
                control.BoxBorder.ButtomLeftCornerLineArgs.IsUseLineTheme = this.LineType == Domain.Model.LineType.None ? false : this.IsUseLineTheme.Value;
                control.BoxBorder.ButtomLeftCornerLineArgs.LineType = this.BottomLeftCornerLineType.Value;
            }
            // 表境界にも反映
            foreach (ITableBorder control in SelectedControls.OfType<ITableBorder>())
            {
                // Table borders store it in LeftBottomArcLine, with the same brush, theme flag and
                // type rules.
                control.TableBorder.LeftBottomArcLine.LineBrush = this.BottomLeftCornerLineBrush;
                control.TableBorder.LeftBottomArcLine.IsUseLineTheme = this.LineType == Domain.Model.LineType.None ? false : this.IsUseLineTheme.Value;
                control.TableBorder.LeftBottomArcLine.LineType = this.BottomLeftCornerLineType.Value;
            }
        }

        /// <summary>
        /// 縦線を引くかどうかの状態が変更されたときのイベント処理
        /// </summary>
        protected virtual void OnIsSetVerticalLineChanged()
        {
            // The vertical line goes through the same guard, theme derivation and uncheck rule as
            // the corner lines. Afterwards the page's table layout is updated as well.
            if (this.IsLoading)
            {
                return;
            }
            Brush theme;
            if (this.IsUseLineTheme.Value)
            {
                theme = (ParentContent as LayoutViewModel).LineTheme;
            }
            else
            {
                theme = this.LineBrush == null ? Brushes.Black : this.LineBrush;
            }
            if (this.IsSetVerticalLine)
            {
                // When checked, the derived brush is stored, and the type is the shared LineType
                // or Thin if that is None.
                this.VerticalLineBrush = theme;
                this.VerticalLineType = this.LineType.Value != Domain.Model.LineType.None ? this.LineType.Value : Domain.Model.LineType.Thin;
            }
            else
            {
                // Unchecking a vertical line whose brush or type no longer matches the shared
                // settings is reverted instead of applied.
                if (!(IsBrushEquals((theme as SolidColorBrush), (this.VerticalLineBrush as SolidColorBrush)) && this.LineType.Equals(this.VerticalLineType)))
                {
                    // The revert is queued rather than done inline, so it does not assign
                    // IsSetVerticalLine while that property's own change is still being handled.
                    Application.Current.Dispatcher.BeginInvoke(new Action(() => { this.IsLoading = true; this.IsSetVerticalLine = true; this.IsLoading = false; }));
                    return;
                }
                // The black brush and type None mark the vertical line as off for the propagation
                // below.
                this.VerticalLineBrush = Brushes.Black;
                this.VerticalLineType = Domain.Model.LineType.None;
            }
            // ボックス境界にも反映
            foreach (IBoxBorder control in SelectedControls.OfType<IBoxBorder>())
            {
                // Only box borders with IsUseVerticalLine set receive the vertical line. Other
                // selected boxes keep their current vertical line arguments, while every table
                // border is updated.
                if (control.BoxBorder.IsUseVerticalLine)
                {
                    control.BoxBorder.VerticalLineArgs.LineBrush = this.VerticalLineBrush;
                    control.BoxBorder.VerticalLineArgs.IsUseLineTheme = this.LineType == Domain.Model.LineType.None ? false : this.IsUseLineTheme.Value;
                    control.BoxBorder.VerticalLineArgs.LineType = this.VerticalLineType.Value;
                }
            }
            // 表境界にも反映
            foreach (ITableBorder control in SelectedControls.OfType<ITableBorder>())
            {
                // After the table borders change, UpdateTableLayoutInPage runs so that the page's
                // computed table values include the new vertical line.
                control.TableBorder.VerticalLine.LineBrush = this.VerticalLineBrush;
                control.TableBorder.VerticalLine.IsUseLineTheme = this.LineType == Domain.Model.LineType.None ? false : this.IsUseLineTheme.Value;
                control.TableBorder.VerticalLine.LineType = this.VerticalLineType.Value;
            }
            // 表の場合はページ内の表の計算値に反映
            UpdateTableLayoutInPage();
        }

        /// <summary>
        /// 見出し下線を引くかどうかの状態が変更されたときのイベント処理
        /// </summary>
        protected virtual void OnIsSetHeaderBottomLineChanged()
        {
            // The header bottom line applies only to table borders. The guard, brush derivation
            // and uncheck rule match the other line handlers.
            if (this.IsLoading)
            {
                return;
            }
            Brush theme;
            if (this.IsUseLineTheme.Value)
            {
                theme = (ParentContent as LayoutViewModel).LineTheme;
            }
            else
            {
                theme = this.LineBrush == null ? Brushes.Black : this.LineBrush;
            }
            // With the shared type None, checking the box gives HeaderBottomLineType the value
            // Thin. Otherwise the shared type is copied.
            if (this.IsSetHeaderBottomLine)
            {
                this.HeaderBottomLineBrush = theme;
                this.HeaderBottomLineType = this.LineType.Value != Domain.Model.LineType.None ? this.LineType.Value : Domain.Model.LineType.Thin;
            }
            else
            {
                // The uncheck is allowed only when the header line already equals the shared brush
                // and type. Otherwise the check is restored on the dispatcher.
                if (!(IsBrushEquals((theme as SolidColorBrush), (this.HeaderBottomLineBrush as SolidColorBrush)) && this.LineType.Equals(this.HeaderBottomLineType)))
                {
                    Application.Current.Dispatcher.BeginInvoke(new Action(() => { this.IsLoading = true; this.IsSetHeaderBottomLine = true; this.IsLoading = false; }));
                    return;
                }
                this.HeaderBottomLineBrush = Brushes.Black;
                this.HeaderBottomLineType = Domain.Model.LineType.None;
            }
            // 表境界にも反映
            foreach (ITableBorder control in SelectedControls.OfType<ITableBorder>())
            {
                // Box borders are not touched here; only selected ITableBorder controls get the
                // header line. The table layout is then recalculated.
                control.TableBorder.HeaderBottomLine.LineBrush = this.HeaderBottomLineBrush;
                control.TableBorder.HeaderBottomLine.IsUseLineTheme = this.LineType == Domain.Model.LineType.None ? false : this.IsUseLineTheme.Value;
                control.TableBorder.HeaderBottomLine.LineType = this.HeaderBottomLineType.Value;
            }
            // 表の場合はページ内の表の計算値に反映
            UpdateTableLayoutInPage();
        }

        /// <summary>
        /// 日付け毎線を引くかどうかの状態が変更されたときのイベント処理
        /// </summary>
        protected virtual void OnIsSetItemHorizontalLineChanged()
        {
            // The per-item horizontal line follows the same sequence as the header line, and only
            // table borders are affected.
            if (this.IsLoading)
            {
                return;
            }
            Brush theme;
            if (this.IsUseLineTheme.Value)
            {
                theme = (ParentContent as LayoutViewModel).LineTheme;
            }
            else
            {
                theme = this.LineBrush == null ? Brushes.Black : this.LineBrush;
            }
            if (this.IsSetItemHorizontalLine)
            {
                this.ItemHorizontalLineBrush = theme;
                this.ItemHorizontalLineType = this.LineType.Value != Domain.Model.LineType.None ? this.LineType.Value : Domain.Model.LineType.Thin;
            }
            else
            {
                // If the item line's brush or type differs from the shared settings, the box is
                // re-checked asynchronously and the method returns before any table is updated.
                if (!(IsBrushEquals((theme as SolidColorBrush), (this.ItemHorizontalLineBrush as SolidColorBrush)) && this.LineType.Equals(this.ItemHorizontalLineType)))
                {
                    Application.Current.Dispatcher.BeginInvoke(new Action(() => { this.IsLoading = true; this.IsSetItemHorizontalLine = true; this.IsLoading = false; }));
                    return;
                }
                this.ItemHorizontalLineBrush = Brushes.Black;
                this.ItemHorizontalLineType = Domain.Model.LineType.None;
            }
            // 表境界にも反映
            foreach (ITableBorder control in SelectedControls.OfType<ITableBorder>())
            {
                // Each selected table receives the item line's brush and type, and its theme flag
                // is cleared when the shared LineType is None.
                control.TableBorder.ItemHorizontalLine.LineBrush = this.ItemHorizontalLineBrush;
                control.TableBorder.ItemHorizontalLine.IsUseLineTheme = this.LineType == Domain.Model.LineType.None ? false : this.IsUseLineTheme.Value;
                control.TableBorder.ItemHorizontalLine.LineType = this.ItemHorizontalLineType.Value;
            }
            // 表の場合はページ内の表の計算値に反映
            UpdateTableLayoutInPage();
        }

        /// <summary>
        /// フッター上線を引くかどうかの状態が変更されたときのイベント処理
        /// </summary>
        protected virtual void OnIsSetFooterTopLineChanged()
        {
            // The footer top line follows the same sequence and ends with a table layout
            // recalculation.
            if (this.IsLoading)
            {
                return;
            }
            Brush theme;
            if (this.IsUseLineTheme.Value)
            {
                theme = (ParentContent as LayoutViewModel).LineTheme;
            }
            else
            {
                theme = this.LineBrush == null ? Brushes.Black : this.LineBrush;
            }
            if (this.IsSetFooterTopLine)
            {
                this.FooterTopLineBrush = theme;
                this.FooterTopLineType = this.LineType.Value != Domain.Model.LineType.None ? this.LineType.Value : Domain.Model.LineType.Thin;
            }
            else
            {
                // Turning the footer line off succeeds only when its brush and type still match
                // the shared values. Otherwise the check box returns to checked.
                if (!(IsBrushEquals((theme as SolidColorBrush), (this.FooterTopLineBrush as SolidColorBrush)) && this.LineType.Equals(this.FooterTopLineType)))
                {
                    Application.Current.Dispatcher.BeginInvoke(new Action(() => { this.IsLoading = true; this.IsSetFooterTopLine = true; this.IsLoading = false; }));
                    return;
                }
                this.FooterTopLineBrush = Brushes.Black;
                this.FooterTopLineType = Domain.Model.LineType.None;
            }
            // 表境界にも反映
            foreach (ITableBorder control in SelectedControls.OfType<ITableBorder>())
            {
                // Only selected ITableBorder controls get the footer line. Controls that are not
                // tables are skipped by OfType.
                control.TableBorder.FooterTopLine.LineBrush = this.FooterTopLineBrush;
                control.TableBorder.FooterTopLine.IsUseLineTheme = this.LineType == Domain.Model.LineType.None ? false : this.IsUseLineTheme.Value;
                control.TableBorder.FooterTopLine.LineType = this.FooterTopLineType.Value;
            }
            // 表の場合はページ内の表の計算値に反映
            UpdateTableLayoutInPage();
        }

        #endregion

        #region 文字スタイル プロパティ ビュー

        /// <summary>
        /// フォント名が変更された時のイベント処理
        /// </summary>
        protected virtual void OnFontFamilyChanged()
        {
            // The font name is copied to every selected ITextStyle control. Controls without that
            // interface are skipped, and with an empty selection nothing happens.
            if (this.IsLoading)
            {
                return;
            }
            foreach (ITextStyle control in SelectedControls.OfType<ITextStyle>())
            {
                control.FontFamily = this.FontFamily;

            }
        }

        /// <summary>
        /// 文字サイズが変更された時のイベント処理
        /// </summary>
        /// <remarks>変更を反映する前に入力チェックを行う</remarks>
        protected virtual void OnFontSizeChanging(double? oldValue, double? newValue)
        {
            // This runs before FontSize is committed, so the new value can be rejected and
            // oldValue put back.
            if (this.IsLoading)
            {
                return;
            }
            // 数値チェック
            if (!newValue.HasValue || newValue.Value < 1 || newValue.Value > 399.9)
            {
                // Valid sizes are 1 to 399.9 inclusive. Null, 0.5 and 400 are rejected, and 1 and
                // 399.9 pass. The dialog service is resolved from the Unity container at each
                // failure.
                var dialog = UnitySingleton.Container.Resolve<IDialogService>();
                dialog.Show(GetMainWindow(), GetRangeErrorMessage("サイズ","1","399.9"), MessageBoxButton.OK, MessageBoxImage.Error);
                // バインディング抑止
                Application.Current.Dispatcher.BeginInvoke(new Action(() =>
                {
                    this.IsLoading = true;
                    // The old size is restored on the dispatcher with IsLoading raised, so this
                    // handler does not validate the restoring assignment and the controls keep
                    // their previous size.
                    this.FontSize = oldValue;
                    this.IsLoading = false;
                }));
                return;
            }
            // 反映
            foreach (ITextStyle control in SelectedControls.OfType<ITextStyle>())
            {
                // Reading Value is safe here because the null case was rejected above.
                control.FontSize = newValue.Value;
            }
        }

        /// <summary>
        /// 「B」の有効/無効状態が変更された時のイベント処理
        /// </summary>
        protected virtual void OnIsBoldChanged()
        {
            // The bold state is copied as a plain bool, so IsBold is expected to hold a value when
            // this runs.
            if (this.IsLoading)
            {
                return;
            }
            foreach (ITextStyle control in SelectedControls.OfType<ITextStyle>())
            {
                control.IsBold = this.IsBold.Value;
            }
        }

        /// <summary>
        /// 「I」の有効/無効状態が変更された時のイベント処理
        /// </summary>
        protected virtual void OnIsItalicChanged()
        {
            // The italic state is copied to every selected text-style control, in the same way as
            // bold.
            if (this.IsLoading)
            {
                return;
            }
            foreach (ITextStyle control in SelectedControls.OfType<ITextStyle>())
            {
                control.IsItalic = this.IsItalic.Value;
            }
        }

        /// <summary>
        /// 「U」の有効/無効状態が変更された時のイベント処理
        /// </summary>
        protected virtual void OnIsUnderlineChanged()
        {
            // The underline state is copied to every selected text-style control. Its Value is
            // read once per control.
            if (this.IsLoading)
            {
                return;
            }
            foreach (ITextStyle control in SelectedControls.OfType<ITextStyle>())
            {
                control.IsUnderline = this.IsUnderline.Value;
            }
        }

        /// <summary>
        /// 横方向の配置が変更された時のイベント処理
        /// </summary>
        protected virtual void OnHorizontalAlignmentChanged()
        {
            // The horizontal alignment's Value is assigned to each selected ITextStyle control.
            if (this.IsLoading)
            {
                return;
            }
            foreach (ITextStyle control in SelectedControls.OfType<ITextStyle>())
            {
                control.HorizontalAlignment = this.HorizontalAlignment.Value;
            }
        }

        /// <summary>
        /// 縦方向の配置が変更された時のイベント処理
        /// </summary>
        protected virtual void OnVerticalAlignmentChanged()
        {
            // The vertical alignment's Value is assigned to each selected ITextStyle control, in
            // the same way as the horizontal alignment.
            if (this.IsLoading)
            {
                return;
            }
            foreach (ITextStyle control in SelectedControls.OfType<ITextStyle>())
            {
                control.VerticalAlignment = this.VerticalAlignment.Value;
            }
        }

        /// <summary>
        /// 文字色が変更された時のイベント処理
        /// </summary>
        protected virtual void OnForegroundChanged()
        {
            // A colour picked by hand replaces the theme colour, so the theme check box is cleared
            // first. The colour is then copied to each text control.
            if (this.IsLoading)
            {
                return;
            }
            // テーマを使用するチェックを外す。
            this.IsUseFontTheme = false;

            // Each selected text-style control receives the popup's Foreground brush directly.
            foreach (ITextStyle control in SelectedControls.OfType<ITextStyle>())
            {
                control.Foreground = this.Foreground;
            }
        }

        /// <summary>
        /// テーマの色を使用するかどうかのチェック状態が変更されたときのイベント処理
        /// </summary>
        protected virtual void OnIsUseFontThemeChanged()
        {
            // When the check is turned on, the parent LayoutViewModel's FontTheme becomes both the
            // popup colour and the colour of every selected control.
            if (this.IsLoading)
            {
                return;
            }
            // テーマ色を取得する
            var theme = (ParentContent as LayoutViewModel).FontTheme;
            // チェックが有効になった場合
            if (this.IsUseFontTheme.Value)
            {
                // 文字色にテーマ色をセットする
                this.IsLoading = true;
                // IsLoading is raised around this assignment so that OnForegroundChanged returns
                // early and does not clear IsUseFontTheme immediately after it was set.
                this.Foreground = theme;
                this.IsLoading = false;
            }

            // Every selected control receives the theme flag. The foreground is overwritten only
            // when the flag is on, so unchecking leaves each control's current colour in place.
            foreach (ITextStyle control in SelectedControls.OfType<ITextStyle>())
            {
                control.IsUseFontTheme = this.IsUseFontTheme.Value;
                // 文字色にテーマ色をセットする
                if (this.IsUseFontTheme.Value)
                {
                    control.Foreground = theme;
                }
            }
        }

        #endregion

        #region 共通

        /// <summary>
        /// X(cm)の値が変更される場合のイベント処理
        /// </summary>
        /// <remarks>変更を反映する前に入力チェックを行う</remarks>
        /// <param name="oldValue">変更前　X(cm)</param>
        /// <param name="newValue">変更後　X(cm)</param>
        protected virtual void OnXChanging(double? oldValue, double? newValue)
        {
            // 関連プロパティによる値の変更中は何もしない。
            if (this.IsLoading)
            {
                // The check below works in pixels. The cm bounds are converted with
                // DoubleHelper.CmToPixcel, while the message shows the cm limits -99.99 to 99.99.
                return;
            }
            // 数値チェック
            if (!newValue.HasValue || newValue.Value < DoubleHelper.CmToPixcel(-99.99) || newValue.Value > DoubleHelper.CmToPixcel(99.99))
            {
                // A null or out-of-range X shows an error dialog. The old X is then restored
                // without being applied to any control.
                var dialog = UnitySingleton.Container.Resolve<IDialogService>();
                dialog.Show(GetMainWindow(), GetRangeErrorMessage("横座標(cm)", "-99.99", "99.99"), MessageBoxButton.OK, MessageBoxImage.Error);
                // バインディング抑止
                Application.Current.Dispatcher.BeginInvoke(new Action(() => 
                {
                    this.IsLoading = true;
                    // The deferred restore runs with IsLoading raised, so this handler skips
                    // validation for it.
                    this.X = oldValue;
                    this.IsLoading = false;
                }));

                return;
            }

            // 反映
            foreach (ILayout control in SelectedControls.OfType<ILayout>())
            {
                // A valid X is written to every selected ILayout control. All of them receive the
                // same absolute value.
                control.X = newValue.Value;
            }
        }

        /// <summary>
        /// Y(cm)の値が変更される場合のイベント処理
        /// </summary>
        /// <remarks>変更を反映する前に入力チェックを行う</remarks>
        protected virtual void OnYChanging(double? oldValue, double? newValue)
        {
            // 関連プロパティによる値の変更中は何もしない。
            if (this.IsLoading)
            {
                return;
            }
            // 数値チェック
            if (!newValue.HasValue || newValue.Value < DoubleHelper.CmToPixcel(-99.99) || newValue.Value > DoubleHelper.CmToPixcel(99.99))
            {
                // Y uses the same pixel-converted range of -99.99 to 99.99 cm as X, and null is
                // rejected too.
                var dialog = UnitySingleton.Container.Resolve<IDialogService>();
                dialog.Show(GetMainWindow(), GetRangeErrorMessage("縦座標(cm)", "-99.99", "99.99"), MessageBoxButton.OK, MessageBoxImage.Error);
                // バインディング抑止
                Application.Current.Dispatcher.BeginInvoke(new Action(() =>
                {
                    this.IsLoading = true;
                    // The restore of oldValue is deferred and guarded by IsLoading, in the same
                    // way as for X.
                    this.Y = oldValue;
                    this.IsLoading = false;
                }));

                return;
            }
            // 反映
            foreach (ILayout control in SelectedControls.OfType<ILayout>())
            {
                // Each selected layout control receives the same validated Y value.
                control.Y = newValue.Value;
            }
        }

        /// <summary>
        /// 高さ(cm)の値が変更される場合のイベント処理
        /// </summary>
        /// <remarks>変更を反映する前に入力チェックを行う</remarks>
        protected virtual void OnHeightChanging(double? oldValue, double? newValue)
        {
            // 関連プロパティによる値の変更中は何もしない。
            if (this.IsLoading)
            {
                return;
            }

            // 数値チェック
            if (!newValue.HasValue || newValue.Value < DoubleHelper.CmToPixcel(0.1) || newValue.Value > DoubleHelper.CmToPixcel(99.99))
            {
                // The height's lower bound is 0.1 cm rather than a negative value, so zero or
                // negative heights are refused. The limits in the message are formatted with
                // ToString in the current culture.
                var dialog = UnitySingleton.Container.Resolve<IDialogService>();
                dialog.Show(GetMainWindow(), GetRangeErrorMessage("高さ(cm)", 0.1.ToString(), 99.99.ToString()), MessageBoxButton.OK, MessageBoxImage.Error);
                // バインディング抑止
                Application.Current.Dispatcher.BeginInvoke(new Action(() =>
                {
                    this.IsLoading = true;
                    // The previous height is put back asynchronously, and IsLoading stops this
                    // handler from re-validating it.
                    this.Height = oldValue;
                    this.IsLoading = false;
                }));

                return;
            }
            // 反映
            foreach (ILayout control in SelectedControls.OfType<ILayout>())
            {
                // A valid height is copied to each selected ILayout control.
                control.Height = newValue.Value;
            }
        }

        #endregion

        #endregion
    }
}
