/*
 * Abstract base for every element that can sit in a layout's Controls list. It stores X and Y
 * position, a Z stacking value, and flags that limit output to certain forms or pages. Setters
 * raise PropertyChanged with the property name only when the value changes, using the same
 * non-serialized delegate pattern as LayoutBase. Subclasses such as ImagePanel add their own
 * properties and notify through the OnPropertyChanged method defined here.
 */
using System;
using System.ComponentModel;
using System.Windows;

namespace Obtato.Seikyu.Model
{
    /// <summary>
    /// レイアウト上のコントロールのベースクラス
    /// </summary>
    [Serializable]
    [System.Xml.Serialization.XmlInclude(typeof(TextBox))]
    [System.Xml.Serialization.XmlInclude(typeof(Label))]
    [System.Xml.Serialization.XmlInclude(typeof(CountingLabel))]
    [System.Xml.Serialization.XmlInclude(typeof(PageLabel))]
    [System.Xml.Serialization.XmlInclude(typeof(ItemBox))]
    [System.Xml.Serialization.XmlInclude(typeof(LeftAlignPanel))]
    [System.Xml.Serialization.XmlInclude(typeof(ImagePanel))]
    [System.Xml.Serialization.XmlInclude(typeof(SalesPersonSealLayout))]
    [System.Xml.Serialization.XmlInclude(typeof(RuledLine))]
    [System.Xml.Serialization.XmlInclude(typeof(Square))]
    [System.Xml.Serialization.XmlInclude(typeof(TablePanel))]
    public abstract class LayoutControlBase : INotifyPropertyChanged
    {
        #region プロパティ
        /// <summary>
        /// X 座標
        /// </summary>
        public double X
        {
            get
            {
                return _X;
            }
            set
            {
                if (_X != value)
                {
                    _X = value;

                    OnPropertyChanged("X");
                }
            }
        }
        private double _X;
        /// <summary> Y座標</summary>
        public double Y
        {
            get
            {
                return _Y;
            }
            set
            {
                if (_Y != value)
                {
                    _Y = value;

                    OnPropertyChanged("Y");
                }
            }
        }
        private double _Y;

        /// <summary> 重なり順に使用するオブジェクトの順序値を設定または取得 </summary>
        public int Z
        {
            // Z is an integer ordering value; equal Z values are allowed, and nothing here
            // renumbers other controls when one control's Z changes.
            get
            {
                return _Z;
            }
            set
            {
                if (_Z != value)
                {
                    _Z = value;

                    OnPropertyChanged("Z");
                }
            }
        }
        private int _Z;

        /// <summary>
        /// 請求書の時出力する
        /// </summary>
        public bool IsSupplyForm
        {
            get
            {
                return _IsSupplyForm;
            }
            set
            {
                if (_IsSupplyForm != value)
                {
                    _IsSupplyForm = value;

                    OnPropertyChanged("IsSupplyForm");
                }
            }
        }
        private bool _IsSupplyForm;

        /// <summary> 最終ページのみ表示する </summary>
        public bool ShowOnlyLastPage
        {
            get
            {
                return _ShowOnlyLastPage;
            }
            set
            {
                // ShowOnlyLastPage and ShowOnlyFirstPage are independent flags, and nothing here
                // prevents both from being true at once.
                if (_ShowOnlyLastPage != value)
                {
                    _ShowOnlyLastPage = value;
                    OnPropertyChanged("ShowOnlyLastPage");
                }
            }
        }
        private bool _ShowOnlyLastPage;

        /// <summary> 最初のページのみ表示する </summary>
        public bool ShowOnlyFirstPage
        {
            get
            {
                return _ShowOnlyFirstPage;
            }
            set
            {
                if (_ShowOnlyFirstPage != value)
                {
                    _ShowOnlyFirstPage = value;
                    OnPropertyChanged("ShowOnlyFirstPage");
                }
            }
        }
        private bool _ShowOnlyFirstPage;

        #endregion

        #region メソッド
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
        /// Marked NonSerialized so handlers are not carried through binary serialization; a
        /// deserialized control starts with no handlers attached.
        /// </summary>
        [field: global::System.NonSerialized]
        private global::System.ComponentModel.PropertyChangedEventHandler _propertyChanged;

        /// <summary>
        /// Derived controls call this from their setters; with no subscribers it does nothing.
        /// </summary>
        protected void OnPropertyChanged(string propertyName)
        {
            if (_propertyChanged != null)
            {
                _propertyChanged(this, new global::System.ComponentModel.PropertyChangedEventArgs(propertyName));
            }
        }
        #endregion
    }
}
