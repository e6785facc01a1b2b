/*
 * Holds one table row in the form editor and keeps it in step with its cells. Initialize sets
 * default styling and a one-section layout, while Load rebuilds the layout and one cell view model
 * per stored cell. Save writes the layout back and rebuilds the model's cell list from each cell's
 * own Save. Most style setters and both theme flags copy the new value down to every cell in
 * TableCells, except while IsLoading is true. OnTableChanged picks IsUseTableRowPanel from the
 * parent table, and OnParentContentChanged hands ParentContent to each cell.
 */
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Windows.Controls;
using System.Windows.Media;
using Obtato.Elvevio.Domain.Model;
using Obtato.Elvevio.Presentation.Helpers;
using Obtato.Elvevio.Presentation.UIComponents.UndoEx2;
using Obtato.Elvevio.Presentation.ViewModels.FormEdit.Helpers;

namespace Obtato.Elvevio.Presentation.ViewModels.FormEdit.Common.UIComponents
{
    /// <summary>
    /// テーブルの行クラス
    /// </summary>
    public class TableRowViewModel : TableContentViewModel, ITableRowLayout, IBackground, ITextStyle
    {
        /// <summary>
        /// ロードしているかどうか
        /// </summary>
        private bool _isLoading;

        #region プロパティ

        /// <summary>
        /// ロードしているかどうか
        /// </summary>
        public bool IsLoading
        {
            get { return _isLoading; }
            set
            {
                // Notifies only on a real change, so assigning the same value twice raises one
                // notification at most.
                if (_isLoading != value)
                {
                    _isLoading = value;
                    NotifyPropertyChanged(_isLoadingChangeArgs);
                }
            }
        }

        /// <summary>
        /// テーブルセル配列
        /// </summary>
        [Hierarchy(StatusType = TargetType.Advance)]
        public ObservableCollection<TableCellViewModel> TableCells
        {
            get { return _tableCells; }
        }
        /// <summary>
        /// The collection instance never changes. Load adds to it, and the propagation handlers,
        /// Save and OnParentContentChanged iterate over it.
        /// </summary>
        private readonly ObservableCollection<TableCellViewModel> _tableCells = new ObservableCollection<TableCellViewModel>();

        /// <summary>
        /// 行レイアウト
        /// </summary>
        [Hierarchy(StatusType = TargetType.Advance)]
        public TableRowLayoutArgsViewModel TableRowLayout
        {
            get { return _tableRowLayout; }
            set
            {
                if (_tableRowLayout != value)
                {
                    _tableRowLayout = value;
                    // Cells already created keep the layout object they were given in
                    // InitializeChild, so replacing this property does not reach them.
                    NotifyPropertyChanged(_tableRowLayouttChangeArgs);
                }
            }
        }
        private TableRowLayoutArgsViewModel _tableRowLayout;

        /// <summary>
        /// テーブル行配置を使用するかどうか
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
        /// Driven by OnTableChanged: false when the parent table is a supply form, true otherwise.
        /// </summary>
        private bool _isUseTableRowPanel;

        /// <summary>
        /// 背景を使用するか
        /// </summary>
        public bool IsUseBackground
        {
            get { return _isUseBackground; }
            set
            {
                if (_isUseBackground != value)
                {
                    _isUseBackground = value;
                    NotifyPropertyChanged(_isUseBackgroundChangeArgs);
                }
            }
        }
        /// <summary>
        /// Starts as true. Unlike the style properties below, changing it does not reach the cells.
        /// </summary>
        private bool _isUseBackground = true;

        /// <summary>
        /// 背景
        /// </summary>
        [Hierarchy(StatusType = TargetType.Stop)]
        public virtual Brush Background
        {
            get { return _background; }
            set
            {
                if (_background != value)
                {
                    // The handler runs before the field is stored, so inside it the property still
                    // returns the old value. That is why the new value is passed in as an
                    // argument.
                    OnBackgroundChanging(_background, value);
                    _background = value;
                    NotifyPropertyChanged(_backgroundChangeArgs);
                }
            }
        }
        private Brush _background;

