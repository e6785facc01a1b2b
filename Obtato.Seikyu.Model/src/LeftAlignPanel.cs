/*
 * Holds the editable settings of a panel that groups text box controls: its size, four border
 * lines, four rounded-corner lines, font options, background, alignment, a hide flag and the list
 * of child controls. Every property works the same way. The getter returns a private field. The
 * setter compares the new value with the stored one, stores it only when != reports a difference,
 * and then calls OnPropertyChanged, inherited from LayoutControlBase, with the property's name.
 * Assigning an equal value therefore raises nothing, and the only field the constructor fills is
 * Controls.
 */
namespace Obtato.Seikyu.Model
{
    using System;
    using System.Collections.ObjectModel;
    using System.ComponentModel;
    /// <summary>
    /// 左揃えパネル
    /// </summary>
    [Serializable]
    public class LeftAlignPanel : LayoutControlBase
        , ISizeEditable, IWideEditable, INotifyPropertyChanged
        , IRuledLineEditable, IRoundCornerEditable, IFontEditable, IBackgroundEditable
    {
        /// <summary>
        /// 高さ
        /// </summary>
        private double _Height;
        /// <summary>
        /// 横幅
        /// </summary>
        private double _Width;
        /// <summary>
        /// 上線情報
        /// </summary>
        private Line _TopLine;
        /// <summary>
        /// 下線情報
        /// </summary>
        private Line _BottomLine;
        /// <summary>
        /// 左線情報
        /// </summary>
        private Line _LeftLine;
        /// <summary>
        /// 右線情報
        /// </summary>
        private Line _RightLine;
        /// <summary>
        /// 左上角丸線情報
        /// </summary>
        private Line _LeftTopArcLine;
        /// <summary>
        /// 右上角丸線情報
        /// </summary>
        private Line _RightTopArcLine;
        /// <summary>
        /// 左下角丸線情報
        /// </summary>
        private Line _LeftBottomArcLine;
        /// <summary>
        /// 右下角丸線情報
        /// </summary>
        private Line _RightBottomArcLine;
        /// <summary>
        /// フォント名
        /// </summary>
        private string _FontName = string.Empty;
        /// <summary>
        /// フォントサイズ
        /// </summary>
        private double _FontSize;
        /// <summary>
        /// 太字を使用するかどうか
        /// </summary>
        private bool _IsBold;
        /// <summary>
        /// 斜体を使用するかどうか
        /// </summary>
        private bool _IsItalic;
        /// <summary>
        /// 下線を使用するかどうか
        /// </summary>
        private bool _IsUnderline;
        /// <summary>
        /// フォント色
        /// </summary>
        private ColorInfo _Color;
        /// <summary>
        /// フォントテーマを使用するかどうか
        /// </summary>
        private bool _UseFontTheme;
        /// <summary>
        /// 背景色
        /// </summary>
        private ColorInfo _Background;
        /// <summary>
        /// 背景テーマを使用するかどうか
        /// </summary>
        private bool _UseBackgroundTheme;
        /// <summary>
        /// 垂直方向の配置
        /// </summary>
        private VerticalAlignment _VerticalAlignment;
        /// <summary>
        /// 水平方向の配置
        /// </summary>
        private HorizontalAlignment _HorizontalAlignment;
        /// <summary>
        /// 源泉対象が空の場合に非表示にするかどうか
        /// </summary>
        private bool _HideIfGensenEmpty;
        /// <summary>
        /// コントロール一覧
        /// </summary>
        private ObservableCollection<FormTextBoxBase> _Controls;

        /// <summary>
        /// コンストラクタ
        /// </summary>
        public LeftAlignPanel()
        {
            // Assigning through the property rather than the field runs the setter: null differs
            // from the new collection, so OnPropertyChanged("Controls") is called once during
            // construction. Afterwards Controls stays non-null until someone assigns null, which
            // the setter accepts because it only compares references.
            this.Controls = new ObservableCollection<FormTextBoxBase>();
        }

        /// <summary>
        /// 高さを取得、設定する
        /// </summary>
        public double Height
        {
            get
            {
                return this._Height;
            }
            set
            {
                // This compares doubles, so assigning 10.0 and then 10.0 again raises Height once.
                // NaN never equals itself, so assigning NaN raises on every assignment. There is
                // no range check, and zero or negative heights are stored as given.
                if (this._Height != value)
                {
                    this._Height = value;
                    this.OnPropertyChanged("Height");
                }
            }
        }
        /// <summary>
        /// 横幅を取得、設定する
        /// </summary>
        public double Width
        {
            get
            {
                return this._Width;
            }
            set
            {
                // Width is stored unchanged, with no minimum and no tie to Height.
                if (this._Width != value)
                {
                    this._Width = value;
                    this.OnPropertyChanged("Width");
                }
            }
        }
        /// <summary>
        /// 上線情報を取得、設定する
        /// </summary>
        public Line TopLine
        {
            get
            {
                return this._TopLine;
            }
            set
            {
                // Line does not overload !=, so this is a reference check. Assigning a different
                // Line instance with identical settings still raises TopLine. Changing LineType or
                // Color on the stored instance raises only that Line's own PropertyChanged event,
                // not this one.
                if (this._TopLine != value)
                {
                    this._TopLine = value;
                    this.OnPropertyChanged("TopLine");
                }
            }
        }
        /// <summary>
        /// 下線情報を取得、設定する
        /// </summary>
        public Line BottomLine
        {
            get
            {
                return this._BottomLine;
            }
            set
            {
                // Null is accepted and stored, and every border line starts as null.
                if (this._BottomLine != value)
                {
                    this._BottomLine = value;
                    this.OnPropertyChanged("BottomLine");
                }
            }
        }
        /// <summary>
        /// 左線情報を取得、設定する
        /// </summary>
        public Line LeftLine
        {
            get
            {
                return this._LeftLine;
            }
            set
            {
                // The setter stores the reference and does not copy the Line. If one instance is
                // assigned to several sides, a later edit to that instance shows up on each of
                // those sides.
                if (this._LeftLine != value)
                {
                    this._LeftLine = value;
                    this.OnPropertyChanged("LeftLine");
                }
            }
        }
        /// <summary>
        /// 右線情報を取得、設定する
        /// </summary>
        public Line RightLine
        {
            get
            {
                return this._RightLine;
            }
            set
            {
                if (this._RightLine != value)
                {
                    this._RightLine = value;
                    this.OnPropertyChanged("RightLine");
                }
            }
        }
        /// <summary>
        /// 左上角丸線情報を取得、設定する
        /// </summary>
        public Line LeftTopArcLine
        {
            get
            {
                return this._LeftTopArcLine;
            }
            set
            {
                // Corner arc lines are separate fields from the straight borders. Setting TopLine
                // does not change LeftTopArcLine, so each corner is assigned on its own.
                if (this._LeftTopArcLine != value)
                {
                    this._LeftTopArcLine = value;
                    this.OnPropertyChanged("LeftTopArcLine");
                }
            }
        }
        /// <summary>
        /// 右上角丸線情報を取得、設定する
        /// </summary>
        public Line RightTopArcLine
        {
            get
            {
                return this._RightTopArcLine;
            }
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
        /// 左下角丸線情報を取得、設定する
        /// </summary>
        public Line LeftBottomArcLine
        {
            get
            {
                return this._LeftBottomArcLine;
            }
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
        /// 右下角丸線情報を取得、設定する
        /// </summary>
        public Line RightBottomArcLine
        {
            get
            {
                return this._RightBottomArcLine;
            }
            set
            {
                // A corner line that is never assigned stays null, since the constructor creates
                // only the Controls collection.
                if (this._RightBottomArcLine != value)
                {
                    this._RightBottomArcLine = value;
                    this.OnPropertyChanged("RightBottomArcLine");
                }
            }
        }
        /// <summary>
        /// フォント名を取得、設定する
        /// </summary>
        public string FontName
        {
            get
            {
                return this._FontName;
            }
            set
            {
                // String != compares contents, so assigning a new string with the same text raises
                // nothing. The field starts as string.Empty; assigning null counts as a change
                // from it and is stored and raised.
                if (this._FontName != value)
                {
                    this._FontName = value;
                    this.OnPropertyChanged("FontName");
                }
            }
        }
        /// <summary>
        /// フォントサイズを取得、設定する
        /// </summary>
        public double FontSize
        {
            get
            {
                return this._FontSize;
            }
            set
            {
                // No minimum is enforced; a size of 0 or below is stored as given.
                if (this._FontSize != value)
                {
                    this._FontSize = value;
                    this.OnPropertyChanged("FontSize");
                }
            }
        }
        /// <summary>
        /// 太字を使用するかどうかを取得、設定する
        /// </summary>
        public bool IsBold
        {
            get
            {
                return this._IsBold;
            }
            set
            {
                // Bold, italic and underline are independent flags, and setting one leaves the
                // others as they are.
                if (this._IsBold != value)
                {
                    this._IsBold = value;
                    this.OnPropertyChanged("IsBold");
                }
            }
        }
        /// <summary>
        /// 斜体を使用するかどうかを取得、設定する
        /// </summary>
        public bool IsItalic
        {
            get
            {
                return this._IsItalic;
            }
            set
            {
                if (this._IsItalic != value)
                {
                    this._IsItalic = value;
                    this.OnPropertyChanged("IsItalic");
                }
            }
        }
        /// <summary>
        /// 下線を使用するかどうかを取得、設定する
        /// </summary>
        public bool IsUnderline
        {
            get
            {
                return this._IsUnderline;
            }
            set
            {
                if (this._IsUnderline != value)
                {
                    this._IsUnderline = value;
                    this.OnPropertyChanged("IsUnderline");
                }
            }
        }
        /// <summary>
        /// フォント色を取得、設定する
        /// </summary>
        public ColorInfo Color
        {
            get
            {
                return this._Color;
            }
            set
            {
                // Whether two ColorInfo values count as different depends on how ColorInfo behaves
                // under !=. The change is raised only when that comparison reports a difference.
                if (this._Color != value)
                {
                    this._Color = value;
                    this.OnPropertyChanged("Color");
                }
            }
        }
        /// <summary>
        /// フォントテーマを使用するかどうかを取得、設定する
        /// </summary>
        public bool UseFontTheme
        {
            get
            {
                return this._UseFontTheme;
            }
            set
            {
                // The theme flag and Color are stored side by side. Changing the flag does not
                // clear or alter Color, so both values are kept.
                if (this._UseFontTheme != value)
                {
                    this._UseFontTheme = value;
                    this.OnPropertyChanged("UseFontTheme");
                }
            }
        }
        /// <summary>
        /// 垂直方向の配置を取得、設定する
        /// </summary>
        public VerticalAlignment VerticalAlignment
        {
            get
            {
                return this._VerticalAlignment;
            }
            set
            {
                // Enum values compare by their underlying number. Any value of the type is stored
                // without a check, including one outside its named members.
                if (this._VerticalAlignment != value)
                {
                    this._VerticalAlignment = value;
                    this.OnPropertyChanged("VerticalAlignment");
                }
            }
        }
        /// <summary>
        /// 水平方向の配置を取得、設定する
        /// </summary>
        public HorizontalAlignment HorizontalAlignment
        {
            get
            {
                return this._HorizontalAlignment;
            }
            set
            {
                if (this._HorizontalAlignment != value)
                {
                    this._HorizontalAlignment = value;
                    this.OnPropertyChanged("HorizontalAlignment");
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
                // Background and UseBackgroundTheme are kept independently, in the same way as the
                // font color and its theme flag.
                if (this._Background != value)
                {
                    this._Background = value;
                    this.OnPropertyChanged("Background");
                }
            }
        }
        /// <summary>
        /// 背景テーマを使用するかどうかを取得、設定する
        /// </summary>
        public bool UseBackgroundTheme
        {
            get
            {
                return this._UseBackgroundTheme;
            }
            set
            {
                if (this._UseBackgroundTheme != value)
                {
                    this._UseBackgroundTheme = value;
                    this.OnPropertyChanged("UseBackgroundTheme");
                }
            }
        }
        /// <summary>
        /// 源泉対象が空の場合に非表示にするかどうかを取得、設定する
        /// </summary>
        public bool HideIfGensenEmpty
        {
            get
            {
                return this._HideIfGensenEmpty;
            }
            set
            {
                // The flag starts false. Setting true twice in a row raises HideIfGensenEmpty only
                // on the first assignment.
                if (this._HideIfGensenEmpty != value)
                {
                    this._HideIfGensenEmpty = value;
                    this.OnPropertyChanged("HideIfGensenEmpty");
                }
            }
        }
        /// <summary>
        /// コントロール一覧を取得、設定する
        /// </summary>
        public ObservableCollection<FormTextBoxBase> Controls
        {
            get
            {
                return this._Controls;
            }
            set
            {
                // Replacing the whole collection raises Controls. Adding or removing items on the
                // existing collection raises that collection's CollectionChanged instead, so a
                // listener that needs both kinds of change subscribes to each.
                if (this._Controls != value)
                {
                    this._Controls = value;
                    this.OnPropertyChanged("Controls");
                }
            }
        }
    }
}
