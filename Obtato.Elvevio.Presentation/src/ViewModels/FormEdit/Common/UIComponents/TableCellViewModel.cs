/*
 * Keeps the editor state of one table cell and mirrors its style onto the control hosted inside
 * it. Style, background, page-only and hide settings move both ways. Load and
 * OnInputControlChanged copy values out of InputControl into the cell while IsLoading is true.
 * Ordinary property sets run a matching On... handler that writes the new value into InputControl
 * unless IsLoading is true. Save writes the section, the column index and the saved control into a
 * TableCellInfo model, and IsInFooter decides whether Column comes from the footer or the body
 * column list of Table.
 */
using System.Linq;
using System.Windows.Media;
using Obtato.Elvevio.Domain.Model;
using Obtato.Elvevio.Presentation.Helpers;
using Obtato.Elvevio.Presentation.ViewModels.FormEdit.Arguments;
using Obtato.Elvevio.Presentation.ViewModels.FormEdit.Helpers;
using Obtato.Elvevio.Presentation.UIComponents.UndoEx2;

namespace Obtato.Elvevio.Presentation.ViewModels.FormEdit.Common.UIComponents
{
    /// <summary>
    /// テーブル内の1つのセル
    /// </summary>
    public class TableCellViewModel : TableContentViewModel, ITableFooterColumnLayout, ITableColumnLayout, ITableRowLayout, ITableCell, IEditable, IData, ITextStyle, ILayout, IBackground
    {
        /// <summary>
        /// Each args object is built once and shared by every instance, so a setter raises
        /// PropertyChanged without allocating; the lambda serves only to name the property.
        /// </summary>
        private static System.ComponentModel.PropertyChangedEventArgs _isLoadingChangeArgs = ObservableHelper.CreateArgs<TableCellViewModel>(x => x.IsLoading);
        private static System.ComponentModel.PropertyChangedEventArgs _displayStringChangeArgs = ObservableHelper.CreateArgs<TableCellViewModel>(x => x.DisplayString);
        private static System.ComponentModel.PropertyChangedEventArgs _dataTypeChangeArgs = ObservableHelper.CreateArgs<TableCellViewModel>(x => x.DataType);
        private static System.ComponentModel.PropertyChangedEventArgs _isUseHideIfGensenEmptyChangeArgs = ObservableHelper.CreateArgs<TableCellViewModel>(x => x.IsUseHideIfGensenEmpty);
        private static System.ComponentModel.PropertyChangedEventArgs _isUseColumnHideIfGensenEmptyChangeArgs = ObservableHelper.CreateArgs<TableCellViewModel>(x => x.IsUseColumnHideIfGensenEmpty);
        private static System.ComponentModel.PropertyChangedEventArgs _isInFooterChangeArgs = ObservableHelper.CreateArgs<TableCellViewModel>(x => x.IsInFooter);
        private static System.ComponentModel.PropertyChangedEventArgs _isInItemRowFooterArgs = ObservableHelper.CreateArgs<TableCellViewModel>(x => x.IsInItemRowFooter);
        private static System.ComponentModel.PropertyChangedEventArgs _inputControlChangeArgs = ObservableHelper.CreateArgs<TableCellViewModel>(x => x.InputControl);
        private static System.ComponentModel.PropertyChangedEventArgs _sectionIndexChangeArgs = ObservableHelper.CreateArgs<TableCellViewModel>(x => x.SectionIndex);
        private static System.ComponentModel.PropertyChangedEventArgs _columnChangeArgs = ObservableHelper.CreateArgs<TableCellViewModel>(x => x.Column);
        private static System.ComponentModel.PropertyChangedEventArgs _isEditableChangeArgs = ObservableHelper.CreateArgs<TableCellViewModel>(x => x.IsEditable);
        private static System.ComponentModel.PropertyChangedEventArgs _isEditingChangeArgs = ObservableHelper.CreateArgs<TableCellViewModel>(x => x.IsEditing);
        private static System.ComponentModel.PropertyChangedEventArgs _isUseTableRowPanelChangeArgs = ObservableHelper.CreateArgs<TableCellViewModel>(x => x.IsUseTableRowPanel);
        private static System.ComponentModel.PropertyChangedEventArgs _hideIfGensenEmptyChangeArgs = ObservableHelper.CreateArgs<TableCellViewModel>(x => x.HideIfGensenEmpty);
        private static System.ComponentModel.PropertyChangedEventArgs _rowChangeArgs = ObservableHelper.CreateArgs<TableCellViewModel>(x => x.Row);