        /// <summary>
        /// 文字スタイルを使うかどうか
        /// </summary>
        [Hierarchy(StatusType = TargetType.Stop)]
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
        /// Starts as true and, like IsUseBackground, is kept only on the row.
        /// </summary>
        private bool _isUseTextStyle = true;

        /// <summary>
        /// フォント群
        /// </summary>
        [Hierarchy(StatusType = TargetType.Stop)]
        public FontFamily FontFamily
        {
            get { return _fontFamily; }
            set
            {
                if (_fontFamily != value)
                {
                    // Same pattern for each style property from here down: push to every cell,
                    // then store, then notify. For example, with three cells, setting FontFamily
                    // sets all three cells' FontFamily before the row's own field changes.
                    OnFontFamilyChanging(_fontFamily, value);
                    _fontFamily = value;
                    NotifyPropertyChanged(_fontFamilyChangeArgs);
                }
            }
        }
        private FontFamily _fontFamily;

        /// <summary>
        /// フォントサイズ
        /// </summary>
        [Hierarchy(StatusType = TargetType.Stop)]
        public double FontSize
        {
            get { return _fontSize; }
            set
            {
                if (_fontSize != value)
                {
                    // Because of the equality check, setting FontSize to 12 when it is already 12
                    // neither propagates nor notifies.
                    OnFontSizeChanging(_fontSize, value);
                    _fontSize = value;
                    NotifyPropertyChanged(_fontSizeChangeArgs);
                }
            }
        }
        private double _fontSize;

        /// <summary>
        /// 太字
        /// </summary>
        [Hierarchy(StatusType = TargetType.Stop)]
        public bool IsBold
        {
            get { return _isBold; }
            set
            {
                if (_isBold != value)
                {
                    // With IsLoading false and two cells, setting IsBold to true sets both cells'
                    // IsBold to true. Setting true again does nothing.
                    OnIsBoldChanging(_isBold, value);
                    _isBold = value;
                    NotifyPropertyChanged(_isBoldChangeArgs);
                }
            }
        }
        private bool _isBold;

