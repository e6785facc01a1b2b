/*
 * Abstract base for text box controls on a form layout. It holds the box's size, its four edge and
 * four corner lines, background color and theme flag, font settings and color, vertical and
 * horizontal alignment, the BoxData it shows, and HideIfGensenEmpty. Each setter compares with the
 * stored value, stores only a real change, then raises it through the inherited OnPropertyChanged
 * with the property's name. Reference-type properties such as the lines, Background, Color and
 * Data start null until a subclass or caller fills them in.
 */
using System;
using System.Windows;
using System.Windows.Media;

namespace Obtato.Seikyu.Model
{
    /// <summary>
    /// テキストボックス
    /// </summary>
    [Serializable]
    public abstract class TextBoxBase : LayoutControlBase, ISizeEditable, IWideEditable, System.ComponentModel.INotifyPropertyChanged, IRoundCornerEditable, IRuledLineEditable, IBackgroundEditable, IFontEditable
    {
        /// <summary>
        /// 高さ(mm)
        /// </summary>
        private double _Height;
        /// <summary>
        /// 高さ(mm)
        /// </summary>
        public double Height
        {
            get { return _Height; }
            set
            {
                // Doubles compare exactly: NaN never equals itself, so assigning NaN again raises
                // each time, and 10.0 against 10.000000001 counts as a change.
                if (this._Height != value)
                {
                    this._Height = value;
                    // Storing first means a handler that reads Height back gets the new value.
                    this.OnPropertyChanged("Height");
                }
            }
        }

        /// <summary>
        /// 幅(mm)
        /// </summary>
        private double _Width;
        /// <summary>
        /// 幅(mm)
        /// </summary>
        public double Width
        {
            get { return _Width; }
            set
            {
                // Zero and negative widths are accepted; there is no lower bound.
                if (this._Width != value)
                {
                    this._Width = value;
                    this.OnPropertyChanged("Width");
                }
            }
        }

        #region Lines
        /// <summary>
        /// 左上線
        /// </summary>
        private Line _LeftTopArcLine;
        /// <summary>
        /// 左上線
        /// </summary>
        public Line LeftTopArcLine
        {
            get { return _LeftTopArcLine; }
            set
            {
                // Corner lines start null, so setting null on an unset corner is not a change.
                if (this._LeftTopArcLine != value)
                {
                    this._LeftTopArcLine = value;
                    this.OnPropertyChanged("LeftTopArcLine");
                }
            }
        }

        /// <summary>
        /// 右上線
        /// </summary>
        private Line _RightTopArcLine;
        /// <summary>
        /// 右上線
        /// </summary>
        public Line RightTopArcLine
        {
            get { return _RightTopArcLine; }
            set
            {
                if (this._RightTopArcLine != value)
                {
                    this._RightTopArcLine = value;
                    this.OnPropertyChanged("RightTopArcLine");
                }
            }
        }

        /// <summary>
        /// 左下線
        /// </summary>
        private Line _LeftBottomArcLine;
        /// <summary>
        /// 左下線
        /// </summary>
        public Line LeftBottomArcLine
        {
            get { return _LeftBottomArcLine; }
            set
            {
                if (this._LeftBottomArcLine != value)
                {
                    this._LeftBottomArcLine = value;
                    this.OnPropertyChanged("LeftBottomArcLine");
                }
            }
        }

        /// <summary>
        /// 右下線
        /// </summary>
        private Line _RightBottomArcLine;
        /// <summary>
        /// 右下線
        /// </summary>
        public Line RightBottomArcLine
        {
            get { return _RightBottomArcLine; }
            set
            {
                if (this._RightBottomArcLine != value)
                {
                    this._RightBottomArcLine = value;
                    this.OnPropertyChanged("RightBottomArcLine");
                }
            }
        }

        /// <summary>
        /// 上罫線
        /// </summary>
        private Line _TopLine;
        /// <summary>
        /// 上罫線
        /// </summary>
        public Line TopLine
        {
            get { return _TopLine; }
            set
            {
                // The four edge lines are independent of the four corner lines; setting TopLine
                // leaves both top corners untouched.
                if (this._TopLine != value)
                {
                    this._TopLine = value;
                    this.OnPropertyChanged("TopLine");
                }
            }
        }