        /// <summary>
        /// ColumnWidth and ColumnHideIfGensenEmpty have no backing field in this class. Their args
        /// are raised when the value stored on Column changes through this cell, and
        /// OnIsInFooterChanged also raises the ColumnWidth one after it swaps Column.
        /// </summary>
        private static System.ComponentModel.PropertyChangedEventArgs _columnWidthChangeArgs = ObservableHelper.CreateArgs<TableCellViewModel>(x => x.ColumnWidth);
        private static System.ComponentModel.PropertyChangedEventArgs _columnHideIfGensenEmptyChangeArgs = ObservableHelper.CreateArgs<TableCellViewModel>(x => x.ColumnHideIfGensenEmpty);
        private static System.ComponentModel.PropertyChangedEventArgs _tableRowLayouttChangeArgs = ObservableHelper.CreateArgs<TableCellViewModel>(x => x.TableRowLayout);
        private static System.ComponentModel.PropertyChangedEventArgs _backgroundChangeArgs = ObservableHelper.CreateArgs<TableCellViewModel>(x => x.Background);
        private static System.ComponentModel.PropertyChangedEventArgs _isUseBackgroundArgs = ObservableHelper.CreateArgs<TableCellViewModel>(x => x.IsUseBackground);
        private static System.ComponentModel.PropertyChangedEventArgs _isUseTextStyleChangeArgs = ObservableHelper.CreateArgs<TableCellViewModel>(x => x.IsUseTextStyle);
        private static System.ComponentModel.PropertyChangedEventArgs _fontFamilyChangeArgs = ObservableHelper.CreateArgs<TableCellViewModel>(x => x.FontFamily);
        private static System.ComponentModel.PropertyChangedEventArgs _fontSizeChangeArgs = ObservableHelper.CreateArgs<TableCellViewModel>(x => x.FontSize);
        private static System.ComponentModel.PropertyChangedEventArgs _isBoldChangeArgs = ObservableHelper.CreateArgs<TableCellViewModel>(x => x.IsBold);
        private static System.ComponentModel.PropertyChangedEventArgs _isItalicChangeArgs = ObservableHelper.CreateArgs<TableCellViewModel>(x => x.IsItalic);
        private static System.ComponentModel.PropertyChangedEventArgs _isUnderlineChangeArgs = ObservableHelper.CreateArgs<TableCellViewModel>(x => x.IsUnderline);
        private static System.ComponentModel.PropertyChangedEventArgs _verticalAlignmentChangeArgs = ObservableHelper.CreateArgs<TableCellViewModel>(x => x.VerticalAlignment);
        private static System.ComponentModel.PropertyChangedEventArgs _horizontalAlignmentChangeArgs = ObservableHelper.CreateArgs<TableCellViewModel>(x => x.HorizontalAlignment);
        private static System.ComponentModel.PropertyChangedEventArgs _foregroundChangeArgs = ObservableHelper.CreateArgs<TableCellViewModel>(x => x.Foreground);
        private static System.ComponentModel.PropertyChangedEventArgs _isUseLayoutChangeArgs = ObservableHelper.CreateArgs<TableCellViewModel>(x => x.IsUseLayout);
        private static System.ComponentModel.PropertyChangedEventArgs _isUseCoordinateChangeArgs = ObservableHelper.CreateArgs<TableCellViewModel>(x => x.IsUseCoordinate);
        private static System.ComponentModel.PropertyChangedEventArgs _isUseHeightChangeArgs = ObservableHelper.CreateArgs<TableCellViewModel>(x => x.IsUseHeight);
        private static System.ComponentModel.PropertyChangedEventArgs _isUseWidthChangeArgs = ObservableHelper.CreateArgs<TableCellViewModel>(x => x.IsUseWidth);
        private static System.ComponentModel.PropertyChangedEventArgs _isUsePageOnlyChangeArgs = ObservableHelper.CreateArgs<TableCellViewModel>(x => x.IsUsePageOnly);
        private static System.ComponentModel.PropertyChangedEventArgs _isFirstPageOnlyChangeArgs = ObservableHelper.CreateArgs<TableCellViewModel>(x => x.IsFirstPageOnly);
        private static System.ComponentModel.PropertyChangedEventArgs _isLastPageOnlyChangeArgs = ObservableHelper.CreateArgs<TableCellViewModel>(x => x.IsLastPageOnly);
        private static System.ComponentModel.PropertyChangedEventArgs _isUseBackgroundThemeChangeArgs = ObservableHelper.CreateArgs<TableCellViewModel>(x => x.IsUseBackgroundTheme);
        private static System.ComponentModel.PropertyChangedEventArgs _isUseFontThemeChangeArgs = ObservableHelper.CreateArgs<TableCellViewModel>(x => x.IsUseFontTheme);

        #region ViewImplements

        /// <summary>
        /// Every On... handler below checks this flag first; while it is true, setting a cell
        /// property updates only the cell and leaves InputControl untouched.
        /// </summary>
        private bool _isLoading;

        private string _displayString;

        private string _dataType;

        private bool _isUseHideIfGensenEmpty;

        private bool _isUseColumnHideIfGensenEmpty;

        private bool _isInFooter;

        private bool _isInItemRowFooter;

        /// <summary>
        /// The hosted control. The style handlers write into it and Load reads from it, and both
        /// skip their work when it is null or lacks the interface they need.
        /// </summary>
        private IInputtable _inputControl;

        private int _sectionIndex;

        /// <summary>
        /// Refers to an entry of Table.TableColumns or Table.TableFooterColumns; ColumnWidth and
        /// ColumnHideIfGensenEmpty read and write through this reference.
        /// </summary>
        private TableColumnViewModel _column;

        private bool _isEditable;

        private bool _isEditing;

        private bool _isUseTableRowPanel;

        private bool _hideIfGensenEmpty;

        private TableRowViewModel _row;

        /// <summary>
        /// OnRowChanging copies this from each newly assigned Row, but it can also be assigned on
        /// its own afterwards.
        /// </summary>
        private TableRowLayoutArgsViewModel _tableRowLayout;

        private Brush _background;

        private bool _isUseBackground;

        /// <summary>
        /// Text style starts enabled, unlike the other IsUse flags, which start false until
        /// OnIsInFooterChanged or a caller sets them.
        /// </summary>
        private bool _isUseTextStyle = true;

        private FontFamily _fontFamily;

        private double _fontSize;

        private bool _isBold;

        private bool _isItalic;

        private bool _isUnderline;

        private VerticalAlignment _verticalAlignment;

        private HorizontalAlignment _horizontalAlignment;

        private Brush _foreground;

        private bool _isUseLayout;

