/*
 * Holds the width of one table column and reports width changes to listeners. Its handler field is
 * excluded from serialization, its add and remove accessors combine and remove delegates on that
 * field, and OnPropertyChanged raises the event only when a handler is attached.
 */
namespace Obtato.Seikyu.Model
{
    using System;
    using System.Collections.Generic;
    using System.ComponentModel;

    /// <summary>
    /// 列情報
    /// </summary>
    [Serializable]
    public class TableColumnInfo : ITableColumnInfo, ITableComponent
        , INotifyPropertyChanged
    {
        /// <summary>
        /// 列の横幅
        /// </summary>
        private double _ColumnWidth;
        /// <summary>
        /// プロパティが変更された時のイベント
        /// </summary>
        [NonSerialized]
        private PropertyChangedEventHandler _propertyChanged;

        /// <summary>
        /// プロパティが変更された時のイベントを取得、設定する
        /// </summary>
        public event PropertyChangedEventHandler PropertyChanged
        {
            add
            {
                this._propertyChanged = (PropertyChangedEventHandler)Delegate.Combine(this._propertyChanged, value);
            }
            remove
            {
                // Removing a handler that was never added leaves the list unchanged, because
                // Delegate.Remove ignores a delegate it cannot find.
                this._propertyChanged = (PropertyChangedEventHandler)Delegate.Remove(this._propertyChanged, value);
            }
        }
        /// <summary>
        /// プロパティ名指定でプロパティが変更された場合のイベント
        /// </summary>
        /// <param name="propertyName">プロパティ名</param>
        protected void OnPropertyChanged(string propertyName)
        {
            var propertyChanged = this._propertyChanged;
            if (propertyChanged != null)
            {
                propertyChanged(this, new PropertyChangedEventArgs(propertyName));
            }
        }

        /// <summary>
        /// 列の横幅を取得、設定する
        /// </summary>
        public double ColumnWidth
        {
            get
            {
                return this._ColumnWidth;
            }
            set
            {
                // There is no validation, so 0 or negative widths are stored. A NaN width raises
                // ColumnWidth on every assignment because NaN never equals itself.
                if (this._ColumnWidth != value)
                {
                    this._ColumnWidth = value;
                    this.OnPropertyChanged("ColumnWidth");
                }
            }
        }
    }
}