        /// <summary>
        /// 下罫線
        /// </summary>
        private Line _BottomLine;
        /// <summary>
        /// 下罫線
        /// </summary>
        public Line BottomLine
        {
            get { return _BottomLine; }
            set
            {
                // BottomLine may be left null while TopLine is set; nothing requires the edges to
                // be set together.
                if (this._BottomLine != value)
                {
                    this._BottomLine = value;
                    this.OnPropertyChanged("BottomLine");
                }
            }
        }

        /// <summary>
        /// 左罫線
        /// </summary>
        private Line _LeftLine;
        /// <summary>
        /// 左罫線
        /// </summary>
        public Line LeftLine
        {
            get { return _LeftLine; }
            set
            {
                if (this._LeftLine != value)
                {
                    this._LeftLine = value;
                    this.OnPropertyChanged("LeftLine");
                }
            }
        }

        /// <summary>
        /// 右罫線
        /// </summary>
        private Line _RightLine;
        /// <summary>
        /// 右罫線
        /// </summary>
        public Line RightLine
        {
            get { return _RightLine; }
            set
            {
                if (this._RightLine != value)
                {
                    // With all eight line properties unset, every one reads null.
                    this._RightLine = value;
                    this.OnPropertyChanged("RightLine");
                }
            }
        }
        #endregion

        #region 背景
        /// <summary>
        /// 背景
        /// </summary>
        private ColorInfo _Background;
        /// <summary>
        /// 背景
        /// </summary>
        public ColorInfo Background
        {
            get { return _Background; }
            set
            {
                // Background and UseBackgroundTheme are stored separately. Turning the theme on
                // neither clears nor replaces Background, and this class does not decide which one
                // applies.
                if (this._Background != value)
                {
                    this._Background = value;
                    this.OnPropertyChanged("Background");
                }
            }
        }

        /// <summary>
        /// 背景テーマ使用可否
        /// </summary>
        private bool _UseBackgroundTheme;
        /// <summary>
        /// 背景テーマ使用可否
        /// </summary>
        public bool UseBackgroundTheme
        {
            get { return _UseBackgroundTheme; }
            set
            {
                // Starts false, so a new box has UseBackgroundTheme false and Background null.
                if (_UseBackgroundTheme != value)
                {
                    _UseBackgroundTheme = value;
                    OnPropertyChanged("UseBackgroundTheme");
                }
            }
        }


        #endregion

        #region フォント
        /// <summary>
        /// フォント名
        /// </summary>
        private string _FontName = string.Empty;
        /// <summary>
        /// フォント名
        /// </summary>
        public string FontName
        {
            get { return _FontName; }
            set
            {
                // A null font name replaces the initial empty string as a real change and is
                // stored as null.
                if (_FontName != value)
                {
                    _FontName = value;
                    OnPropertyChanged("FontName");
                }
            }
        }

        /// <summary>
        /// フォントサイズ
        /// </summary>
        private double _FontSize;
        /// <summary>
        /// フォントサイズ
        /// </summary> 
        public double FontSize
        {
            get { return _FontSize; }
            set
            {
                // FontSize starts at 0 and has no range check, so 0 or negative sizes are stored
                // as given.
                if (_FontSize != value)
                {
                    // Only "FontSize" is raised; Height and Width are not adjusted to fit the
                    // text.
                    _FontSize = value;
                    OnPropertyChanged("FontSize");
                }
            }
        }


        /// <summary>
        /// フォント太字可否
        /// </summary>
        private bool _IsBold;
        /// <summary>
        /// フォント太字可否
        /// </summary>
        public bool IsBold
        {
            get { return _IsBold; }
            set
            {
                // IsBold, IsItalic and IsUnderline are separate flags, and any combination can be
                // set.
                if (_IsBold != value)
                {
                    _IsBold = value;
                    OnPropertyChanged("IsBold");
                }
            }
        }

