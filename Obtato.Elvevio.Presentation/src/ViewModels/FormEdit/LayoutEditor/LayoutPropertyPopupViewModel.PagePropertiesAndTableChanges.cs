/*
 * Holds the bindable state of the layout editor's property popup and copies user edits from it
 * onto the layout controls in SelectedControls. Each setter stores its value, runs a matching
 * On…Changed hook (or an On…Changing hook called with old and new value), then raises a change
 * notification. Each hook filters SelectedControls by interface with OfType and writes the new
 * value into every match, so controls without that interface are left alone.
 * OnSelectedControlsChanged refills the popup from the selection while IsLoading is true, and each
 * hook returns early while that flag is set, so loading values into the popup doesn't write them
 * back. Table hooks check ranges, show an error dialog through IDialogService on bad input, and
 * queue a restore of the old value on the WPF dispatcher.
 */
using System;
using System.Collections.ObjectModel;
using System.Linq;
using Unity;
using Obtato.Seikyu.BizLogic.DI;
using Obtato.Elvevio.Domain.Model;
using Obtato.Elvevio.Presentation.Dialog;
using Obtato.Elvevio.Presentation.Helpers;
using Obtato.Elvevio.Presentation.ViewModels.FormEdit.Common.UIComponents;

namespace Obtato.Elvevio.Presentation.ViewModels.FormEdit.LayoutEditor
{
    /// <summary>
    /// プロパティエリアのビューモデル
    /// </summary>
    public partial class LayoutPropertyPopupViewModel : ChildViewModelBase
    {
        /// <summary>
        /// イタリックプロパティ
        /// </summary>
        public bool? IsItalic
        {
            get { return _isItalic; }
            set
            {
                // Nullable comparison: null equals null, so assigning null again does nothing,
                // while null to true or false counts as a change. The field is stored before
                // OnIsItalicChanged runs, so the hook reads the new value, and listeners are
                // notified only after the hook has finished.
                if (_isItalic != value)
                {
                    _isItalic = value;
                    OnIsItalicChanged();
                    NotifyPropertyChanged(_isItalicChangeArgs);
                }
            }
        }

        /// <summary>
        /// 下線プロパティ
        /// </summary>
        public bool? IsUnderline
        {
            get { return _isUnderline; }
            set
            {
                if (_isUnderline != value)
                {
                    _isUnderline = value;
                    // Same order as IsItalic: store, run OnIsUnderlineChanged, then notify, and
                    // only when the nullable value really differs.
                    OnIsUnderlineChanged();
                    NotifyPropertyChanged(_isUnderlineChangeArgs);
                }
            }
        }

        /// <summary>
        /// 水平方向の位置プロパティ
        /// </summary>
        public HorizontalAlignment? HorizontalAlignment
        {
            get { return _horizontalAlignment; }
            set
            {
                // Lifted enum comparison, so moving between null and a set alignment also counts
                // as a change and runs OnHorizontalAlignmentChanged.
                if (_horizontalAlignment != value)
                {
                    _horizontalAlignment = value;
                    OnHorizontalAlignmentChanged();
                    NotifyPropertyChanged(_horizontalAlignmentChangeArgs);
                }
            }
        }

        /// <summary>
        /// 垂直方向の位置プロパティ
        /// </summary>
        public VerticalAlignment? VerticalAlignment
        {
            get { return _verticalAlignment; }
            set
            {
                // Same pattern as HorizontalAlignment; OnVerticalAlignmentChanged sees the value
                // already stored in _verticalAlignment.
                if (_verticalAlignment != value)
                {
                    _verticalAlignment = value;
                    OnVerticalAlignmentChanged();
                    NotifyPropertyChanged(_verticalAlignmentChangeArgs);
                }
            }
        }

        /// <summary>
        /// 文字色プロパティ
        /// </summary>
        public System.Windows.Media.Brush Foreground
        {
            get { return _foreground; }
            set
            {
                // Brushes are compared by reference, not by colour. Assigning a different brush
                // instance with identical content therefore still runs OnForegroundChanged and
                // raises the notification.
                if (!ReferenceEquals(_foreground, value))
                {
                    _foreground = value;
                    OnForegroundChanged();
                    NotifyPropertyChanged(_foregroundChangeArgs);
                }
            }
        }

        /// <summary>
        /// フォントテーマを使うか
        /// </summary>
        public bool? IsUseFontTheme
        {
            get { return _isUseFontTheme; }
            set
            {
                // There is no equality check here, so every assignment, even of the value already
                // held, runs OnIsUseFontThemeChanged and raises the notification.
                _isUseFontTheme = value;
                OnIsUseFontThemeChanged();
                NotifyPropertyChanged(_isUseFontThemeChangeArgs);
            }
        }