        private bool _isUseCoordinate;

        private bool _isUseHeight;

        private bool _isUseWidth;

        private bool _isUsePageOnly;

        private bool _isFirstPageOnly;

        private bool _isLastPageOnly;

        private bool _isUseBackgroundTheme;

        private bool _isUseFontTheme;

        /// <summary>
        /// 読み込み中かどうか（読み込み中はコントロールへ値を反映しない）
        /// </summary>
        public bool IsLoading
        {
            get { return _isLoading; }
            set
            {
                // Initialize, Load and OnInputControlChanged switch this on and off in pairs; the
                // equality check means repeating the same value raises no notification.
                if (_isLoading != value)
                {
                    _isLoading = value;
                    NotifyPropertyChanged(_isLoadingChangeArgs);
                }
            }
        }

        /// <summary>
        /// DataSourceが空の時、表示する文字列（文字列固定）
        /// </summary>
        public string DisplayString
        {
            get { return _displayString; }
            set
            {
                if (_displayString != value)
                {
                    // The handler runs before the field changes and pushes the new text into
                    // InputControl. It is skipped during loading, which lets OnInputControlChanged
                    // copy the control's own text into the cell without echoing it back.
                    OnDisplayStringChanging(_displayString, value);
                    _displayString = value;
                    NotifyPropertyChanged(_displayStringChangeArgs);
                }
            }
        }

        /// <summary>
        /// データタイプ
        /// </summary>
        /// <remarks>
        /// clsDataTypeInfoを参照する事。
        /// </remarks>
        public string DataType
        {
            get { return _dataType; }
            set
            {
                if (_dataType != value)
                {
                    _dataType = value;
                    NotifyPropertyChanged(_dataTypeChangeArgs);
                }
            }
        }

        /// <summary>
        /// HideIfGensenEmptyが利用可能か、コントロールの中身で判断する。
        /// </summary>
        [Hierarchy(StatusType = TargetType.Stop)]
        public bool IsUseHideIfGensenEmpty
        {
            get { return _isUseHideIfGensenEmpty; }
            set
            {
                if (_isUseHideIfGensenEmpty != value)
                {
                    _isUseHideIfGensenEmpty = value;
                    NotifyPropertyChanged(_isUseHideIfGensenEmptyChangeArgs);
                }
            }
        }

        public bool IsUseColumnHideIfGensenEmpty
        {
            get { return _isUseColumnHideIfGensenEmpty; }
            set
            {
                if (_isUseColumnHideIfGensenEmpty != value)
                {
                    _isUseColumnHideIfGensenEmpty = value;
                    NotifyPropertyChanged(_isUseColumnHideIfGensenEmptyChangeArgs);
                }
            }
        }

        /// <summary>
        /// フッターの中のセルかどうか
        /// </summary>
        [Hierarchy(StatusType = TargetType.Stop)]
        public bool IsInFooter
        {
            get { return _isInFooter; }
            set
            {
                if (_isInFooter != value)
                {
                    _isInFooter = value;
                    // The handler runs after the field is stored, so it sees the new IsInFooter,
                    // and before the notification, so listeners see the re-resolved Column and the
                    // IsUse flags already updated.
                    OnIsInFooterChanged();
                    NotifyPropertyChanged(_isInFooterChangeArgs);
                }
            }
        }

        /// <summary>
        /// フッター開通行の中のセルかどうか
        /// </summary>
        public bool IsInItemRowFooter
        {
            get { return _isInItemRowFooter; }
            set
            {
                if (_isInItemRowFooter != value)
                {
                    _isInItemRowFooter = value;
                    NotifyPropertyChanged(_isInItemRowFooterArgs);
                }
            }
        }

        /// <summary>
        /// このセルの中にある、コントロールのインスタンス
        /// </summary>
        [Hierarchy(StatusType = TargetType.Stop)]
        public IInputtable InputControl
        {
            get { return _inputControl; }
            set
            {
                if (_inputControl != value)
                {
                    _inputControl = value;
                    // The handler reads data type and display text back from the new control
                    // before listeners hear about the change.
                    OnInputControlChanged();
                    NotifyPropertyChanged(_inputControlChangeArgs);
                }
            }
        }

        /// <summary>
        /// 帳票パートの値
        /// </summary>
        [Hierarchy(StatusType = TargetType.Stop)]
        public int SectionIndex
        {
            get { return _sectionIndex; }
            set
            {
                if (_sectionIndex != value)
                {
                    _sectionIndex = value;
                    NotifyPropertyChanged(_sectionIndexChangeArgs);
                }
            }
        }

        /// <summary>
        /// テーブル列情報
        /// </summary>
        public TableColumnViewModel Column
        {
            get { return _column; }
            set
            {
                if (_column != value)
                {
                    _column = value;
                    NotifyPropertyChanged(_columnChangeArgs);
                }
            }
        }

        /// <summary>
        /// 編集可能かどうか（質問編集と、デザイン編集の切り替え）
        /// </summary>
        public bool IsEditable
        {
            get { return _isEditable; }
            set
            {
                if (_isEditable != value)
                {
                    _isEditable = value;
                    NotifyPropertyChanged(_isEditableChangeArgs);
                }
            }
        }

        /// <summary>
        /// 編集中かどうか
        /// </summary>
        public bool IsEditing
        {
            get { return _isEditing; }
            set
            {
                if (_isEditing != value)
                {
                    _isEditing = value;
                    NotifyPropertyChanged(_isEditingChangeArgs);
                }
            }
        }

