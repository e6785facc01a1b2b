/*
 * Holds the layout of a block of seal boxes: outer size, four rounded corners, four border lines,
 * a vertical divider line, background, the number of seals and the text orientation. The
 * constructor sets nothing, so every Line and the background start at their defaults and Count
 * starts at 0. Each setter stores the value only when it differs from the current one, then calls
 * OnPropertyChanged, inherited from LayoutControlBase, with the property name. Assigning an equal
 * value raises nothing.
 */
namespace Obtato.Seikyu.Model
{
    using System;
    using System.ComponentModel;

    /// <summary>
    /// 担当者印用紙
    /// </summary>
    [Serializable]
    public class SalesPersonSealLayout : LayoutControlBase
        , ISizeEditable, IWideEditable, INotifyPropertyChanged 
        , IRoundCornerEditable, IStackCellRuledLineEditable, IRuledLineEditable, IBackgroundEditable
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
        /// 縦線情報
        /// </summary>
        private Line _VerticalLine;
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
        /// 背景色
        /// </summary>
        private ColorInfo _Background;
        /// <summary>
        /// 背景テーマを使用するかどうか
        /// </summary>
        private bool _UseBackgroundTheme;
        /// <summary>
        /// 印の個数
        /// </summary>
        private int _Count;
        /// <summary>
        /// 文字列を表示する向き
        /// </summary>
        private StringOrientation _StringOrientation;

        /// <summary>
        /// コンストラクタ
        /// </summary>
        public SalesPersonSealLayout()
        {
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
                // Height is stored without a minimum. A NaN height never equals the stored value,
                // so each assignment of NaN raises Height again.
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
                // Width and Count are independent fields, and setting Count does not alter Width.
                if (this._Width != value)
                {
                    this._Width = value;
                    this.OnPropertyChanged("Width");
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
                // Line has no equality overload, so this compares references. A new Line with the
                // same settings still counts as a change.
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
                // Each corner has its own field, so setting one corner arc leaves the other three
                // unchanged.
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
                if (this._RightBottomArcLine != value)
                {
                    this._RightBottomArcLine = value;
                    this.OnPropertyChanged("RightBottomArcLine");
                }
            }
        }

        /// <summary>
        /// 縦線情報を取得、設定する
        /// </summary>
        public Line VerticalLine
        {
            get
            {
                return this._VerticalLine;
            }
            set
            {
                // The vertical line is kept separately from LeftLine and RightLine. Assigning the
                // border lines does not touch it, and it starts as null.
                if (this._VerticalLine != value)
                {
                    this._VerticalLine = value;
                    this.OnPropertyChanged("VerticalLine");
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
                // The same Line object may be assigned here and to other sides. It is stored by
                // reference, so editing it later changes every side that holds it.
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
                // Changes made inside the stored Line raise that Line's own PropertyChanged event,
                // not BottomLine here.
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
                // Null is accepted and stored like any other value.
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
                // Whether two ColorInfo values compare as different depends on how ColorInfo
                // behaves under !=.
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
                // Setting the theme flag does not clear Background; both values are kept.
                if (this._UseBackgroundTheme != value)
                {
                    this._UseBackgroundTheme = value;
                    this.OnPropertyChanged("UseBackgroundTheme");
                }
            }
        }
        /// <summary>
        /// 印の個数を取得、設定する
        /// </summary>
        public int Count
        {
            get
            {
                return this._Count;
            }
            set
            {
                // There is no range check, so 0 or a negative count is stored and raised like any
                // other value. For example, setting 3 on a new instance raises Count once, and
                // setting 3 again raises nothing.
                if (this._Count != value)
                {
                    this._Count = value;
                    this.OnPropertyChanged("Count");
                }
            }
        }
        /// <summary>
        /// 文字列を表示する向きを取得、設定する
        /// </summary>
        public StringOrientation StringOrientation
        {
            get
            {
                return this._StringOrientation;
            }
            set
            {
                // Enum values are compared by their underlying number, and any number is stored,
                // whether or not it is a named member.
                if (this._StringOrientation != value)
                {
                    this._StringOrientation = value;
                    this.OnPropertyChanged("StringOrientation");
                }
            }
        }
    }
}