        /// <summary>
        /// レイアウト情報を使うか
        /// </summary>
        public bool IsUseLayout
        {
            get { return _isUseLayout; }
            set
            {
                // The IsUse* flags run no hook. Setting them only raises a notification and writes
                // nothing to the selected controls.
                if (_isUseLayout != value)
                {
                    _isUseLayout = value;
                    NotifyPropertyChanged(_isUseLayoutChangeArgs);
                }
            }
        }

        /// <summary>
        /// 座標情報を使うか
        /// </summary>
        public bool IsUseCoordinate
        {
            get { return _isUseCoordinate; }
            set
            {
                if (_isUseCoordinate != value)
                {
                    _isUseCoordinate = value;
                    NotifyPropertyChanged(_isUseCoordinateChangeArgs);
                }
            }
        }

        /// <summary>
        /// X座標プロパティ
        /// </summary>
        public double? X
        {
            get { return _x; }
            set
            {
                // OnXChanging is called before _x is overwritten, so it receives both the old and
                // the new value and the field still holds the old one while it runs.
                if (_x != value)
                {
                    OnXChanging(_x, value);
                    _x = value;
                    NotifyPropertyChanged(_xChangeArgs);
                }
            }
        }

        /// <summary>
        /// Y座標プロパティ
        /// </summary>
        public double? Y
        {
            get { return _y; }
            set
            {
                if (_y != value)
                {
                    // Same order as X: OnYChanging runs while _y still holds the previous value.
                    OnYChanging(_y, value);
                    _y = value;
                    NotifyPropertyChanged(_yChangeArgs);
                }
            }
        }

        /// <summary>
        /// 高さを使うか
        /// </summary>
        public bool IsUseHeight
        {
            get { return _isUseHeight; }
            set
            {
                if (_isUseHeight != value)
                {
                    _isUseHeight = value;
                    NotifyPropertyChanged(_isUseHeightChangeArgs);
                }
            }
        }

        /// <summary>
        /// 高さプロパティ
        /// </summary>
        public double? Height
        {
            get { return _height; }
            set
            {
                if (_height != value)
                {
                    // Height follows the Changing pattern: the hook gets old and new values before
                    // _height is replaced.
                    OnHeightChanging(_height, value);
                    _height = value;
                    NotifyPropertyChanged(_heightChangeArgs);
                }
            }
        }

        /// <summary>
        /// 幅を使うか
        /// </summary>
        public bool IsUseWidth
        {
            get { return _isUseWidth; }
            set
            {
                if (_isUseWidth != value)
                {
                    _isUseWidth = value;
                    NotifyPropertyChanged(_isUseWidthChangeArgs);
                }
            }
        }

        /// <summary>
        /// 幅プロパティ
        /// </summary>
        public double? Width
        {
            get { return _width; }
            set
            {
                if (_width != value)
                {
                    // OnWidthChanging runs before the store, so _width still holds the old value
                    // during the hook.
                    OnWidthChanging(_width, value);
                    _width = value;
                    NotifyPropertyChanged(_widthChangeArgs);
                }
            }
        }

        /// <summary>
        /// ページ限定プロパティを使うか
        /// </summary>
        public bool IsUsePageOnly
        {
            get { return _isUsePageOnly; }
            set
            {
                if (_isUsePageOnly != value)
                {
                    _isUsePageOnly = value;
                    NotifyPropertyChanged(_isUsePageOnlyChangeArgs);
                }
            }
        }

        /// <summary>
        /// 先頭ページのみ
        /// </summary>
        public bool? IsFirstPageOnly
        {
            get { return _isFirstPageOnly; }
            set
            {
                // Unlike the coordinate properties this uses an After-style hook:
                // OnIsFirstPageOnlyChanged runs once the new value is stored and gets no old
                // value.
                if (_isFirstPageOnly != value)
                {
                    _isFirstPageOnly = value;
                    OnIsFirstPageOnlyChanged();
                    NotifyPropertyChanged(_isFirstPageOnlyChangeArgs);
                }
            }
        }

        /// <summary>
        /// 最終ページのみ
        /// </summary>
        public bool? IsLastPageOnly
        {
            get { return _isLastPageOnly; }
            set
            {
                if (_isLastPageOnly != value)
                {
                    // Same order as IsFirstPageOnly: store, then OnIsLastPageOnlyChanged, then
                    // notify.
                    _isLastPageOnly = value;
                    OnIsLastPageOnlyChanged();
                    NotifyPropertyChanged(_isLastPageOnlyChangeArgs);
                }
            }
        }