        /// <summary>
        /// テーブル行を使用するかどうか
        /// </summary>
        public bool IsUseTableRowPanel
        {
            get { return _isUseTableRowPanel; }
            set
            {
                if (_isUseTableRowPanel != value)
                {
                    _isUseTableRowPanel = value;
                    NotifyPropertyChanged(_isUseTableRowPanelChangeArgs);
                }
            }
        }

        /// <summary>
        /// セル単位での源泉対象非表示設定
        /// </summary>
        [Hierarchy(StatusType = TargetType.Stop)]
        public bool HideIfGensenEmpty
        {
            get { return _hideIfGensenEmpty; }
            set
            {
                // No equality check here: assigning the current value again still runs the
                // handler, which pushes it to the control, and still raises PropertyChanged.
                _hideIfGensenEmpty = value;
                OnHideIfGensenEmptyChanged();
                NotifyPropertyChanged(_hideIfGensenEmptyChangeArgs);
            }
        }

        /// <summary>
        /// 行情報
        /// </summary>
        public TableRowViewModel Row
        {
            get { return _row; }
            set
            {
                if (_row != value)
                {
                    // OnRowChanging receives the new row before it is stored and copies that row's
                    // layout and row-panel flag. It dereferences the new value, so the row can be
                    // switched to another row but not cleared to null once set.
                    OnRowChanging(_row, value);
                    _row = value;
                    NotifyPropertyChanged(_rowChangeArgs);
                }
            }
        }

        /// <summary>
        /// 列の幅
        /// </summary>
        public double ColumnWidth
        {
            // Reads through Column, so Column must be assigned before ColumnWidth is read or
            // written; a null Column throws NullReferenceException.
            get { return Column.ColumnWidth; }
            set
            {
                // The width lives on the column object, so changing it here changes it for every
                // cell whose Column is that same object.
                if (Column.ColumnWidth != value)
                {
                    Column.ColumnWidth = value;
                    NotifyPropertyChanged(_columnWidthChangeArgs);
                }
            }
        }

        /// <summary>
        /// 列単位で源泉対象外非表示かどうか
        /// </summary>
        public bool ColumnHideIfGensenEmpty
        {
            get
            {
                // Only footer columns carry this flag; for a body column or a null Column the
                // getter returns false.
                var footer = Column as TableFooterColumnViewModel;

                return footer != null && footer.ColumnHideIfGensenEmpty;
            }
            set
            {
                var footer = Column as TableFooterColumnViewModel;

                // For a non-footer column the assignment is dropped and no notification is raised.
                if (footer != null && footer.ColumnHideIfGensenEmpty != value)
                {
                    footer.ColumnHideIfGensenEmpty = value;
                    NotifyPropertyChanged(_columnHideIfGensenEmptyChangeArgs);
                }
            }
        }

        /// <summary>
        /// 行単位のレイアウト
        /// </summary>
        public TableRowLayoutArgsViewModel TableRowLayout
        {
            get { return _tableRowLayout; }
            set
            {
                if (_tableRowLayout != value)
                {
                    _tableRowLayout = value;
                    NotifyPropertyChanged(_tableRowLayouttChangeArgs);
                }
            }
        }

        /// <summary>
        /// コントロールの背景色
        /// </summary>
        [Hierarchy(StatusType = TargetType.Stop)]
        public virtual Brush Background
        {
            get { return _background; }
            set
            {
                // Background is virtual and has no equality check. The handler gets the old and
                // new brush before the field is overwritten, and forwards the new one only to
                // controls that implement IBackground.
                OnBackgroundChanging(_background, value);
                _background = value;
                NotifyPropertyChanged(_backgroundChangeArgs);
            }
        }

        /// <summary>
        /// 背景色を使用するかどうか
        /// </summary>
        public bool IsUseBackground
        {
            get { return _isUseBackground; }
            set
            {
                if (_isUseBackground != value)
                {
                    _isUseBackground = value;
                    NotifyPropertyChanged(_isUseBackgroundArgs);
                }
            }
        }

        /// <summary>
        /// フォントを使用するかどうか
        /// </summary>
        public bool IsUseTextStyle
        {
            get { return _isUseTextStyle; }
            set
            {
                if (_isUseTextStyle != value)
                {
                    _isUseTextStyle = value;
                    NotifyPropertyChanged(_isUseTextStyleChangeArgs);
                }
            }
        }

        /// <summary>
        /// フォント
        /// </summary>
        [Hierarchy(StatusType = TargetType.Stop)]
        public FontFamily FontFamily
        {
            get { return _fontFamily; }
            set
            {
                // This setter and the other text-style setters below share one pattern: call the
                // On...Changing handler with the old and new value, store the value, then notify.
                // None of them checks equality, so repeating a value still reaches InputControl.
                OnFontFamilyChanging(_fontFamily, value);
                _fontFamily = value;
                NotifyPropertyChanged(_fontFamilyChangeArgs);
            }
        }

        /// <summary>
        /// フォントのサイズ
        /// </summary>
        [Hierarchy(StatusType = TargetType.Stop)]
        public double FontSize
        {
            get { return _fontSize; }
            set
            {
                OnFontSizeChanging(_fontSize, value);
                _fontSize = value;
                NotifyPropertyChanged(_fontSizeChangeArgs);
            }
        }

        /// <summary>
        /// 太字かどうか
        /// </summary>
        [Hierarchy(StatusType = TargetType.Stop)]
        public bool IsBold
        {
            get { return _isBold; }
            set
            {
                OnIsBoldChanging(_isBold, value);
                _isBold = value;
                NotifyPropertyChanged(_isBoldChangeArgs);
            }
        }

