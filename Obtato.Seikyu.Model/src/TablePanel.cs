/*
 * Describes a table placed on a form layout: its size, the lines at its corners, edges, header,
 * item rows and footer, the item row count, column definitions, the header, item, footer and
 * item-footer row definitions, and the footer flags. Every setter compares with the stored value
 * and, only on a real change, stores it and raises the change through the inherited
 * OnPropertyChanged. Only Columns and FooterColumns are created by the constructor; every other
 * reference-type property, including ItemFooterRows, starts null until a caller sets it. Changes
 * made inside a collection raise that collection's CollectionChanged, not a PropertyChanged from
 * this class.
 */
using System;
using Obtato.Seikyu.Model;
using System.Collections.ObjectModel;

namespace Obtato.Seikyu.Model
{
    /// <summary>
    /// レイアウトテーブルパネルクラス
    /// </summary>
    [Serializable]
    public class TablePanel : LayoutControlBase, ISizeEditable, IWideEditable, System.ComponentModel.INotifyPropertyChanged, IRoundCornerEditable, ITableRuledLine
    {
        /// <summary>
        /// テーブルパネル
        /// </summary>
        public TablePanel()
        {
            // Creating the collections here lets callers add columns right away without a null
            // check; replacing one later through its setter swaps in a whole new instance.
            Columns = new ObservableCollection<TableColumnInfo>();
            // ItemFooterRows is not created here, so code that adds item footer rows to a new
            // panel must first assign a collection.
            FooterColumns = new ObservableCollection<TableFooterColumnInfo>();
        }

        /// <summary>
        /// 高さ(mm)
        /// </summary>
        private double _Height;
        /// <summary>
        /// 高さ(mm)
        /// </summary>
        public double Height
        {
            get { return _Height; }
            set
            {
                // Doubles compare exactly: NaN never equals itself, so assigning NaN again raises
                // a notification each time, and 0.1 + 0.2 differs from 0.3 in its last bits, so it
                // counts as a change.
                if (this._Height != value)
                {
                    this._Height = value;
                    // The field is written before notifying, so a handler that reads Height back
                    // sees the new value.
                    this.OnPropertyChanged("Height");
                }
            }
        }

        /// <summary>
        /// 幅(mm)
        /// </summary>
        private double _Width;
        /// <summary>
        /// 幅(mm)
        /// </summary>
        public double Width
        {
            get { return _Width; }
            set
            {
                // No minimum is enforced, so zero or negative widths are stored as given.
                if (this._Width != value)
                {
                    this._Width = value;
                    this.OnPropertyChanged("Width");
                }
            }
        }

        #region Lines
        /// <summary>
        /// 左上線
        /// </summary>
        private Line _LeftTopArcLine;
        /// <summary>
        /// 左上線
        /// </summary>
        public Line LeftTopArcLine
        {
            get { return _LeftTopArcLine; }
            set
            {
                // Corner lines start null, and assigning null to a still-unset line is no change
                // and raises nothing.
                if (this._LeftTopArcLine != value)
                {
                    this._LeftTopArcLine = value;
                    this.OnPropertyChanged("LeftTopArcLine");
                }
            }
        }

        /// <summary>
        /// 右上線
        /// </summary>
        private Line _RightTopArcLine;
        /// <summary>
        /// 右上線
        /// </summary>
        public Line RightTopArcLine
        {
            get { return _RightTopArcLine; }
            set
            {
                // Each corner has its own Line; setting one corner does not affect the others or
                // the straight edge lines.
                if (this._RightTopArcLine != value)
                {
                    this._RightTopArcLine = value;
                    this.OnPropertyChanged("RightTopArcLine");
                }
            }
        }

        /// <summary>
        /// 左下線
        /// </summary>
        private Line _LeftBottomArcLine;
        /// <summary>
        /// 左下線
        /// </summary>
        public Line LeftBottomArcLine
        {
            get { return _LeftBottomArcLine; }
            set
            {
                if (this._LeftBottomArcLine != value)
                {
                    this._LeftBottomArcLine = value;
                    this.OnPropertyChanged("LeftBottomArcLine");
                }
            }
        }

        /// <summary>
        /// 右下線
        /// </summary>
        private Line _RightBottomArcLine;
        /// <summary>
        /// 右下線
        /// </summary>
        public Line RightBottomArcLine
        {
            get { return _RightBottomArcLine; }
            set
            {
                if (this._RightBottomArcLine != value)
                {
                    this._RightBottomArcLine = value;
                    this.OnPropertyChanged("RightBottomArcLine");
                }
            }
        }