        /// <summary>
        /// 画像を使うか
        /// </summary>
        public bool IsUseImage
        {
            get { return _isUseImage; }
            set
            {
                if (_isUseImage != value)
                {
                    _isUseImage = value;
                    NotifyPropertyChanged(_isUseImageChangeArgs);
                }
            }
        }

        /// <summary>
        /// 画像IDプロパティ
        /// </summary>
        public Guid? ImageId
        {
            get { return _imageId; }
            set
            {
                if (_imageId != value)
                {
                    _imageId = value;
                    NotifyPropertyChanged(_imageIdChangeArgs);
                }
            }
        }

        /// <summary>
        /// Formを使うか
        /// </summary>
        public bool IsUseForm
        {
            get { return _isUseForm; }
            set
            {
                if (_isUseForm != value)
                {
                    _isUseForm = value;
                    NotifyPropertyChanged(_isUseFormChangeArgs);
                }
            }
        }

        /// <summary>
        /// フォームの提供可否
        /// </summary>
        public bool IsSupplyForm
        {
            get { return _isSupplyForm; }
            set
            {
                if (_isSupplyForm != value)
                {
                    _isSupplyForm = value;
                    NotifyPropertyChanged(_isSupplyFormChangeArgs);
                }
            }
        }

        /// <summary>
        /// 用紙サイズコレクション
        /// </summary>
        public ObservableCollection<PageSize> PageSizes
        {
            // No setter is exposed, so code outside this class can change the list of page sizes
            // only through the collection's own methods; bindings follow those edits through
            // ObservableCollection change events.
            get { return _pageSizes; }
        }

        /// <summary>
        /// 選択中の用紙サイズ
        /// </summary>
        public PageSize PageSize
        {
            get { return _pageSize; }
            set
            {
                if (_pageSize != value)
                {
                    // The new page size is stored before OnPageSizeChanged runs, so the hook reads
                    // it through PageSize.
                    _pageSize = value;
                    OnPageSizeChanged();
                    NotifyPropertyChanged(_pageSizeChangeArgs);
                }
            }
        }

        /// <summary>
        /// 用紙の縦
        /// </summary>
        public double? PageHeight
        {
            get { return _pageHeight; }
            set
            {
                if (_pageHeight != value)
                {
                    // Page dimensions use the Changing pattern: OnPageHeightChanging sees old and
                    // new values before _pageHeight is replaced.
                    OnPageHeightChanging(_pageHeight, value);
                    _pageHeight = value;
                    NotifyPropertyChanged(_pageHeightChangeArgs);
                }
            }
        }

        /// <summary>
        /// 用紙の横
        /// </summary>
        public double? PageWidth
        {
            get { return _pageWidth; }
            set
            {
                if (_pageWidth != value)
                {
                    // OnPageWidthChanging receives the previous width both as its argument and in
                    // _pageWidth.
                    OnPageWidthChanging(_pageWidth, value);
                    _pageWidth = value;
                    NotifyPropertyChanged(_pageWidthChangeArgs);
                }
            }
        }

        /// <summary>
        /// セクションを使うか
        /// </summary>
        public bool IsUseSection
        {
            get { return _isUseSection; }
            set
            {
                if (_isUseSection != value)
                {
                    _isUseSection = value;
                    NotifyPropertyChanged(_isUseSectionChangeArgs);
                }
            }
        }

        /// <summary>
        /// 残存ページの利用可否
        /// </summary>
        public bool IsUseRestPage
        {
            get { return _isUseRestPage; }
            set
            {
                if (_isUseRestPage != value)
                {
                    _isUseRestPage = value;
                    // OnIsUseRestPageChanged runs only when the flag actually flips between true
                    // and false.
                    OnIsUseRestPageChanged();
                    NotifyPropertyChanged(_isUseRestPageChangeArgs);
                }
            }
        }

        /// <summary>
        /// 出力回数コレクション
        /// </summary>
        public ObservableCollection<int> SectionCounts
        {
            get { return _sectionCounts; }
        }

        /// <summary>
        /// 出力回数
        /// </summary>
        public int SectionCount
        {
            get { return _sectionCount; }
            set
            {
                if (_sectionCount != value)
                {
                    _sectionCount = value;
                    // The hook runs before the notification, so anything it changes is in place
                    // when bindings re-read SectionCount.
                    OnSectionCountChanged();
                    NotifyPropertyChanged(_sectionCountChangeArgs);
                }
            }
        }

        /// <summary>
        /// タイルを使うか
        /// </summary>
        public bool IsUseTile
        {
            get { return _isUseTile; }
            set
            {
                if (_isUseTile != value)
                {
                    _isUseTile = value;
                    NotifyPropertyChanged(_isUseTileChangeArgs);
                }
            }
        }