        /// <summary>
        /// 斜体かどうか
        /// </summary>
        [Hierarchy(StatusType = TargetType.Stop)]
        public bool IsItalic
        {
            get { return _isItalic; }
            set
            {
                OnIsItalicChanging(_isItalic, value);
                _isItalic = value;
                NotifyPropertyChanged(_isItalicChangeArgs);
            }
        }

        /// <summary>
        /// 下線を設定しているかどうか
        /// </summary>
        [Hierarchy(StatusType = TargetType.Stop)]
        public bool IsUnderline
        {
            get { return _isUnderline; }
            set
            {
                OnIsUnderlineChanging(_isUnderline, value);
                _isUnderline = value;
                NotifyPropertyChanged(_isUnderlineChangeArgs);
            }
        }

        /// <summary>
        /// 垂直方向の寄せ位置
        /// </summary>
        [Hierarchy(StatusType = TargetType.Stop)]
        public VerticalAlignment VerticalAlignment
        {
            get { return _verticalAlignment; }
            set
            {
                OnVerticalAlignmentChanging(_verticalAlignment, value);
                _verticalAlignment = value;
                NotifyPropertyChanged(_verticalAlignmentChangeArgs);
            }
        }

        /// <summary>
        /// 水平方向の寄せ位置
        /// </summary>
        [Hierarchy(StatusType = TargetType.Stop)]
        public HorizontalAlignment HorizontalAlignment
        {
            get { return _horizontalAlignment; }
            set
            {
                OnHorizontalAlignmentChanging(_horizontalAlignment, value);
                _horizontalAlignment = value;
                NotifyPropertyChanged(_horizontalAlignmentChangeArgs);
            }
        }

        /// <summary>
        /// 文字色
        /// </summary>
        [Hierarchy(StatusType = TargetType.Stop)]
        public Brush Foreground
        {
            get { return _foreground; }
            set
            {
                OnForegroundChanging(_foreground, value);
                _foreground = value;
                NotifyPropertyChanged(_foregroundChangeArgs);
            }
        }

        /// <summary>
        /// レイアウトを使用しているかどうか
        /// </summary>
        public bool IsUseLayout
        {
            get { return _isUseLayout; }
            set
            {
                if (_isUseLayout != value)
                {
                    _isUseLayout = value;
                    NotifyPropertyChanged(_isUseLayoutChangeArgs);
                }
            }
        }

        /// <summary>
        /// 座標設定を使用しているかどうか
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
        /// 高さ設定を使用しているかどうか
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
        /// 幅設定を使用しているかどうか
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
        /// 帳票のページ制御を使用しているかどうか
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

        #endregion ViewImplements

        #region Layout

        /// <summary>
        /// The cell's position and size are not available through the layout interface. Every read
        /// or write of X, Y, Z, Height, Width, MinHeight and MinWidth throws NotSupportedException,
        /// so generic layout code must not touch these members on a cell.
        /// </summary>
        public double X { get { throw new System.NotSupportedException(); } set { throw new System.NotSupportedException(); } }

        public double Y { get { throw new System.NotSupportedException(); } set { throw new System.NotSupportedException(); } }

        public int Z { get { throw new System.NotSupportedException(); } set { throw new System.NotSupportedException(); } }

        public double Height { get { throw new System.NotSupportedException(); } set { throw new System.NotSupportedException(); } }

        public double Width { get { throw new System.NotSupportedException(); } set { throw new System.NotSupportedException(); } }

        public double MinHeight { get { throw new System.NotSupportedException(); } set { throw new System.NotSupportedException(); } }

        public double MinWidth { get { throw new System.NotSupportedException(); } set { throw new System.NotSupportedException(); } }

        [Hierarchy(StatusType = TargetType.Stop)]
        public bool IsFirstPageOnly
        {
            get { return _isFirstPageOnly; }
            set
            {
                // Stored first, then forwarded by the handler to an ILayout control. Load reads
                // these flags back from the control while IsLoading blocks the write-back.
                _isFirstPageOnly = value;
                OnIsFirstPageOnlyChanged();
                NotifyPropertyChanged(_isFirstPageOnlyChangeArgs);
            }
        }

        [Hierarchy(StatusType = TargetType.Stop)]
        public bool IsLastPageOnly
        {
            get { return _isLastPageOnly; }
            set
            {
                _isLastPageOnly = value;
                OnIsLastPageOnlyChanged();
                NotifyPropertyChanged(_isLastPageOnlyChangeArgs);
            }
        }

        #endregion Layout

        public bool IsUseBackgroundTheme
        {
            get { return _isUseBackgroundTheme; }
            set
            {
                // Forwarded to the control only if it implements IBackground; like the page flags,
                // this setter repeats the handler and notification even when the value does not
                // change.
                _isUseBackgroundTheme = value;
                OnIsUseBackgroundThemeChanged();
                NotifyPropertyChanged(_isUseBackgroundThemeChangeArgs);
            }
        }

        public bool IsUseFontTheme
        {
            get { return _isUseFontTheme; }
            set
            {
                _isUseFontTheme = value;
                // Forwarded to the control only if it implements ITextStyle; Load reads it back
                // from such a control.
                OnIsUseFontThemeChanged();
                NotifyPropertyChanged(_isUseFontThemeChangeArgs);
            }
        }

