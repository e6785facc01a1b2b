/*
 * Describes one drawn line by its type, its color and a flag for using a theme line, and reports a
 * change to any of them. It carries its own change notification: a handler field kept out of
 * serialization, explicit add and remove accessors that combine delegates into that field, and
 * OnPropertyChanged, which each setter calls only when the new value differs.
 */
namespace Obtato.Seikyu.Model
{
    using System;
    using System.Collections.Generic;
    using System.ComponentModel;

    /// <summary>
    /// 線情報
    /// </summary>
    [Serializable]
    public class Line : INotifyPropertyChanged
    {
        /// <summary>
        /// 線の種類
        /// </summary>
        private LineType _LineType;
        /// <summary>
        /// 線の色
        /// </summary>
        private ColorInfo _Color;
        /// <summary>
        /// 線テーマを使用するかどうか
        /// </summary>
        private bool _UseLineTheme;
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
                // Delegate.Combine returns the other operand when one is null, so the first
                // subscription simply stores the handler. Subscribing the same handler twice makes
                // it run twice.
                this._propertyChanged = (PropertyChangedEventHandler)Delegate.Combine(this._propertyChanged, value);
            }
            remove
            {
                // Delegate.Remove drops the last matching occurrence and yields null once no
                // handlers remain, which OnPropertyChanged checks for.
                this._propertyChanged = (PropertyChangedEventHandler)Delegate.Remove(this._propertyChanged, value);
            }
        }
        /// <summary>
        /// プロパティ名指定でプロパティが変更された場合のイベント
        /// </summary>
        /// <param name="propertyName">プロパティ名</param>
        protected void OnPropertyChanged(string propertyName)
        {
            // Reading the field into a local means a handler removed between the null check and
            // the call cannot leave a null delegate to invoke.
            var propertyChanged = this._propertyChanged;
            if (propertyChanged != null)
            {
                propertyChanged(this, new PropertyChangedEventArgs(propertyName));
            }
        }

        /// <summary>
        /// 線の種類を取得、設定する
        /// </summary>
        public LineType LineType
        {
            get
            {
                return this._LineType;
            }
            set
            {
                if (this._LineType != value)
                {
                    this._LineType = value;
                    this.OnPropertyChanged("LineType");
                }
            }
        }
        /// <summary>
        /// 線の色を取得、設定する
        /// </summary>
        public ColorInfo Color
        {
            get
            {
                return this._Color;
            }
            set
            {
                if (this._Color != value)
                {
                    this._Color = value;
                    this.OnPropertyChanged("Color");
                }
            }
        }
        /// <summary>
        /// 線テーマを使用するかどうかを取得、設定する
        /// </summary>
        public bool UseLineTheme
        {
            get
            {
                return this._UseLineTheme;
            }
            set
            {
                if (this._UseLineTheme != value)
                {
                    this._UseLineTheme = value;
                    this.OnPropertyChanged("UseLineTheme");
                }
            }
        }
    }
}
