/*
 * Describes a header or footer row of a table: a section count, a row height and the list of cell
 * settings. The constructor creates an empty Cells collection, so it is non-null from the start.
 * Every setter stores a value only when it differs, then raises a change notification through
 * OnPropertyChanged. That notification relies on a handler field excluded from serialization and
 * filled by the explicit add and remove accessors.
 */
namespace Obtato.Seikyu.Model
{
    using System;
    using System.Collections.Generic;
    using System.Collections.ObjectModel;
    using System.ComponentModel;

    /// <summary>
    /// ヘッダ及びフッタ行情報
    /// </summary>
    [Serializable]
    public class TableHeaderFooterRowInfo : ITableRowInfo, ITableComponent
        , INotifyPropertyChanged
    {
        /// <summary>
        /// 区分数
        /// </summary>
        private int _SectionCount;
        /// <summary>
        /// 行の高さ
        /// </summary>
        private double _RowHeight;
        /// <summary>
        /// セル情報一覧
        /// </summary>
        private ObservableCollection<TableCellInfo> _Cells;
        /// <summary>
        /// プロパティが変更された時のイベント
        /// </summary>
        [NonSerialized]
        private PropertyChangedEventHandler _propertyChanged;

        /// <summary>
        /// ヘッダ行情報クラスのインスタンスを初期化する
        /// </summary>
        public TableHeaderFooterRowInfo()
        {
            // This runs the setter while no handler can yet be attached, so no notification goes
            // out during construction.
            this.Cells = new ObservableCollection<TableCellInfo>();
        }

        #region INotifyPropertyChanged メンバー

        /// <summary>
        /// プロパティが変更された時のイベントを取得、設定する
        /// </summary>
        public event PropertyChangedEventHandler PropertyChanged
        {
            add
            {
                // Each add wraps the existing handlers and the new one into a combined delegate.
                // Duplicates are kept and each one runs.
                this._propertyChanged = (PropertyChangedEventHandler)Delegate.Combine(this._propertyChanged, value);
            }
            remove
            {
                this._propertyChanged = (PropertyChangedEventHandler)Delegate.Remove(this._propertyChanged, value);
            }
        }
        /// <summary>
        /// プロパティ名指定でプロパティが変更された場合のイベント
        /// </summary>
        /// <param name="propertyName">プロパティ名</param>
        protected void OnPropertyChanged(string propertyName)
        {
            // Copying to a local avoids a null call if the last handler is removed right after the
            // check.
            var propertyChanged = this._propertyChanged;
            if (propertyChanged != null)
            {
                propertyChanged(this, new PropertyChangedEventArgs(propertyName));
            }
        }

        #endregion

        /// <summary>
        /// 区分数を取得、設定する
        /// </summary>
        public int SectionCount
        {
            get
            {
                return this._SectionCount;
            }
            set
            {
                // SectionCount and Cells are stored independently; changing the count neither adds
                // nor removes cells.
                if (this._SectionCount != value)
                {
                    this._SectionCount = value;
                    this.OnPropertyChanged("SectionCount");
                }
            }
        }
        /// <summary>
        /// 行の高さを取得、設定する
        /// </summary>
        public double RowHeight
        {
            get
            {
                return this._RowHeight;
            }
            set
            {
                // No minimum height is enforced, so zero or negative values are stored.
                if (this._RowHeight != value)
                {
                    this._RowHeight = value;
                    this.OnPropertyChanged("RowHeight");
                }
            }
        }
        /// <summary>
        /// セル情報一覧を取得、設定する
        /// </summary>
        public ObservableCollection<TableCellInfo> Cells
        {
            get
            {
                return this._Cells;
            }
            set
            {
                // The comparison is by reference. Replacing the collection raises Cells, but
                // adding or removing cells raises only the collection's CollectionChanged.
                if (this._Cells != value)
                {
                    this._Cells = value;
                    this.OnPropertyChanged("Cells");
                }
            }
        }
    }
}