        /// <summary>
        /// Makes sure a TableCellInfo model exists before the base class saves its part. Assigning
        /// the _model field directly means base.Save always runs with a model present. After that
        /// the cell's own fields and its hosted control are written into the model.
        /// </summary>
        public override void Save()
        {
            // Modelを設定して使う
            if (Model == null)
            {
                _model = new TableCellInfo();
            }

            base.Save();

            var cell = Model as TableCellInfo;

            // If Model already held an object of another type, the method stops after base.Save
            // and writes none of the cell fields.
            if (cell == null)
            {
                return;
            }

            cell.SectionIndex = SectionIndex;
            // Column must be non-null here. Only its index is stored, and Load resolves it again
            // by position from Table.TableColumns.
            cell.ColumnIndex = Column.ColumnIndex;

            // Model.Controlに相当

            var layoutControl = InputControl as LayoutControlViewModel;

            // Only a LayoutControlViewModel is persisted. Any other kind of InputControl, or none
            // at all, leaves cell.Control null.
            if (layoutControl != null)
            {
                // LayoutEditChildコントロールのデータ処理
                layoutControl.Save();

                // The saved control model must implement ITextBox, because the next line
                // dereferences the result of this cast.
                cell.Control = layoutControl.Model as ITextBox;
                // The cell's own background replaces the one on the saved control, converted from
                // the WPF Brush by BrushHelper.ToColorInfo.
                cell.Control.Background = BrushHelper.ToColorInfo(this.Background);
            }
            else
            {
                cell.Control = null;
            }
        }

        /// <summary>
        /// 新しいラベルをセルのコントロールとして設定する
        /// </summary>
        public void SetNewLabel()
        {
            // The helper's result is cast directly to StaticLabelViewModel, so the cast throws if
            // the helper returns another type for LayoutControlType.Label.
            var newLabel = (StaticLabelViewModel)LayoutControlTypeHelper.ToViewModel(LayoutControlType.Label);

            // 親コントロール情報追加
            InitializeChild(newLabel);

            // InitializeChild has already run, so the label has its parent data in place.
            // Assigning through the property then fires OnInputControlChanged, which for an IData
            // control copies its data type and display text into the cell.
            InputControl = newLabel;
        }

        /// <summary>
        /// すべての情報をコピーする
        /// </summary>
        /// <param name="cell"></param>
        public void InitializeFrom(TableCellViewModel cell)
        {
            // A null source is ignored and leaves this cell unchanged.
            if (cell == null)
            {
                return;
            }

            // Row goes first because its setter copies the new row's layout. The TableRowLayout
            // assignment further down then replaces that with the source cell's own value.
            Row = cell.Row;
            Parent = cell.Parent;
            ParentContent = cell.ParentContent;
            Table = cell.Table;
            Founder = cell.Founder;
            // Column is set before ColumnWidth because ColumnWidth writes into Column. When both
            // cells share one column object, the width check finds no change and nothing is
            // raised.
            Column = cell.Column;
            ColumnWidth = cell.ColumnWidth;
            // If IsInFooter actually changes, its handler re-resolves Column from the model's
            // ColumnIndex when Model is a TableCellInfo, which can override the Column copied just
            // above. It also resets the hide, layout, page-only and background IsUse flags.
            IsInFooter = cell.IsInFooter;
            IsInItemRowFooter = cell.IsInItemRowFooter;
            SectionIndex = cell.SectionIndex;
            TableRowLayout = cell.TableRowLayout;
            TableLayout = cell.TableLayout;
            HideIfGensenEmpty = cell.HideIfGensenEmpty;

            // 属性情報 新規に生成されたセルコントロールは、実際に持っているプロパティと同期を取る必要がある
            Background = cell.Background;
            // IsLoading is not raised in this method, so each style assignment also passes through
            // its handler into the current InputControl, bringing the control in line with the
            // copied values.
            FontFamily = cell.FontFamily;
            FontSize = cell.FontSize;
            IsBold = cell.IsBold;
            IsItalic = cell.IsItalic;
            IsUnderline = cell.IsUnderline;
            VerticalAlignment = cell.VerticalAlignment;
            HorizontalAlignment = cell.HorizontalAlignment;
            Foreground = cell.Foreground;

            // 他に同期を取る必要がある屬性
            IsFirstPageOnly = cell.IsFirstPageOnly;
            IsLastPageOnly = cell.IsLastPageOnly;
            IsUseBackgroundTheme = cell.IsUseBackgroundTheme;
            IsUseFontTheme = cell.IsUseFontTheme;

            // The hosted control is initialized again as a child after Parent, Table and the other
            // references have been replaced with the source cell's.
            if (InputControl is FormEditChildViewModel)
            {
                InitializeChild(InputControl as FormEditChildViewModel);
            }
        }

        /// <summary>
        /// 初期化
        /// </summary>
        public override void Initialize()
        {
            // The defaults are applied while IsLoading is true, so they set the cell only and are
            // not pushed into any InputControl.
            base.Initialize();
            IsLoading = true;

            // 親コントロールが持つデフォルト値とも違う場合があるようです
            InitializeFontColorAlignment();

            IsLoading = false;
        }