        /// <summary>
        /// 上下マージン
        /// </summary>
        public double? TopBottomMargin
        {
            get { return _topBottomMargin; }
            set
            {
                if (_topBottomMargin != value)
                {
                    // Margins follow the Changing pattern: OnTopBottomMarginChanging sees the old
                    // value in both the argument and the field.
                    OnTopBottomMarginChanging(_topBottomMargin, value);
                    _topBottomMargin = value;
                    NotifyPropertyChanged(_topBottomMarginChangeArgs);
                }
            }
        }

        /// <summary>
        /// 左右マージン
        /// </summary>
        public double? RightLeftMargin
        {
            get { return _rightLeftMargin; }
            set
            {
                if (_rightLeftMargin != value)
                {
                    // Same order as TopBottomMargin for the left and right margin.
                    OnRightLeftMarginChanging(_rightLeftMargin, value);
                    _rightLeftMargin = value;
                    NotifyPropertyChanged(_rightLeftMarginChangeArgs);
                }
            }
        }

        /// <summary>
        /// 列数コレクション
        /// </summary>
        public ObservableCollection<int> ColumnCounts
        {
            get { return _columnCounts; }
        }

        /// <summary>
        /// 列数
        /// </summary>
        public int ColumnCount
        {
            get { return _columnCount; }
            set
            {
                if (_columnCount != value)
                {
                    // OnColumnCountChanged runs after the store and before the notification,
                    // matching SectionCount and RowCount.
                    _columnCount = value;
                    OnColumnCountChanged();
                    NotifyPropertyChanged(_columnCountChangeArgs);
                }
            }
        }

        /// <summary>
        /// 行数コレクション
        /// </summary>
        public ObservableCollection<int> RowCounts
        {
            get { return _rowCounts; }
        }

        /// <summary>
        /// 行数
        /// </summary>
        public int RowCount
        {
            get { return _rowCount; }
            set
            {
                if (_rowCount != value)
                {
                    _rowCount = value;
                    OnRowCountChanged();
                    NotifyPropertyChanged(_rowCountChangeArgs);
                }
            }
        }

        /// <summary>
        /// 選択されている部品の再セット
        /// </summary>
        protected virtual void OnSelectedControlsChanged()
        {
            // Raised first so that every hook below returns early while the panels are refilled;
            // otherwise values copied from the selection into these properties would be written
            // straight back into the controls. All eleven Set* routines run on each selection
            // change, whatever control types are selected.
            IsLoading = true;

            // セットされているビューモデルタイプ毎に画面を切り替える
            SetDataPanel();
            SetTablePanel();
            SetColumnPanel();
            SetRowPanel();
            SetSealPanel();
            SetBackgroundPanel();
            SetLinePanel();
            SetTextPanel();
            SetLayout();
            SetImagePanel();
            SetFormPanel();

            // Cleared only after the last Set* call, so hooks resume for user edits from here on.
            IsLoading = false;
        }

        /// <summary>
        /// [データパネル]テキストのプロパティ変更通知時の処理
        /// </summary>
        protected virtual void OnDataTextChanged()
        {
            // Guard shared by every hook: while IsLoading is true the popup is either being filled
            // from the selection or having an old value restored, and writing through would echo
            // those values back.
            if (IsLoading)
            {
                return;
            }

            // OfType skips selected controls that don't implement IData, so in a mixed selection
            // only the data controls change; an empty selection changes nothing.
            foreach (var control in SelectedControls.OfType<IData>())
            {
                control.DisplayString = DataText;
            }
        }

        /// <summary>
        /// [データパネル]敬称（前）のプロパティ変更通知時の処理
        /// </summary>
        protected virtual void OnStringPrefixChanged()
        {
            if (IsLoading)
            {
                return;
            }

            // The format example is refreshed before the prefix is copied into each IStringFormat
            // control.
            SetStringFormatExample();
            foreach (var control in SelectedControls.OfType<IStringFormat>())
            {
                control.StringPrefix = StringPrefix;
            }
        }

        /// <summary>
        /// [データパネル]敬称（後）のプロパティ変更通知時の処理
        /// </summary>
        protected virtual void OnStringSuffixChanged()
        {
            if (IsLoading)
            {
                return;
            }

            // Same sequence as OnStringPrefixChanged: refresh the example, then copy the suffix
            // into every IStringFormat control.
            SetStringFormatExample();
            foreach (var control in SelectedControls.OfType<IStringFormat>())
            {
                control.StringSuffix = StringSuffix;
            }
        }