        /// <summary>
        ///  ヘッダ上部罫線
        /// </summary>
        private Line _HeaderTopLine;
        /// <summary>
        ///  ヘッダ上部罫線
        /// </summary>
        public Line HeaderTopLine
        {
            get { return _HeaderTopLine; }
            set
            {
                // The header, item and footer lines are separate properties; setting HeaderTopLine
                // does not copy it to the others or to the edge lines.
                if (this._HeaderTopLine != value)
                {
                    this._HeaderTopLine = value;
                    this.OnPropertyChanged("HeaderTopLine");
                }
            }
        }

        /// <summary>
        /// ヘッダ下部罫線
        /// </summary>
        private Line _HeaderBottomLine;
        /// <summary>
        /// ヘッダ下部罫線
        /// </summary>
        public Line HeaderBottomLine
        {
            get { return _HeaderBottomLine; }
            set
            {
                if (this._HeaderBottomLine != value)
                {
                    this._HeaderBottomLine = value;
                    this.OnPropertyChanged("HeaderBottomLine");
                }
            }
        }

        /// <summary>
        /// 項目行下部罫線
        /// </summary>
        private Line _ItemHorizontalLine;
        /// <summary>
        /// 項目行下部罫線
        /// </summary>
        public Line ItemHorizontalLine
        {
            get { return _ItemHorizontalLine; }
            set
            {
                // One Line here serves the item rows as a whole; this class holds no per-row line.
                if (this._ItemHorizontalLine != value)
                {
                    this._ItemHorizontalLine = value;
                    this.OnPropertyChanged("ItemHorizontalLine");
                }
            }
        }

        /// <summary>
        /// 集計行上部罫線
        /// </summary>
        private Line _FooterTopLine;
        /// <summary>
        /// 集計行上部罫線
        /// </summary>
        public Line FooterTopLine
        {
            get { return _FooterTopLine; }
            set
            {
                // Footer lines are kept even while HasFooter is false; this class does not clear
                // them when the footer is switched off.
                if (this._FooterTopLine != value)
                {
                    this._FooterTopLine = value;
                    this.OnPropertyChanged("FooterTopLine");
                }
            }
        }

        /// <summary>
        /// 集計行下部罫線
        /// </summary>
        private Line _FooterBottomLine;
        /// <summary>
        /// 集計行下部罫線
        /// </summary>
        public Line FooterBottomLine
        {
            get { return _FooterBottomLine; }
            set
            {
                if (this._FooterBottomLine != value)
                {
                    this._FooterBottomLine = value;
                    this.OnPropertyChanged("FooterBottomLine");
                }
            }
        }

        /// <summary>
        /// 左端線
        /// </summary>
        private Line _LeftLine;
        /// <summary>
        /// 左端線
        /// </summary>
        public Line LeftLine
        {
            get { return _LeftLine; }
            set
            {
                if (this._LeftLine != value)
                {
                    this._LeftLine = value;
                    this.OnPropertyChanged("LeftLine");
                }
            }
        }

        /// <summary>
        /// 縦罫線
        /// </summary>
        private Line _VerticalLine;
        /// <summary>
        /// 縦罫線
        /// </summary>
        public Line VerticalLine
        {
            get { return _VerticalLine; }
            set
            {
                // One VerticalLine is held for the inner vertical lines, while LeftLine and
                // RightLine cover the outer edges separately.
                if (this._VerticalLine != value)
                {
                    this._VerticalLine = value;
                    this.OnPropertyChanged("VerticalLine");
                }
            }
        }

        /// <summary>
        /// 右端線
        /// </summary>
        private Line _RightLine;
        /// <summary>
        /// 右端線
        /// </summary>
        public Line RightLine
        {
            get { return _RightLine; }
            set
            {
                // RightLine starts null like every line here, so a table with no lines set has all
                // twelve line properties null.
                if (this._RightLine != value)
                {
                    this._RightLine = value;
                    this.OnPropertyChanged("RightLine");
                }
            }
        }
        #endregion

        /// <summary>
        /// 明細行数
        /// </summary>
        private int _ItemCount;
        /// <summary>
        /// 明細行数
        /// </summary>
        public int ItemCount
        {
            get { return _ItemCount; }
            set
            {
                // ItemCount is not tied to ItemRow or to the number of columns and has no range
                // check, so 0 or a negative count is stored as given.
                if (_ItemCount != value)
                {
                    _ItemCount = value;
                    OnPropertyChanged("ItemCount");
                }
            }
        }

