/*
 * Describes the detail row of a table: section count, row height, the cell list, and background
 * settings including an optional stripe color. Each property stores its value only when it differs
 * from the current one, then calls OnPropertyChanged. That method raises PropertyChanged through a
 * handler field excluded from serialization and managed by explicit add and remove accessors. The
 * constructor creates an empty Cells collection; all other fields start at their defaults, so the
 * stripe and theme flags start false.
 */
namespace Obtato.Seikyu.Model
{
    using System;
    using System.Collections.Generic;
    using System.Collections.ObjectModel;
    using System.ComponentModel;

    /// <summary>
    /// 明細行情報
    /// </summary>
    [Serializable]
    public class TableItemRowInfo : ITableRowInfo, ITableComponent
        , INotifyPropertyChanged, IBackgroundEditable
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
        /// 背景色
        /// </summary>
        private ColorInfo _Background;
        /// <summary>
        /// テーマの背景色を使用するかどうか
        /// </summary>
        private bool _UseBackgroundTheme;
        /// <summary>
        /// 縞々を出して見やすくするかどうか
        /// </summary>
        private bool _UseStripe;
        /// <summary>
        /// 縞々を出して見やすくするときの背景色
        /// </summary>
        private ColorInfo _StripeBackground;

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
                // Delegate.Combine returns the handler alone when the field is null, and otherwise
                // a new list with it appended. A duplicate handler runs once per subscription.
                this._propertyChanged = (PropertyChangedEventHandler)Delegate.Combine(this._propertyChanged, value);
            }
            remove
            {
                // Removing a handler that was never added leaves the list as it was. Removing the
                // last one sets the field to null.
                this._propertyChanged = (PropertyChangedEventHandler)Delegate.Remove(this._propertyChanged, value);
            }
        }
        /// <summary>
        /// プロパティ名指定でプロパティが変更された場合のイベント
        /// </summary>
        /// <param name="propertyName">プロパティ名</param>
        protected void OnPropertyChanged(string propertyName)
        {
            // The local copy makes the null check and the call use one delegate, so a handler
            // removed in between cannot cause a null call.
            var propertyChanged = this._propertyChanged;
            if (propertyChanged != null)
            {
                propertyChanged(this, new PropertyChangedEventArgs(propertyName));
            }
        }

        #endregion

        /// <summary>
        /// 明細行情報クラスのインスタンスを初期化する
        /// </summary>
        public TableItemRowInfo()
        {
            // Assigning through the setter during construction raises nothing, because no handler
            // can be attached before the constructor returns.
            this.Cells = new ObservableCollection<TableCellInfo>();
        }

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
                // SectionCount is stored without validation, and the number of cells is not
                // adjusted to match it.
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
                // No minimum height is enforced, so zero, negative and NaN values are stored. NaN
                // raises RowHeight on every assignment because it never equals itself.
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
                // The comparison is by reference. Swapping the list raises Cells, while item
                // changes raise the collection's CollectionChanged.
                if (this._Cells != value)
                {
                    this._Cells = value;
                    this.OnPropertyChanged("Cells");
                }
            }
        }
        /// <summary>
        /// 背景色を取得、設定する
        /// </summary>
        public ColorInfo Background
        {
            get
            {
                return this._Background;
            }
            set
            {
                // The change is raised only when ColorInfo's != reports a difference, so the
                // outcome for two equal-looking colors depends on ColorInfo.
                if (this._Background != value)
                {
                    this._Background = value;
                    this.OnPropertyChanged("Background");
                }
            }
        }
        /// <summary>
        /// テーマの背景色を使用するかどうかを取得、設定する
        /// </summary>
        public bool UseBackgroundTheme
        {
            get
            {
                return this._UseBackgroundTheme;
            }
            set
            {
                // Changing the theme flag does not alter Background; both values are stored side
                // by side.
                if (this._UseBackgroundTheme != value)
                {
                    this._UseBackgroundTheme = value;
                    this.OnPropertyChanged("UseBackgroundTheme");
                }
            }
        }
        /// <summary>
        /// 縞々を出して見やすくするかどうかを取得、設定する
        /// </summary>
        public bool UseStripe
        {
            get
            {
                return this._UseStripe;
            }
            set
            {
                // Turning stripes on or off leaves StripeBackground as it was, so the stripe color
                // survives toggling.
                if (this._UseStripe != value)
                {
                    this._UseStripe = value;
                    this.OnPropertyChanged("UseStripe");
                }
            }
        }
        /// <summary>
        /// 縞々を出して見やすくするときの背景色を取得、設定する
        /// </summary>
        public ColorInfo StripeBackground
        {
            get
            {
                return this._StripeBackground;
            }
            set
            {
                // StripeBackground is stored independently of Background, and setting one never
                // changes the other.
                if (this._StripeBackground != value)
                {
                    this._StripeBackground = value;
                    this.OnPropertyChanged("StripeBackground");
                }
            }
        }
    }
}