        /// <summary>
        /// [データパネル]カンマを表示するのプロパティ変更通知時の処理
        /// </summary>
        protected virtual void OnIsDisplayCommaChanged()
        {
            if (IsLoading)
            {
                return;
            }

            // The number example is refreshed first; each numeric-format hook below follows the
            // same order.
            SetNumFormatExample();
            foreach (var control in SelectedControls.OfType<INumFormat>())
            {
                // IsDisplayComma must hold a value here, because .Value on a null nullable throws
                // InvalidOperationException.
                control.IsDisplayComma = IsDisplayComma.Value;
            }
        }

        /// <summary>
        /// [データパネル]ゼロ値を表示するのプロパティ変更通知時の処理
        /// </summary>
        protected virtual void OnIsDisplayZeroChanged()
        {
            if (IsLoading)
            {
                return;
            }

            SetNumFormatExample();
            foreach (var control in SelectedControls.OfType<INumFormat>())
            {
                // Like IsDisplayComma, IsDisplayZero is read through .Value and must not be null
                // when this runs.
                control.IsDisplayZero = IsDisplayZero.Value;
            }
        }

        /// <summary>
        /// [データパネル]数値の前に付ける文字のプロパティ変更通知時の処理
        /// </summary>
        protected virtual void OnNumberPrefixChanged()
        {
            if (IsLoading)
            {
                return;
            }

            SetNumFormatExample();
            foreach (var control in SelectedControls.OfType<INumFormat>())
            {
                // NumberPrefix is nullable and read with .Value, so it needs a value before the
                // INumFormat controls are updated.
                control.NumberPrefix = NumberPrefix.Value;
            }
        }

        /// <summary>
        /// [データパネル]数値の後に付ける文字のプロパティ変更通知時の処理
        /// </summary>
        protected virtual void OnNumberSuffixChanged()
        {
            if (IsLoading)
            {
                return;
            }

            SetNumFormatExample();
            foreach (var control in SelectedControls.OfType<INumFormat>())
            {
                // Same rule as NumberPrefix: NumberSuffix must be non-null here.
                control.NumberSuffix = NumberSuffix.Value;
            }
        }

        /// <summary>
        /// [データパネル]符号を反転するのプロパティ変更通知時の処理
        /// </summary>
        protected virtual void OnNumberNegateChanged()
        {
            if (IsLoading)
            {
                return;
            }

            SetNumFormatExample();
            foreach (var control in SelectedControls.OfType<INumFormat>())
            {
                // NumberNegate is read with .Value and copied to each INumFormat control after the
                // example is refreshed.
                control.NumberNegate = NumberNegate.Value;
            }
        }

        /// <summary>
        /// [データパネル]日付表記例のプロパティ変更通知時の処理
        /// </summary>
        protected virtual void OnDateFormatStringChanged()
        {
            if (IsLoading)
            {
                return;
            }

            // The date example is refreshed before the format string reaches the IDateFormat
            // controls; DateFormatString is copied as is, null included.
            SetDateFormatExample();
            foreach (var date in SelectedControls.OfType<IDateFormat>())
            {
                //日付コントロールなら表示形式を更新する
                date.FormatString = DateFormatString;
            }
        }

        /// <summary>
        /// [データパネル]ページ数の表記例のプロパティ変更通知時の処理
        /// </summary>
        protected virtual void OnNumberOfPagesFormatChanged()
        {
            if (IsLoading)
            {
                return;
            }

            // Only controls implementing IPageFormat receive the format; NumberOfPagesFormat must
            // hold a value for .Value.
            foreach (var ctrl in SelectedControls.OfType<IPageFormat>())
            {
                ctrl.NumberOfPagesFormat = NumberOfPagesFormat.Value;
            }
        }

        /// <summary>
        /// [データパネル]源泉がない場合に非表示にする のプロパティ変更通知時の処理
        /// </summary>
        protected virtual void OnHideIfGensenEmptyChanged()
        {
            if (IsLoading)
            {
                return;
            }

            foreach (var ctrl in SelectedControls.OfType<IData>())
            {
                // Writes to the same IData controls as OnDataTextChanged; HideIfGensenEmpty must
                // be non-null here.
                ctrl.HideIfGensenEmpty = HideIfGensenEmpty.Value;
            }
        }