        /// <summary>
        /// 列
        /// </summary>
        private ObservableCollection<TableColumnInfo> _Columns;
        /// <summary>
        /// 列
        /// </summary>
        public ObservableCollection<TableColumnInfo> Columns
        {
            get { return _Columns; }
            set
            {
                // A notification is raised only when a different collection instance is assigned.
                // Setting the same instance back after editing its items raises nothing, so item
                // edits rely on CollectionChanged.
                if (this._Columns != value)
                {
                    this._Columns = value;
                    this.OnPropertyChanged("Columns");
                }
            }
        }

        /// <summary>
        /// 集計列
        /// </summary>
        private ObservableCollection<TableFooterColumnInfo> _FooterColumns;
        /// <summary>
        /// 集計列
        /// </summary>
        public ObservableCollection<TableFooterColumnInfo> FooterColumns
        {
            get { return _FooterColumns; }
            set
            {
                // Assigning null is accepted and leaves FooterColumns null, undoing the
                // constructor's empty collection.
                if (this._FooterColumns != value)
                {
                    this._FooterColumns = value;
                    this.OnPropertyChanged("FooterColumns");
                }
            }
        }

        /// <summary>
        /// ヘッダ行
        /// </summary>
        private TableHeaderFooterRowInfo _HeaderRow;
        /// <summary>
        /// ヘッダ行
        /// </summary>
        public TableHeaderFooterRowInfo HeaderRow
        {
            get { return _HeaderRow; }
            set
            {
                // HeaderRow and FooterRow start null. Assigning the same TableHeaderFooterRowInfo
                // instance to both makes them share it, so an edit through one shows through the
                // other.
                if (this._HeaderRow != value)
                {
                    this._HeaderRow = value;
                    this.OnPropertyChanged("HeaderRow");
                }
            }
        }

        /// <summary>
        /// 集計行
        /// </summary>
        private TableHeaderFooterRowInfo _FooterRow;
        /// <summary>
        /// 集計行
        /// </summary>
        public TableHeaderFooterRowInfo FooterRow
        {
            get { return _FooterRow; }
            set
            {
                // FooterRow can be set while HasFooter is false and is kept as is.
                if (this._FooterRow != value)
                {
                    this._FooterRow = value;
                    this.OnPropertyChanged("FooterRow");
                }
            }
        }

        /// <summary>
        /// 明細集計行
        /// </summary>
        private ObservableCollection<TableItemFooterRowInfo> _ItemFooterRows;
        /// <summary>
        /// 明細集計行
        /// </summary>
        public ObservableCollection<TableItemFooterRowInfo> ItemFooterRows
        {
            get { return _ItemFooterRows; }
            set
            {
                // Starts null, unlike Columns and FooterColumns.
                if (this._ItemFooterRows != value)
                {
                    this._ItemFooterRows = value;
                    this.OnPropertyChanged("ItemFooterRows");
                }
            }
        }

        /// <summary>
        /// 明細行
        /// </summary>
        private TableItemRowInfo _ItemRow;
        /// <summary>
        /// 明細行
        /// </summary>
        public TableItemRowInfo ItemRow
        {
            get { return _ItemRow; }
            set
            {
                // ItemRow holds one row definition, not a list of rows; the count lives separately
                // in ItemCount.
                if (this._ItemRow != value)
                {
                    this._ItemRow = value;
                    this.OnPropertyChanged("ItemRow");
                }
            }
        }

        /// <summary>
        /// 集計行可否
        /// </summary>
        private bool _HasFooter;
        /// <summary>
        /// 集計行可否
        /// </summary>
        public bool HasFooter
        {
            get { return _HasFooter; }
            set
            {
                // HasFooter only stores the choice; it does not create, clear or check FooterRow
                // or FooterColumns.
                if (_HasFooter != value)
                {
                    _HasFooter = value;
                    OnPropertyChanged("HasFooter");
                }
            }
        }

        /// <summary>
        /// 軽減対応行可否
        /// </summary>
        private bool _HasReduceFooter;
        /// <summary>
        /// 軽減対応行可否
        /// </summary>
        public bool HasReduceFooter
        {
            get { return _HasReduceFooter; }
            set
            {
                // HasReduceFooter is independent of HasFooter, so setting it true does not turn
                // HasFooter on.
                if (_HasReduceFooter != value)
                {
                    _HasReduceFooter = value;
                    OnPropertyChanged("HasReduceFooter");
                }
            }
        }

    }
}
