/*
 * Abstract base for a page layout. It holds the form type, an identifier, paper size and page
 * dimensions, a name, editing and visibility flags, an optional background image ID, three colour
 * themes and the observable list of controls placed on the page. Every setter stores the value and
 * calls OnPropertyChanged only if it differs from the current one, and OnPropertyChanged passes
 * the property name to the handlers subscribed through PropertyChanged. Derived classes set ID and
 * create Controls, since the protected constructor does neither.
 */
using System;

namespace Obtato.Seikyu.Model
{
    /// <summary>
    /// レイアウト情報の基になるクラス
    /// </summary>
    [global::System.Serializable]
    [global::System.Xml.Serialization.XmlInclude(typeof(SectionLayout))]
    [global::System.Xml.Serialization.XmlInclude(typeof(TileLayout))]
    public abstract class LayoutBase : global::System.ComponentModel.INotifyPropertyChanged
    {
        #region プロパティ
        /// <summary> 帳票書式 </summary>
        public FormType FormType
        {
            get
            {
                return _FormType;
            }
            set
            {
                if (_FormType != value)
                {
                    _FormType = value;

                    OnPropertyChanged("FormType");
                }
            }
        }
        private FormType _FormType;

        /// <summary> ID </summary>
        public global::System.Guid ID
        {
            get
            {
                return _ID;
            }
            set
            {
                if (_ID != value)
                {
                    _ID = value;

                    OnPropertyChanged("ID");
                }
            }
        }
        private global::System.Guid _ID;

        /// <summary> 用紙サイズ </summary>
        public PageSize PageSize
        {
            get
            {
                return _PageSize;
            }
            set
            {
                // PageSize is stored separately from PageHeight and PageWidth; nothing here keeps
                // them in step, so changing one raises only its own notification.
                if (_PageSize != value)
                {
                    _PageSize = value;

                    OnPropertyChanged("PageSize");
                }
            }
        }
        private PageSize _PageSize;

        /// <summary> 帳票高さ[mm] </summary>
        public double PageHeight
        {
            get
            {
                return _PageHeight;
            }
            set
            {
                if (_PageHeight != value)
                {
                    _PageHeight = value;

                    OnPropertyChanged("PageHeight");
                }
            }
        }
        private double _PageHeight;

        /// <summary> 帳票幅[mm] </summary>
        public double PageWidth
        {
            get
            {
                return _PageWidth;
            }
            set
            {
                if (_PageWidth != value)
                {
                    _PageWidth = value;

                    OnPropertyChanged("PageWidth");
                }
            }
        }
        private double _PageWidth;

        /// <summary> レイアウトの名称 </summary>
        public string LayoutName
        {
            get
            {
                return _LayoutName;
            }
            set
            {
                // String != compares contents, so assigning an equal but distinct string instance
                // raises nothing.
                if (_LayoutName != value)
                {
                    _LayoutName = value;

                    OnPropertyChanged("LayoutName");
                }
            }
        }
        /// <summary>
        /// The name starts as an empty string rather than null, so a new layout's name can be used
        /// without a null check until someone assigns null.
        /// </summary>
        private string _LayoutName = string.Empty;
        
        /// <summary>
        /// レイアウトを変更できるか
        /// </summary>
        public bool CanChange
        {
            get
            {
                return _CanChange;
            }
            set
            {
                if (_CanChange != value)
                {
                    _CanChange = value;

                    OnPropertyChanged("CanChange");
                }
            }
        }
        private bool _CanChange;

        /// <summary>
        /// レイアウト専用の背景画像ID
        /// </summary>
        public global::System.Nullable<Guid> ImageID
        {
            get
            {
                return _ImageID;
            }
            // ImageID is nullable: null leaves no image ID recorded, and assigning null over null
            // raises nothing.
            set
            {
                if (_ImageID != value)
                {
                    _ImageID = value;

                    OnPropertyChanged("ImageID");
                }
            }
        }
        private global::System.Nullable<Guid> _ImageID;

        /// <summary>
        /// 線のカラーを定義
        /// </summary>
        public ColorInfo LineTheme
        {
            get
            {
                return _LineTheme;
            }
            // ColorInfo is compared with !=, which compares references unless that type overloads
            // the operator; in that case a different object with the same colours still notifies.
            set
            {
                if (_LineTheme != value)
                {
                    _LineTheme = value;

                    OnPropertyChanged("LineTheme");
                }
            }
        }
        private ColorInfo _LineTheme;

