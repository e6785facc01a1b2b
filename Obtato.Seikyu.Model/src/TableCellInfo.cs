/*
 * Ties one text box control to a position in a table, given by a section index and a column index,
 * and raises change notifications for each. It carries its own notification plumbing: a handler
 * field excluded from serialization, add and remove accessors that combine delegates into it, and
 * OnPropertyChanged. Each setter calls OnPropertyChanged only when the value changes.
 */
namespace Obtato.Seikyu.Model
{
    using System;
    using System.Collections.Generic;
    using System.ComponentModel;

    /// <summary>
    /// 表のセル情報
    /// </summary>
    [Serializable]
    public class TableCellInfo : ITableComponent, INotifyPropertyChanged
    {
        /// <summary>
        /// 区分インデックス
        /// </summary>
        private int _SectionIndex;
        /// <summary>
        /// 列インデックス
        /// </summary>
        private int _ColumnIndex;
        /// <summary>
        /// コントロール
        /// </summary>
        private TextBoxBase _Control;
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
                // Combining onto a null field just stores the handler. Adding the same handler
                // twice makes it run twice per change.
                this._propertyChanged = (PropertyChangedEventHandler)Delegate.Combine(this._propertyChanged, value);
            }
            remove
            {
                // Removal takes out the last matching entry. Removing the final handler leaves
                // null, which OnPropertyChanged treats as no listeners.
                this._propertyChanged = (PropertyChangedEventHandler)Delegate.Remove(this._propertyChanged, value);
            }
        }
        /// <summary>
        /// プロパティ名指定でプロパティが変更された場合のイベント
        /// </summary>
        /// <param name="propertyName">プロパティ名</param>
        protected void OnPropertyChanged(string propertyName)
        {
            // The local copy keeps the null check and the call on one delegate, even if the field
            // changes in between.
            var propertyChanged = this._propertyChanged;
            if (propertyChanged != null)
            {
                propertyChanged(this, new PropertyChangedEventArgs(propertyName));
            }
        }

        /// <summary>
        /// 区分インデックスを取得、設定する
        /// </summary>
        public int SectionIndex
        {
            get
            {
                return this._SectionIndex;
            }
            set
            {
                // There is no range check, so negative indices or ones beyond the table are stored
                // as given. Both indices default to 0, so a new cell points at section 0, column
                // 0.
                if (this._SectionIndex != value)
                {
                    this._SectionIndex = value;
                    this.OnPropertyChanged("SectionIndex");
                }
            }
        }
        /// <summary>
        /// 列インデックスを取得、設定する
        /// </summary>
        public int ColumnIndex
        {
            get
            {
                return this._ColumnIndex;
            }
            set
            {
                if (this._ColumnIndex != value)
                {
                    this._ColumnIndex = value;
                    this.OnPropertyChanged("ColumnIndex");
                }
            }
        }

        /// <summary>
        /// コントロールを取得、設定する
        /// </summary>
        public TextBoxBase Control
        {
            get
            {
                return this._Control;
            }
            set
            {
                // The change is raised only when != reports a different control. Changes inside
                // the assigned control itself do not pass through this setter.
                if (this._Control != value)
                {
                    this._Control = value;
                    this.OnPropertyChanged("Control");
                }
            }
        }
    }
}
