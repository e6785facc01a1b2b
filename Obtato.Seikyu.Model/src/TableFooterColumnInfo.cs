/*
 * Holds a footer column's width and a flag for hiding the column, and reports changes to either.
 * It keeps its own handler field outside serialization and exposes add and remove accessors that
 * combine delegates into it. Notifications go out through OnPropertyChanged, which each setter
 * calls only when the value differs.
 */
namespace Obtato.Seikyu.Model
{
    using System;
    using System.Collections.Generic;
    using System.ComponentModel;

    /// <summary>
    /// フッタ列情報
    /// </summary>
    [Serializable]
    public class TableFooterColumnInfo : ITableColumnInfo, ITableComponent
        , INotifyPropertyChanged
    {
        /// <summary>
        /// 列の横幅
        /// </summary>
        private double _ColumnWidth;
        /// <summary>
        /// 列の源泉対象が空の場合に非表示にするかどうか
        /// </summary>
        private bool _ColumnHideIfGensenEmpty;
        #region INotifyPropertyChanged メンバー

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
                // Delegate.Combine with a null field stores the handler as is, and combining a
                // null handler changes nothing.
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
            // The field is copied first so that a handler removed between the check and the call
            // cannot leave it null.
            var propertyChanged = this._propertyChanged;
            if (propertyChanged != null)
            {
                propertyChanged(this, new PropertyChangedEventArgs(propertyName));
            }
        }
        #endregion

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
                // Width is stored unchecked, and setting ColumnHideIfGensenEmpty does not change
                // it.
                if (this._ColumnWidth != value)
                {
                    this._ColumnWidth = value;
                    this.OnPropertyChanged("ColumnWidth");
                }
            }
        }
        /// <summary>
        /// 列の源泉対象が空の場合に非表示にするかどうかを取得、設定する
        /// </summary>
        public bool ColumnHideIfGensenEmpty
        {
            get
            {
                return this._ColumnHideIfGensenEmpty;
            }
            set
            {
                // The flag defaults to false. Setting true and then true again raises
                // ColumnHideIfGensenEmpty once.
                if (this._ColumnHideIfGensenEmpty != value)
                {
                    this._ColumnHideIfGensenEmpty = value;
                    this.OnPropertyChanged("ColumnHideIfGensenEmpty");
                }
            }
        }
    }
}