        /// <summary>
        /// Modelの情報を反映する処理
        /// </summary>
        protected override void Load()
        {
            // 既存の情報を読み込む。保存データの方は更新しない
            // MyModelの情報で、自分のプロパティを初期化する
            base.Load();
            // From here on the handlers are suppressed, so values read from Model and InputControl
            // fill the cell without being written back into the control.
            IsLoading = true;

            var cell = Model as TableCellInfo;

            if (cell == null)
            {
                return;
            }

            // Loading a model always leaves the cell out of edit mode.
            IsEditing = false;
            SectionIndex = cell.SectionIndex;
            // Always resolves against the body columns, even for a footer cell, and needs Table to
            // be set. ElementAtOrDefault returns null when ColumnIndex falls outside the list; for
            // example, index 5 with three columns gives a null Column.
            Column = Table.TableColumns.ElementAtOrDefault(cell.ColumnIndex);

            // 編集対象の入力項目があるなら
            if (InputControl != null)
            {
                // Background and its theme flag are read only from controls implementing
                // IBackground; for other controls the cell keeps its current values.
                var useBackgroundControl = InputControl as IBackground;

                if (useBackgroundControl != null)
                {
                    Background = useBackgroundControl.Background;

                    IsUseBackgroundTheme = useBackgroundControl.IsUseBackgroundTheme;
                }

                // These values come straight from IInputtable, so any hosted control supplies
                // them.
                FontFamily = InputControl.FontFamily;
                FontSize = InputControl.FontSize;
                IsBold = InputControl.IsBold;
                IsItalic = InputControl.IsItalic;
                IsUnderline = InputControl.IsUnderline;
                VerticalAlignment = InputControl.VerticalAlignment;
                HorizontalAlignment = InputControl.HorizontalAlignment;
                Foreground = InputControl.Foreground;

                // ラベルは文字スタイルの設定が出来ない
                var textStyleControl = InputControl as ITextStyle;

                // Only controls implementing ITextStyle provide the font theme flag; for others
                // the cell's flag stays as it was.
                if (textStyleControl != null)
                {
                    IsUseFontTheme = textStyleControl.IsUseFontTheme;
                }

                // 源泉による行・列の非表示設定
                var dataControl = InputControl as IData;

                // The per-cell hide setting is taken from IData controls only.
                if (dataControl != null)
                {
                    HideIfGensenEmpty = dataControl.HideIfGensenEmpty;
                }

                // レイアウトの情報は、コントロールへ逆書き込みしない
                var layoutControl = InputControl as ILayout;

                // The page flags are read only from ILayout controls; IsLoading keeps the setters
                // from writing them back.
                if (layoutControl != null)
                {
                    IsFirstPageOnly = layoutControl.IsFirstPageOnly;
                    IsLastPageOnly = layoutControl.IsLastPageOnly;
                }
            }
            else
            {
                // 入力項目をセットしない場合、フォント色を設定しる必要がある
                InitializeFontColorAlignment();
            }

            IsLoading = false;
        }

        protected virtual void OnDisplayStringChanging(string oldValue, string newValue)
        {
            if (IsLoading)
            {
                return;
            }

            // Without a control, the new text is kept only on the cell.
            if (InputControl != null)
            {
                InputControl.DisplayString = newValue;
            }
        }

        /// <summary>
        /// Re-points Column at the footer or body column with the model's ColumnIndex. It switches
        /// the hide, layout, page-only and background settings on for footer cells and off for body
        /// cells. For example, ColumnIndex 2 picks Table.TableFooterColumns[2] when IsInFooter
        /// becomes true and Table.TableColumns[2] when it becomes false. Without a TableCellInfo
        /// model, Column is left as it is but the flags still change.
        /// </summary>
        protected virtual void OnIsInFooterChanged()
        {
            var cell = Model as TableCellInfo;

            if (IsInFooter)
            {
                // フッター列情報を反映してあげる
                if (cell != null)
                {
                    Column = Table.TableFooterColumns.ElementAtOrDefault(cell.ColumnIndex);
                }

                IsUseHideIfGensenEmpty = true;
                IsUseLayout = true;
                IsUsePageOnly = true;
                IsUseBackground = true;
            }
            else
            {
                // フッター列情報ではなく、カラムから情報を得る
                if (cell != null)
                {
                    Column = Table.TableColumns.ElementAtOrDefault(cell.ColumnIndex);
                }

                IsUseHideIfGensenEmpty = false;
                IsUseLayout = false;
                IsUsePageOnly = false;
                IsUseBackground = false;
            }

            // ColumnWidth is derived from Column, so listeners are told it may have changed after
            // the swap.
            NotifyPropertyChanged(_columnWidthChangeArgs);
        }

        /// <summary>
        /// 行情報変更
        /// </summary>
        /// <param name="newValue"></param>
        protected virtual void OnRowChanging(TableRowViewModel oldValue, TableRowViewModel newValue)
        {
            // newValue is dereferenced here, so assigning a null row throws.
            TableRowLayout = newValue.TableRowLayout;
            IsUseTableRowPanel = newValue.IsUseTableRowPanel;
        }

        /// <summary>
        /// 背景色変更
        /// </summary>
        /// <param name="newValue"></param>
        protected virtual void OnBackgroundChanging(Brush oldValue, Brush newValue)
        {
            if (IsLoading)
            {
                return;
            }

            // A control that does not implement IBackground ignores the cell's background.
            var control = InputControl as IBackground;

            if (control != null)
            {
                control.Background = newValue;
            }
        }

        /// <summary>
        /// フォント変更
        /// </summary>
        /// <param name="newValue"></param>
        protected virtual void OnFontFamilyChanging(FontFamily oldValue, FontFamily newValue)
        {
            // Same gate as the other text-style handlers below: nothing is forwarded while loading
            // or when no control is hosted. Otherwise the value reaches the control before the
            // cell's own field is updated.
            if (IsLoading)
            {
                return;
            }

            if (InputControl == null)
            {
                return;
            }

            InputControl.FontFamily = newValue;
        }

        /// <summary>
        /// フォントサイズ変更
        /// </summary>
        /// <param name="newValue"></param>
        protected virtual void OnFontSizeChanging(double oldValue, double newValue)
        {
            if (IsLoading)
            {
                return;
            }

            if (InputControl == null)
            {
                return;
            }

            InputControl.FontSize = newValue;
        }