        /// <summary>
        /// [明細表パネル] 明細列数のプロパティ変更通知時の処理
        /// </summary>
        protected virtual void OnTableColumnCountChanging(int? oldValue, int? newValue)
        {
            if (IsLoading)
            {
                return;
            }

            // Accepts 1 through 10 inclusive; 0, 11 and null are rejected, 10 is accepted.
            if (!newValue.HasValue || newValue.Value < 1 || newValue.Value > 10)
            {
                // The bounds shown in the message are string literals, so they must be changed
                // together with the numeric limits above.
                UnitySingleton.Container
                    .Resolve<IDialogService>()
                    .Show(GetMainWindow(),
                    GetRangeErrorMessage("明細列数",
                                         "1", "10"),
                    System.Windows.MessageBoxButton.OK,
                    System.Windows.MessageBoxImage.Hand);

                // The restore is queued with BeginInvoke instead of run inline. The shown setters
                // call their Changing hook before storing the new value, so an inline revert would
                // be overwritten by that store; the queued action runs later on the UI thread.
                System.Windows.Application.Current.Dispatcher.BeginInvoke(new Action(() =>
                {
                    // IsLoading is raised around the restore so this hook returns at once instead
                    // of validating and applying the old value again.
                    IsLoading = true;
                    TableColumnCount = oldValue;
                    IsLoading = false;
                }));

                return;
            }

            // Only reached with a valid value, so newValue.Value can't throw here.
            foreach (var table in SelectedControls.OfType<ITableLayout>())
            {
                table.TableLayout.ColumnCount = newValue.Value;
            }
            // Column-count changes pass true to UpdateTableLayoutInPage, as the footer column, row
            // height and section count hooks do; the item-row and footer toggles use the default.
            UpdateTableLayoutInPage(true);
        }

        /// <summary>
        /// [明細表パネル] 明細行数のプロパティ変更通知時の処理
        /// </summary>
        /// <param name="oldValue"></param>
        /// <param name="newValue"></param>
        protected virtual void OnTableItemRowCountChanging(int? oldValue, int? newValue)
        {
            if (IsLoading)
            {
                return;
            }

            // One restore action shared by both rejection branches below; it wraps the assignment
            // in IsLoading so this hook doesn't re-check or apply the old value.
            Action setOldValue = new Action(() =>
            {
                IsLoading = true;
                TableItemRowCount = oldValue;
                IsLoading = false;
            });

            //範囲外の場合は入力を戻してエラー
            if (!newValue.HasValue || newValue.Value < 1 || newValue.Value > 30)
            {
                UnitySingleton.Container
                    .Resolve<IDialogService>()
                    .Show(GetMainWindow(),
                    GetRangeErrorMessage("明細行数",
                                         "1", "30"),
                    System.Windows.MessageBoxButton.OK,
                    System.Windows.MessageBoxImage.Hand);

                // Queued for the same reason as in OnTableColumnCountChanging: an inline revert
                // would be overwritten when the new value is stored.
                System.Windows.Application.Current.Dispatcher.BeginInvoke(setOldValue);
                return;
            }

            //フッタ行数以下の場合は入力を戻してエラー
            var footerRowCount = TableItemFooterRowCount;
            // The item row count must stay strictly above the footer row count: with 3 footer
            // rows, 3 is rejected and 4 accepted. When the footer count is null, the lifted <=
            // already yields false, so no footer limit applies.
            if (newValue.Value <= footerRowCount && footerRowCount.HasValue)
            {
                UnitySingleton.Container
                    .Resolve<IDialogService>()
                    .Show(GetMainWindow(),
                    Properties.Resources.Message004_M020,
                    System.Windows.MessageBoxButton.OK,
                    System.Windows.MessageBoxImage.Hand);

                System.Windows.Application.Current.Dispatcher.BeginInvoke(setOldValue);
                return;
            }

            // isExpand is a field, not a local, and is set to true for any accepted row count,
            // whether rows are added or removed.
            isExpand = true;
            //明細行数を更新
            foreach (var table in SelectedControls.OfType<ITableLayout>())
            {
                // Every selected table gets the same row count, whatever its current size.
                table.TableLayout.RowCount = newValue.Value;
            }

            //明細行数を変更したら明細フッタ行数にもコピーする
            SyncTableItemRowCount();
            // Called after SyncTableItemRowCount so the layout is rebuilt from the synced row and
            // footer counts.
            UpdateTableLayoutInPage();
        }

        /// <summary>
        /// [明細表パネル] 明細フッタ行数のプロパティ変更通知時の処理
        /// </summary>
        /// <param name="oldValue"></param>
        /// <param name="newValue"></param>
        protected virtual void OnTableItemFooterRowCountChanging(int? oldValue, int? newValue)
        {
            if (IsLoading)
            {
                return;
            }
            // Accepts any non-negative count that CanChangeItemFooterCount allows, with no fixed
            // upper bound here. Null or negative input fails before CanChangeItemFooterCount is
            // called, because || stops at the first true operand.
            if (!newValue.HasValue || newValue.Value < 0 || !CanChangeItemFooterCount(newValue.Value))
            {
                UnitySingleton.Container
                   .Resolve<IDialogService>()
                   .Show(GetMainWindow(),
                   Properties.Resources.Message004_M021,
                   System.Windows.MessageBoxButton.OK,
                   System.Windows.MessageBoxImage.Hand);

                // Deferred restore, as in the other table hooks, with IsLoading raised so the old
                // value isn't re-checked.
                System.Windows.Application.Current.Dispatcher.BeginInvoke(new Action(() =>
                {
                    IsLoading = true;
                    TableItemFooterRowCount = oldValue;
                    IsLoading = false;
                }));
                return;
            }

            foreach (var table in SelectedControls.OfType<ITableLayout>())
            {
                table.TableLayout.ItemFooterRowCount = newValue.Value;
            }

            // Footer rows are synced after the count is written to every table; this hook ends
            // with UpdateTableLayoutInForm instead of UpdateTableLayoutInPage, unlike the other
            // table hooks.
            SyncTableItemFooterRow();
            UpdateTableLayoutInForm();
        }