        /// <summary>
        /// 斜体
        /// </summary>
        [Hierarchy(StatusType = TargetType.Stop)]
        public bool IsItalic
        {
            get { return _isItalic; }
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
        private bool _isItalic;

        /// <summary>
        /// アンダーライン
        /// </summary>
        [Hierarchy(StatusType = TargetType.Stop)]
        public bool IsUnderline
        {
            get { return _isUnderline; }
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
        private bool _isUnderline;

        /// <summary>
        /// 垂直方向
        /// </summary>
        [Hierarchy(StatusType = TargetType.Stop)]
        public VerticalAlignment VerticalAlignment
        {
            get { return _verticalAlignment; }
            set
            {
                if (_verticalAlignment != value)
                {
                    // VerticalAlignment is a value type, so the != above compares enum values and
                    // the cells are updated only on a real change.
                    OnVerticalAlignmentChanging(_verticalAlignment, value);
                    _verticalAlignment = value;
                    NotifyPropertyChanged(_verticalAlignmentChangeArgs);
                }
            }
        }
        private VerticalAlignment _verticalAlignment;

        /// <summary>
        /// 水平方向
        /// </summary>
        [Hierarchy(StatusType = TargetType.Stop)]
        public HorizontalAlignment HorizontalAlignment
        {
            get { return _horizontalAlignment; }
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
        private HorizontalAlignment _horizontalAlignment;

        /// <summary>
        /// 前景色
        /// </summary>
        [Hierarchy(StatusType = TargetType.Stop)]
        public Brush Foreground
        {
            get { return _foreground; }
            set
            {
                if (_foreground != value)
                {
                    // Foreground is compared by reference, so assigning a different Brush object
                    // with the same colour still propagates and notifies.
                    OnForegroundChanging(_foreground, value);
                    _foreground = value;
                    NotifyPropertyChanged(_foregroundChangeArgs);
                }
            }
        }
        private Brush _foreground;

        /// <summary>
        /// 背景テーマを使用するかどうか
        /// </summary>
        public bool IsUseBackgroundTheme
        {
            get { return _isUseBackgroundTheme; }
            set
            {
                // There is no equality check here, so every assignment, even of the current value,
                // re-applies the flag to all cells and raises a notification.
                _isUseBackgroundTheme = value;
                // Runs after the field is stored, because the handler reads IsUseBackgroundTheme
                // rather than taking a parameter. Swapping these two lines would push the old
                // value to the cells.
                OnIsUseBackgroundThemeChanged();

                NotifyPropertyChanged(_isUseBackgroundThemeChangeArgs);
            }
        }
        private bool _isUseBackgroundTheme;


        /// <summary>
        /// 文字スタイルを使うかどうか
        /// </summary>
        public bool IsUseFontTheme
        {
            get { return _isUseFontTheme; }
            set
            {
                // Same order as IsUseBackgroundTheme: store first, because OnIsUseFontThemeChanged
                // reads the property to send the value down to the cells.
                _isUseFontTheme = value;
                OnIsUseFontThemeChanged();

                NotifyPropertyChanged(_isUseFontThemeChangeArgs);
            }
        }
        private bool _isUseFontTheme;
        #endregion

        /// <summary>
        /// 初期化
        /// </summary>
        public override void Initialize()
        {
            // IsLoading is raised first so the defaults set by InitializeFontAndAlignment are not
            // copied into cells that might already be in TableCells.
            IsLoading = true;
            InitializeFontAndAlignment();
            // A new row gets a single section. Save later reads this object, so Save needs
            // Initialize or a successful Load to have set TableRowLayout first.
            TableRowLayout = new TableRowLayoutArgsViewModel();
            TableRowLayout.SectionCount = 1;
            TableRowLayout.RowHeight = DoubleHelper.CmToPixcel(0.6);
            IsLoading = false;
        }

        /// <summary>
        /// 保存
        /// </summary>
        public override void Save()
        {
            // A row with no model gets a TableHeaderFooterRowInfo. It is assigned through the
            // backing field rather than the Model property, before base.Save runs.
            if (Model == null)
                _model = new TableHeaderFooterRowInfo();

            base.Save();
            // If the model is not an ITableRowInfo, only base.Save has any effect and no layout or
            // cell data is written.
            var model = Model as ITableRowInfo;
            if (model == null)
                return;

            // Reads TableRowLayout without a null check, so a row whose layout was never set fails
            // here.
            model.SectionCount = TableRowLayout.SectionCount;
            model.RowHeight = TableRowLayout.RowHeight;
            // A fresh collection replaces the old one, so cells removed from TableCells since the
            // last save do not stay in the model.
            model.Cells = new ObservableCollection<TableCellInfo>();
            foreach (var x in TableCells)
            {
                // Each cell saves before its Model is read on the next line, so whatever the
                // cell's Save writes into its model is in place when the model is added. Cells
                // keep the order they have in TableCells.
                x.Save();
                model.Cells.Add(x.Model as TableCellInfo);
            }
        }

        /// <summary>
        /// ロード
        /// </summary>
        protected override void Load()
        {
            // base.Load runs before IsLoading is raised, so anything it sets on this row is not
            // guarded by the flag.
            base.Load();
            IsLoading = true;
            InitializeFontAndAlignment();
            var model = Model as ITableRowInfo;
            // With no ITableRowInfo model the row keeps its default styling, TableRowLayout is
            // left as it was, and no cells are added. IsLoading still has to be reset before
            // returning, or every later style change would skip propagation.
            if (model == null)
            {
                IsLoading = false;
                return;
            }

            // The new layout is assigned before any cell is created because InitializeChild hands
            // the current TableRowLayout to each cell. Building cells first would give them the
            // previous layout.
            TableRowLayout = new TableRowLayoutArgsViewModel();
            TableRowLayout.SectionCount = model.SectionCount;
            TableRowLayout.RowHeight = model.RowHeight;
            // Adds one cell view model per stored cell, in stored order. The existing contents of
            // TableCells are not cleared first.
            foreach (var cell in model.Cells)
            {
                TableCellViewModel tableCell;
                if (cell.Control != null)
                {
                    // A cell with a control gets a cell view model type chosen from the control's
                    // LayoutControlType, and the control view model keeps the stored control as
                    // its Model.
                    var control = cell.Control.ToViewModel();
                    control.Model = cell.Control;
                    tableCell = control.LayoutControlType.ToCellViewModel();
                    InitializeChild(tableCell);
                    // The cast gives null when the control view model does not implement
                    // IInputtable, leaving the cell without an input control.
                    tableCell.InputControl = control as IInputtable;
                    // ParentContent is copied at load time. Later changes reach this control only
                    // through the cell, when OnParentContentChanged sets the cell's ParentContent.
                    control.ParentContent = ParentContent;
                }
                else
                {
                    tableCell = new TableCellViewModel();
                    InitializeChild(tableCell);
                }

                // The stored cell model is attached after InitializeChild, so the cell already has
                // its Row and layout when its Model is set.
                tableCell.Model = cell;
                TableCells.Add(tableCell);
            }
            // Reached only on the path that built cells. The early return above resets the flag on
            // its own.
            IsLoading = false;
        }

        /// <summary>
        /// テーブルが変更されたときの動き
        /// </summary>
        protected override void OnTableChanged()
        {
            // 書式変形式かどうかでテーブル行を使用するかは決める
            base.OnTableChanged();
            // Table is read without a null check, so this requires the parent table to be set when
            // the change is raised.
            if (Table.IsSupplyForm)
            {
                IsUseTableRowPanel = false;
                return;
            }
            IsUseTableRowPanel = true;
        }

        /// <summary>
        /// 背景が変わったときの動き
        /// </summary>
        /// <param name="oldValue">古い値</param>
        /// <param name="newValue">新しい値</param>
        protected virtual void OnBackgroundChanging(Brush oldValue, Brush newValue)
        {
            // Skips propagation during Initialize and Load. In that window the row's own value
            // changes but the cells keep what they had.
            if (IsLoading)
                return;

            // Every cell gets the same Brush instance that is about to be stored on the row.
            foreach (var x in TableCells)
            {
                x.Background = newValue;
            }
        }

        /// <summary>
        /// 背景テーマを使用するかどか変更されたときの動き
        /// </summary>
        protected virtual void OnIsUseBackgroundThemeChanged()
        {
            if (IsLoading)
                return;

            foreach (var x in TableCells)
            {
                // Reads the property, which already holds the new value because the setter stores
                // it before calling this handler.
                x.IsUseBackgroundTheme = IsUseBackgroundTheme;
            }
        }

        /// <summary>
        /// フォント群が変わったときの動き
        /// </summary>
        /// <param name="oldValue">古い値</param>
        /// <param name="newValue">新しい値</param>
        protected virtual void OnFontFamilyChanging(FontFamily oldValue, FontFamily newValue)
        {
            if (IsLoading)
                return;

            foreach (var x in TableCells)
            {
                // Row-level font changes override any per-cell font. There is no check of a cell's
                // current value first.
                x.FontFamily = newValue;
            }
        }

        /// <summary>
        /// フォントサイズが変わったときの動き
        /// </summary>
        /// <param name="oldValue">古い値</param>
        /// <param name="newValue">新しい値</param>
        protected virtual void OnFontSizeChanging(double oldValue, double newValue)
        {
            if (IsLoading)
                return;

            foreach (var x in TableCells)
            {
                // The value is passed through as is. No range check is done here or in the
                // FontSize setter.
                x.FontSize = newValue;
            }
        }

        /// <summary>
        /// 太字化が変わったときの動き
        /// </summary>
        /// <param name="oldValue">古い値</param>
        /// <param name="newValue">新しい値</param>
        protected virtual void OnIsBoldChanging(bool oldValue, bool newValue)
        {
            if (IsLoading)
                return;

            foreach (var x in TableCells)
            {
                x.IsBold = newValue;
            }
        }

        /// <summary>
        /// 斜体が変わったときの動き
        /// </summary>
        /// <param name="oldValue">古い値</param>
        /// <param name="newValue">新しい値</param>
        protected virtual void OnIsItalicChanging(bool oldValue, bool newValue)
        {
            if (IsLoading)
                return;

            foreach (var x in TableCells)
            {
                x.IsItalic = newValue;
            }
        }

        /// <summary>
        /// アンダーラインが変わったときの動き
        /// </summary>
        /// <param name="oldValue">古い値</param>
        /// <param name="newValue">新しい値</param>
        protected virtual void OnIsUnderlineChanging(bool oldValue, bool newValue)
        {
            if (IsLoading)
                return;

            foreach (var x in TableCells)
            {
                x.IsUnderline = newValue;
            }
        }

        /// <summary>
        /// 垂直アライメントが変わったときの動き
        /// </summary>
        /// <param name="oldValue">古い値</param>
        /// <param name="newValue">新しい値</param>
        protected virtual void OnVerticalAlignmentChanging(VerticalAlignment oldValue, VerticalAlignment newValue)
        {
            if (IsLoading)
                return;

            foreach (var x in TableCells)
            {
                // Cells receive the row's vertical alignment only when it actually changes,
                // because the setter's equality check comes first.
                x.VerticalAlignment = newValue;
            }
        }

        /// <summary>
        /// 水平アライメントが変わったときの動き
        /// </summary>
        /// <param name="oldValue">古い値</param>
        /// <param name="newValue">新しい値</param>
        protected virtual void OnHorizontalAlignmentChanging(HorizontalAlignment oldValue, HorizontalAlignment newValue)
        {
            if (IsLoading)
                return;

            foreach (var x in TableCells)
            {
                x.HorizontalAlignment = newValue;
            }
        }

        /// <summary>
        /// 前景色が変わったときの動き
        /// </summary>
        /// <param name="oldValue">古い値</param>
        /// <param name="newValue">新しい値</param>
        protected virtual void OnForegroundChanging(Brush oldValue, Brush newValue)
        {
            if (IsLoading)
                return;

            foreach (var x in TableCells)
            {
                // Like the other style handlers, this gives the same Brush object to each cell.
                x.Foreground = newValue;
            }
        }

        /// <summary>
        /// 文字スタイルを使用するかどうか変更されたときの動き
        /// </summary>
        protected virtual void OnIsUseFontThemeChanged()
        {
            if (IsLoading)
                return;

            foreach (var x in TableCells)
            {
                // Same pattern as OnIsUseBackgroundThemeChanged: the cells take the row's
                // already-stored IsUseFontTheme, unless IsLoading is set.
                x.IsUseFontTheme = IsUseFontTheme;
            }
        }

        /// <summary>
        /// 子の初期化
        /// </summary>
        /// <param name="child">初期化される子</param>
        protected override void InitializeChild(FormEditChildViewModel child)
        {
            // The base setup runs first, then table cells get extra links. Other child types get
            // only the base setup.
            base.InitializeChild(child);

            var tableCell = child as TableCellViewModel;
            if (tableCell != null)
            {
                // Gives the cell a back-reference to this row, and the same TableRowLayout object
                // the row holds at this moment, so layout edits made through either side are seen
                // by both.
                tableCell.Row = this;
                tableCell.TableRowLayout = TableRowLayout;
            }
        }

        /// <summary>
        /// ParentContentが設定されたときの動き
        /// </summary>
        protected override void OnParentContentChanged()
        {
            base.OnParentContentChanged();
            foreach (var cell in TableCells)
            {
                // Runs after the base handler, so every cell takes this row's ParentContent as it
                // stands after the change.
                cell.ParentContent = ParentContent;
            }
        }

        /// <summary>
        /// フォントとアライメントの初期化
        /// </summary>
        private void InitializeFontAndAlignment()
        {
            // Every call goes through the style setters. With IsLoading false, these defaults
            // would be copied into all existing cells. Both callers raise IsLoading first.
            FontFamily = new FontFamily("MS Mincho");
            // Font size defaults to 12, left and centre alignment, and a black foreground. The
            // background is not reset here.
            FontSize = 12;
            HorizontalAlignment = HorizontalAlignment.Left;
            VerticalAlignment = VerticalAlignment.Center;
            Foreground = Brushes.Black;
        }

        #region ChangeArgsの生成

        /// <summary>
        /// Notification arguments are built once per class and reused on every property change
        /// instead of being created on each call.
        /// </summary>
        private static PropertyChangedEventArgs _isLoadingChangeArgs = ObservableHelper.CreateArgs<TableRowViewModel>(x => x.IsLoading);
        private static PropertyChangedEventArgs _tableRowLayouttChangeArgs = ObservableHelper.CreateArgs<TableRowViewModel>(x => x.TableRowLayout);
        private static PropertyChangedEventArgs _isUseTableRowPanelChangeArgs = ObservableHelper.CreateArgs<TableRowViewModel>(x => x.IsUseTableRowPanel);
        private static PropertyChangedEventArgs _isUseBackgroundChangeArgs = ObservableHelper.CreateArgs<TableRowViewModel>(x => x.IsUseBackground);
        private static PropertyChangedEventArgs _backgroundChangeArgs = ObservableHelper.CreateArgs<TableRowViewModel>(x => x.Background);
        private static PropertyChangedEventArgs _isUseTextStyleChangeArgs = ObservableHelper.CreateArgs<TableRowViewModel>(x => x.IsUseTextStyle);
        private static PropertyChangedEventArgs _fontFamilyChangeArgs = ObservableHelper.CreateArgs<TableRowViewModel>(x => x.FontFamily);
        private static PropertyChangedEventArgs _fontSizeChangeArgs = ObservableHelper.CreateArgs<TableRowViewModel>(x => x.FontSize);
        private static PropertyChangedEventArgs _isBoldChangeArgs = ObservableHelper.CreateArgs<TableRowViewModel>(x => x.IsBold);
        private static PropertyChangedEventArgs _isItalicChangeArgs = ObservableHelper.CreateArgs<TableRowViewModel>(x => x.IsItalic);
        private static PropertyChangedEventArgs _isUnderlineChangeArgs = ObservableHelper.CreateArgs<TableRowViewModel>(x => x.IsUnderline);
        private static PropertyChangedEventArgs _verticalAlignmentChangeArgs = ObservableHelper.CreateArgs<TableRowViewModel>(x => x.VerticalAlignment);
        private static PropertyChangedEventArgs _horizontalAlignmentChangeArgs = ObservableHelper.CreateArgs<TableRowViewModel>(x => x.HorizontalAlignment);
        private static PropertyChangedEventArgs _foregroundChangeArgs = ObservableHelper.CreateArgs<TableRowViewModel>(x => x.Foreground);
        /// <summary>
        /// Used only by the IsUseBackgroundTheme setter. It is built from a lambda over
        /// TableViewModel rather than TableRowViewModel.
        /// </summary>
        private static PropertyChangedEventArgs _isUseBackgroundThemeChangeArgs = ObservableHelper.CreateArgs<TableViewModel>(x => x.IsUseBackgroundTheme);
        private static PropertyChangedEventArgs _isUseFontThemeChangeArgs = ObservableHelper.CreateArgs<TableRowViewModel>(x => x.IsUseFontTheme);
        #endregion
    }
}