        /// <summary> 背景のカラーを定義 </summary>
        public ColorInfo BackgroundTheme
        {
            get
            {
                return _BackgroundTheme;
            }
            set
            {
                if (_BackgroundTheme != value)
                {
                    _BackgroundTheme = value;

                    OnPropertyChanged("BackgroundTheme");
                }
            }
        }
        private ColorInfo _BackgroundTheme;

        /// <summary> 文字のカラーを定義 </summary>
        public ColorInfo FontTheme
        {
            get
            {
                return _FontTheme;
            }
            set
            {
                if (_FontTheme != value)
                {
                    _FontTheme = value;

                    OnPropertyChanged("FontTheme");
                }
            }
        }
        private ColorInfo _FontTheme;

        /// <summary> 帳票上のコントロール一覧 </summary>
        public global::System.Collections.ObjectModel.ObservableCollection<Obtato.Seikyu.Model.LayoutControlBase> Controls
        {
            get
            {
                return _Controls;
            }
            set
            {
                // Replacing the list raises Controls, while adding or removing controls raises
                // only the collection's own CollectionChanged and not PropertyChanged here.
                if (_Controls != value)
                {
                    _Controls = value;

                    OnPropertyChanged("Controls");
                }
            }
        }
        private global::System.Collections.ObjectModel.ObservableCollection<Obtato.Seikyu.Model.LayoutControlBase> _Controls;

        /// <summary> よく使うレイアウト適用かどうか </summary>
        public bool UsuallyUse
        {
            get
            {
                return _UsuallyUse;
            }
            set
            {
                if (_UsuallyUse != value)
                {
                    _UsuallyUse = value;

                    OnPropertyChanged("UsuallyUse");
                }
            }
        }
        private bool _UsuallyUse;

        /// <summary>
        /// 表示・非表示切替
        /// </summary>
        public bool Visibility
        {
            get
            {
                return _Visibility;
            }
            set
            {
                if (_Visibility != value)
                {
                    _Visibility = value;

                    OnPropertyChanged("Visibility");
                }
            }
        }
        private bool _Visibility;

        /// <summary>
        /// 更新日付
        /// </summary>
        public DateTime LayoutModifiedDate
        {
            get
            {
                return _LayoutModifiedDate;
            }
            set
            {
                // No setter in this class updates LayoutModifiedDate; it changes only when
                // assigned directly.
                if (_LayoutModifiedDate != value)
                {
                    _LayoutModifiedDate = value;

                    OnPropertyChanged("LayoutModifiedDate");
                }
            }
        }
        private DateTime _LayoutModifiedDate;

        /// <summary>
        /// 削除したかどうか
        /// </summary>
        public bool Deleted
        {
            get
            {
                return _Deleted;
            }
            set
            {
                // Deleted is a plain flag; setting it removes the layout from nothing in this
                // class.
                if (_Deleted != value)
                {
                    _Deleted = value;

                    OnPropertyChanged("Deleted");
                }
            }
        }
        private bool _Deleted;

        #endregion

        #region メソッド
        /// <summary>
        /// Explicit add and remove accessors route subscriptions to the private delegate field
        /// below, so the attribute on that field can keep handlers out of serialization.
        /// </summary>
        public event global::System.ComponentModel.PropertyChangedEventHandler PropertyChanged
        {
            add
            {
                _propertyChanged += value;
            }
            remove
            {
                _propertyChanged -= value;
            }
        }

        /// <summary>
        /// NonSerialized keeps subscribed handlers out of binary serialization, so after
        /// deserialization the field is null until something subscribes again.
        /// </summary>
        [field: global::System.NonSerialized]
        private global::System.ComponentModel.PropertyChangedEventHandler _propertyChanged;

        /// <summary>
        /// With no subscribers the delegate is null and the call does nothing. Otherwise every
        /// handler receives this layout as sender together with the given name, for example
        /// "PageWidth".
        /// </summary>
        protected void OnPropertyChanged(string propertyName)
        {
            if (_propertyChanged != null)
            {
                _propertyChanged(this, new global::System.ComponentModel.PropertyChangedEventArgs(propertyName));
            }
        }
        #endregion

        /// <summary>
        /// Protected and empty: ID keeps its default and Controls stays null until a derived
        /// constructor, such as TileLayout's, sets them.
        /// </summary>
        protected LayoutBase() { }

    }
}