        /// <summary>
        /// フォントイタリック可否
        /// </summary>
        private bool _IsItalic;
        /// <summary>
        /// フォントイタリック可否
        /// </summary>
        public bool IsItalic
        {
            get { return _IsItalic; }
            set
            {
                // Starts false, as do IsBold and IsUnderline.
                if (_IsItalic != value)
                {
                    _IsItalic = value;
                    OnPropertyChanged("IsItalic");
                }
            }
        }

        /// <summary>
        /// フォント下線可否
        /// </summary>
        private bool _IsUnderline;
        /// <summary>
        /// フォント下線可否
        /// </summary>
        public bool IsUnderline
        {
            get { return _IsUnderline; }
            set
            {
                if (_IsUnderline != value)
                {
                    _IsUnderline = value;
                    OnPropertyChanged("IsUnderline");
                }
            }
        }

        /// <summary>
        /// 表示色
        /// </summary>
        private ColorInfo _Color;
        /// <summary>
        /// 表示色
        /// </summary>
        public ColorInfo Color
        {
            get { return _Color; }
            set
            {
                // Color and UseFontTheme are independent, in the same way as Background and
                // UseBackgroundTheme.
                if (this._Color != value)
                {
                    this._Color = value;
                    this.OnPropertyChanged("Color");
                }
            }
        }

        /// <summary>
        /// フォントテーマ使用可否
        /// </summary>
        private bool _UseFontTheme;
        /// <summary>
        /// フォントテーマ使用可否
        /// </summary>
        public bool UseFontTheme
        {
            get { return _UseFontTheme; }
            set
            {
                if (_UseFontTheme != value)
                {
                    // UseFontTheme only records the choice; FontName, FontSize and Color keep
                    // their values when it is turned on.
                    _UseFontTheme = value;
                    OnPropertyChanged("UseFontTheme");
                }
            }
        }
        #endregion

        #region 配置
        /// <summary>
        /// 縦位置
        /// </summary>
        private VerticalAlignment _VerticalAlignment;
        /// <summary>
        /// 縦位置
        /// </summary>
        public VerticalAlignment VerticalAlignment
        {
            get { return _VerticalAlignment; }
            set
            {
                // A new box starts at the enum's zero value, so assigning that value first raises
                // nothing.
                if (_VerticalAlignment != value)
                {
                    _VerticalAlignment = value;
                    OnPropertyChanged("VerticalAlignment");
                }
            }
        }


        /// <summary>
        /// 横位置
        /// </summary>
        private HorizontalAlignment _HorizontalAlignment;
        /// <summary>
        /// 横位置
        /// </summary>
        public HorizontalAlignment HorizontalAlignment
        {
            get { return _HorizontalAlignment; }
            set
            {
                // Likewise, HorizontalAlignment starts at its enum's zero value, and any other
                // alignment must be set explicitly.
                if (_HorizontalAlignment != value)
                {
                    _HorizontalAlignment = value;
                    OnPropertyChanged("HorizontalAlignment");
                }
            }
        }
        #endregion

        /// <summary>
        /// データ
        /// </summary>
        private BoxData _Data;
        /// <summary>
        /// データ
        /// </summary>
        public BoxData Data
        {
            get { return _Data; }
            set
            {
                // Data starts null in this class. Replacing it raises "Data", but edits inside the
                // existing BoxData raise nothing from this class.
                if (this._Data != value)
                {
                    // Replacing Data drops this object's reference to the old BoxData, and any
                    // handlers a caller attached to the old one stay on it.
                    this._Data = value;
                    this.OnPropertyChanged("Data");
                }
            }
        }

        /// <summary>
        /// 源泉が空の時非表示
        /// </summary>
        private bool _HideIfGensenEmpty;
        /// <summary>
        /// 源泉が空の時非表示
        /// </summary>
        public bool HideIfGensenEmpty
        {
            get { return _HideIfGensenEmpty; }
            set
            {
                // The flag is only stored; nothing in this class hides the box or looks at any
                // amount.
                if (_HideIfGensenEmpty != value)
                {
                    _HideIfGensenEmpty = value;
                    OnPropertyChanged("HideIfGensenEmpty");
                }
            }
        }
    }
}