        /// <summary>
        /// [明細表パネル] フッター表示のプロパティ変更通知時の処理
        /// </summary>
        protected virtual void OnIsShowTableFooterChanged()
        {
            if (IsLoading)
            {
                return;
            }

            // Showing or hiding the footer always sets isExpand to true, like an accepted item row
            // count.
            isExpand = true;
            foreach (var table in SelectedControls.OfType<ITableLayout>())
            {
                // IsShowTableFooter is read with .Value and must be non-null when this runs.
                table.TableLayout.IsShowFooter = IsShowTableFooter.Value;
            }

            UpdateTableLayoutInPage();
        }

        /// <summary>
        /// [明細表パネル] フッター列数のプロパティ変更通知時の処理
        /// </summary>
        /// <param name="oldValue"></param>
        /// <param name="newValue"></param>
        protected virtual void OnTableFooterColumnCountChanging(int? oldValue, int? newValue)
        {
            if (IsLoading)
            {
                return;
            }

            // Same 1 to 10 inclusive range as the item column count.
            if (!newValue.HasValue || newValue.Value < 1 || newValue.Value > 10)
            {
                UnitySingleton.Container.Resolve<IDialogService>().Show(GetMainWindow(),
                    GetRangeErrorMessage("フッター列数", "1", "10"),
                    System.Windows.MessageBoxButton.OK,
                    System.Windows.MessageBoxImage.Hand);

                System.Windows.Application.Current.Dispatcher.BeginInvoke(new Action(() =>
                {
                    IsLoading = true;
                    TableFooterColumnCount = oldValue;
                    IsLoading = false;
                }));
                return;
            }

            // フッター列数
            foreach (var table in SelectedControls.OfType<ITableLayout>())
            {
                // Reached only with a valid value, so .Value is safe to read; the same count goes
                // to every selected table.
                table.TableLayout.FooterColumnCount = newValue.Value;
            }
            UpdateTableLayoutInPage(true);
        }

        /// <summary>
        /// [列パネル] 幅のプロパティ変更通知時の処理
        /// </summary>
        /// <param name="oldValue"></param>
        /// <param name="newValue"></param>
        protected virtual void OnColumnWidthChanging(double? oldValue, double? newValue)
        {
            if (IsLoading)
            {
                return;
            }

            // The limits are given in centimetres and converted with DoubleHelper.CmToPixcel, so
            // they are compared in the same unit as newValue. Both ends are inclusive: 0.5 cm and
            // 99.99 cm pass.
            if (!newValue.HasValue
                || newValue.Value < DoubleHelper.CmToPixcel(0.5)
                || newValue.Value > DoubleHelper.CmToPixcel(99.99))
            {
                UnitySingleton.Container
                    .Resolve<IDialogService>()
                    .Show(GetMainWindow(),
                    GetRangeErrorMessage("幅(cm)", "0.5", "99.99"),
                    System.Windows.MessageBoxButton.OK,
                    System.Windows.MessageBoxImage.Hand);

                // Deferred restore of the previous width; IsLoading keeps this hook from treating
                // it as a new edit.
                System.Windows.Application.Current.Dispatcher.BeginInvoke(new Action(() =>
                {
                    IsLoading = true;
                    ColumnWidth = oldValue;
                    IsLoading = false;
                }));
                return;
            }

            // Nulls count as 0, so an old null makes any valid width an expansion. Widening from 2
            // cm to 3 cm sets isExpand to true; narrowing or keeping the width sets it to false.
            isExpand = (newValue ?? 0) > (oldValue ?? 0);
            // 幅
            foreach (var col in SelectedControls.OfType<ITableColumnLayout>())
            {
                // Applies to ITableColumnLayout controls only; other selected controls keep their
                // width.
                col.ColumnWidth = newValue.Value;
            }
            UpdateTableLayoutInPage();
        }

