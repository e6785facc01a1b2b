/*
 * Holds the settings used for the pages after the first: whether they are enabled and which layout
 * controls they contain. It raises its own change notifications through a non-serialized handler
 * field, explicit add and remove accessors, and OnPropertyChanged. Both setters call
 * OnPropertyChanged only when the value actually changes.
 */
namespace Obtato.Seikyu.Model
{
    using System;
    using System.Collections.Generic;
    using System.Collections.ObjectModel;
    using System.ComponentModel;

    /// <summary>
    /// 残りのページに対する情報
    /// </summary>
    [Serializable]
    public class RestPage : INotifyPropertyChanged
    {
        /// <summary>
        /// 使用するかどうか
        /// </summary>
        private bool _IsEnable;
        /// <summary>
        /// コントロール一覧
        /// </summary>
        private ObservableCollection<LayoutControlBase> _Controls;
        /// <summary>
        /// プロパティが変更された時のイベント
        /// </summary>
        [NonSerialized]
        private PropertyChangedEventHandler _propertyChanged;

        /// <summary>
        /// コンストラクタ
        /// </summary>
        public RestPage()
        {
            // This runs the setter, but no handler can be attached yet, so nothing is raised.
            // Controls then starts as an empty, non-null collection.
            this.Controls = new ObservableCollection<LayoutControlBase>();
        }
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
                this._propertyChanged = (PropertyChangedEventHandler)Delegate.Remove(this._propertyChanged, value);
            }
        }
        /// <summary>
        /// プロパティ名指定でプロパティが変更された場合のイベント
        /// </summary>
        /// <param name="propertyName">プロパティ名</param>
        protected void OnPropertyChanged(string propertyName)
        {
            // Copying to a local lets the null check and the call use the same delegate.
            var propertyChanged = this._propertyChanged;
            if (propertyChanged != null)
            {
                propertyChanged(this, new PropertyChangedEventArgs(propertyName));
            }
        }

        /// <summary>
        /// 使用するかどうかを取得、設定する
        /// </summary>
        public bool IsEnable
        {
            get
            {
                return this._IsEnable;
            }
            set
            {
                // IsEnable defaults to false, so a new instance starts disabled.
                if (this._IsEnable != value)
                {
                    this._IsEnable = value;
                    this.OnPropertyChanged("IsEnable");
                }
            }
        }
        /// <summary>
        /// コントロール一覧を取得、設定する
        /// </summary>
        public ObservableCollection<LayoutControlBase> Controls
        {
            get
            {
                return this._Controls;
            }
            set
            {
                // This is a reference comparison. Adding items to the current collection does not
                // pass through here and raises only its CollectionChanged.
                if (this._Controls != value)
                {
                    this._Controls = value;
                    this.OnPropertyChanged("Controls");
                }
            }
        }
    }
}
