/*
 * Holds one cached PropertyChangedEventArgs for each bindable property of the layout property
 * popup view model. Each field is built once, when the type is first initialized, by passing
 * ObservableHelper.CreateArgs a lambda that selects the matching property. The fields are static,
 * so every popup instance shares the same args objects. That sharing holds up because
 * PropertyChangedEventArgs exposes PropertyName as read-only. A static array of four font family
 * names sits among the font fields.
 */
using System.ComponentModel;
using Obtato.Elvevio.Presentation.Helpers;

namespace Obtato.Elvevio.Presentation.ViewModels.FormEdit.LayoutEditor
{
    /// <summary>
    /// 帳票レイアウトプロパティのポップアップ
    /// </summary>
    public partial class LayoutPropertyPopupViewModel : ChildViewModelBase
    {
        /// <summary>
        /// Each lambda names its property through a member access rather than a string literal. If
        /// a property is renamed and its line here is not updated, compilation fails instead of
        /// leaving a stale name behind. Static field initializers run once, in textual order,
        /// before the type is first used. If any CreateArgs call throws, the runtime wraps the
        /// exception in TypeInitializationException, and the class stays unusable for the rest of
        /// the process.
        /// </summary>
        private static PropertyChangedEventArgs _founderChangeArgs = Obtato.Elvevio.Presentation.Helpers.ObservableHelper.CreateArgs<LayoutPropertyPopupViewModel>(x => x.Founder);
        private static PropertyChangedEventArgs _parentContentChangeArgs = Obtato.Elvevio.Presentation.Helpers.ObservableHelper.CreateArgs<LayoutPropertyPopupViewModel>(x => x.ParentContent);
        /// <summary>
        /// The popup's own open and loading state use the same caching scheme as the editable
        /// properties further down. Each popup instance that raises a change for
        /// IsLayoutPropertyOpened or IsLoading hands out this one shared object.
        /// </summary>
        private static PropertyChangedEventArgs _isLayoutPropertyOpenedChangeArgs = Obtato.Elvevio.Presentation.Helpers.ObservableHelper.CreateArgs<LayoutPropertyPopupViewModel>(x => x.IsLayoutPropertyOpened);
        private static PropertyChangedEventArgs _isLoadingChangeArgs = Obtato.Elvevio.Presentation.Helpers.ObservableHelper.CreateArgs<LayoutPropertyPopupViewModel>(x => x.IsLoading);
        /// <summary>
        /// SelectedControls gets an args object like any scalar property. Raising it tells
        /// listeners that the property value was replaced. By itself, it says nothing about changes
        /// inside whatever object the property returns.
        /// </summary>
        private static PropertyChangedEventArgs _selectedControlsChangeArgs = Obtato.Elvevio.Presentation.Helpers.ObservableHelper.CreateArgs<LayoutPropertyPopupViewModel>(x => x.SelectedControls);
        /// <summary>
        /// The data group has two flags and the data text. Each has its own args, so a listener can
        /// tell them apart by PropertyName alone.
        /// </summary>
        private static PropertyChangedEventArgs _isUseDataChangeArgs = Obtato.Elvevio.Presentation.Helpers.ObservableHelper.CreateArgs<LayoutPropertyPopupViewModel>(x => x.IsUseData);
        private static PropertyChangedEventArgs _isEditDataChangeArgs = Obtato.Elvevio.Presentation.Helpers.ObservableHelper.CreateArgs<LayoutPropertyPopupViewModel>(x => x.IsEditData);
        private static PropertyChangedEventArgs _dataTextChangeArgs = Obtato.Elvevio.Presentation.Helpers.ObservableHelper.CreateArgs<LayoutPropertyPopupViewModel>(x => x.DataText);
        /// <summary>
        /// From FormatExample through NumberOfPagesFormat, the fields follow the formatting
        /// properties. They are grouped by the kind of format each IsUse flag names: string,
        /// number, date, then page.
        /// </summary>
        private static PropertyChangedEventArgs _formatExampleChangeArgs = Obtato.Elvevio.Presentation.Helpers.ObservableHelper.CreateArgs<LayoutPropertyPopupViewModel>(x => x.FormatExample);
        private static PropertyChangedEventArgs _isUseStringFormatChangeArgs = Obtato.Elvevio.Presentation.Helpers.ObservableHelper.CreateArgs<LayoutPropertyPopupViewModel>(x => x.IsUseStringFormat);
        private static PropertyChangedEventArgs _stringPrefixChangeArgs = Obtato.Elvevio.Presentation.Helpers.ObservableHelper.CreateArgs<LayoutPropertyPopupViewModel>(x => x.StringPrefix);
        private static PropertyChangedEventArgs _stringSuffixChangeArgs = Obtato.Elvevio.Presentation.Helpers.ObservableHelper.CreateArgs<LayoutPropertyPopupViewModel>(x => x.StringSuffix);
        /// <summary>
        /// The numeric formatting group is the largest of the format groups. It pairs its
        /// IsUseNumFormat flag with comma, zero, prefix, suffix and negate settings. Every one of
        /// these is a separate property, so each needs its own cached args.
        /// </summary>
        private static PropertyChangedEventArgs _isUseNumFormatChangeArgs = Obtato.Elvevio.Presentation.Helpers.ObservableHelper.CreateArgs<LayoutPropertyPopupViewModel>(x => x.IsUseNumFormat);
        private static PropertyChangedEventArgs _isDisplayCommaChangeArgs = Obtato.Elvevio.Presentation.Helpers.ObservableHelper.CreateArgs<LayoutPropertyPopupViewModel>(x => x.IsDisplayComma);
        private static PropertyChangedEventArgs _isDisplayZeroChangeArgs = Obtato.Elvevio.Presentation.Helpers.ObservableHelper.CreateArgs<LayoutPropertyPopupViewModel>(x => x.IsDisplayZero);
        private static PropertyChangedEventArgs _numberPrefixChangeArgs = Obtato.Elvevio.Presentation.Helpers.ObservableHelper.CreateArgs<LayoutPropertyPopupViewModel>(x => x.NumberPrefix);
        private static PropertyChangedEventArgs _numberSuffixChangeArgs = Obtato.Elvevio.Presentation.Helpers.ObservableHelper.CreateArgs<LayoutPropertyPopupViewModel>(x => x.NumberSuffix);
        private static PropertyChangedEventArgs _numberNegateChangeArgs = Obtato.Elvevio.Presentation.Helpers.ObservableHelper.CreateArgs<LayoutPropertyPopupViewModel>(x => x.NumberNegate);
        /// <summary>
        /// Date and page formats each have one flag and one value field. The page group's value is
        /// NumberOfPagesFormat.
        /// </summary>
        private static PropertyChangedEventArgs _isUseDateFormatChangeArgs = Obtato.Elvevio.Presentation.Helpers.ObservableHelper.CreateArgs<LayoutPropertyPopupViewModel>(x => x.IsUseDateFormat);
        private static PropertyChangedEventArgs _dateFormatStringChangeArgs = Obtato.Elvevio.Presentation.Helpers.ObservableHelper.CreateArgs<LayoutPropertyPopupViewModel>(x => x.DateFormatString);
        private static PropertyChangedEventArgs _isUsePageFormatChangeArgs = Obtato.Elvevio.Presentation.Helpers.ObservableHelper.CreateArgs<LayoutPropertyPopupViewModel>(x => x.IsUsePageFormat);
        private static PropertyChangedEventArgs _numberOfPagesFormatChangeArgs = Obtato.Elvevio.Presentation.Helpers.ObservableHelper.CreateArgs<LayoutPropertyPopupViewModel>(x => x.NumberOfPagesFormat);
        /// <summary>
        /// HideIfGensenEmpty and its flag appear again further down under Column-prefixed names.
        /// The two pairs are different properties, and each needs its own field and lambda.
        /// </summary>
        private static PropertyChangedEventArgs _isUseHideIfGensenEmptyChangeArgs = Obtato.Elvevio.Presentation.Helpers.ObservableHelper.CreateArgs<LayoutPropertyPopupViewModel>(x => x.IsUseHideIfGensenEmpty);
        private static PropertyChangedEventArgs _hideIfGensenEmptyChangeArgs = Obtato.Elvevio.Presentation.Helpers.ObservableHelper.CreateArgs<LayoutPropertyPopupViewModel>(x => x.HideIfGensenEmpty);
        /// <summary>
        /// The table group starts with four IsUse flags: table, column, row and footer. Later
        /// groups split out column, row-panel and item-footer settings under their own flags.
        /// </summary>
        private static PropertyChangedEventArgs _isUseTableChangeArgs = Obtato.Elvevio.Presentation.Helpers.ObservableHelper.CreateArgs<LayoutPropertyPopupViewModel>(x => x.IsUseTable);
        private static PropertyChangedEventArgs _isUseTableColumnChangeArgs = Obtato.Elvevio.Presentation.Helpers.ObservableHelper.CreateArgs<LayoutPropertyPopupViewModel>(x => x.IsUseTableColumn);
        private static PropertyChangedEventArgs _isUseTableRowChangeArgs = Obtato.Elvevio.Presentation.Helpers.ObservableHelper.CreateArgs<LayoutPropertyPopupViewModel>(x => x.IsUseTableRow);
        private static PropertyChangedEventArgs _isUseTableFooterChangeArgs = Obtato.Elvevio.Presentation.Helpers.ObservableHelper.CreateArgs<LayoutPropertyPopupViewModel>(x => x.IsUseTableFooter);
        /// <summary>
        /// The three count fields and the footer column count are numeric properties, but their
        /// args are built the same way as the boolean ones. CreateArgs receives only a property
        /// selector, whatever the property's type.
        /// </summary>
        private static PropertyChangedEventArgs _tableColumnCountChangeArgs = Obtato.Elvevio.Presentation.Helpers.ObservableHelper.CreateArgs<LayoutPropertyPopupViewModel>(x => x.TableColumnCount);
        private static PropertyChangedEventArgs _tableItemRowCountChangeArgs = Obtato.Elvevio.Presentation.Helpers.ObservableHelper.CreateArgs<LayoutPropertyPopupViewModel>(x => x.TableItemRowCount);
        private static PropertyChangedEventArgs _tableItemFooterRowCountChangeArgs = Obtato.Elvevio.Presentation.Helpers.ObservableHelper.CreateArgs<LayoutPropertyPopupViewModel>(x => x.TableItemFooterRowCount);
        private static PropertyChangedEventArgs _isShowTableFooterChangeArgs = Obtato.Elvevio.Presentation.Helpers.ObservableHelper.CreateArgs<LayoutPropertyPopupViewModel>(x => x.IsShowTableFooter);
        private static PropertyChangedEventArgs _tableFooterColumnCountChangeArgs = Obtato.Elvevio.Presentation.Helpers.ObservableHelper.CreateArgs<LayoutPropertyPopupViewModel>(x => x.TableFooterColumnCount);
        /// <summary>
        /// The column group has its own hide-if-empty pair, separate from the one in the formatting
        /// section. Renaming one pair does not affect the other.
        /// </summary>
        private static PropertyChangedEventArgs _isUseColumnChangeArgs = Obtato.Elvevio.Presentation.Helpers.ObservableHelper.CreateArgs<LayoutPropertyPopupViewModel>(x => x.IsUseColumn);
        private static PropertyChangedEventArgs _columnWidthChangeArgs = Obtato.Elvevio.Presentation.Helpers.ObservableHelper.CreateArgs<LayoutPropertyPopupViewModel>(x => x.ColumnWidth);
        private static PropertyChangedEventArgs _isUseColumnHideIfGensenEmptyChangeArgs = Obtato.Elvevio.Presentation.Helpers.ObservableHelper.CreateArgs<LayoutPropertyPopupViewModel>(x => x.IsUseColumnHideIfGensenEmpty);
        private static PropertyChangedEventArgs _columnHideIfGensenEmptyChangeArgs = Obtato.Elvevio.Presentation.Helpers.ObservableHelper.CreateArgs<LayoutPropertyPopupViewModel>(x => x.ColumnHideIfGensenEmpty);
        /// <summary>
        /// IsUseTableRowPanel and IsUseRow are two separate flags. The row group also carries a
        /// section count and a row height.
        /// </summary>
        private static PropertyChangedEventArgs _isUseTableRowPanelChangeArgs = Obtato.Elvevio.Presentation.Helpers.ObservableHelper.CreateArgs<LayoutPropertyPopupViewModel>(x => x.IsUseTableRowPanel);
        private static PropertyChangedEventArgs _isUseRowChangeArgs = Obtato.Elvevio.Presentation.Helpers.ObservableHelper.CreateArgs<LayoutPropertyPopupViewModel>(x => x.IsUseRow);
        private static PropertyChangedEventArgs _tableRowSectionCountChangeArgs = Obtato.Elvevio.Presentation.Helpers.ObservableHelper.CreateArgs<LayoutPropertyPopupViewModel>(x => x.TableRowSectionCount);
        private static PropertyChangedEventArgs _tableRowHeightChangeArgs = Obtato.Elvevio.Presentation.Helpers.ObservableHelper.CreateArgs<LayoutPropertyPopupViewModel>(x => x.TableRowHeight);
        /// <summary>
        /// The item-footer group has a flag, a type and a text property.
        /// </summary>
        private static PropertyChangedEventArgs _isUseItemRowFooterChangeArgs = Obtato.Elvevio.Presentation.Helpers.ObservableHelper.CreateArgs<LayoutPropertyPopupViewModel>(x => x.IsUseItemRowFooter);
        private static PropertyChangedEventArgs _tableItemFooterTypeChangeArgs = Obtato.Elvevio.Presentation.Helpers.ObservableHelper.CreateArgs<LayoutPropertyPopupViewModel>(x => x.TableItemFooterType);
        private static PropertyChangedEventArgs _tableItemFooterTextChangeArgs = Obtato.Elvevio.Presentation.Helpers.ObservableHelper.CreateArgs<LayoutPropertyPopupViewModel>(x => x.TableItemFooterText);
        /// <summary>
        /// Seal count and string orientation are single settings. Only the seal has an accompanying
        /// IsUse flag here.
        /// </summary>
        private static PropertyChangedEventArgs _isUseSealChangeArgs = Obtato.Elvevio.Presentation.Helpers.ObservableHelper.CreateArgs<LayoutPropertyPopupViewModel>(x => x.IsUseSeal);
        private static PropertyChangedEventArgs _sealCountChangeArgs = Obtato.Elvevio.Presentation.Helpers.ObservableHelper.CreateArgs<LayoutPropertyPopupViewModel>(x => x.SealCount);
        private static PropertyChangedEventArgs _stringOrientationChangeArgs = Obtato.Elvevio.Presentation.Helpers.ObservableHelper.CreateArgs<LayoutPropertyPopupViewModel>(x => x.StringOrientation);
        /// <summary>
        /// The background group pairs a brush-like Background value with flags for theme and
        /// stripe. IsUseBackgroundStripe and IsBackgroundStripe are distinct properties with
        /// distinct args.
        /// </summary>
        private static PropertyChangedEventArgs _isUseBackgroundChangeArgs = Obtato.Elvevio.Presentation.Helpers.ObservableHelper.CreateArgs<LayoutPropertyPopupViewModel>(x => x.IsUseBackground);
        private static PropertyChangedEventArgs _backgroundChangeArgs = Obtato.Elvevio.Presentation.Helpers.ObservableHelper.CreateArgs<LayoutPropertyPopupViewModel>(x => x.Background);
        private static PropertyChangedEventArgs _isUseBackgroundThemeChangeArgs = Obtato.Elvevio.Presentation.Helpers.ObservableHelper.CreateArgs<LayoutPropertyPopupViewModel>(x => x.IsUseBackgroundTheme);
        private static PropertyChangedEventArgs _isUseBackgroundStripeChangeArgs = Obtato.Elvevio.Presentation.Helpers.ObservableHelper.CreateArgs<LayoutPropertyPopupViewModel>(x => x.IsUseBackgroundStripe);
        private static PropertyChangedEventArgs _isBackgroundStripeChangeArgs = Obtato.Elvevio.Presentation.Helpers.ObservableHelper.CreateArgs<LayoutPropertyPopupViewModel>(x => x.IsBackgroundStripe);
        private static PropertyChangedEventArgs _backgroundStripeChangeArgs = Obtato.Elvevio.Presentation.Helpers.ObservableHelper.CreateArgs<LayoutPropertyPopupViewModel>(x => x.BackgroundStripe);
        /// <summary>
        /// This general line group has its own IsUseLineTheme flag. The per-side theme flags are
        /// gathered together further down.
        /// </summary>
        private static PropertyChangedEventArgs _isUseLineChangeArgs = Obtato.Elvevio.Presentation.Helpers.ObservableHelper.CreateArgs<LayoutPropertyPopupViewModel>(x => x.IsUseLine);
        private static PropertyChangedEventArgs _lineBrushChangeArgs = Obtato.Elvevio.Presentation.Helpers.ObservableHelper.CreateArgs<LayoutPropertyPopupViewModel>(x => x.LineBrush);
        private static PropertyChangedEventArgs _isUseLineThemeChangeArgs = Obtato.Elvevio.Presentation.Helpers.ObservableHelper.CreateArgs<LayoutPropertyPopupViewModel>(x => x.IsUseLineTheme);
        private static PropertyChangedEventArgs _lineTypeChangeArgs = Obtato.Elvevio.Presentation.Helpers.ObservableHelper.CreateArgs<LayoutPropertyPopupViewModel>(x => x.LineType);
        /// <summary>
        /// Every border side and corner follows the same triple: an IsSet flag, a brush and a line
        /// type. The order is left, top, right, bottom, then the four corners clockwise from top
        /// left. Adding another side means adding all three fields in the same pattern.
        /// </summary>
        private static PropertyChangedEventArgs _isUseBoxBorderChangeArgs = Obtato.Elvevio.Presentation.Helpers.ObservableHelper.CreateArgs<LayoutPropertyPopupViewModel>(x => x.IsUseBoxBorder);
        private static PropertyChangedEventArgs _isSetLeftLineChangeArgs = Obtato.Elvevio.Presentation.Helpers.ObservableHelper.CreateArgs<LayoutPropertyPopupViewModel>(x => x.IsSetLeftLine);
        private static PropertyChangedEventArgs _leftLineBrushChangeArgs = Obtato.Elvevio.Presentation.Helpers.ObservableHelper.CreateArgs<LayoutPropertyPopupViewModel>(x => x.LeftLineBrush);
        private static PropertyChangedEventArgs _leftLineTypeChangeArgs = Obtato.Elvevio.Presentation.Helpers.ObservableHelper.CreateArgs<LayoutPropertyPopupViewModel>(x => x.LeftLineType);
        private static PropertyChangedEventArgs _isSetTopLineChangeArgs = Obtato.Elvevio.Presentation.Helpers.ObservableHelper.CreateArgs<LayoutPropertyPopupViewModel>(x => x.IsSetTopLine);
        private static PropertyChangedEventArgs _topLineBrushChangeArgs = Obtato.Elvevio.Presentation.Helpers.ObservableHelper.CreateArgs<LayoutPropertyPopupViewModel>(x => x.TopLineBrush);
        private static PropertyChangedEventArgs _topLineTypeChangeArgs = Obtato.Elvevio.Presentation.Helpers.ObservableHelper.CreateArgs<LayoutPropertyPopupViewModel>(x => x.TopLineType);
        private static PropertyChangedEventArgs _isSetRightLineChangeArgs = Obtato.Elvevio.Presentation.Helpers.ObservableHelper.CreateArgs<LayoutPropertyPopupViewModel>(x => x.IsSetRightLine);
        private static PropertyChangedEventArgs _rightLineBrushChangeArgs = Obtato.Elvevio.Presentation.Helpers.ObservableHelper.CreateArgs<LayoutPropertyPopupViewModel>(x => x.RightLineBrush);
        private static PropertyChangedEventArgs _rightLineTypeChangeArgs = Obtato.Elvevio.Presentation.Helpers.ObservableHelper.CreateArgs<LayoutPropertyPopupViewModel>(x => x.RightLineType);
        private static PropertyChangedEventArgs _isSetBottomLineChangeArgs = Obtato.Elvevio.Presentation.Helpers.ObservableHelper.CreateArgs<LayoutPropertyPopupViewModel>(x => x.IsSetBottomLine);
        private static PropertyChangedEventArgs _bottomLineBrushChangeArgs = Obtato.Elvevio.Presentation.Helpers.ObservableHelper.CreateArgs<LayoutPropertyPopupViewModel>(x => x.BottomLineBrush);
        private static PropertyChangedEventArgs _bottomLineTypeChangeArgs = Obtato.Elvevio.Presentation.Helpers.ObservableHelper.CreateArgs<LayoutPropertyPopupViewModel>(x => x.BottomLineType);
        /// <summary>
        /// The corner triples repeat the side pattern exactly. Only the Corner infix in the
        /// property names tells them apart.
        /// </summary>
        private static PropertyChangedEventArgs _isSetTopLeftCornerLineChangeArgs = Obtato.Elvevio.Presentation.Helpers.ObservableHelper.CreateArgs<LayoutPropertyPopupViewModel>(x => x.IsSetTopLeftCornerLine);
        private static PropertyChangedEventArgs _topLeftCornerLineBrushChangeArgs = Obtato.Elvevio.Presentation.Helpers.ObservableHelper.CreateArgs<LayoutPropertyPopupViewModel>(x => x.TopLeftCornerLineBrush);
        private static PropertyChangedEventArgs _topLeftCornerLineTypeChangeArgs = Obtato.Elvevio.Presentation.Helpers.ObservableHelper.CreateArgs<LayoutPropertyPopupViewModel>(x => x.TopLeftCornerLineType);
        private static PropertyChangedEventArgs _isSetTopRightCornerLineChangeArgs = Obtato.Elvevio.Presentation.Helpers.ObservableHelper.CreateArgs<LayoutPropertyPopupViewModel>(x => x.IsSetTopRightCornerLine);
        private static PropertyChangedEventArgs _topRightCornerLineBrushChangeArgs = Obtato.Elvevio.Presentation.Helpers.ObservableHelper.CreateArgs<LayoutPropertyPopupViewModel>(x => x.TopRightCornerLineBrush);
        private static PropertyChangedEventArgs _topRightCornerLineTypeChangeArgs = Obtato.Elvevio.Presentation.Helpers.ObservableHelper.CreateArgs<LayoutPropertyPopupViewModel>(x => x.TopRightCornerLineType);
        private static PropertyChangedEventArgs _isSetBottomRightCornerLineChangeArgs = Obtato.Elvevio.Presentation.Helpers.ObservableHelper.CreateArgs<LayoutPropertyPopupViewModel>(x => x.IsSetBottomRightCornerLine);
        private static PropertyChangedEventArgs _bottomRightCornerLineBrushChangeArgs = Obtato.Elvevio.Presentation.Helpers.ObservableHelper.CreateArgs<LayoutPropertyPopupViewModel>(x => x.BottomRightCornerLineBrush);
        private static PropertyChangedEventArgs _bottomRightCornerLineTypeChangeArgs = Obtato.Elvevio.Presentation.Helpers.ObservableHelper.CreateArgs<LayoutPropertyPopupViewModel>(x => x.BottomRightCornerLineType);
        private static PropertyChangedEventArgs _isSetBottomLeftCornerLineChangeArgs = Obtato.Elvevio.Presentation.Helpers.ObservableHelper.CreateArgs<LayoutPropertyPopupViewModel>(x => x.IsSetBottomLeftCornerLine);
        private static PropertyChangedEventArgs _bottomLeftCornerLineBrushChangeArgs = Obtato.Elvevio.Presentation.Helpers.ObservableHelper.CreateArgs<LayoutPropertyPopupViewModel>(x => x.BottomLeftCornerLineBrush);
        private static PropertyChangedEventArgs _bottomLeftCornerLineTypeChangeArgs = Obtato.Elvevio.Presentation.Helpers.ObservableHelper.CreateArgs<LayoutPropertyPopupViewModel>(x => x.BottomLeftCornerLineType);
        /// <summary>
        /// The vertical line group is the only border group with both an IsSet flag and an IsUse
        /// flag. They are two separate properties, each raised through its own args.
        /// </summary>
        private static PropertyChangedEventArgs _isSetVerticalLineChangeArgs = Obtato.Elvevio.Presentation.Helpers.ObservableHelper.CreateArgs<LayoutPropertyPopupViewModel>(x => x.IsSetVerticalLine);
        private static PropertyChangedEventArgs _isUseVerticalLineChangeArgs = Obtato.Elvevio.Presentation.Helpers.ObservableHelper.CreateArgs<LayoutPropertyPopupViewModel>(x => x.IsUseVerticalLine);
        private static PropertyChangedEventArgs _verticalLineBrushChangeArgs = Obtato.Elvevio.Presentation.Helpers.ObservableHelper.CreateArgs<LayoutPropertyPopupViewModel>(x => x.VerticalLineBrush);
        private static PropertyChangedEventArgs _verticalLineTypeChangeArgs = Obtato.Elvevio.Presentation.Helpers.ObservableHelper.CreateArgs<LayoutPropertyPopupViewModel>(x => x.VerticalLineType);
        /// <summary>
        /// The table border group covers three inner lines: header bottom, item horizontal and
        /// footer top. Each uses the same IsSet, brush and type triple as the box border sides.
        /// </summary>
        private static PropertyChangedEventArgs _isUseTableBorderChangeArgs = Obtato.Elvevio.Presentation.Helpers.ObservableHelper.CreateArgs<LayoutPropertyPopupViewModel>(x => x.IsUseTableBorder);
        private static PropertyChangedEventArgs _isSetHeaderBottomLineChangeArgs = Obtato.Elvevio.Presentation.Helpers.ObservableHelper.CreateArgs<LayoutPropertyPopupViewModel>(x => x.IsSetHeaderBottomLine);
        private static PropertyChangedEventArgs _headerBottomLineBrushChangeArgs = Obtato.Elvevio.Presentation.Helpers.ObservableHelper.CreateArgs<LayoutPropertyPopupViewModel>(x => x.HeaderBottomLineBrush);
        private static PropertyChangedEventArgs _headerBottomLineTypeChangeArgs = Obtato.Elvevio.Presentation.Helpers.ObservableHelper.CreateArgs<LayoutPropertyPopupViewModel>(x => x.HeaderBottomLineType);
        private static PropertyChangedEventArgs _isSetItemHorizontalLineChangeArgs = Obtato.Elvevio.Presentation.Helpers.ObservableHelper.CreateArgs<LayoutPropertyPopupViewModel>(x => x.IsSetItemHorizontalLine);
        private static PropertyChangedEventArgs _itemHorizontalLineBrushChangeArgs = Obtato.Elvevio.Presentation.Helpers.ObservableHelper.CreateArgs<LayoutPropertyPopupViewModel>(x => x.ItemHorizontalLineBrush);
        private static PropertyChangedEventArgs _itemHorizontalLineTypeChangeArgs = Obtato.Elvevio.Presentation.Helpers.ObservableHelper.CreateArgs<LayoutPropertyPopupViewModel>(x => x.ItemHorizontalLineType);
        private static PropertyChangedEventArgs _isSetFooterTopLineChangeArgs = Obtato.Elvevio.Presentation.Helpers.ObservableHelper.CreateArgs<LayoutPropertyPopupViewModel>(x => x.IsSetFooterTopLine);
        private static PropertyChangedEventArgs _footerTopLineBrushChangeArgs = Obtato.Elvevio.Presentation.Helpers.ObservableHelper.CreateArgs<LayoutPropertyPopupViewModel>(x => x.FooterTopLineBrush);
        private static PropertyChangedEventArgs _footerTopLineTypeChangeArgs = Obtato.Elvevio.Presentation.Helpers.ObservableHelper.CreateArgs<LayoutPropertyPopupViewModel>(x => x.FooterTopLineType);
        /// <summary>
        /// The per-line theme flags are collected here instead of sitting beside their brush and
        /// type fields. There are twelve: one each for the four sides, the four corners, the
        /// vertical line, the header bottom, the item horizontal line and the footer top. The
        /// general IsUseLineTheme stays with LineBrush.
        /// </summary>
        private static PropertyChangedEventArgs _isUseLeftLineThemeChangeArgs = Obtato.Elvevio.Presentation.Helpers.ObservableHelper.CreateArgs<LayoutPropertyPopupViewModel>(x => x.IsUseLeftLineTheme);
        private static PropertyChangedEventArgs _isUseTopLineThemeChangeArgs = Obtato.Elvevio.Presentation.Helpers.ObservableHelper.CreateArgs<LayoutPropertyPopupViewModel>(x => x.IsUseTopLineTheme);
        private static PropertyChangedEventArgs _isUseRightLineThemeChangeArgs = Obtato.Elvevio.Presentation.Helpers.ObservableHelper.CreateArgs<LayoutPropertyPopupViewModel>(x => x.IsUseRightLineTheme);
        private static PropertyChangedEventArgs _isUseBottomLineThemeChangeArgs = Obtato.Elvevio.Presentation.Helpers.ObservableHelper.CreateArgs<LayoutPropertyPopupViewModel>(x => x.IsUseBottomLineTheme);
        private static PropertyChangedEventArgs _isUseTopLeftCornerLineThemeChangeArgs = Obtato.Elvevio.Presentation.Helpers.ObservableHelper.CreateArgs<LayoutPropertyPopupViewModel>(x => x.IsUseTopLeftCornerLineTheme);
        private static PropertyChangedEventArgs _isUseTopRightCornerLineThemeChangeArgs = Obtato.Elvevio.Presentation.Helpers.ObservableHelper.CreateArgs<LayoutPropertyPopupViewModel>(x => x.IsUseTopRightCornerLineTheme);
        private static PropertyChangedEventArgs _isUseBottomRightCornerLineThemeChangeArgs = Obtato.Elvevio.Presentation.Helpers.ObservableHelper.CreateArgs<LayoutPropertyPopupViewModel>(x => x.IsUseBottomRightCornerLineTheme);
        private static PropertyChangedEventArgs _isUseBottomLeftCornerLineThemeChangeArgs = Obtato.Elvevio.Presentation.Helpers.ObservableHelper.CreateArgs<LayoutPropertyPopupViewModel>(x => x.IsUseBottomLeftCornerLineTheme);
        private static PropertyChangedEventArgs _isUseVerticalLineThemeChangeArgs = Obtato.Elvevio.Presentation.Helpers.ObservableHelper.CreateArgs<LayoutPropertyPopupViewModel>(x => x.IsUseVerticalLineTheme);
        private static PropertyChangedEventArgs _isUseHeaderBottomLineThemeChangeArgs = Obtato.Elvevio.Presentation.Helpers.ObservableHelper.CreateArgs<LayoutPropertyPopupViewModel>(x => x.IsUseHeaderBottomLineTheme);
        private static PropertyChangedEventArgs _isUseItemHorizontalLineThemeChangeArgs = Obtato.Elvevio.Presentation.Helpers.ObservableHelper.CreateArgs<LayoutPropertyPopupViewModel>(x => x.IsUseItemHorizontalLineTheme);
        private static PropertyChangedEventArgs _isUseFooterTopLineThemeChangeArgs = Obtato.Elvevio.Presentation.Helpers.ObservableHelper.CreateArgs<LayoutPropertyPopupViewModel>(x => x.IsUseFooterTopLineTheme);
        /// <summary>
        /// The text style group covers font family, size, weight, slant, underline, both
        /// alignments, foreground and a font theme flag. The font family array interrupts the group
        /// but does not change the pattern.
        /// </summary>
        private static PropertyChangedEventArgs _isUseTextStyleChangeArgs = Obtato.Elvevio.Presentation.Helpers.ObservableHelper.CreateArgs<LayoutPropertyPopupViewModel>(x => x.IsUseTextStyle);
        private static PropertyChangedEventArgs _fontFamilyChangeArgs = Obtato.Elvevio.Presentation.Helpers.ObservableHelper.CreateArgs<LayoutPropertyPopupViewModel>(x => x.FontFamily);
        /// <summary>
        /// The four names match the composite font family names that WPF itself defines. This array
        /// holds plain strings, not PropertyChangedEventArgs, and is the only readonly field in
        /// this declaration.
        /// </summary>
        private static readonly string[] WPFFonts = new string[]
        {
            "Global Monospace",
            "Global Sans Serif",
            "Global Serif",
            "Global User Interface"
        };
        /// <summary>
        /// Bold, italic and underline are three independent boolean properties. Toggling one raises
        /// only its own args.
        /// </summary>
        private static PropertyChangedEventArgs _fontSizeChangeArgs = Obtato.Elvevio.Presentation.Helpers.ObservableHelper.CreateArgs<LayoutPropertyPopupViewModel>(x => x.FontSize);
        private static PropertyChangedEventArgs _isBoldChangeArgs = Obtato.Elvevio.Presentation.Helpers.ObservableHelper.CreateArgs<LayoutPropertyPopupViewModel>(x => x.IsBold);
        private static PropertyChangedEventArgs _isItalicChangeArgs = Obtato.Elvevio.Presentation.Helpers.ObservableHelper.CreateArgs<LayoutPropertyPopupViewModel>(x => x.IsItalic);
        private static PropertyChangedEventArgs _isUnderlineChangeArgs = Obtato.Elvevio.Presentation.Helpers.ObservableHelper.CreateArgs<LayoutPropertyPopupViewModel>(x => x.IsUnderline);
        /// <summary>
        /// Horizontal and vertical alignment are separate properties with separate args, even
        /// though they are usually edited together.
        /// </summary>
        private static PropertyChangedEventArgs _horizontalAlignmentChangeArgs = Obtato.Elvevio.Presentation.Helpers.ObservableHelper.CreateArgs<LayoutPropertyPopupViewModel>(x => x.HorizontalAlignment);
        private static PropertyChangedEventArgs _verticalAlignmentChangeArgs = Obtato.Elvevio.Presentation.Helpers.ObservableHelper.CreateArgs<LayoutPropertyPopupViewModel>(x => x.VerticalAlignment);
        private static PropertyChangedEventArgs _foregroundChangeArgs = Obtato.Elvevio.Presentation.Helpers.ObservableHelper.CreateArgs<LayoutPropertyPopupViewModel>(x => x.Foreground);
        /// <summary>
        /// IsUseFontTheme is the text-style counterpart of the background and line theme flags.
        /// </summary>
        private static PropertyChangedEventArgs _isUseFontThemeChangeArgs = Obtato.Elvevio.Presentation.Helpers.ObservableHelper.CreateArgs<LayoutPropertyPopupViewModel>(x => x.IsUseFontTheme);
        /// <summary>
        /// The layout group pairs IsUse flags with coordinates and size. Position uses a single
        /// IsUseCoordinate flag for both X and Y, while height and width each have their own flag.
        /// </summary>
        private static PropertyChangedEventArgs _isUseLayoutChangeArgs = Obtato.Elvevio.Presentation.Helpers.ObservableHelper.CreateArgs<LayoutPropertyPopupViewModel>(x => x.IsUseLayout);
        private static PropertyChangedEventArgs _isUseCoordinateChangeArgs = Obtato.Elvevio.Presentation.Helpers.ObservableHelper.CreateArgs<LayoutPropertyPopupViewModel>(x => x.IsUseCoordinate);
        /// <summary>
        /// The X and Y fields differ only in the property their lambda selects. The compiler
        /// accepts a mismatched pair as long as the selected property exists, so check each field's
        /// name against its lambda whenever these lines are edited.
        /// </summary>
        private static PropertyChangedEventArgs _xChangeArgs = Obtato.Elvevio.Presentation.Helpers.ObservableHelper.CreateArgs<LayoutPropertyPopupViewModel>(x => x.X);
        private static PropertyChangedEventArgs _yChangeArgs = Obtato.Elvevio.Presentation.Helpers.ObservableHelper.CreateArgs<LayoutPropertyPopupViewModel>(x => x.Y);
        private static PropertyChangedEventArgs _isUseHeightChangeArgs = Obtato.Elvevio.Presentation.Helpers.ObservableHelper.CreateArgs<LayoutPropertyPopupViewModel>(x => x.IsUseHeight);
        private static PropertyChangedEventArgs _heightChangeArgs = Obtato.Elvevio.Presentation.Helpers.ObservableHelper.CreateArgs<LayoutPropertyPopupViewModel>(x => x.Height);
        private static PropertyChangedEventArgs _isUseWidthChangeArgs = Obtato.Elvevio.Presentation.Helpers.ObservableHelper.CreateArgs<LayoutPropertyPopupViewModel>(x => x.IsUseWidth);
        private static PropertyChangedEventArgs _widthChangeArgs = Obtato.Elvevio.Presentation.Helpers.ObservableHelper.CreateArgs<LayoutPropertyPopupViewModel>(x => x.Width);
        /// <summary>
        /// The page-only group has one flag and two page choices: first page and last page. Each
        /// choice is its own property with its own args.
        /// </summary>
        private static PropertyChangedEventArgs _isUsePageOnlyChangeArgs = Obtato.Elvevio.Presentation.Helpers.ObservableHelper.CreateArgs<LayoutPropertyPopupViewModel>(x => x.IsUsePageOnly);
        private static PropertyChangedEventArgs _isFirstPageOnlyChangeArgs = Obtato.Elvevio.Presentation.Helpers.ObservableHelper.CreateArgs<LayoutPropertyPopupViewModel>(x => x.IsFirstPageOnly);
        private static PropertyChangedEventArgs _isLastPageOnlyChangeArgs = Obtato.Elvevio.Presentation.Helpers.ObservableHelper.CreateArgs<LayoutPropertyPopupViewModel>(x => x.IsLastPageOnly);
        /// <summary>
        /// The image group pairs a flag with an ImageId property.
        /// </summary>
        private static PropertyChangedEventArgs _isUseImageChangeArgs = Obtato.Elvevio.Presentation.Helpers.ObservableHelper.CreateArgs<LayoutPropertyPopupViewModel>(x => x.IsUseImage);
        private static PropertyChangedEventArgs _imageIdChangeArgs = Obtato.Elvevio.Presentation.Helpers.ObservableHelper.CreateArgs<LayoutPropertyPopupViewModel>(x => x.ImageId);
        /// <summary>
        /// The form group covers supply form, page size, page height and page width. PageSize and
        /// the two dimensions are three separate properties, so a change to one raises only its own
        /// args.
        /// </summary>
        private static PropertyChangedEventArgs _isUseFormChangeArgs = Obtato.Elvevio.Presentation.Helpers.ObservableHelper.CreateArgs<LayoutPropertyPopupViewModel>(x => x.IsUseForm);
        private static PropertyChangedEventArgs _isSupplyFormChangeArgs = Obtato.Elvevio.Presentation.Helpers.ObservableHelper.CreateArgs<LayoutPropertyPopupViewModel>(x => x.IsSupplyForm);
        private static PropertyChangedEventArgs _pageSizeChangeArgs = Obtato.Elvevio.Presentation.Helpers.ObservableHelper.CreateArgs<LayoutPropertyPopupViewModel>(x => x.PageSize);
        private static PropertyChangedEventArgs _pageHeightChangeArgs = Obtato.Elvevio.Presentation.Helpers.ObservableHelper.CreateArgs<LayoutPropertyPopupViewModel>(x => x.PageHeight);
        private static PropertyChangedEventArgs _pageWidthChangeArgs = Obtato.Elvevio.Presentation.Helpers.ObservableHelper.CreateArgs<LayoutPropertyPopupViewModel>(x => x.PageWidth);
        /// <summary>
        /// The section group carries two flags, IsUseSection and IsUseRestPage, along with the
        /// section count.
        /// </summary>
        private static PropertyChangedEventArgs _isUseSectionChangeArgs = Obtato.Elvevio.Presentation.Helpers.ObservableHelper.CreateArgs<LayoutPropertyPopupViewModel>(x => x.IsUseSection);
        private static PropertyChangedEventArgs _isUseRestPageChangeArgs = Obtato.Elvevio.Presentation.Helpers.ObservableHelper.CreateArgs<LayoutPropertyPopupViewModel>(x => x.IsUseRestPage);
        private static PropertyChangedEventArgs _sectionCountChangeArgs = Obtato.Elvevio.Presentation.Helpers.ObservableHelper.CreateArgs<LayoutPropertyPopupViewModel>(x => x.SectionCount);
        /// <summary>
        /// The tile group ends the class with its margins and grid counts. The vertical and
        /// horizontal margins are kept as two properties, TopBottomMargin and RightLeftMargin.
        /// </summary>
        private static PropertyChangedEventArgs _isUseTileChangeArgs = Obtato.Elvevio.Presentation.Helpers.ObservableHelper.CreateArgs<LayoutPropertyPopupViewModel>(x => x.IsUseTile);
        private static PropertyChangedEventArgs _topBottomMarginChangeArgs = Obtato.Elvevio.Presentation.Helpers.ObservableHelper.CreateArgs<LayoutPropertyPopupViewModel>(x => x.TopBottomMargin);
        private static PropertyChangedEventArgs _rightLeftMarginChangeArgs = Obtato.Elvevio.Presentation.Helpers.ObservableHelper.CreateArgs<LayoutPropertyPopupViewModel>(x => x.RightLeftMargin);
        /// <summary>
        /// ColumnCount and RowCount here are different properties from the table's TableColumnCount
        /// and TableItemRowCount. Each name pair needs its own field.
        /// </summary>
        private static PropertyChangedEventArgs _columnCountChangeArgs = Obtato.Elvevio.Presentation.Helpers.ObservableHelper.CreateArgs<LayoutPropertyPopupViewModel>(x => x.ColumnCount);
        private static PropertyChangedEventArgs _rowCountChangeArgs = Obtato.Elvevio.Presentation.Helpers.ObservableHelper.CreateArgs<LayoutPropertyPopupViewModel>(x => x.RowCount);
    }
}