        /// <summary>
        /// ボールド
        /// </summary>
        /// <param name="newValue"></param>
        protected virtual void OnIsBoldChanging(bool oldValue, bool newValue)
        {
            if (IsLoading)
            {
                return;
            }

            if (InputControl == null)
            {
                return;
            }

            InputControl.IsBold = newValue;
        }

        /// <summary>
        /// イタリック
        /// </summary>
        /// <param name="newValue"></param>
        protected virtual void OnIsItalicChanging(bool oldValue, bool newValue)
        {
            if (IsLoading)
            {
                return;
            }

            if (InputControl == null)
            {
                return;
            }

            InputControl.IsItalic = newValue;
        }

        /// <summary>
        /// 下線
        /// </summary>
        /// <param name="newValue"></param>
        protected virtual void OnIsUnderlineChanging(bool oldValue, bool newValue)
        {
            if (IsLoading)
            {
                return;
            }

            if (InputControl == null)
            {
                return;
            }

            InputControl.IsUnderline = newValue;
        }

        /// <summary>
        /// 垂直方向のテキスト位置
        /// </summary>
        /// <param name="newValue"></param>
        protected virtual void OnVerticalAlignmentChanging(VerticalAlignment oldValue, VerticalAlignment newValue)
        {
            if (IsLoading)
            {
                return;
            }

            if (InputControl == null)
            {
                return;
            }

            InputControl.VerticalAlignment = newValue;
        }

        /// <summary>
        /// 水平方向のテキスト位置
        /// </summary>
        /// <param name="newValue"></param>
        protected virtual void OnHorizontalAlignmentChanging(HorizontalAlignment oldValue, HorizontalAlignment newValue)
        {
            if (IsLoading)
            {
                return;
            }

            if (InputControl == null)
            {
                return;
            }

            InputControl.HorizontalAlignment = newValue;
        }

        /// <summary>
        /// 文字色
        /// </summary>
        /// <param name="newValue"></param>
        protected virtual void OnForegroundChanging(Brush oldValue, Brush newValue)
        {
            if (IsLoading)
            {
                return;
            }

            if (InputControl == null)
            {
                return;
            }

            InputControl.Foreground = newValue;
        }

        /// <summary>
        /// 源泉データをもとに、非表示にするかどうか
        /// </summary>
        protected virtual void OnHideIfGensenEmptyChanged()
        {
            // Runs after the setter has stored the value, so it forwards the property itself
            // rather than a passed argument, and only to IData controls.
            if (IsLoading)
            {
                return;
            }

            var control = InputControl as IData;

            if (control != null)
            {
                control.HideIfGensenEmpty = HideIfGensenEmpty;
            }
        }

        protected virtual void OnIsFirstPageOnlyChanged()
        {
            // Like the two theme handlers below, this runs after the field is stored and reads the
            // property; it is skipped while loading and when the control lacks ILayout.
            if (IsLoading)
            {
                return;
            }

            var control = InputControl as ILayout;

            if (control != null)
            {
                control.IsFirstPageOnly = IsFirstPageOnly;
            }
        }

        protected virtual void OnIsLastPageOnlyChanged()
        {
            if (IsLoading)
            {
                return;
            }

            var control = InputControl as ILayout;

            if (control != null)
            {
                control.IsLastPageOnly = IsLastPageOnly;
            }
        }

        protected virtual void OnIsUseBackgroundThemeChanged()
        {
            if (IsLoading)
            {
                return;
            }

            var control = InputControl as IBackground;

            if (control != null)
            {
                control.IsUseBackgroundTheme = IsUseBackgroundTheme;
            }
        }

        protected virtual void OnIsUseFontThemeChanged()
        {
            if (IsLoading)
            {
                return;
            }

            var control = InputControl as ITextStyle;

            if (control != null)
            {
                control.IsUseFontTheme = IsUseFontTheme;
            }
        }

        /// <summary>
        /// コントロールが変更された時、データ型やラベル内容を同期する
        /// </summary>
        protected virtual void OnInputControlChanged()
        {
            // Runs for every new control, including when InputControl is set to null. In that case
            // both type checks fail and nothing else happens.
            if (InputControl is FormEditChildViewModel)
            {
                InitializeChild(InputControl as FormEditChildViewModel);
            }

            var dataControl = InputControl as IData;

            if (dataControl == null)
            {
                return;
            }
            
            // IsLoading is raised so that the DisplayString assignment below does not write the
            // control's own text back into it.
            IsLoading = true;

            DataType = dataControl.DataType;
            DisplayString = dataControl.DisplayString;
            // Only controls implementing IData are marked as hosted in a container here; other
            // controls never get this flag from the cell.
            InputControl.IsInContainer = true;

            // IsLoading ends false even if it was already true before this call.
            IsLoading = false;

        }

        /// <summary>
        /// Sets the cell's fixed text defaults: size 12 in WPF device-independent units, no bold,
        /// italic or underline, black text on a transparent background, aligned left and top. Both
        /// callers, Initialize and Load, raise IsLoading first, so these defaults stay on the cell
        /// and are not pushed to a control.
        /// </summary>
        private void InitializeFontColorAlignment()
        {
            FontFamily = new FontFamily("MS Mincho");
            FontSize = 12;
            IsBold = false;
            IsItalic = false;
            IsUnderline = false;
            Foreground = Brushes.Black;
            Background = Brushes.Transparent;
            HorizontalAlignment = HorizontalAlignment.Left;
            VerticalAlignment = VerticalAlignment.Top;
        }
    }
}
