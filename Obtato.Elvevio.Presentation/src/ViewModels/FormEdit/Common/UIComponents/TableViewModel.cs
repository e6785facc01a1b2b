/*
 * Holds the editable state of a form table and maps it to and from a TablePanel model. The state
 * is a set of column lists, a header row, an item-row template, item footer rows and a footer row,
 * plus background, line and text styles. Initialize builds a default six-column table and Load
 * rebuilds one from a saved panel; both run under IsLoading so the style setters keep values on
 * the table. Commands change the counts in TableLayout and the column and cell lists, then raise
 * LayoutUpdated, and some copy row counts to other tables. UpdateFormItems fills DisplayFormItems
 * from the parent form's items.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Diagnostics.CodeAnalysis;
using System.Linq;
using System.Windows.Input;
using System.Windows.Media;
using Unity;
using Obtato.Seikyu.BizLogic.DI;
using Obtato.Elvevio.Domain.Model;
using Obtato.Elvevio.Presentation.Helpers;
using Obtato.Elvevio.Presentation.UIComponents.CinchEx.Commands;
using Obtato.Elvevio.Presentation.UIComponents.UndoEx2;
using ICommand = System.Windows.Input.ICommand;
using Obtato.Elvevio.Presentation.ViewModels.FormEdit.Arguments;
using Obtato.Elvevio.Presentation.ViewModels.FormEdit.DataEditor;
using Obtato.Elvevio.Presentation.ViewModels.FormEdit.Helpers;

namespace Obtato.Elvevio.Presentation.ViewModels.FormEdit.Common.UIComponents
{
    /// <summary>
    /// The setters that call an On...Changing or On...Changed hook push the new value down to the
    /// header row, the item template, each item footer row and the footer row. This happens only
    /// while IsLoading is false. The other setters store the value on the table alone.
    /// </summary>
    public class TableViewModel : FormItemViewModel, ITableLayout, IBackgroundStripe, IBackground, ITableBorder, ILineStyle, ITextStyle
    {
        /// <summary>
        /// Every instance reuses these event args objects, so raising PropertyChanged does not
        /// build new args from the expression each time.
        /// </summary>
        private static PropertyChangedEventArgs _isLoadingChangeArgs = ObservableHelper.CreateArgs<TableViewModel>(x => x.IsLoading);
        private bool _isLoading;
        /// <summary>
        /// This is true for the whole of Initialize, Load and LoadOnlyPositionAndSize. While it is
        /// true, each style hook returns at once, so styles assigned during setup stay on this
        /// object and are not copied to rows that may not exist yet.
        /// </summary>
        public bool IsLoading
        {
            get => _isLoading;
            set
            {
                if (_isLoading == value)
                    return;
                _isLoading = value;
                NotifyPropertyChanged(_isLoadingChangeArgs);
            }
        }



        #region ITableLayout Properties


        /// <summary>
        /// Header, item template and item footer cells refer to these column objects through Column
        /// and are matched by ColumnIndex. The add commands append new columns at the end of the
        /// list, so list order can differ from ColumnIndex order.
        /// </summary>
        [Hierarchy(StatusType = TargetType.Advance)]
        public ObservableCollection<TableColumnViewModel> TableColumns { get; } = new ObservableCollection<TableColumnViewModel>();

        private static PropertyChangedEventArgs _tableHeaderRowChangeArgs = ObservableHelper.CreateArgs<TableViewModel>(x => x.TableHeaderRow);

        /// <summary>
        /// The style hooks, RefreshLayout, DeleteControl and the column commands all read this row
        /// without a null check, so it must be set before any of them runs.
        /// </summary>
        private TableRowViewModel _tableHeaderRow;
        [Hierarchy(StatusType = TargetType.Advance)]
        public TableRowViewModel TableHeaderRow
        {
            get => _tableHeaderRow;
            set
            {
                if (_tableHeaderRow == value)
                    return;
                _tableHeaderRow = value;
                NotifyPropertyChanged(_tableHeaderRowChangeArgs);
            }
        }

        private static PropertyChangedEventArgs _tableItemRowLayoutRowChangeArgs = ObservableHelper.CreateArgs<TableViewModel>(x => x.TableItemRowLayout);

        /// <summary>
        /// Template for one item row. Its cells set the columns, sections, cell types and shared
        /// input controls that item footer rows copy. Its Model is handed to every pooled and
        /// displayed item row.
        /// </summary>
        private TableItemRowViewModel _tableItemRowLayout;
        [Hierarchy(StatusType = TargetType.Advance)]
        public TableItemRowViewModel TableItemRowLayout
        {
            get => _tableItemRowLayout;
            set
            {
                if (_tableItemRowLayout == value)
                    return;
                _tableItemRowLayout = value;
                NotifyPropertyChanged(_tableItemRowLayoutRowChangeArgs);
            }
        }

        /// <summary>
        /// The count of these rows follows TableLayout.ItemFooterRowCount. Each row's cells mirror
        /// the item template's cells and carry IsInItemRowFooter. Their ItemFooterType decides
        /// whether a row is shown in display mode.
        /// </summary>
        [Hierarchy(StatusType = TargetType.Advance)]
        public ObservableCollection<TableItemFooterRowViewModel> TableItemFooterRows { get; } = new ObservableCollection<TableItemFooterRowViewModel>();

        /// <summary>
        /// Footer columns are independent of TableColumns in count and width. RefreshLayout
        /// rescales them so that their widths add up to the table Width.
        /// </summary>
        [Hierarchy(StatusType = TargetType.Advance)]
        public ObservableCollection<TableColumnViewModel> TableFooterColumns { get; } = new ObservableCollection<TableColumnViewModel>();

        private static PropertyChangedEventArgs _tableFooterRowChangeArgs = ObservableHelper.CreateArgs<TableViewModel>(x => x.TableFooterRow);

        /// <summary>
        /// After Load this can stay null when the saved panel has no footer row. Save and
        /// RefreshLayout check for null, while the style hooks and DeleteControl read it directly.
        /// </summary>
        private TableRowViewModel _tableFooterRow;
        [Hierarchy(StatusType = TargetType.Advance)]
        public TableRowViewModel TableFooterRow
        {
            get => _tableFooterRow;
            set
            {
                if (_tableFooterRow == value)
                    return;
                _tableFooterRow = value;
                NotifyPropertyChanged(_tableFooterRowChangeArgs);
            }
        }

        private static PropertyChangedEventArgs _tableLayoutChangeArgs = ObservableHelper.CreateArgs<TableViewModel>(x => x.TableLayout);

        /// <summary>
        /// These counts drive the layout. Commands change a count first, and RefreshLayout or the
        /// pool getters then make the collections match it.
        /// </summary>
        private TableLayoutArgsViewModel _tableLayout;
        [Hierarchy(StatusType = TargetType.Advance)]
        public TableLayoutArgsViewModel TableLayout
        {
            get => _tableLayout;
            set
            {
                if (_tableLayout == value)
                    return;
                _tableLayout = value;
                NotifyPropertyChanged(_tableLayoutChangeArgs);
            }
        }

        private static PropertyChangedEventArgs _tableBorderChangeArgs = ObservableHelper.CreateArgs<TableViewModel>(x => x.TableBorder);

        /// <summary>
        /// Holds twelve separate line settings: four arc corners, the header top and bottom, the
        /// footer top and bottom, the left and right sides, the item separators and the verticals.
        /// Save writes each through ToLine and Load rebuilds each with ToLineArgsViewModel.
        /// </summary>
        private TableBorderArgsViewModel _tableBorder;
        [Hierarchy(StatusType = TargetType.Advance)]
        public TableBorderArgsViewModel TableBorder
        {
            get => _tableBorder;
            set
            {
                if (_tableBorder == value)
                    return;
                _tableBorder = value;
                NotifyPropertyChanged(_tableBorderChangeArgs);
            }
        }

        private static PropertyChangedEventArgs _isUseBackgroundThemeChangeArgs = ObservableHelper.CreateArgs<TableViewModel>(x => x.IsUseBackgroundTheme);

        private bool _isUseBackgroundTheme;
        /// <summary>
        /// This setter has no equality check. Assigning the current value again still runs the hook
        /// and raises PropertyChanged.
        /// </summary>
        public bool IsUseBackgroundTheme
        {
            get => _isUseBackgroundTheme;
            set
            {
                // The field is written before the hook runs because the hook reads the new value
                // back through the property instead of receiving it as an argument.
                _isUseBackgroundTheme = value;
                OnIsUseBackgroundThemeChanged();
                NotifyPropertyChanged(_isUseBackgroundThemeChangeArgs);
            }
        }

        private static PropertyChangedEventArgs _isUseFontThemeChangeArgs = ObservableHelper.CreateArgs<TableViewModel>(x => x.IsUseFontTheme);

        private bool _isUseFontTheme;
        /// <summary>
        /// Like IsUseBackgroundTheme, this setter always runs its hook and notifies, even when the
        /// value is unchanged.
        /// </summary>
        public bool IsUseFontTheme
        {
            get => _isUseFontTheme;
            set
            {
                // The field is assigned first so that OnIsUseFontThemeChanged sees the new value
                // through the property.
                _isUseFontTheme = value;
                OnIsUseFontThemeChanged();
                NotifyPropertyChanged(_isUseFontThemeChangeArgs);
            }
        }
        #endregion


        private static PropertyChangedEventArgs _pageIndexChangeArgs = ObservableHelper.CreateArgs<TableViewModel>(x => x.PageIndex);

        /// <summary>
        /// 今のテーブルがあるページの番号
        /// </summary>
        private int _pageIndex = 0;
        /// <summary>
        /// Page 0 starts at the first form item. Later pages skip the number of rows that
        /// TableRowCount.GetUseRowCount returns for this index, in both fill paths.
        /// </summary>
        public int PageIndex
        {
            get => _pageIndex;
            set
            {
                if (_pageIndex == value)
                {
                    return;
                }

                _pageIndex = value;
                NotifyPropertyChanged(_pageIndexChangeArgs);
            }
        }

        private static PropertyChangedEventArgs _isEditingChangeArgs = ObservableHelper.CreateArgs<TableViewModel>(x => x.IsEditing);

        /// <summary>
        /// 編集モードかどうか
        /// </summary>
        private bool _isEditing = false;
        /// <summary>
        /// UpdateFormItems checks this flag. True fills rows straight from FormItems. False builds
        /// the used rows and visible item footer rows, then pads with blank rows.
        /// </summary>
        public bool IsEditing
        {
            get => _isEditing;
            set
            {
                if (_isEditing == value)
                {
                    return;
                }

                _isEditing = value;
                NotifyPropertyChanged(_isEditingChangeArgs);
            }
        }

        /// <summary>
        /// 使われている行のコレクション（表示用）
        /// </summary>
        public ObservableCollection<TableItemRowViewModel> DisplayFormItems { get; } = new ObservableCollection<TableItemRowViewModel>();

        private static PropertyChangedEventArgs _isUseTableColumnChangeArgs = ObservableHelper.CreateArgs<TableViewModel>(x => x.IsUseTableColumn);

        /// <summary>
        /// This flag and the two below start true and only notify on a real change. No other code
        /// in this class reads them.
        /// </summary>
        private bool _isUseTableColumn = true;
        /// <summary>
        /// テーブル列のタブを見せるかどうか
        /// </summary>
        public bool IsUseTableColumn
        {
            get => _isUseTableColumn;
            set
            {
                if (_isUseTableColumn != value)
                {
                    _isUseTableColumn = value;
                    NotifyPropertyChanged(_isUseTableColumnChangeArgs);
                }
            }
        }

        private static PropertyChangedEventArgs _isUseTableRowChangeArgs = ObservableHelper.CreateArgs<TableViewModel>(x => x.IsUseTableRow);

        private bool _isUseTableRow = true;
        /// <summary>
        /// テーブル行のタブを見せるかどうか
        /// </summary>
        public bool IsUseTableRow
        {
            get => _isUseTableRow;
            set
            {
                if (_isUseTableRow != value)
                {
                    _isUseTableRow = value;
                    NotifyPropertyChanged(_isUseTableRowChangeArgs);
                }
            }
        }

        private static PropertyChangedEventArgs _isUseTableFooterChangeArgs = ObservableHelper.CreateArgs<TableViewModel>(x => x.IsUseTableFooter);

        private bool _isUseTableFooter = true;
        /// <summary>
        /// テーブルフッターのタブを見せるかどうか
        /// </summary>
        public bool IsUseTableFooter
        {
            get => _isUseTableFooter;
            set
            {
                if (_isUseTableFooter != value)
                {
                    _isUseTableFooter = value;
                    NotifyPropertyChanged(_isUseTableFooterChangeArgs);
                }
            }
        }

        #region IBackground Members

        private static PropertyChangedEventArgs _isUseBackgroundChangeArgs = ObservableHelper.CreateArgs<TableViewModel>(x => x.IsUseBackground);

        /// <summary>
        /// Starts true. No code in this class reads it.
        /// </summary>
        private bool _isUseBackground = true;

        public bool IsUseBackground
        {
            get => _isUseBackground;
            set
            {
                if (_isUseBackground != value)
                {
                    _isUseBackground = value;
                    NotifyPropertyChanged(_isUseBackgroundChangeArgs);
                }
            }
        }

        private static PropertyChangedEventArgs _backgroundChangeArgs = ObservableHelper.CreateArgs<TableViewModel>(x => x.Background);

        private Brush _background;

        public Brush Background
        {
            get => _background;
            set
            {
                if (_background != value)
                {
                    // The hook runs before the field changes. It receives both brushes, and while
                    // it runs the property still returns the old brush.
                    OnBackgroundChanging(_background, value);
                    _background = value;
                    NotifyPropertyChanged(_backgroundChangeArgs);
                }
            }
        }

        #endregion
        #region IBackgroundStripe Members

        private static PropertyChangedEventArgs _backgroundSripeChangeArgs = ObservableHelper.CreateArgs<TableViewModel>(x => x.BackgroundStripe);

        /// <summary>
        /// Nothing in this class copies the stripe to the rows. Initialize gives it transparent
        /// brushes, and Load replaces it with a new default instance.
        /// </summary>
        private StripeArgsViewModel _backgroundSripe;

        public StripeArgsViewModel BackgroundStripe
        {
            get => _backgroundSripe;
            set
            {
                if (_backgroundSripe != value)
                {
                    _backgroundSripe = value;
                    NotifyPropertyChanged(_backgroundSripeChangeArgs);
                }
            }
        }

        #endregion
        #region ILineStyle Members

        private static PropertyChangedEventArgs _isUseLineChangeArgs = ObservableHelper.CreateArgs<TableViewModel>(x => x.IsUseLine);

        private bool _isUseLine = true;

        public bool IsUseLine
        {
            get => _isUseLine;
            set
            {
                if (_isUseLine != value)
                {
                    _isUseLine = value;
                    NotifyPropertyChanged(_isUseLineChangeArgs);
                }
            }
        }

        private static PropertyChangedEventArgs _lineArgsChangeArgs = ObservableHelper.CreateArgs<TableViewModel>(x => x.LineArgs);

        /// <summary>
        /// Load does not read this from the model. Both Initialize and Load recreate it as a thin
        /// black line through CreateLineArgs.
        /// </summary>
        private LineArgsViewModel _lineArgs;

        public LineArgsViewModel LineArgs
        {
            get => _lineArgs;
            set
            {
                if (_lineArgs != value)
                {
                    _lineArgs = value;
                    NotifyPropertyChanged(_lineArgsChangeArgs);
                }
            }
        }

        #endregion
        #region ITextStyle

        private static PropertyChangedEventArgs _isUseTextStyleChangeArgs = ObservableHelper.CreateArgs<TableViewModel>(x => x.IsUseTextStyle);

        private bool _isUseTextStyle = true;

        public bool IsUseTextStyle
        {
            get => _isUseTextStyle;
            set
            {
                if (_isUseTextStyle != value)
                {
                    _isUseTextStyle = value;
                    NotifyPropertyChanged(_isUseTextStyleChangeArgs);
                }
            }
        }

        private static PropertyChangedEventArgs _fontFamilyChangeArgs = ObservableHelper.CreateArgs<TableViewModel>(x => x.FontFamily);

        private FontFamily _fontFamily;

        public FontFamily FontFamily
        {
            get => _fontFamily;
            set
            {
                if (_fontFamily != value)
                {
                    // As with every text style setter here, the hook gets the old and new values
                    // before the field is updated, and it does nothing while loading.
                    OnFontFamilyChanging(_fontFamily, value);
                    _fontFamily = value;
                    NotifyPropertyChanged(_fontFamilyChangeArgs);
                }
            }
        }

        private static PropertyChangedEventArgs _fontSizeChangeArgs = ObservableHelper.CreateArgs<TableViewModel>(x => x.FontSize);

        private double _fontSize;

        public double FontSize
        {
            get => _fontSize;
            set
            {
                // The check is an exact double comparison, so any tiny difference counts as a
                // change and is pushed to the rows.
                if (_fontSize != value)
                {
                    OnFontSizeChanging(_fontSize, value);
                    _fontSize = value;
                    NotifyPropertyChanged(_fontSizeChangeArgs);
                }
            }
        }

        private static PropertyChangedEventArgs _isBoldChangeArgs = ObservableHelper.CreateArgs<TableViewModel>(x => x.IsBold);

        private bool _isBold;

        public bool IsBold
        {
            get => _isBold;
            set
            {
                if (_isBold != value)
                {
                    // Bold, italic and underline each push the new flag to all the table's rows.
                    // InitializeCellByControl does not copy these flags from a control.
                    OnIsBoldChanging(_isBold, value);
                    _isBold = value;
                    NotifyPropertyChanged(_isBoldChangeArgs);
                }
            }
        }

        private static PropertyChangedEventArgs _isItalicChangeArgs = ObservableHelper.CreateArgs<TableViewModel>(x => x.IsItalic);

        private bool _isItalic;

        public bool IsItalic
        {
            get => _isItalic;
            set
            {
                if (_isItalic != value)
                {
                    OnIsItalicChanging(_isItalic, value);
                    _isItalic = value;
                    NotifyPropertyChanged(_isItalicChangeArgs);
                }
            }
        }

        private static PropertyChangedEventArgs _isUnderlineChangeArgs = ObservableHelper.CreateArgs<TableViewModel>(x => x.IsUnderline);

        private bool _isUnderline;

        public bool IsUnderline
        {
            get => _isUnderline;
            set
            {
                if (_isUnderline != value)
                {
                    OnIsUnderlineChanging(_isUnderline, value);
                    _isUnderline = value;
                    NotifyPropertyChanged(_isUnderlineChangeArgs);
                }
            }
        }

        private static PropertyChangedEventArgs _verticalAlignmentChangeArgs = ObservableHelper.CreateArgs<TableViewModel>(x => x.VerticalAlignment);

        private VerticalAlignment _verticalAlignment;

        public VerticalAlignment VerticalAlignment
        {
            get => _verticalAlignment;
            set
            {
                if (_verticalAlignment != value)
                {
                    // The hook pushes the alignment to the rows, and each row is then free to hold
                    // its own value until the next change here.
                    OnVerticalAlignmentChanging(_verticalAlignment, value);
                    _verticalAlignment = value;
                    NotifyPropertyChanged(_verticalAlignmentChangeArgs);
                }
            }
        }

        private static PropertyChangedEventArgs _horizontalAlignmentChangeArgs = ObservableHelper.CreateArgs<TableViewModel>(x => x.HorizontalAlignment);

        private HorizontalAlignment _horizontalAlignment;

        public HorizontalAlignment HorizontalAlignment
        {
            get => _horizontalAlignment;
            set
            {
                if (_horizontalAlignment != value)
                {
                    OnHorizontalAlignmentChanging(_horizontalAlignment, value);
                    _horizontalAlignment = value;
                    NotifyPropertyChanged(_horizontalAlignmentChangeArgs);
                }
            }
        }

        private static PropertyChangedEventArgs _foregroundChangeArgs = ObservableHelper.CreateArgs<TableViewModel>(x => x.Foreground);

        private Brush _foreground;

        public Brush Foreground
        {
            get => _foreground;
            set
            {
                if (_foreground != value)
                {
                    // The foreground brush reaches rows only through this hook. Initialize sets it
                    // to black while IsLoading is true, so the rows keep their own foreground at
                    // first.
                    OnForegroundChanging(_foreground, value);
                    _foreground = value;
                    NotifyPropertyChanged(_foregroundChangeArgs);
                }
            }
        }
        #endregion 

        /// <summary>
        /// These are pools of reusable row objects for UpdateFormItems: item rows, item footer rows
        /// and blank rows. Each pool is filled lazily by its property getter below.
        /// </summary>
        private List<TableItemRowViewModel> _itemRows;
        private List<TableItemFooterRowViewModel> _itemFooterRows;
        private List<TableItemRowViewModel> _emptyRows;
        /// <summary>
        /// Each lock covers only the check-and-create step inside its matching getter. The rows are
        /// filled and read outside the lock.
        /// </summary>
        private object _lockItemRows = new object();
        private object _lockItemFooterRows = new object();
        private object _lockEmptyRows = new object();

        /// <summary>
        /// Commands are created here rather than in Initialize or Load, so a table built either way
        /// has them. Width and height flags are cleared, and RefreshLayout later sets Width from
        /// the column widths.
        /// </summary>
        public TableViewModel()
        {
            InitializeCommands();

            IsUseWidth = false;
            IsUseHeight = false;
        }

        /// <summary>
        /// Order matters. Header and item cells index TableColumns[i], and footer cells index both
        /// TableFooterColumns[i] and TableColumns[i], so each column list must be filled before the
        /// rows that read it.
        /// </summary>
        public override void Initialize(LayoutControlType controlType)
        {
            base.Initialize(controlType);
            IsLoading = true;
            // Six columns match the six fixed captions and controls that the Add...Cells helpers
            // assign by index. AddInitialFooterCells also loops over ColumnCount while indexing
            // footer columns, so FooterColumnCount must be at least ColumnCount here.
            TableLayout = new TableLayoutArgsViewModel()
            {
                IsShowFooter = true,
                FooterColumnCount = 6,
                ColumnCount = 6,
                RowCount = 20,
                ItemFooterRowCount = 0,
            };
            LineArgs = CreateLineArgs();
            TableBorder = CreateTableBorder();
            // CreateChild wires each column to this table and initializes it before it receives
            // its index 0 to 5.
            for (int i = 0; i < TableLayout.ColumnCount; i++)
            {
                var column = CreateChild<TableColumnViewModel>();
                column.ColumnIndex = i;
                TableColumns.Add(column);
            }
            TableHeaderRow = CreateChild<TableRowViewModel>();
            AddInitialHeaderCells(TableHeaderRow);
            // Both stripe brushes start transparent, so no striping shows until they are changed.
            BackgroundStripe = new StripeArgsViewModel() { Background = Brushes.Transparent, Stripe = Brushes.Transparent };
            TableItemRowLayout = CreateChild<TableItemRowViewModel>();
            AddInitialItemCells(TableItemRowLayout);
            for (int i = 0; i < TableLayout.FooterColumnCount; i++)
            {
                // These are created like the main columns but kept in their own list, because
                // footer column widths are managed separately from body columns.
                var column = CreateChild<TableFooterColumnViewModel>();
                column.ColumnIndex = i;
                TableFooterColumns.Add(column);
            }
            TableFooterRow = CreateChild<TableRowViewModel>();
            AddInitialFooterCells(TableFooterRow);

            // Load sets this flag the same way.
            IsUsePageOnly = false;

            // This fills DisplayFormItems with RowCount rows that all share the item template's
            // Model. It needs TableItemRowLayout to be set, so it must come after the template is
            // built.
            InitializeRows();

            // These defaults are applied while IsLoading is still true, so they stay on the table
            // and the cells keep the styles copied from their controls.
            InitializeFontAndAlignment();

            IsLoading = false;
        }

        /// <summary>
        /// Both Initialize and Load call this, so font family, size 12, left and top alignment and
        /// black foreground are reset on every load instead of being read from the model.
        /// </summary>
        private void InitializeFontAndAlignment()
        {
            FontFamily = new System.Windows.Media.FontFamily("MS Mincho");
            FontSize = 12;
            HorizontalAlignment = HorizontalAlignment.Left;
            VerticalAlignment = VerticalAlignment.Top;
            Foreground = Brushes.Black;
        }

        /// <summary>
        /// Reconciles every collection with TableLayout in a fixed order. It handles the main
        /// columns and Width, then header and item template cells, then item footer rows, then
        /// footer columns and widths, then footer cells, then display rows. Later steps read what
        /// earlier ones produce, such as Width and the template cells.
        /// </summary>
        private void RefreshLayout()
        {
            // テーブル列数を調整
            for (int i = 0; i < TableLayout.ColumnCount; i++)
            {
                // Missing columns are appended with the next index. Surplus columns are removed
                // from the end of the list, which is the highest index only while list order
                // matches ColumnIndex.
                if (TableColumns.Count <= i)
                {
                    var column = CreateChild<TableColumnViewModel>();
                    column.ColumnIndex = i;
                    TableColumns.Add(column);
                }
            }
            while (TableColumns.Count > TableLayout.ColumnCount)
            {
                TableColumns.Remove(TableColumns.Last());
            }
            // Width is the plain sum of the column widths. For example, six columns of 100 give
            // 600, and the footer rescale below fits the footer columns to this value.
            Width = TableColumns.Sum(col => col.ColumnWidth);
            // ヘッダーセル数を調整
            for (int sec = 0; sec < TableHeaderRow.TableRowLayout.SectionCount; sec++)
            {
                for (int i = 0; i < TableLayout.ColumnCount; i++)
                {
                    // 隙間の補填
                    if (TableHeaderRow.TableCells.FirstOrDefault(cell => cell.Column.ColumnIndex == i && 
                        cell.SectionIndex == sec) == null)
                    {
                        // The cell type comes from the label's LayoutControlType. Both the cell
                        // and the label are wired to the table before the label is parented to the
                        // cell and set as its input control.
                        var emptyHeaderCell = (StaticLabelViewModel)LayoutControlTypeHelper.ToViewModel(LayoutControlType.Label);
                        var cell = emptyHeaderCell.LayoutControlType.ToCellViewModel();
                        cell.Initialize();
                        InitializeRowChild(TableHeaderRow, cell);
                        cell.Column = this.TableColumns[i];
                        cell.ColumnWidth = cell.Column.ColumnWidth;
                        cell.SectionIndex = sec;
                        cell.IsInFooter = false;
                        InitializeChild(emptyHeaderCell);
                        emptyHeaderCell.Parent = cell;
                        cell.InputControl = emptyHeaderCell;
                        TableHeaderRow.TableCells.Add(cell);
                    }
                }
            }
            // ToList takes a snapshot so that cells can be removed from the observable collection
            // during ForEach. A cell is dropped when its column index or its section index is past
            // the current counts.
            TableHeaderRow.TableCells.ToList().ForEach(cell =>
            {
                if (cell.Column.ColumnIndex >= TableLayout.ColumnCount ||
                    cell.SectionIndex >= TableHeaderRow.TableRowLayout.SectionCount)
                {
                    TableHeaderRow.TableCells.Remove(cell);
                }
            });
            // The item template is filled the same way, but with a plain cell that has no input
            // control, so the new slot is empty.
            for (int sec = 0; sec < TableItemRowLayout.TableRowLayout.SectionCount; sec++)
            {
                for (int i = 0; i < TableLayout.ColumnCount; i++)
                {
                    // 隙間の補填
                    if (TableItemRowLayout.TableCells.FirstOrDefault(cell => cell.Column.ColumnIndex == i && 
                        cell.SectionIndex == sec) == null)
                    {
                        var cell = new TableCellViewModel();
                        cell.Initialize();
                        InitializeRowChild(TableItemRowLayout, cell);
                        cell.Column = this.TableColumns[i];
                        cell.ColumnWidth = cell.Column.ColumnWidth;
                        cell.SectionIndex = sec;
                        cell.IsInFooter = false;
                        TableItemRowLayout.TableCells.Add(cell);
                    }
                }
            }
            TableItemRowLayout.TableCells.ToList().ForEach(cell =>
            {
                if (cell.Column.ColumnIndex >= TableLayout.ColumnCount ||
                    cell.SectionIndex >= TableItemRowLayout.TableRowLayout.SectionCount)
                {
                    TableItemRowLayout.TableCells.Remove(cell);
                }
            });
            //item footer
            for (int i = 0; i < TableLayout.ItemFooterRowCount; i++)
            {
                // Missing item footer rows are created with the table's TableLayout, and they
                // share the template's row layout and stripe objects. A later height or section
                // change on the template's layout object therefore also reaches these rows.
                TableItemFooterRowViewModel row = null;
                if (i >= TableItemFooterRows.Count)
                {
                    row = CreateChild<TableItemFooterRowViewModel>();
                    row.TableLayout = TableLayout;
                    row.TableRowLayout = TableItemRowLayout.TableRowLayout;
                    row.BackgroundStripe = TableItemRowLayout.BackgroundStripe;
                    TableItemFooterRows.Add(row);
                }
                else
                {
                    row = TableItemFooterRows[i];
                }
            }
            // Surplus item footer rows are removed from the end, which removes the rows added most
            // recently.
            while (TableItemFooterRows.Count > TableLayout.ItemFooterRowCount)
            {
                TableItemFooterRows.Remove(TableItemFooterRows.Last());
            }
            // Every item footer row is rebuilt on each refresh. Clear drops its old cells, and
            // each template cell becomes a new cell with the same column, width, section and input
            // control instance, flagged as an item row footer cell.
            foreach (var row in TableItemFooterRows)
            {
                row.TableCells.Clear();
                foreach (var cell in TableItemRowLayout.TableCells)
                {
                    TableCellViewModel newCell = new TableCellViewModel();
                    newCell.Initialize();
                    InitializeRowChild(row, newCell);
                    newCell.Column = cell.Column;
                    newCell.ColumnWidth = cell.ColumnWidth;
                    newCell.SectionIndex = cell.SectionIndex;
                    newCell.IsInFooter = false;
                    newCell.InputControl = cell.InputControl;
                    newCell.IsInItemRowFooter = true;
                    row.TableCells.Add(newCell);
                }
            }
            // テーブルフッター部列数を調整
            for (int i = 0; i < TableLayout.FooterColumnCount; i++)
            {
                // 隙間の補填
                if (TableFooterColumns.FirstOrDefault(col => col.ColumnIndex == i) == null)
                {
                    // Footer columns are matched by ColumnIndex, so a missing index anywhere from
                    // 0 to FooterColumnCount-1 is filled. A new column keeps its default width
                    // until the rescale below.
                    var tfcvm = CreateChild<TableFooterColumnViewModel>();
                    tfcvm.ColumnIndex = i;
                    TableFooterColumns.Add(tfcvm);
                }
            }
            // Extra footer columns are trimmed from the end of the list, as with the main columns.
            while (TableFooterColumns.Count > TableLayout.FooterColumnCount)
            {
                TableFooterColumns.Remove(TableFooterColumns.Last());
            }
            // テーブルフッター列幅を調整
            if (TableLayout.FooterColumnCount > 0)
            {
                // Footer widths are fitted to Width. If they add up to more than Width, each is
                // divided by the same ratio. Any remaining difference then goes to the last
                // column. For example, Width 600 and widths 400 and 400 give a ratio of 800/600,
                // so each becomes 300. Widths 200 and 200 are 200 short, so the last becomes 400.
                var columnWidthSum = TableFooterColumns.Sum(col => col.ColumnWidth);
                if (columnWidthSum > Width)
                {
                    var ratio = columnWidthSum / Width;
                    foreach (var col in TableFooterColumns)
                    {
                        col.ColumnWidth /= ratio;
                    }
                }
                columnWidthSum = TableFooterColumns.Sum(col => col.ColumnWidth);
                if (columnWidthSum != Width)
                {
                    // The remainder goes to the last column in list order. This can be a footer
                    // column inserted in the middle by a column add command, because those
                    // commands append to the list.
                    TableFooterColumns.Last().ColumnWidth += Width - columnWidthSum;
                }
            }
            // テーブルフッター部セル数を調整
            if (TableFooterRow != null)
            {
                // Existing footer cells have their width set from the footer column at the same
                // position. Empty slots get a new cell with IsInFooter set and a fresh label from
                // SetNewLabel.
                for (int sec = 0; sec < TableFooterRow.TableRowLayout.SectionCount; sec++)
                {
                    for (int i = 0; i < TableLayout.FooterColumnCount; i++)
                    {
                        // セル幅強制同期
                        var footerCell = TableFooterRow.TableCells.FirstOrDefault(cell => cell.Column.ColumnIndex == i && 
                            cell.SectionIndex == sec);
                        if (footerCell != null)
                        {
                            footerCell.ColumnWidth = TableFooterColumns[i].ColumnWidth;
                            continue;
                        }
                        var emptyCell = new TableCellViewModel();
                        emptyCell.Initialize();
                        InitializeRowChild(TableFooterRow, emptyCell);
                        emptyCell.Column = this.TableFooterColumns[i];
                        emptyCell.ColumnWidth = this.TableFooterColumns[i].ColumnWidth;
                        emptyCell.SectionIndex = sec;
                        emptyCell.IsInFooter = true;
                        emptyCell.SetNewLabel();
                        TableFooterRow.TableCells.Add(emptyCell);
                    }
                }
                // As for the header and item template, a snapshot lets footer cells beyond the
                // footer column count or section count be removed while iterating.
                TableFooterRow.TableCells.ToList().ForEach(cell =>
                {
                    if (cell.Column.ColumnIndex >= TableLayout.FooterColumnCount ||
                        cell.SectionIndex >= TableFooterRow.TableRowLayout.SectionCount)
                    {
                        TableFooterRow.TableCells.Remove(cell);

                    }
                });
            }

            //項目行と行フッターの更新は最後まで欠かさないでください
            InitializeRows();
        }

        /// <summary>
        /// Writes the view model into a TablePanel, creating one when there is no model yet.
        /// base.Save stores the shared properties first. Each column, row and footer collection is
        /// replaced by a new one on every save, so removed items do not linger, and every child
        /// saves itself before its Model is collected.
        /// </summary>
        public override void Save()
        {
            //モデルが作られていない場合は作る
            if (Model == null)
                _model = new TablePanel();

            //スーパークラスで共通のプロパティを保存
            base.Save();
            //自分自身が持つプロパティを保存
            var t = Model as TablePanel;
            // If Model exists but is not a TablePanel, none of the table-specific values are
            // written.
            if (t == null)
                return;
            
            t.Width = Width;
            t.Height = Height;
            // ItemCount stores RowCount and HasFooter stores IsShowFooter. Load maps both back the
            // same way.
            t.ItemCount = TableLayout.RowCount;
            t.HasFooter = TableLayout.IsShowFooter;
            t.Columns = new ObservableCollection<TableColumnInfo>();
            // Sorting by ColumnIndex saves columns in on-screen order, even though the add
            // commands append new columns at the end of the list.
            foreach (var col in TableColumns.OrderBy(c => c.ColumnIndex))
            {
                col.Save();
                t.Columns.Add(col.Model as TableColumnInfo);
            }
            t.FooterColumns = new ObservableCollection<TableFooterColumnInfo>();
            foreach (var col in TableFooterColumns.OrderBy(c => c.ColumnIndex))
            {
                col.Save();
                t.FooterColumns.Add(col.Model as TableFooterColumnInfo);
            }
            // TableHeaderRow must be set here, because it is saved without a null check, unlike
            // the footer row below.
            TableHeaderRow.Save();
            t.HeaderRow = TableHeaderRow.Model as TableHeaderFooterRowInfo;
            if (TableFooterRow != null)
            {
                TableFooterRow.Save();
                t.FooterRow = TableFooterRow.Model as TableHeaderFooterRowInfo;
            }
            t.ItemFooterRows = new ObservableCollection<TableItemFooterRowInfo>();
            // Item footer rows are saved in list order. Each one contributes its own Model after
            // saving.
            foreach (var row in TableItemFooterRows)
            {
                row.Save();
                t.ItemFooterRows.Add(row.Model as TableItemFooterRowInfo);
            }
            TableItemRowLayout.Save();
            t.ItemRow = TableItemRowLayout.Model as TableItemRowInfo;

            // The border lines are stored one by one. Each border property must be non-null, which
            // CreateTableBorder and Load both ensure.
            t.LeftTopArcLine = TableBorder.LeftTopArcLine.ToLine();
            t.RightTopArcLine = TableBorder.RightTopArcLine.ToLine();
            t.LeftBottomArcLine = TableBorder.LeftBottomArcLine.ToLine();
            t.RightBottomArcLine = TableBorder.RightBottomArcLine.ToLine();
            t.HeaderTopLine = TableBorder.HeaderTopLine.ToLine();
            t.HeaderBottomLine = TableBorder.HeaderBottomLine.ToLine();
            t.FooterTopLine = TableBorder.FooterTopLine.ToLine();
            t.FooterBottomLine = TableBorder.FooterBottomLine.ToLine();
            t.LeftLine = TableBorder.LeftLine.ToLine();
            t.RightLine = TableBorder.RightLine.ToLine();
            t.ItemHorizontalLine = TableBorder.ItemHorizontalLine.ToLine();
            t.VerticalLine = TableBorder.VerticalLine.ToLine();
        }

        /// <summary>
        /// Runs the refill synchronously on the application dispatcher, so callers on other threads
        /// wait for it to finish. It does nothing when there is no running application, or when the
        /// table has no Model yet.
        /// </summary>
        public void UpdateFormItems()
        {
            if (System.Windows.Application.Current == null)
                return;
            System.Windows.Application.Current.Dispatcher.Invoke(() =>
            {
                if (Model == null)
                    return;
                if (IsEditing)
                {
                    #region for Edit
                    UpdateEditFormItems();
                    #endregion
                }
                else
                {
                    #region for Display
                    UpdateDisplayFormItems();
                    #endregion
                }
            });
        }

        /// <summary>
        /// Copies only position, size and Z order from the panel and leaves columns, rows and
        /// styles untouched. IsLoading is raised for the duration.
        /// </summary>
        public void LoadOnlyPositionAndSize(TablePanel model)
        {
            IsLoading = true;
            Width = model.Width;
            Height = model.Height;
            X = model.X;
            Y = model.Y;
            Z = model.Z;
            IsLoading = false;
        }

        /// <summary>
        /// Rebuilds the table from its TablePanel after base.Load runs. Layout counts come from the
        /// saved collections. Columns are created in saved order with indexes 0 to n-1, and each
        /// row is built only when its saved part is non-null.
        /// </summary>
        protected override void Load()
        {
            base.Load();
            IsLoading = true;
            LayoutControlType = LayoutControlType.Table;
            var t = Model as TablePanel;
            if (t == null)
                return;

            Width = t.Width;
            Height = t.Height;

            // IsShowFooter is first derived from whether a footer row exists, then overwritten by
            // the saved HasFooter flag, so the flag wins. ItemFooterRowCount starts at 0, which
            // matches the empty TableItemFooterRows list.
            TableLayout = new TableLayoutArgsViewModel()
            {
                IsShowFooter = t.FooterRow != null,
                FooterColumnCount = t.FooterColumns.Count,
                ColumnCount = t.Columns.Count,
                RowCount = t.ItemCount,
                ItemFooterRowCount = 0
            };
            TableLayout.IsShowFooter = t.HasFooter;
            LineArgs = CreateLineArgs();
            TableBorder = new TableBorderArgsViewModel()
            {
                LeftTopArcLine = t.LeftTopArcLine.ToLineArgsViewModel(),
                RightTopArcLine = t.RightTopArcLine.ToLineArgsViewModel(),
                LeftBottomArcLine = t.LeftBottomArcLine.ToLineArgsViewModel(),
                RightBottomArcLine = t.RightBottomArcLine.ToLineArgsViewModel(),
                HeaderTopLine = t.HeaderTopLine.ToLineArgsViewModel(),
                HeaderBottomLine = t.HeaderBottomLine.ToLineArgsViewModel(),
                FooterTopLine = t.FooterTopLine.ToLineArgsViewModel(),
                FooterBottomLine = t.FooterBottomLine.ToLineArgsViewModel(),
                LeftLine = t.LeftLine.ToLineArgsViewModel(),
                RightLine = t.RightLine.ToLineArgsViewModel(),
                ItemHorizontalLine = t.ItemHorizontalLine.ToLineArgsViewModel(),
                VerticalLine = t.VerticalLine.ToLineArgsViewModel()
            };
            // ColumnIndex is the position in the saved list, so Save's ordering by index is what
            // keeps columns stable across a save and reload.
            int index = 0;
            foreach (var model in t.Columns)
            {
                var col = new TableColumnViewModel();
                InitializeChild(col);
                col.ColumnIndex = index++;
                col.Model = model;
                TableColumns.Add(col);
            }
            index = 0;
            foreach (var model in t.FooterColumns)
            {
                // Footer columns are numbered from 0 on their own counter, independent of the main
                // columns.
                var fcol = new TableFooterColumnViewModel();
                InitializeChild(fcol);
                fcol.ColumnIndex = index++;
                fcol.Model = model;
                TableFooterColumns.Add(fcol);
            }
            // The header row is built from its saved Model only when one was saved. Otherwise it
            // stays as it was.
            if (t.HeaderRow != null)
            {
                TableHeaderRow = new TableRowViewModel();
                InitializeChild(TableHeaderRow);
                TableHeaderRow.Model = t.HeaderRow;
            }
            // The stripe is not read from the model. It becomes a new default instance on every
            // load.
            BackgroundStripe = new StripeArgsViewModel();
            if (t.ItemRow != null)
            {
                TableItemRowLayout = new TableItemRowViewModel();
                InitializeChild(TableItemRowLayout);
                TableItemRowLayout.Model = t.ItemRow;
            }
            // Every cell the footer row holds after its Model is set is flagged IsInFooter, like
            // the footer cells that RefreshLayout creates.
            if (t.FooterRow != null)
            {
                TableFooterRow = new TableRowViewModel();
                InitializeChild(TableFooterRow);
                TableFooterRow.Model = t.FooterRow;
                foreach (var cell in TableFooterRow.TableCells)
                {
                    cell.IsInFooter = true;
                }
            }

            IsUsePageOnly = false;

            // Display rows are rebuilt after TableItemRowLayout is loaded, because each new row
            // takes the template's Model.
            InitializeRows();

            InitializeFontAndAlignment();

            IsLoading = false;
        }

        /// <summary>
        /// Pushes the new background to the header, item template, each item footer row and the
        /// footer row, in that order. All of these rows must be non-null unless IsLoading is true.
        /// DisplayFormItems and the pooled rows are not updated here.
        /// </summary>
        protected virtual void OnBackgroundChanging(Brush oldValue, Brush newValue)
        {
            if (this.IsLoading)
                return;
            TableHeaderRow.Background = newValue;
            TableItemRowLayout.Background = newValue;
            foreach (var row in this.TableItemFooterRows)
                row.Background = newValue;
            TableFooterRow.Background = newValue;
        }

        /// <summary>
        /// Called after the field is set, so it reads the new flag through the property. No old
        /// value is passed.
        /// </summary>
        protected virtual void OnIsUseBackgroundThemeChanged()
        {
            if (this.IsLoading)
                return;
            TableHeaderRow.IsUseBackgroundTheme = this.IsUseBackgroundTheme;
            TableItemRowLayout.IsUseBackgroundTheme = this.IsUseBackgroundTheme;
            foreach (var row in this.TableItemFooterRows)
                row.IsUseBackgroundTheme = this.IsUseBackgroundTheme;
            TableFooterRow.IsUseBackgroundTheme = this.IsUseBackgroundTheme;
        }

        /// <summary>
        /// The same four row targets as OnBackgroundChanging receive the new font family.
        /// </summary>
        protected virtual void OnFontFamilyChanging(FontFamily oldValue, FontFamily newValue)
        {
            if (this.IsLoading)
                return;
            TableHeaderRow.FontFamily = newValue;
            TableItemRowLayout.FontFamily = newValue;
            foreach (var row in this.TableItemFooterRows)
                row.FontFamily = newValue;
            TableFooterRow.FontFamily = newValue;
        }

        /// <summary>
        /// Only the explicitly held rows get the new size. Cells already created keep any size
        /// copied from their control by InitializeCellByControl until the rows pass it on.
        /// </summary>
        protected virtual void OnFontSizeChanging(double oldValue, double newValue)
        {
            if (this.IsLoading)
                return;
            TableHeaderRow.FontSize = newValue;
            TableItemRowLayout.FontSize = newValue;
            foreach (var row in this.TableItemFooterRows)
                row.FontSize = newValue;
            TableFooterRow.FontSize = newValue;
        }

        /// <summary>
        /// The bold flag goes to every layout row, and each item footer row is updated separately
        /// because those rows are not derived from the template at this point.
        /// </summary>
        protected virtual void OnIsBoldChanging(bool oldValue, bool newValue)
        {
            if (this.IsLoading)
                return;
            TableHeaderRow.IsBold = newValue;
            TableItemRowLayout.IsBold = newValue;
            foreach (var row in this.TableItemFooterRows)
                row.IsBold = newValue;
            TableFooterRow.IsBold = newValue;
        }

        /// <summary>
        /// Italic is pushed the same way as bold, and is skipped while loading.
        /// </summary>
        protected virtual void OnIsItalicChanging(bool oldValue, bool newValue)
        {
            if (this.IsLoading)
                return;
            TableHeaderRow.IsItalic = newValue;
            TableItemRowLayout.IsItalic = newValue;
            foreach (var row in this.TableItemFooterRows)
                row.IsItalic = newValue;
            TableFooterRow.IsItalic = newValue;
        }

        /// <summary>
        /// Underline is pushed the same way, including to each item footer row in
        /// TableItemFooterRows.
        /// </summary>
        protected virtual void OnIsUnderlineChanging(bool oldValue, bool newValue)
        {
            if (this.IsLoading)
                return;
            TableHeaderRow.IsUnderline = newValue;
            TableItemRowLayout.IsUnderline = newValue;
            foreach (var row in this.TableItemFooterRows)
                row.IsUnderline = newValue;
            TableFooterRow.IsUnderline = newValue;
        }

        /// <summary>
        /// Vertical alignment is pushed to each layout row before the table's own field changes,
        /// because the setter calls this hook first.
        /// </summary>
        protected virtual void OnVerticalAlignmentChanging(VerticalAlignment oldValue, VerticalAlignment newValue)
        {
            if (this.IsLoading)
                return;
            TableHeaderRow.VerticalAlignment = newValue;
            TableItemRowLayout.VerticalAlignment = newValue;
            foreach (var row in this.TableItemFooterRows)
                row.VerticalAlignment = newValue;
            TableFooterRow.VerticalAlignment = newValue;
        }

        /// <summary>
        /// Horizontal alignment is pushed the same way. Rows that were created after the last
        /// change keep whatever alignment they were created with.
        /// </summary>
        protected virtual void OnHorizontalAlignmentChanging(HorizontalAlignment oldValue, HorizontalAlignment newValue)
        {
            if (this.IsLoading)
                return;
            TableHeaderRow.HorizontalAlignment = newValue;
            TableItemRowLayout.HorizontalAlignment = newValue;
            foreach (var row in this.TableItemFooterRows)
                row.HorizontalAlignment = newValue;
            TableFooterRow.HorizontalAlignment = newValue;
        }

        /// <summary>
        /// Foreground goes to the same rows. A new footer or header cell still takes its foreground
        /// from its control through InitializeCellByControl.
        /// </summary>
        protected virtual void OnForegroundChanging(Brush oldValue, Brush newValue)
        {
            if (this.IsLoading)
                return;
            TableHeaderRow.Foreground = newValue;
            TableItemRowLayout.Foreground = newValue;
            foreach (var row in this.TableItemFooterRows)
                row.Foreground = newValue;
            TableFooterRow.Foreground = newValue;
        }

        /// <summary>
        /// Like the background theme hook, this reads the new flag from the property after the
        /// field has been assigned.
        /// </summary>
        protected virtual void OnIsUseFontThemeChanged()
        {
            if (this.IsLoading)
                return;
            TableHeaderRow.IsUseFontTheme = this.IsUseFontTheme;
            TableItemRowLayout.IsUseFontTheme = this.IsUseFontTheme;
            foreach (var row in this.TableItemFooterRows)
                row.IsUseFontTheme = this.IsUseFontTheme;
            TableFooterRow.IsUseFontTheme = this.IsUseFontTheme;
        }

        /// <summary>
        /// After the parent content changes, every held column and row is wired again through
        /// InitializeChild, so they see the new parent. DisplayFormItems and the row pools are not
        /// rewired here. UpdateRows sets ParentContent on display rows when they are refilled.
        /// </summary>
        protected override void OnParentContentChanged()
        {
            base.OnParentContentChanged();
            if (TableColumns != null)
            {
                foreach (var child in TableColumns)
                    InitializeChild(child);
            }
            if (TableFooterColumns != null)
            {
                foreach (var child in TableFooterColumns)
                    InitializeChild(child);
            }
            if (TableHeaderRow != null)
                InitializeChild(TableHeaderRow);
            if (TableItemRowLayout != null)
                InitializeChild(TableItemRowLayout);
            if (TableItemFooterRows != null)
            {
                foreach (var itemRow in TableItemFooterRows)
                    InitializeChild(itemRow);
            }
            if (TableFooterRow != null)
                InitializeChild(TableFooterRow);
        }

        /// <summary>
        /// After the base wiring, any TableContentViewModel child gets Table set to this table.
        /// CreateChild, InitializeRowChild, Load and the row pools all pass through here.
        /// </summary>
        protected override void InitializeChild(FormEditChildViewModel child)
        {
            base.InitializeChild(child);

            if (child is TableContentViewModel tChild)
                tChild.Table = this;
        }

        #region CommandHelpers

        /// <summary>
        /// The second type argument of SimpleCommand is the parameter type the handler receives.
        /// Only the footer visibility command has a can-execute check.
        /// </summary>
        private void InitializeCommands()
        {
            ChangeFooterVisibilityCommand = new SimpleCommand<object, object>(CanChangeFooterVisibility, ChangeFooterVisibility);
            DetailItemAddCommand = new SimpleCommand<object, object>(DetailItemAdd);
            DetailItemDeleteCommand = new SimpleCommand<object, object>(DetailItemDelete);
            DetailFooterAddCommand = new SimpleCommand<object, object>(DetailFooterAdd);
            DetailFooterDeleteCommand = new SimpleCommand<object, TableItemFooterRowViewModel>(DetailFooterDelete);
            HeaderLeftColumnAddCommand = new SimpleCommand<object, TableColumnViewModel>(HeaderLeftColumnAdd);
            HeaderRightColumnAddCommand = new SimpleCommand<object, TableColumnViewModel>(HeaderRightColumnAdd);
            HeaderColumnDeleteCommand = new SimpleCommand<object, TableColumnViewModel>(HeaderColumnDelete);
            FooterLeftColumnAddCommand = new SimpleCommand<object, TableCellViewModel>(FooterLeftColumnAdd);
            FooterRightColumnAddCommand = new SimpleCommand<object, TableCellViewModel>(FooterRightColumnAdd);
            FooterColumnDeleteCommand = new SimpleCommand<object, TableCellViewModel>(FooterColumnDelete);
            FooterCellDeleteCommand = new SimpleCommand<object, TableCellViewModel>(FooterCellDelete);
            // The parameter is a sequence of input controls. Each one is searched for in the
            // header, footer and item template cells.
            DeleteControlCommand = new SimpleCommand<object, IEnumerable<IInputtable>>(DeleteControl);
        }

        public ICommand DeleteControlCommand { get; private set; }

        public ICommand ChangeFooterVisibilityCommand { get; private set; }

        public ICommand DetailItemAddCommand { get; private set; }

        public ICommand DetailItemDeleteCommand { get; private set; }

        public ICommand DetailFooterAddCommand { get; private set; }

        public ICommand DetailFooterDeleteCommand { get; private set; }

        public ICommand HeaderLeftColumnAddCommand { get; private set; }

        public ICommand HeaderRightColumnAddCommand { get; private set; }

        public ICommand HeaderColumnDeleteCommand { get; private set; }

        public ICommand FooterLeftColumnAddCommand { get; private set; }

        public ICommand FooterRightColumnAddCommand { get; private set; }

        public ICommand FooterColumnDeleteCommand { get; private set; }

        public ICommand FooterCellDeleteCommand { get; private set; }

        /// <summary>
        /// The footer cannot be shown or hidden while IsSupplyForm is true.
        /// </summary>
        private bool CanChangeFooterVisibility(object param)
        {
            return !IsSupplyForm;
        }

        /// <summary>
        /// A null parameter leaves IsShowFooter unchanged but still raises LayoutUpdated. A
        /// non-null parameter must be a boolean or the cast throws.
        /// </summary>
        private void ChangeFooterVisibility(object param)
        {
            if (param != null)
                TableLayout.IsShowFooter = (bool)param;
            OnLayoutUpdated();
        }

        /// <summary>
        /// Only the count changes here, because display rows are produced from RowCount when the
        /// form items are next refreshed. The new count is then copied to the other tables on the
        /// current page.
        /// </summary>
        private void DetailItemAdd(object param)
        {
            TableLayout.RowCount++;
            OnLayoutUpdated();
            SyncItemRowCount();
        }

        /// <summary>
        /// This mirrors DetailItemAdd: it lowers RowCount by one, notifies listeners, then copies
        /// the count to the other tables on the current page.
        /// </summary>
        private void DetailItemDelete(object param)
        {
            TableLayout.RowCount--;
            OnLayoutUpdated();
            SyncItemRowCount();
        }

        /// <summary>
        /// Adds one item footer row. The row gets its own row layout object, copying the template's
        /// section count and height, and one cell per template cell that shares the template's
        /// column and input control. The new count and each row's Text and ItemFooterType are then
        /// copied to the other tables.
        /// </summary>
        [SuppressMessage("Microsoft.Reliability", "CA2000:スコープを失う前にオブジェクトを破棄")]
        private void DetailFooterAdd(object param)
        {
            TableLayout.ItemFooterRowCount++;
            var row = CreateChild<TableItemFooterRowViewModel>();
            row.TableRowLayout = new TableRowLayoutArgsViewModel
            {
                SectionCount = this.TableItemRowLayout.TableRowLayout.SectionCount,
                RowHeight = this.TableItemRowLayout.TableRowLayout.RowHeight,
            };
            // CreateChild already sets Table through InitializeChild, so this assigns the same
            // table again.
            row.Table = this;
            foreach (var cell in this.TableItemRowLayout.TableCells)
            {
                var newCell = new TableCellViewModel();
                InitializeRowChild(row, newCell);
                newCell.Column = cell.Column;
                newCell.ColumnWidth = cell.ColumnWidth;
                newCell.SectionIndex = cell.SectionIndex;
                newCell.IsInItemRowFooter = true;
                newCell.IsInFooter = false;
                newCell.InputControl = cell.InputControl;
                row.TableCells.Add(newCell);
            }
            // The row is appended last, so it is the bottom item footer row. SyncItemFooterRow
            // copies rows by position, so other tables get the same order.
            TableItemFooterRows.Add(row);
            OnLayoutUpdated();
            SyncItemFooterRow();
        }

        /// <summary>
        /// The row passed in is removed wherever it is in the list, and the count drops by one.
        /// Other tables then run RefreshLayout, which trims their footer rows from the end, before
        /// Text and type are copied by position.
        /// </summary>
        private void DetailFooterDelete(TableItemFooterRowViewModel param)
        {
            TableLayout.ItemFooterRowCount--;
            TableItemFooterRows.Remove(param);
            OnLayoutUpdated();
            SyncItemFooterRow();
        }

        /// <summary>
        /// Inserts a 3 cm column at the clicked column's position. Columns at or right of it shift
        /// up by one, and the new column takes the freed index. Each header section gets a blank
        /// label cell and each item template or item footer section gets an empty cell. For
        /// example, adding left of index 2 in six columns moves 2 to 5 into 3 to 6, and the new
        /// column becomes 2.
        /// </summary>
        [SuppressMessage("Microsoft.Reliability", "CA2000:スコープを失う前にオブジェクトを破棄")]
        private void HeaderLeftColumnAdd(TableColumnViewModel param)
        {
            var index = param.ColumnIndex;
            TableLayout.ColumnCount++;
            foreach (var col in TableColumns)
            {
                if (col.ColumnIndex >= index)
                    col.ColumnIndex++;
            }
            var tcvm = new TableColumnViewModel();
            tcvm.ColumnIndex = index;
            tcvm.ColumnWidth = DoubleHelper.CmToPixcel(3);
            // The new column copies its parent, founder, content, table, border and layout
            // references from the first column in the list instead of going through
            // InitializeChild, so at least one column must exist.
            var template = TableColumns[0];
            tcvm.Parent = template.Parent;
            tcvm.Founder = template.Founder;
            tcvm.ParentContent = template.ParentContent;
            tcvm.Table = template.Table;
            tcvm.TableBorder = template.TableBorder;
            tcvm.TableLayout = template.TableLayout;
            TableColumns.Add(tcvm);
            // Header cells are created for every header section. Each holds a blank label whose
            // font and alignment are copied onto the cell.
            for (int i = 0; i < TableHeaderRow.TableRowLayout.SectionCount; i++)
            {
                var emptyHeaderCell = (StaticLabelViewModel)LayoutControlTypeHelper.ToViewModel(LayoutControlType.Label);
                var cell = emptyHeaderCell.LayoutControlType.ToCellViewModel();
                InitializeRowChild(TableHeaderRow, cell);
                cell.Column = tcvm;
                cell.ColumnWidth = DoubleHelper.CmToPixcel(3);
                cell.SectionIndex = i;
                cell.IsInFooter = false;
                InitializeChild(emptyHeaderCell);
                emptyHeaderCell.Parent = cell;
                cell.InputControl = emptyHeaderCell;
                InitializeCellByControl(cell, emptyHeaderCell);
                TableHeaderRow.TableCells.Add(cell);
            }
            for (int i = 0; i < TableItemRowLayout.TableRowLayout.SectionCount; i++)
            {
                var cell = new TableCellViewModel();
                cell.Initialize();
                InitializeRowChild(TableItemRowLayout, cell);
                cell.Column = tcvm;
                cell.ColumnWidth = DoubleHelper.CmToPixcel(3);
                cell.SectionIndex = i;
                cell.IsInFooter = false;
                TableItemRowLayout.TableCells.Add(cell);
            }
            // Item footer rows get cells for the new column here directly, because RefreshLayout
            // is not run by this command.
            foreach (var row in TableItemFooterRows)
            {
                for (int i = 0; i < row.TableRowLayout.SectionCount; i++)
                {
                    var cell = new TableCellViewModel();
                    InitializeRowChild(row, cell);
                    cell.Column = tcvm;
                    cell.ColumnWidth = DoubleHelper.CmToPixcel(3);
                    cell.SectionIndex = i;
                    cell.IsInFooter = false;
                    row.TableCells.Add(cell);
                }
            }


            // RefreshLayout is skipped, so Width is not recalculated. Listeners receive
            // ColumnExpandEventArgs with IsExpand set to true.
            UpdateLayout(false, true);
        }

        /// <summary>
        /// Works the same as HeaderLeftColumnAdd, except the new column takes index+1 and only
        /// columns strictly to its right shift. For example, adding right of 2 in six columns moves
        /// 3 to 5 into 4 to 6, and the new column becomes 3.
        /// </summary>
        [SuppressMessage("Microsoft.Reliability", "CA2000:スコープを失う前にオブジェクトを破棄")]
        private void HeaderRightColumnAdd(TableColumnViewModel param)
        {
            var index = param.ColumnIndex;
            TableLayout.ColumnCount++;
            foreach (var col in TableColumns)
            {
                if (col.ColumnIndex > index)
                    col.ColumnIndex++;
            }
            var tcvm = new TableColumnViewModel();
            tcvm.ColumnIndex = index + 1;
            tcvm.ColumnWidth = DoubleHelper.CmToPixcel(3);
            // As in the left add, wiring is copied from the first column in the list.
            var template = TableColumns[0];
            tcvm.Parent = template.Parent;
            tcvm.Founder = template.Founder;
            tcvm.ParentContent = template.ParentContent;
            tcvm.Table = template.Table;
            tcvm.TableBorder = template.TableBorder;
            tcvm.TableLayout = template.TableLayout;
            TableColumns.Add(tcvm);
            for (int i = 0; i < TableHeaderRow.TableRowLayout.SectionCount; i++)
            {
                var emptyHeaderCell = (StaticLabelViewModel)LayoutControlTypeHelper.ToViewModel(LayoutControlType.Label);
                var cell = emptyHeaderCell.LayoutControlType.ToCellViewModel();
                InitializeRowChild(TableHeaderRow, cell);
                cell.Column = tcvm;
                cell.ColumnWidth = DoubleHelper.CmToPixcel(3);
                cell.SectionIndex = i;
                cell.IsInFooter = false;
                InitializeChild(emptyHeaderCell);
                emptyHeaderCell.Parent = cell;
                cell.InputControl = emptyHeaderCell;
                InitializeCellByControl(cell, emptyHeaderCell);
                TableHeaderRow.TableCells.Add(cell);
            }
            for (int i = 0; i < TableItemRowLayout.TableRowLayout.SectionCount; i++)
            {
                var cell = new TableCellViewModel();
                cell.Initialize();
                InitializeRowChild(TableItemRowLayout, cell);
                cell.Column = tcvm;
                cell.ColumnWidth = DoubleHelper.CmToPixcel(3);
                cell.SectionIndex = i;
                cell.IsInFooter = false;
                TableItemRowLayout.TableCells.Add(cell);
            }
            foreach (var row in TableItemFooterRows)
            {
                for (int i = 0; i < row.TableRowLayout.SectionCount; i++)
                {
                    var cell = new TableCellViewModel();
                    InitializeRowChild(row, cell);
                    cell.Column = tcvm;
                    cell.ColumnWidth = DoubleHelper.CmToPixcel(3);
                    cell.SectionIndex = i;
                    cell.IsInFooter = false;
                    row.TableCells.Add(cell);
                }
            }
            // Listeners again receive ColumnExpandEventArgs with IsExpand set to true, without a
            // layout refresh.
            UpdateLayout(false, true);
        }

        /// <summary>
        /// Removes every cell on the deleted column's index from the header, item template and item
        /// footer rows, then removes the column and lowers the higher indexes so they stay
        /// contiguous. For example, deleting 2 of 0 to 5 leaves 0 to 4. Cell loops run backwards so
        /// that RemoveAt does not skip an element.
        /// </summary>
        private void HeaderColumnDelete(TableColumnViewModel param)
        {
            TableLayout.ColumnCount--;
            var index = param.ColumnIndex;
            for (int i = TableHeaderRow.TableCells.Count - 1; i >= 0; i--)
            {
                if (TableHeaderRow.TableCells[i].Column.ColumnIndex == index)
                    TableHeaderRow.TableCells.RemoveAt(i);
            }
            for (int i = TableItemRowLayout.TableCells.Count - 1; i >= 0; i--)
            {
                if (TableItemRowLayout.TableCells[i].Column.ColumnIndex == index)
                    TableItemRowLayout.TableCells.RemoveAt(i);
            }
            foreach (var itemRow in TableItemFooterRows)
            {
                for (int i = itemRow.TableCells.Count - 1; i >= 0; i--)
                {
                    if (itemRow.TableCells[i].Column.ColumnIndex == index)
                        itemRow.TableCells.RemoveAt(i);
                }
            }
            for (int i = 0; i < TableColumns.Count; i++)
            {
                if (TableColumns[i].ColumnIndex == index)
                    TableColumns.RemoveAt(i);
            }
            for (int i = TableColumns.Count - 1; i >= 0; i--)
            {
                if (TableColumns[i].ColumnIndex > index)
                    TableColumns[i].ColumnIndex--;
            }
            // Only LayoutUpdated is raised. RefreshLayout does not run, so Width keeps its old
            // value until a later refresh.
            OnLayoutUpdated();
        }

        /// <summary>
        /// Adds a 3 cm footer column at the clicked position. One new footer column object is
        /// created, shared by the new cell of every section, and added to TableFooterColumns. The main table's rightmost column
        /// is then widened by the same 3 cm, so the total width still covers the footer.
        /// </summary>
        private void FooterLeftColumnAdd(TableCellViewModel param)
        {
            TableLayout.FooterColumnCount++;
            var index = param.Column.ColumnIndex;
            // Shifting goes through the distinct Column objects of the cells, so a column shared by
            // several section cells is incremented once.
            foreach (var column in TableFooterRow.TableCells.Select(c => c.Column).Distinct().ToList())
            {
                // A column at or right of the clicked index moves up, which frees that index for
                // the new column.
                if (column.ColumnIndex >= index)
                    column.ColumnIndex++;
            }
            var newColumn = new TableFooterColumnViewModel();
            newColumn.ColumnWidth = DoubleHelper.CmToPixcel(3);
            newColumn.ColumnIndex = index;
            TableFooterColumns.Add(newColumn);
            for (int i = 0; i < TableFooterRow.TableRowLayout.SectionCount; i++)
            {
                // Each footer section gets a blank label cell on the new column, with the label's
                // style copied onto the cell.
                var emptyFooterCell = (StaticLabelViewModel)LayoutControlTypeHelper.ToViewModel(LayoutControlType.Label);
                var cell = emptyFooterCell.LayoutControlType.ToCellViewModel();
                InitializeRowChild(TableFooterRow, cell);
                cell.SectionIndex = i;
                cell.Column = newColumn;
                cell.ColumnWidth = DoubleHelper.CmToPixcel(3);
                cell.IsInFooter = false;
                InitializeChild(emptyFooterCell);
                cell.InputControl = emptyFooterCell;
                emptyFooterCell.Parent = cell;
                InitializeCellByControl(cell, emptyFooterCell);
                TableFooterRow.TableCells.Add(cell);
            }
            // The rightmost main column is found by ColumnIndex rather than list position, since
            // add commands append columns out of order.
            var rightEnd = TableColumns.Where(col => col.ColumnIndex == TableColumns.Count - 1);
            var rightEndColumn = rightEnd.SingleOrDefault();
            var width = rightEndColumn.ColumnWidth + DoubleHelper.CmToPixcel(3);
            rightEndColumn.ColumnWidth = width;
            // The last column index in a row is taken as cell count divided by section count,
            // minus one. For example, 14 header cells over 2 sections gives 7 columns, so the
            // cells on index 6 receive the widened width.
            var maxIndex = TableHeaderRow.TableCells.Count / TableHeaderRow.TableRowLayout.SectionCount - 1;
            var tar = TableHeaderRow.TableCells.Where(cell => cell.Column.ColumnIndex == maxIndex);
            foreach (var target in tar)
                target.ColumnWidth = width;
            maxIndex = TableItemRowLayout.TableCells.Count / TableItemRowLayout.TableRowLayout.SectionCount - 1;
            tar = TableItemRowLayout.TableCells.Where(cell => cell.Column.ColumnIndex == maxIndex);
            foreach (var target in tar)
                target.ColumnWidth = width;
            // Each item footer row does the same calculation with its own cell and section counts.
            foreach (var itemRow in TableItemFooterRows)
            {
                maxIndex = itemRow.TableCells.Count / itemRow.TableRowLayout.SectionCount - 1;
                tar = itemRow.TableCells.Where(cell => cell.Column.ColumnIndex == maxIndex);
                foreach (var target in tar)
                    target.ColumnWidth = width;
            }

            OnLayoutUpdated();
        }

        /// <summary>
        /// Works the same as FooterLeftColumnAdd, except the new footer column takes index+1 and
        /// only columns with a higher index shift. The rightmost main column and its cells are
        /// widened by the same 3 cm.
        /// </summary>
        private void FooterRightColumnAdd(TableCellViewModel param)
        {
            TableLayout.FooterColumnCount++;
            var index = param.Column.ColumnIndex;
            foreach (var column in TableFooterRow.TableCells.Select(c => c.Column).Distinct().ToList())
            {
                if (column.ColumnIndex > index)
                    column.ColumnIndex++;
            }
            var newColumn = new TableFooterColumnViewModel();
            newColumn.ColumnWidth = DoubleHelper.CmToPixcel(3);
            newColumn.ColumnIndex = index + 1;
            TableFooterColumns.Add(newColumn);
            for (int i = 0; i < TableFooterRow.TableRowLayout.SectionCount; i++)
            {
                var emptyFooterCell = (StaticLabelViewModel)LayoutControlTypeHelper.ToViewModel(LayoutControlType.Label);
                var cell = emptyFooterCell.LayoutControlType.ToCellViewModel();
                InitializeRowChild(TableFooterRow, cell);
                cell.SectionIndex = i;
                cell.Column = newColumn;
                cell.ColumnWidth = DoubleHelper.CmToPixcel(3);
                cell.IsInFooter = false;
                InitializeChild(emptyFooterCell);
                cell.InputControl = emptyFooterCell;
                emptyFooterCell.Parent = cell;
                InitializeCellByControl(cell, emptyFooterCell);
                TableFooterRow.TableCells.Add(cell);
            }
            var rightEnd = TableColumns.Where(col => col.ColumnIndex == TableColumns.Count - 1);
            var rightEndColumn = rightEnd.SingleOrDefault();
            var width = rightEndColumn.ColumnWidth + DoubleHelper.CmToPixcel(3);
            rightEndColumn.ColumnWidth = width;
            var maxIndex = TableHeaderRow.TableCells.Count / TableHeaderRow.TableRowLayout.SectionCount - 1;
            var tar = TableHeaderRow.TableCells.Where(cell => cell.Column.ColumnIndex == maxIndex);
            foreach (var target in tar)
                target.ColumnWidth = width;
            maxIndex = TableItemRowLayout.TableCells.Count / TableItemRowLayout.TableRowLayout.SectionCount - 1;
            tar = TableItemRowLayout.TableCells.Where(cell => cell.Column.ColumnIndex == maxIndex);
            foreach (var target in tar)
                target.ColumnWidth = width;
            foreach (var itemRow in TableItemFooterRows)
            {
                maxIndex = itemRow.TableCells.Count / itemRow.TableRowLayout.SectionCount - 1;
                tar = itemRow.TableCells.Where(cell => cell.Column.ColumnIndex == maxIndex);
                foreach (var target in tar)
                    target.ColumnWidth = width;
            }

            OnLayoutUpdated();
        }

        /// <summary>
        /// Removes every footer cell on the clicked cell's column index, together with that footer
        /// column. Higher indexes are then lowered so they stay contiguous. For example, deleting
        /// index 1 of 0 to 3 renumbers 2 and 3 to 1 and 2.
        /// </summary>
        private void FooterColumnDelete(TableCellViewModel param)
        {
            TableLayout.FooterColumnCount--;
            var sum = TableFooterRow.TableCells.Sum(cell => cell.SectionIndex == 0 ? cell.ColumnWidth : 0);
            var delta = sum - param.ColumnWidth;
            var ratio = delta / sum;
            var index = param.Column.ColumnIndex;
            // The loop runs backwards so that RemoveAt does not shift unvisited cells. The shared
            // column is removed on its first match, and later Remove calls for the same column
            // return false without effect.
            for (int i = TableFooterRow.TableCells.Count - 1; i >= 0; i--)
            {
                if (TableFooterRow.TableCells[i].Column.ColumnIndex == index)
                {
                    TableFooterColumns.Remove(TableFooterRow.TableCells[i].Column);
                    TableFooterRow.TableCells.RemoveAt(i);
                }
            }
            foreach (var column in TableFooterRow.TableCells.Select(c => c.Column).Distinct().ToList())
            {
                if (column.ColumnIndex > index)
                    column.ColumnIndex--;
            }
            OnLayoutUpdated();
        }

        /// <summary>
        /// Keeps the cell and its position but swaps its content for a fresh blank label. The label
        /// is wired to the cell's parent, founder and parent content.
        /// </summary>
        private void FooterCellDelete(TableCellViewModel param)
        {
            param.InputControl = null;
            var emptyLabel = (StaticLabelViewModel)LayoutControlTypeHelper.ToViewModel(LayoutControlType.Label);
            emptyLabel.Parent = param.Parent;
            emptyLabel.Founder = param.Founder;
            emptyLabel.ParentContent = param.ParentContent;
            param.InputControl = emptyLabel;
            OnLayoutUpdated();
        }

        #endregion

        #region Layout Update Helpers

        /// <summary>
        /// Creates one section-0 header cell per column, each holding a label. The first six
        /// columns get fixed captions, and any further column keeps the label's default text. Each
        /// cell width comes from its column, so TableColumns must be filled first.
        /// </summary>
        private void AddInitialHeaderCells(TableRowViewModel row)
        {
            for (int i = 0; i < TableLayout.ColumnCount; i++)
            {
                var headerCell = (StaticLabelViewModel)LayoutControlTypeHelper.ToViewModel(LayoutControlType.Label);
                if (i == 0)
                    headerCell.DisplayString = "商 品 コ ー ド / 商 品 名";
                else if (i == 1)
                    headerCell.DisplayString = "単　位";
                else if (i == 2)
                    headerCell.DisplayString = "数　量";
                else if (i == 3)
                    headerCell.DisplayString = "単　価";
                else if (i == 4)
                    headerCell.DisplayString = "金　額";
                else if (i == 5)
                    headerCell.DisplayString = "備　考";
                // The cell's view model type comes from the label's control type, so header cells
                // match the kind of content they hold.
                var cell = headerCell.LayoutControlType.ToCellViewModel();
                InitializeRowChild(row, cell);
                cell.Column = this.TableColumns[i];
                cell.ColumnWidth = cell.Column.ColumnWidth;
                cell.SectionIndex = 0;
                cell.IsInFooter = false;
                if (headerCell != null)
                {
                    InitializeChild(headerCell);
                    headerCell.Parent = cell;
                    cell.InputControl = headerCell;
                    InitializeCellByControl(cell, headerCell);
                }
                row.TableCells.Add(cell);
            }
        }

        /// <summary>
        /// Copies the control's foreground, font family, size and both alignments onto the cell, so
        /// a new cell starts with its control's text style. Background and the bold, italic and
        /// underline flags are not copied.
        /// </summary>
        private static void InitializeCellByControl(TableCellViewModel cell, IInputtable control)
        {
            cell.Foreground = control.Foreground;
            cell.FontFamily = control.FontFamily;
            cell.FontSize = control.FontSize;
            cell.HorizontalAlignment = control.HorizontalAlignment;
            cell.VerticalAlignment = control.VerticalAlignment;
        }

        /// <summary>
        /// Builds two sections per column. Section 0 holds a product code control in column 0 only.
        /// Section 1 holds product name, unit, quantity, each, price and note in columns 0 to 5.
        /// With six columns this yields 12 cells, 7 of them with controls.
        /// </summary>
        private void AddInitialItemCells(TableItemRowViewModel row)
        {
            for (int i = 0; i < TableLayout.ColumnCount; i++)
            {
                for (int sec = 0; sec < 2; sec++)
                {
                    LayoutControlViewModel control = null;
                    if (sec == 0)
                    {
                        if (i == 0)
                            control = LayoutControlTypeHelper.ToViewModel(LayoutControlType.ProductCode);
                    }
                    else
                    {
                        if (i == 0)
                            control = LayoutControlTypeHelper.ToViewModel(LayoutControlType.ProductName);
                        else if (i == 1)
                            control = LayoutControlTypeHelper.ToViewModel(LayoutControlType.Unit);
                        else if (i == 2)
                            control = LayoutControlTypeHelper.ToViewModel(LayoutControlType.Quantity);
                        else if (i == 3)
                            control = LayoutControlTypeHelper.ToViewModel(LayoutControlType.Each);
                        else if (i == 4)
                            control = LayoutControlTypeHelper.ToViewModel(LayoutControlType.Price);
                        else if (i == 5)
                            control = LayoutControlTypeHelper.ToViewModel(LayoutControlType.Note);
                    }
                    // When there is a control, the cell type follows its LayoutControlType.
                    // Otherwise the slot gets a plain cell with no content.
                    var cell = control != null ? control.LayoutControlType.ToCellViewModel() : new TableCellViewModel();
                    cell.Initialize();
                    InitializeRowChild(row, cell);
                    cell.Column = this.TableColumns[i];
                    cell.ColumnWidth = cell.Column.ColumnWidth;
                    cell.SectionIndex = sec;
                    cell.IsInFooter = false;
                    if (control != null)
                    {
                        InitializeChild(control);
                        control.Parent = cell;
                        cell.InputControl = control as IInputtable;
                        InitializeCellByControl(cell, control as IInputtable);
                    }
                    row.TableCells.Add(cell);
                }
                    
            }
        }

        /// <summary>
        /// Creates one section-0 footer cell per main column. Column 4 holds a total-bound label,
        /// column 3 holds a fixed caption label, and the rest hold blank labels. Cells refer to
        /// footer columns but take their width from the main column at the same index, so the
        /// footer first lines up with the body.
        /// </summary>
        private void AddInitialFooterCells(TableRowViewModel row)
        {
            for (int i = 0; i < TableLayout.ColumnCount; i++)
            {
                LayoutControlViewModel control = null;
                // The Total control type is cast to the numeric bound label view model. Any other
                // result from ToViewModel makes this cast throw.
                if (i == 4)
                    control = (NumBindLabelViewModel)LayoutControlTypeHelper.ToViewModel(LayoutControlType.Total);
                else
                {
                    var staticLabel = (StaticLabelViewModel)LayoutControlTypeHelper.ToViewModel(LayoutControlType.Label);
                    if (i == 3)
                        staticLabel.DisplayString = "合計";
                    control = staticLabel;
                }
                    
                var cell = control.LayoutControlType.ToCellViewModel();
                InitializeRowChild(row, cell);
                cell.Column = this.TableFooterColumns[i];
                cell.ColumnWidth = this.TableColumns[i].ColumnWidth;
                cell.SectionIndex = 0;
                cell.IsInFooter = true;
                if (control != null)
                {
                    InitializeChild(control);
                    control.Parent = cell;
                    cell.InputControl = control as IInputtable;
                    InitializeCellByControl(cell, control as IInputtable);
                }
                row.TableCells.Add(cell);
            }
        }

        /// <summary>
        /// Each of the twelve border lines gets its own thin black LineArgsViewModel from the
        /// factory, so changing one line does not affect the others.
        /// </summary>
        private static TableBorderArgsViewModel CreateTableBorder()
        {
            var borderArgs = new TableBorderArgsViewModel();
            Func<LineArgsViewModel> createLine = () => new LineArgsViewModel() { LineBrush = Brushes.Black, LineType = LineType.Thin };
            borderArgs.LeftTopArcLine = createLine();
            borderArgs.RightTopArcLine = createLine();
            borderArgs.LeftBottomArcLine = createLine();
            borderArgs.RightBottomArcLine = createLine();
            borderArgs.HeaderTopLine = createLine();
            borderArgs.HeaderBottomLine = createLine();
            borderArgs.FooterTopLine = createLine();
            borderArgs.FooterBottomLine = createLine();
            borderArgs.LeftLine = createLine();
            borderArgs.RightLine = createLine();
            borderArgs.ItemHorizontalLine = createLine();
            borderArgs.VerticalLine = createLine();
            return borderArgs;
        }

        private static LineArgsViewModel CreateLineArgs()
        {
            // A new instance is returned on every call, so the table's line settings never share
            // an object with a border line.
            return new LineArgsViewModel { LineBrush = Brushes.Black, LineType = LineType.Thin };
        }

        /// <summary>
        /// Wires the child to this table through InitializeChild before calling its own Initialize,
        /// so the child's Initialize can already see Table and the parent references.
        /// </summary>
        private T CreateChild<T>() where T : TableContentViewModel, new()
        {
            var child = new T();
            InitializeChild(child);
            child.Initialize();
            return child;
        }

        /// <summary>
        /// 生成したセルをそれぞれの行の子コントロールにして、同期部分の宣言をします
        /// </summary>
        /// <param name="row"></param>
        /// <param name="cell"></param>
        private void InitializeRowChild(TableRowViewModel row, TableCellViewModel cell)
        {
            // Wires the cell to the table first, then to the row. The cell shares the row's
            // TableRowLayout object and copies the row's current background and theme flag. Later
            // row background changes are not copied by this method.
            InitializeChild(cell);
            cell.Parent = row;
            cell.Row = row;
            cell.TableRowLayout = row.TableRowLayout;
            cell.Background = row.Background;
            cell.IsUseBackgroundTheme = row.IsUseBackgroundTheme;
        }

        /// <summary>
        /// Wires the control to the table and makes the cell its parent. Unlike the inline code
        /// elsewhere, it does not set the cell's InputControl.
        /// </summary>
        private void InitializeCellChild(TableCellViewModel cell, LayoutControlViewModel control)
        {
            InitializeChild(control);
            control.Parent = cell;
        }

        /// <summary>
        /// The row pools below are created on first access under a lock and then reused on every
        /// refresh. Each pool is rebuilt when the requested count grows past it. They may hold null
        /// if TableLayout was null at that point.
        /// </summary>
        private List<TableItemRowViewModel> ItemRows
        {
            // A pool is rebuilt only when it is missing or smaller than the current count. A pool
            // larger than RowCount is kept, and callers take only the rows they need from its
            // start.
            get
            {
                lock (_lockItemRows)
                {
                    if (_itemRows == null || _itemRows.Count < TableLayout.RowCount)
                        InitializeItemRows();
                    return _itemRows;
                }
            }
        }

        private List<TableItemFooterRowViewModel> ItemFooterRows
        {
            get
            {
                lock (_lockItemFooterRows)
                {
                    // The item footer pool is checked against ItemFooterRowCount, so it is rebuilt
                    // whenever more item footer rows are configured than it holds.
                    if (_itemFooterRows == null || _itemFooterRows.Count < TableLayout.ItemFooterRowCount)
                        InitializeDisplayItemFooterRows();
                    return _itemFooterRows;
                }
            }
        }

        private List<TableItemRowViewModel> EmptyRows
        {
            get
            {
                lock (_lockEmptyRows)
                {
                    // The blank row pool is sized by RowCount, because display mode can pad a
                    // whole page with blank rows.
                    if (_emptyRows == null || _emptyRows.Count < TableLayout.RowCount)
                        InitializeEmptyRows();
                    return _emptyRows;
                }
            }
        }

        /// <summary>
        /// Only DisplayFormItems is rebuilt here. The three row pools are still built lazily by
        /// their getters.
        /// </summary>
        private void InitializeRows()
        {
            InitializeDisplayFormItems();
        }

        /// <summary>
        /// Replaces every display row with a fresh row that shares the item template's Model. For
        /// example, RowCount 20 yields 20 rows. TableItemRowLayout must be set when TableLayout is.
        /// </summary>
        private void InitializeDisplayFormItems()
        {
            if (TableLayout == null)
                return;
            DisplayFormItems.Clear();
            for (int i = 0; i < TableLayout.RowCount; i++)
            {
                var row = new TableItemRowViewModel();
                InitializeChild(row);
                row.Model = TableItemRowLayout.Model;
                DisplayFormItems.Add(row);
            }
        }

        /// <summary>
        /// The pool gets exactly RowCount rows, each sharing the template's Model. Data and
        /// RowIndex are assigned later by the fill paths.
        /// </summary>
        private void InitializeItemRows()
        {
            if (TableLayout == null)
                return;
            _itemRows = new List<TableItemRowViewModel>();
            for (int i = 0; i < TableLayout.RowCount; i++)
            {
                var row = new TableItemRowViewModel();
                InitializeChild(row);
                row.Model = TableItemRowLayout.Model;
                _itemRows.Add(row);
            }
        }

        /// <summary>
        /// Built the same way as the item row pool but kept separate, so blank padding rows never
        /// carry item data.
        /// </summary>
        private void InitializeEmptyRows()
        {
            if (TableLayout == null)
                return;
            _emptyRows = new List<TableItemRowViewModel>();
            for (int i = 0; i < TableLayout.RowCount; i++)
            {
                var row = new TableItemRowViewModel();
                InitializeChild(row);
                row.Model = TableItemRowLayout.Model;
                _emptyRows.Add(row);
            }
        }

        /// <summary>
        /// Each pooled footer row gets the template's Model and one cell per template cell. Each
        /// cell is resolved from the Unity container by the template cell's runtime type, so a cell
        /// subclass stays the same subclass. Cells share the template's columns and input controls.
        /// </summary>
        private void InitializeDisplayItemFooterRows()
        {
            if (TableLayout == null)
                return;
            _itemFooterRows = new List<TableItemFooterRowViewModel>();
            for (int i = 0; i < TableLayout.ItemFooterRowCount; i++)
            {
                var row = CreateChild<TableItemFooterRowViewModel>();
                row.Model = TableItemRowLayout.Model;
                foreach (var cell in TableItemRowLayout.TableCells)
                {
                    var newCell = UnitySingleton.Container.Resolve(cell.GetType()) as TableCellViewModel;
                    InitializeRowChild(row, newCell);
                    newCell.Column = cell.Column;
                    newCell.ColumnWidth = cell.ColumnWidth;
                    newCell.SectionIndex = cell.SectionIndex;
                    newCell.IsInFooter = false;
                    newCell.Row = row;
                    newCell.InputControl = cell.InputControl;
                    newCell.IsInItemRowFooter = true;
                    row.TableCells.Add(newCell);
                }
                _itemFooterRows.Add(row);
            }
        }

        /// <summary>
        /// Edit mode: after skipping the rows used by earlier pages, takes up to RowCount items
        /// from FormItems. Each item goes to the next pooled row with a running RowIndex from 0.
        /// For example, if GetUseRowCount returns 20 and RowCount is 20, items 20 to 39 are shown.
        /// </summary>
        private void UpdateEditFormItems()
        {
            var dataEditor = ParentContent as FormViewModel;
            if (dataEditor == null)
                return;
            var itemRows = new List<TableItemRowViewModel>();
            int index = 0;
            var usedRowCount = PageIndex == 0 ? 0 : dataEditor.TableRowCount.GetUseRowCount(PageIndex);
            var rows = ItemRows.GetEnumerator();
            foreach (var usedRow in dataEditor.FormItems.Skip(usedRowCount).Take(TableLayout.RowCount))
            {
                // The pool holds at least RowCount rows, so every item taken here gets a row.
                rows.MoveNext();
                var tableRow = rows.Current;
                tableRow.Data = usedRow;
                tableRow.RowIndex = index++;
                itemRows.Add(tableRow);
            }
            UpdateRows(itemRows);
        }

        /// <summary>
        /// Reconciles DisplayFormItems with the incoming rows by position. A missing slot gets a
        /// new row of the incoming type. A slot holding a different type, or an item footer row of
        /// a different ItemFooterType, is replaced in place. Otherwise the existing display row
        /// object is kept and only its model, data, index and footer text change.
        /// </summary>
        private void UpdateRows(IEnumerable<TableItemRowViewModel> rows)
        {
            var list = rows;

            int index = 0;

            foreach (var row in list)
            {
                TableItemRowViewModel renewedRow = null;
                if (index >= DisplayFormItems.Count)
                {
                    renewedRow = CopyRowFrom(row);
                    DisplayFormItems.Add(renewedRow);
                }
                else
                {
                    renewedRow = DisplayFormItems[index];
                    var isTypeNotEqual = row.GetType() != renewedRow.GetType();
                    // Two item footer rows count as different when their ItemFooterType differs,
                    // even if their runtime type is the same.
                    if (row is TableItemFooterRowViewModel && renewedRow is TableItemFooterRowViewModel)
                    {
                        isTypeNotEqual = (row as TableItemFooterRowViewModel).ItemFooterType != (renewedRow as TableItemFooterRowViewModel).ItemFooterType;
                    }
                    if (isTypeNotEqual)
                    {
                        DisplayFormItems.Remove(renewedRow);
                        renewedRow = CopyRowFrom(row);
                        DisplayFormItems.Insert(index, renewedRow);
                    }
                }
                // Model is reassigned only when either side is null or their types differ. A
                // display row therefore keeps its current model object when both models are of the
                // same type.
                if (renewedRow.Model == null || row.Model == null || renewedRow.Model.GetType() != row.Model.GetType())
                {
                    renewedRow.Model = row.Model;
                    if (renewedRow is TableItemFooterRowViewModel)
                    {
                        // For item footer rows with a new model, the cells are rebuilt from the
                        // item template. Each cell is resolved by the template cell's runtime type
                        // and shares its column and input control.
                        renewedRow.TableCells.Clear();
                        foreach (var cell in TableItemRowLayout.TableCells)
                        {
                            var newCell = UnitySingleton.Container.Resolve(cell.GetType()) as TableCellViewModel;
                            InitializeRowChild(row, newCell);
                            newCell.Column = cell.Column;
                            newCell.ColumnWidth = cell.ColumnWidth;
                            newCell.SectionIndex = cell.SectionIndex;
                            newCell.IsInFooter = false;
                            newCell.Row = row;
                            newCell.InputControl = cell.InputControl;
                            newCell.IsInItemRowFooter = true;
                            renewedRow.TableCells.Add(newCell);
                        }
                    }
                }
                // Data, ParentContent and RowIndex are copied on every pass, whether the row was
                // reused or newly created.
                renewedRow.Data = row.Data;
                renewedRow.ParentContent = this.ParentContent;
                renewedRow.RowIndex = row.RowIndex;
                if (renewedRow is TableItemFooterRowViewModel ifr)
                {
                    var maybe = row as TableItemFooterRowViewModel;
                    ifr.Text = maybe.Text;
                    ifr.ItemFooterType = maybe.ItemFooterType;
                }
                index++;
            }
            // Only rows beyond RowCount are removed. Slots within RowCount that this pass did not
            // reach keep their previous contents.
            while (DisplayFormItems.Count > TableLayout.RowCount)
            {
                DisplayFormItems.RemoveAt(DisplayFormItems.Count - 1);
            }
        }

        private TableItemRowViewModel CopyRowFrom(TableItemRowViewModel original)
        {
            // The Unity container builds a row of the original's runtime type. Nothing else is
            // copied from the original, because UpdateRows fills in the rest.
            var newInstance =
                UnitySingleton.Container.Resolve(original.GetType()) as TableItemRowViewModel;
            InitializeChild(newInstance);
            return newInstance;
        }

        /// <summary>
        /// Display mode: walks this page's share of used rows, sending form item rows to pooled
        /// item rows and item footer entries to pooled footer rows, then pads with pooled blank
        /// rows up to RowCount. For example, RowCount 20 with 5 used items and 1 visible footer
        /// gives items at 0 to 4, the footer at 5 and blank rows at 6 to 19.
        /// </summary>
        private void UpdateDisplayFormItems()
        {
            var dataEditor = ParentContent as FormViewModel;
            if (dataEditor == null)
                return;
            //使われている行を取り出す
            var displayRows = new List<TableItemRowViewModel>();
            var usedRowCount = PageIndex == 0 ? 0 : dataEditor.TableRowCount.GetUseRowCount(PageIndex);
            var rowCount = GetUsedRowCount().Skip(usedRowCount)
                .Take(TableLayout.RowCount);
            int index = 0;
            var itemRows = ItemRows.GetEnumerator();
            // Gensenzei rows are shown only when GensenZeigakuType is not None. ConsumptionTax and
            // TotalWithoutTax rows are shown only when their visibility flags are on, and any
            // other kind always shows. The filter runs lazily as the enumerator moves forward.
            var itemFooterRows = ItemFooterRows.Where(r =>
            {
                var isNotCustom = ((FormViewModel)ParentContent).GensenZeigakuType.Value != GensenZeigakuType.None;
                var isConsumptionTaxVisible = ParentContent.IsConsumptionTaxVisible;
                var isTotalWithoutTaxVisible = ParentContent.IsTotalWithoutTaxVisible;
                switch (r.ItemFooterType)
                {
                    case ItemFooterType.Gensenzei:
                        return isNotCustom;
                    case ItemFooterType.ConsumptionTax:
                        return isConsumptionTaxVisible;
                    case ItemFooterType.TotalWithoutTax:
                        return isTotalWithoutTaxVisible;
                    default:
                        return true;
                }
            }).GetEnumerator();
            foreach (var rowCol in rowCount)
            {
                // Entries that are FormItemRowDataViewModel take the next item row. Every other
                // entry is treated as an item footer row and cast to TableItemFooterRowViewModel
                // for its Model.
                if (rowCol is FormItemRowDataViewModel itemRow)
                {
                    itemRows.MoveNext();
                    var tableRow = itemRows.Current;
                    tableRow.Data = itemRow;
                    tableRow.ParentContent = this.ParentContent;
                    tableRow.RowIndex = index++;
                    displayRows.Add(tableRow);
                    continue;
                }
                itemFooterRows.MoveNext();
                var itemFooterRow = itemFooterRows.Current;
                // Current is null once the filtered footer pool is used up, and the walk stops
                // there. Any rows still needed are then filled by the blank padding below.
                if (itemFooterRow == null)
                {
                    break;
                }
                // Item footer rows get the whole parent content as Data, not a single form item.
                itemFooterRow.Data = ParentContent;
                itemFooterRow.ParentContent = ParentContent;
                itemFooterRow.RowIndex = index++;
                itemFooterRow.Model = ((TableItemFooterRowViewModel)rowCol).Model;
                displayRows.Add(itemFooterRow);
            }
            // Blank rows carry no Data. They get only ParentContent and a RowIndex that continues
            // the running count.
            var emptyRows = EmptyRows.GetEnumerator();
            while (displayRows.Count < TableLayout.RowCount)
            {
                emptyRows.MoveNext();
                var emptyRow = emptyRows.Current;
                emptyRow.ParentContent = ParentContent;
                emptyRow.RowIndex = index++;
                displayRows.Add(emptyRow);
            }
            UpdateRows(displayRows);
        }

        /// <summary>
        /// Returns the rows themselves: form items whose ItemType is not the default value,
        /// followed by the item footer rows visible under the same filter as display mode. Union
        /// also removes equal duplicates. Returns null when the parent content is not a
        /// FormViewModel.
        /// </summary>
        private IEnumerable<object> GetUsedRowCount()
        {
            var dataEditor = ParentContent as FormViewModel;
            if (dataEditor == null)
                return null;

            var usedRows = dataEditor.FormItems.Where(r => r.ItemType != default(ItemType));
            var usedFooterRows = TableItemFooterRows.Where(r =>
            {
                var isNotCustom = ((FormViewModel)ParentContent).GensenZeigakuType.Value != GensenZeigakuType.None;
                var isConsumptionTaxVisible = ParentContent.IsConsumptionTaxVisible;
                var isTotalWithoutTaxVisible = ParentContent.IsTotalWithoutTaxVisible;
                switch (r.ItemFooterType)
                {
                    case ItemFooterType.Gensenzei:
                        return isNotCustom;
                    case ItemFooterType.ConsumptionTax:
                        return isConsumptionTaxVisible;
                    case ItemFooterType.TotalWithoutTax:
                        return isTotalWithoutTaxVisible;
                    default:
                        return true;
                }
            });
            return usedRows.Cast<object>().Union(usedFooterRows.Cast<object>());
        }

        /// <summary>
        /// For each control, a header or footer cell holding it gets a new blank label in place. An
        /// item template cell holding it is replaced by a new empty cell initialized from the old
        /// one. Afterwards RefreshLayout runs and LayoutUpdated is raised.
        /// </summary>
        private void DeleteControl(IEnumerable<IInputtable> controls)
        {
            if (controls == null)
                return;
            foreach (var item in controls)
            {
                FindControlFromCellsThenDelete(item, TableHeaderRow.TableCells, true);
                FindControlFromCellsThenDelete(item, TableFooterRow.TableCells, true);
                FindControlFromCellsThenDelete(item, TableItemRowLayout.TableCells, false);
            }
            UpdateLayout(true);
        }

        private void FindControlFromCellsThenDelete(IInputtable control, ObservableCollection<TableCellViewModel> cells, bool isCreateNewLabel)
        {
            // Only the first cell holding the control in each collection is handled.
            var cell = cells.Where(c => c.InputControl == control).FirstOrDefault();
            if (cell != null)
            {
                if (isCreateNewLabel)
                {
                    cell.SetNewLabel();
                    return;
                }
                // The replacement item cell is added at the end of the collection, so cell order
                // changes. This works because cells are matched by column index and section, not
                // by position.
                var newCell = new TableCellViewModel();
                InitializeRowChild(cell.Row, newCell);
                newCell.InitializeFrom(cell);
                cells.Remove(cell);
                cells.Add(newCell);
            }
        }
        #endregion
        #region ILayoutUpdateNotifier Members

        public event EventHandler LayoutUpdated;

        /// <summary>
        /// Raises LayoutUpdated with empty event args. It does nothing when there are no
        /// subscribers.
        /// </summary>
        protected void OnLayoutUpdated()
        {
            if (LayoutUpdated == null)
                return;
            LayoutUpdated(this, EventArgs.Empty);
        }

        /// <summary>
        /// Tableにレイアウトの更新を通知します。
        /// </summary>
        public void UpdateLayout()
        {
            // Notifies listeners without RefreshLayout. SyncItemRowCount uses this after changing
            // another table's RowCount.
            UpdateLayout(false);
        }

        /// <summary>
        /// Passing true runs RefreshLayout first, so collections and Width match TableLayout before
        /// listeners are notified.
        /// </summary>
        public void UpdateLayout(bool isAlsoRefreshLayout)
        {
            if (isAlsoRefreshLayout)
                RefreshLayout();
            OnLayoutUpdated();
        }

        /// <summary>
        /// Sends ColumnExpandEventArgs so listeners can tell a column insertion (IsExpand true)
        /// from other updates. Unlike the overloads above, it never falls back to empty event args.
        /// </summary>
        public void UpdateLayout(bool isAlsoRefreshLayout, bool isExpand)
        {
            if (isAlsoRefreshLayout)
                RefreshLayout();
            if (LayoutUpdated == null)
                return;
            LayoutUpdated(this, new ColumnExpandEventArgs { IsExpand = isExpand });
        }
        #endregion

        #region for Table Synchronization

        /// <summary>
        /// Copies this table's RowCount to every other table among the current page's controls.
        /// Tables that already match are skipped, and each changed table notifies its listeners
        /// without a refresh.
        /// </summary>
        internal void SyncItemRowCount()
        {
            var mainContent = ParentContent;
            if (mainContent == null)
                return;
            var tables = mainContent.CurrentPage.Controls.OfType<TableViewModel>();
            foreach (var table in tables)
            {
                if (this == table)
                    continue;
                if (table.TableLayout.RowCount != TableLayout.RowCount)
                {
                    table.TableLayout.RowCount = TableLayout.RowCount;
                    table.UpdateLayout();
                }
            }
        }

        /// <summary>
        /// Copies ItemFooterRowCount to every other table among the parent content's child
        /// controls, not only the current page. Each of those tables runs RefreshLayout so its
        /// footer rows are added or trimmed, then Text and ItemFooterType are copied row by row.
        /// </summary>
        internal void SyncItemFooterRow()
        {
            var mainContent = ParentContent;
            if (mainContent == null)
                return;

            var tables = mainContent.GetChildControls().OfType<TableViewModel>();
            foreach (var table in tables)
            {
                if (this == table)
                    continue;
                table.TableLayout.ItemFooterRowCount = this.TableLayout.ItemFooterRowCount;
                table.UpdateLayout(true);
                // The loop stops at this table's row count. After RefreshLayout each target table
                // has ItemFooterRowCount rows, so the same index is valid on both sides.
                for (int i = 0; i < TableLayout.ItemFooterRowCount; i++)
                {
                    if (i >= TableItemFooterRows.Count)
                        break;
                    var target = table.TableItemFooterRows[i];
                    var source = TableItemFooterRows[i];
                    target.Text = source.Text;
                    target.ItemFooterType = source.ItemFooterType;
                }
            }
        }

        /// <summary>
        /// 主に伝票設定の場合についての同期処理で使います
        /// </summary>
        internal void SyncToOtherTableInTheSamePage()
        {
            // Finds the first other table, looking first among the current page's controls and
            // then among all child controls. That table then pushes its row count and item footer
            // rows to every table but itself, this one included, and the method returns after the
            // first match.
            var mainContent = ParentContent;
            //パーツタブ上：ページのタブ上で起きた
            if (mainContent != null)
            {
                //伝票設定：ページが複数あるシチュのため
                var tables = mainContent.CurrentPage.Controls.OfType<TableViewModel>();
                foreach (var table in tables)
                {
                    if (this != table)
                    {
                        //行数
                        table.SyncItemRowCount();

                        //明細フッターリストの数
                        table.SyncItemFooterRow();

                        return;
                    }
                }
            }

            //テーブルタブ上
            if (mainContent != null)
            {
                var tables = mainContent.GetChildControls().OfType<TableViewModel>();
                foreach (var table in tables)
                {
                    if (this != table)
                    {
                        //行数
                        table.SyncItemRowCount();

                        //明細フッターリストの数
                        table.SyncItemFooterRow();

                        return;
                    }
                }
            }
        }

        /// <summary>
        /// Applies a row layout's height and section count to the item template and every item
        /// footer row. Nothing changes when the layout belongs to the header or footer row. Footer
        /// rows created by RefreshLayout share the template's layout object, so for them this
        /// simply repeats the template assignment.
        /// </summary>
        internal void SyncItemRowAndItemFooterRowHeightBy(TableRowLayoutArgsViewModel row)
        {
            if (TableFooterRow.TableRowLayout == row || TableHeaderRow.TableRowLayout == row)
                return;

            TableItemRowLayout.TableRowLayout.RowHeight = row.RowHeight;
            TableItemRowLayout.TableRowLayout.SectionCount = row.SectionCount;
            foreach (var itemRow in TableItemFooterRows)
            {
                itemRow.TableRowLayout.RowHeight = row.RowHeight;
                itemRow.TableRowLayout.SectionCount = row.SectionCount;
            }
        }

        /// <summary>
        /// Returns false when any table among the parent content's child controls already has item
        /// footer rows equal to its RowCount minus one. For example, RowCount 20 allows at most 19
        /// footer rows, so at least one item row remains. ParentContent must be set.
        /// </summary>
        public bool CanAddItemFooter()
        {
            var maincontent = ParentContent;
            foreach (var item in maincontent.GetChildControls().OfType<TableViewModel>())
            {
                if (item.TableItemFooterRows.Count == item.TableLayout.RowCount - 1)
                    return false;
            }
            return true;
        }
        #endregion
    }
}