        /// <summary>
        /// [列パネル] 源泉がない場合に非表示にするのプロパティ変更通知時の処理
        /// </summary>
        protected virtual void OnColumnHideIfGensenEmptyChanged()
        {
            if (IsLoading)
            {
                return;
            }

            // This only affects ITableFooterColumnLayout controls, not every column layout in the
            // selection.
            foreach (var ctrl in SelectedControls.OfType<ITableFooterColumnLayout>())
            {
                ctrl.ColumnHideIfGensenEmpty = ColumnHideIfGensenEmpty.Value;
            }
        }

        /// <summary>
        /// [行パネル] 出力回数のプロパティ変更通知時の処理
        /// </summary>
        protected virtual void OnTableRowSectionCountChanged()
        {
            if (IsLoading)
            {
                return;
            }

            foreach (var row in SelectedControls.OfType<ITableRowLayout>())
            {
                // TableRowSectionCount must hold a value here because it is read with .Value.
                row.TableRowLayout.SectionCount = TableRowSectionCount.Value;

                // Rows that are TableContentViewModel also get their item and item-footer row
                // heights synced from this row's layout; other ITableRowLayout implementers only
                // get the new count.
                TableContentViewModel table = row as TableContentViewModel;
                if (table != null)
                {
                    table.Table.SyncItemRowAndItemFooterRowHeightBy(row.TableRowLayout);
                }

            }

            //前後のレイアウトに影響があるため、サイズを再設定する
            UpdateTableLayoutInPage(true);
        }

        /// <summary>
        /// [行パネル] 高さのプロパティ変更通知時の処理
        /// </summary>
        /// <param name="oldValue"></param>
        /// <param name="newValue"></param>
        protected virtual void OnTableRowHeightChanging(double? oldValue, double? newValue)
        {
            if (IsLoading)
            {
                return;
            }

            // Accepts 0.1 cm to 99.99 cm inclusive after conversion with DoubleHelper.CmToPixcel.
            // The message formats its bounds with double.ToString, which uses the current
            // culture's decimal separator, unlike the fixed strings used for column width.
            if (!newValue.HasValue
                || newValue.Value < DoubleHelper.CmToPixcel(0.1)
                || newValue.Value > DoubleHelper.CmToPixcel(99.99))
            {
                UnitySingleton.Container
                    .Resolve<IDialogService>()
                    .Show(GetMainWindow(),
                    GetRangeErrorMessage("高さ(cm)",
                                         0.1.ToString(), 99.99.ToString()),
                    System.Windows.MessageBoxButton.OK,
                    System.Windows.MessageBoxImage.Hand);

                // Deferred restore of the previous height under IsLoading, as in the other range
                // checks.
                System.Windows.Application.Current.Dispatcher.BeginInvoke(new Action(() =>
                {
                    IsLoading = true;
                    TableRowHeight = oldValue;
                    IsLoading = false;
                }));
                return;
            }

            foreach (var row in SelectedControls.OfType<ITableRowLayout>())
            {
                row.TableRowLayout.RowHeight = newValue.Value;
                // As with the section count, only TableContentViewModel rows sync item and
                // item-footer row heights from this row.
                TableContentViewModel table = row as TableContentViewModel;
                if (table != null)
                {
                    table.Table.SyncItemRowAndItemFooterRowHeightBy(row.TableRowLayout);
                }
            }
            // Passes true, like the section count hook, since a row height change can shift the
            // layout below it.
            UpdateTableLayoutInPage(true);

        }

        /// <summary>
        /// [明細フッタ行パネル] 行タイプのプロパティ変更通知時の処理
        /// </summary>
        protected virtual void OnTableItemFooterTypeChanged()
        {
            if (IsLoading)
            {
                return;
            }

            // TableItemFooterType must be non-null; the type goes to every selected
            // ITableItemFooterRowLayout.
            foreach (var row in SelectedControls.OfType<ITableItemFooterRowLayout>())
            {
                row.ItemFooterType = TableItemFooterType.Value;
            }

            // Footer rows are synced only after every selected row has its new type.
            SyncTableItemFooterRow();
        }

        /// <summary>
        /// [明細フッタ行パネル] 行名のプロパティ変更通知時の処理
        /// </summary>
        protected virtual void OnTableItemFooterTextChanged()
        {
            if (IsLoading)
            {
                return;
            }

            foreach (var control in SelectedControls.OfType<ITableItemFooterRowLayout>())
            {
                // The text is copied as is, null included, to every selected item-footer row.
                control.Text = TableItemFooterText;
            }

            // Synced after the loop, as in OnTableItemFooterTypeChanged, so the sync works on the
            // updated rows.
            SyncTableItemFooterRow();
        }
    }
}
