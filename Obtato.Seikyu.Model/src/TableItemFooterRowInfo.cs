/*
 * Describes a footer row shown per item in a table: a section count, a descriptive text, a row
 * height, its cells and a footer type. The constructor creates an empty Cells collection, and Text
 * starts as an empty string rather than null. Each setter stores a new value only when it differs
 * from the current one, then raises a notification through OnPropertyChanged. That notification is
 * backed by a handler field kept out of serialization and managed by explicit add and remove
 * accessors.
 */
namespace Obtato.Seikyu.Model
{
    using System;
    using System.Collections.Generic;
    using System.Collections.ObjectModel;
    using System.ComponentModel;

    /// <summary>
    /// 明細フッタ行情報
    /// </summary>
    [Serializable]
    public class TableItemFooterRowInfo : ITableRowInfo, ITableComponent
        , INotifyPropertyChanged
    {
        /// <summary>
        /// 区分数
        /// </summary>
        private int _SectionCount;
        /// <summary>
        /// 説明
        /// </summary>
        private string _Text = string.Empty;
        /// <summary>
        /// 行の高さ
        /// </summary>
        private double _RowHeight;
        /// <summary>
        /// セル情報一覧
        /// </summary>
        private ObservableCollection<TableCellInfo> _Cells;
        /// <summary>
        /// 項目一行分のフッタの種類
        /// </summary>
        private ItemFooterType _ItemFooterType;
        /// <summary>
        /// プロパティが変更された時のイベント
        /// </summary>
        [NonSerialized]
        private PropertyChangedEventHandler _propertyChanged;

        /// <summary>
        /// 明細フッタ行情報クラスのインスタンスを初期化する
        /// </summary>
        public TableItemFooterRowInfo()
        {
            // This goes through the setter, but no handler is attached yet, so nothing is raised.
            // Cells is non-null from here on unless null is assigned later.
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
                // Delegate.Combine appends the handler to the existing invocation list, so a
                // handler added twice is called twice.
                this._propertyChanged = (PropertyChangedEventHandler)Delegate.Combine(this._propertyChanged, value);
            }
            remove
            {
                // Delegate.Remove takes out the last matching entry and yields null when the list
                // becomes empty.
                this._propertyChanged = (PropertyChangedEventHandler)Delegate.Remove(this._propertyChanged, value);
            }
        }
        /// <summary>
        /// プロパティ名指定でプロパティが変更された場合のイベント
        /// </summary>
        /// <param name="propertyName">プロパティ名</param>
        protected void OnPropertyChanged(string propertyName)
        {
            // Taking a local copy keeps the check and the call on the same delegate.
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
                // SectionCount does not resize Cells; both are stored as given.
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
                // Row height is stored without a range check. NaN raises RowHeight on each
                // assignment because it never equals itself.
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
                // Replacing the list raises Cells. Changes to items inside the current list go out
                // through its CollectionChanged instead.
                if (this._Cells != value)
                {
                    this._Cells = value;
                    this.OnPropertyChanged("Cells");
                }
            }
        }
        /// <summary>
        /// 説明を取得、設定する
        /// </summary>
        public string Text
        {
            get
            {
                return this._Text;
            }
            set
            {
                // String != compares contents, so an equal text raises nothing. Null differs from
                // the initial empty string, so it is stored and raised.
                if (this._Text != value)
                {
                    this._Text = value;
                    this.OnPropertyChanged("Text");
                }
            }
        }
        /// <summary>
        /// 項目一行分のフッタの種類を取得、設定する
        /// </summary>
        public ItemFooterType ItemFooterType
        {
            get
            {
                return this._ItemFooterType;
            }
            set
            {
                // Enum values compare by their underlying number, and any number is stored,
                // whether or not it names a member.
                if (this._ItemFooterType != value)
                {
                    this._ItemFooterType = value;
                    this.OnPropertyChanged("ItemFooterType");
                }
            }
        }
    }
}
