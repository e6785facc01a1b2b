/*
 * Holds the placement, size, border and corner lines, background, font and alignment settings of a
 * label, plus flags for when it is shown, overriding the members of its base type IFormTextBox.
 * Every setter changes state only when the new value differs, then raises PropertyChanged and
 * after it ValueChanged with the property's name. The Data and Line setters also attach a handler
 * to the child's own ValueChanged, so an edit inside a child surfaces as ValueChanged on this
 * label under the owning property's name. The two alignment enums go to XML through string
 * companion properties.
 */
using System;
using System.ComponentModel;
using System.Xml.Serialization;

namespace Obtato.Elvevio.Domain.Model {
    /// <summary>
    /// 件数ラベル情報を表します。
    /// </summary>
    [Serializable]
    public class CountingLabel : IFormTextBox, INotifyPropertyChanged, INotifyValueChanged {
        /// <summary>
        /// BoxData を保持します。
        /// </summary>
        private BoxData _data;
        /// <summary>
        /// 源泉データが存在しない帳票の場合、帳票を表示しないかどうかを
        /// 示す値を保持します。
        /// </summary>
        private bool _hideIfGensenEmpty;
        /// <summary>
        /// X座標を保持します。
        /// </summary>
        private double _x;
        /// <summary>
        /// Y座標を保持します。
        /// </summary>
        private double _y;
        /// <summary>
        /// Z座標を保持します。
        /// </summary>
        private int _z;
        /// <summary>
        /// IsSupplyForm を保持します。
        /// </summary>
        private bool _isSupplyForm;
        /// <summary>
        /// 最終ページのみ出力するかどうかを
        /// 示す値を保持します。
        /// </summary>
        private bool _showOnlyLastPage;
        /// <summary>
        /// 最初ページのみ出力するかどうかを
        /// 示す値を保持します。
        /// </summary>
        private bool _showOnlyFirstPage;
        /// <summary>
        /// Height を保持します。
        /// </summary>
        private double _height;
        /// <summary>
        /// Width を保持します。
        /// </summary>
        private double _width;
        /// <summary>
        /// LeftTopArcLine を保持します。
        /// </summary>
        private Line _leftTopArcLine;
        /// <summary>
        /// RightTopArcLine を保持します。
        /// </summary>
        private Line _rightTopArcLine;
        /// <summary>
        /// LeftBottomArcLine を保持します。
        /// </summary>
        private Line _leftBottomArcLine;
        /// <summary>
        /// RightBottomArcLine を保持します。
        /// </summary>
        private Line _rightBottomArcLine;
        /// <summary>
        /// TopLine を保持します。
        /// </summary>
        private Line _topLine;
        /// <summary>
        /// BottomLine を保持します。
        /// </summary>
        private Line _bottomLine;
        /// <summary>
        /// LeftLine を保持します。
        /// </summary>
        private Line _leftLine;
        /// <summary>
        /// RightLine を保持します。
        /// </summary>
        private Line _rightLine;
        /// <summary>
        /// Background を保持します。
        /// </summary>
        private ColorInfo _background;
        /// <summary>
        /// UseBackgroundTheme を保持します。
        /// </summary>
        private bool _useBackgroundTheme;
        /// <summary>
        /// FontName を保持します。
        /// </summary>
        private string _fontName = string.Empty;
        /// <summary>
        /// FontSize を保持します。
        /// </summary>
        private double _fontSize;
        /// <summary>
        /// IsBold を保持します。
        /// </summary>
        private bool _isBold;
        /// <summary>
        /// IsItalic を保持します。
        /// </summary>
        private bool _isItalic;
        /// <summary>
        /// IsUnderline を保持します。
        /// </summary>
        private bool _isUnderline;
        /// <summary>
        /// Color を保持します。
        /// </summary>
        private ColorInfo _color;
        /// <summary>
        /// UseFontTheme を保持します。
        /// </summary>
        private bool _useFontTheme;
        /// <summary>
        /// VerticalAlignment を保持します。
        /// </summary>
        private VerticalAlignment _verticalAlignment;
        /// <summary>
        /// HorizontalAlignment を保持します。
        /// </summary>
        private HorizontalAlignment _horizontalAlignment;

        /// <summary>
        /// このクラスの新しいインスタンスを初期化します。
        /// </summary>
        public CountingLabel() {
            // Goes through the Data setter, so the new BoxData gets its forwarding handler at
            // once; nobody can be subscribed yet, so the PropertyChanged and ValueChanged raised
            // here reach no one. All Line, Background and Color fields stay null until set.
            Data = new BoxData();
        }

        #region Properties

        /// <summary>
        /// BoxData を取得または設定します。
        /// </summary>
        public override BoxData Data {
            get { return _data; }
            set {
                // Compares by reference: assigning a different BoxData that holds equal values
                // still counts as a change and raises both events, while assigning the same
                // instance again does nothing.
                if (!object.ReferenceEquals(_data, value)) {
                    _data = value;
                    if (_data != null) {
                        // The anonymous delegate forwards any ValueChanged of the BoxData as this
                        // label's ValueChanged named "Data"; it raises no PropertyChanged, so only
                        // ValueChanged listeners see edits made inside the child.
                        _data.ValueChanged += delegate { OnValueChanged("Data"); };
                    }
                    // PropertyChanged is raised before ValueChanged here and in every other
                    // setter, so a PropertyChanged handler already sees the new value and runs
                    // before any ValueChanged handler.
                    OnPropertyChanged("Data");
                    OnValueChanged("Data");
                }
            }
        }

        /// <summary>
        /// 源泉データが存在しない帳票の場合、帳票を表示しないかどうかの値を取得または設定します。
        /// </summary>
        public override bool HideIfGensenEmpty {
            get { return _hideIfGensenEmpty; }
            set {
                // A plain bool comparison: setting true twice raises the events once, on the first
                // call.
                if (_hideIfGensenEmpty != value) {
                    _hideIfGensenEmpty = value;
                    OnPropertyChanged("HideIfGensenEmpty");
                    OnValueChanged("HideIfGensenEmpty");
                }
            }
        }

        /// <summary>
        /// X座標を取得または設定します。
        /// </summary>
        public override double X {
            get { return _x; }
            set {
                // Uses double inequality, so NaN always counts as changed: setting NaN while X is
                // already NaN raises both events again, because NaN != NaN is true.
                if (_x != value) {
                    _x = value;
                    OnPropertyChanged("X");
                    OnValueChanged("X");
                }
            }
        }

        /// <summary>
        /// Y座標を取得または設定します。
        /// </summary>
        public override double Y {
            get { return _y; }
            set {
                // By the same rule, switching between 0.0 and -0.0 raises nothing, since the two
                // compare equal, and the field keeps the zero it already held.
                if (_y != value) {
                    _y = value;
                    OnPropertyChanged("Y");
                    OnValueChanged("Y");
                }
            }
        }

        /// <summary>
        /// Z座標を取得または設定します。
        /// </summary>
        public override int Z {
            get { return _z; }
            set {
                // Z is an int, so the comparison is exact; no range is checked and negative values
                // are stored as given.
                if (_z != value) {
                    _z = value;
                    OnPropertyChanged("Z");
                    OnValueChanged("Z");
                }
            }
        }

        /// <summary>
        /// IsSupplyForm を取得または設定します。
        /// </summary>
        public override bool IsSupplyForm {
            get { return _isSupplyForm; }
            set {
                // Stored and reported like the other flags; nothing in this class reads
                // IsSupplyForm to change another value.
                if (_isSupplyForm != value) {
                    _isSupplyForm = value;
                    OnPropertyChanged("IsSupplyForm");
                    OnValueChanged("IsSupplyForm");
                }
            }
        }

        /// <summary>
        /// 最終ページのみ出力するかどうかの値を取得または設定します。
        /// </summary>
        public override bool ShowOnlyLastPage {
            get { return _showOnlyLastPage; }
            set {
                // ShowOnlyLastPage and ShowOnlyFirstPage are independent fields; this class lets
                // both be true at once and does not clear one when the other is set.
                if (_showOnlyLastPage != value) {
                    _showOnlyLastPage = value;
                    OnPropertyChanged("ShowOnlyLastPage");
                    OnValueChanged("ShowOnlyLastPage");
                }
            }
        }

        /// <summary>
        /// 最初ページのみ出力するかどうかの値を取得または設定します。
        /// </summary>
        public override bool ShowOnlyFirstPage {
            get { return _showOnlyFirstPage; }
            set {
                if (_showOnlyFirstPage != value) {
                    _showOnlyFirstPage = value;
                    OnPropertyChanged("ShowOnlyFirstPage");
                    OnValueChanged("ShowOnlyFirstPage");
                }
            }
        }

        /// <summary>
        /// Height を取得または設定します。
        /// </summary>
        public override double Height {
            get { return _height; }
            set {
                // No range check: zero or negative heights are stored and reported like any other
                // value.
                if (_height != value) {
                    _height = value;
                    OnPropertyChanged("Height");
                    OnValueChanged("Height");
                }
            }
        }

        /// <summary>
        /// Width を取得または設定します。
        /// </summary>
        public override double Width {
            get { return _width; }
            set {
                // Width follows the same rules as Height, including the NaN case described for X.
                if (_width != value) {
                    _width = value;
                    OnPropertyChanged("Width");
                    OnValueChanged("Width");
                }
            }
        }

        /// <summary>
        /// LeftTopArcLine を取得または設定します。
        /// </summary>
        public override Line LeftTopArcLine {
            // Returns null until a Line is assigned, because the constructor only creates Data.
            get { return _leftTopArcLine; }
            set {
                // Reference comparison as with Data; assigning null clears the line and still
                // raises both events if a Line was set.
                if (!object.ReferenceEquals(_leftTopArcLine, value)) {
                    _leftTopArcLine = value;
                    // The null check lets a line be removed without subscribing to a null
                    // reference, which would throw NullReferenceException.
                    if (_leftTopArcLine != null) {
                        // Edits inside this Line surface as ValueChanged named "LeftTopArcLine";
                        // each of the eight Line properties forwards under its own name, so a
                        // listener can tell which border changed.
                        _leftTopArcLine.ValueChanged += delegate { OnValueChanged("LeftTopArcLine"); };
                    }
                    OnPropertyChanged("LeftTopArcLine");
                    OnValueChanged("LeftTopArcLine");
                }
            }
        }

        /// <summary>
        /// RightTopArcLine を取得または設定します。
        /// </summary>
        public override Line RightTopArcLine {
            get { return _rightTopArcLine; }
            set {
                if (!object.ReferenceEquals(_rightTopArcLine, value)) {
                    _rightTopArcLine = value;
                    if (_rightTopArcLine != null) {
                        // One Line instance may be assigned to several border properties; each
                        // assignment adds its own handler, so one edit to that Line raises one
                        // ValueChanged per property it is assigned to.
                        _rightTopArcLine.ValueChanged += delegate { OnValueChanged("RightTopArcLine"); };
                    }
                    OnPropertyChanged("RightTopArcLine");
                    OnValueChanged("RightTopArcLine");
                }
            }
        }

        /// <summary>
        /// LeftBottomArcLine を取得または設定します。
        /// </summary>
        public override Line LeftBottomArcLine {
            get { return _leftBottomArcLine; }
            set {
                if (!object.ReferenceEquals(_leftBottomArcLine, value)) {
                    _leftBottomArcLine = value;
                    if (_leftBottomArcLine != null) {
                        _leftBottomArcLine.ValueChanged += delegate { OnValueChanged("LeftBottomArcLine"); };
                    }
                    OnPropertyChanged("LeftBottomArcLine");
                    OnValueChanged("LeftBottomArcLine");
                }
            }
        }

        /// <summary>
        /// RightBottomArcLine を取得または設定します。
        /// </summary>
        public override Line RightBottomArcLine {
            get { return _rightBottomArcLine; }
            set {
                if (!object.ReferenceEquals(_rightBottomArcLine, value)) {
                    _rightBottomArcLine = value;
                    if (_rightBottomArcLine != null) {
                        _rightBottomArcLine.ValueChanged += delegate { OnValueChanged("RightBottomArcLine"); };
                    }
                    OnPropertyChanged("RightBottomArcLine");
                    OnValueChanged("RightBottomArcLine");
                }
            }
        }

        /// <summary>
        /// TopLine を取得または設定します。
        /// </summary>
        public override Line TopLine {
            get { return _topLine; }
            set {
                if (!object.ReferenceEquals(_topLine, value)) {
                    _topLine = value;
                    if (_topLine != null) {
                        // Assigning the same Line again is skipped by the reference check, so
                        // repeated assignment does not stack handlers for one property.
                        _topLine.ValueChanged += delegate { OnValueChanged("TopLine"); };
                    }
                    OnPropertyChanged("TopLine");
                    OnValueChanged("TopLine");
                }
            }
        }

        /// <summary>
        /// BottomLine を取得または設定します。
        /// </summary>
        public override Line BottomLine {
            get { return _bottomLine; }
            set {
                if (!object.ReferenceEquals(_bottomLine, value)) {
                    _bottomLine = value;
                    if (_bottomLine != null) {
                        _bottomLine.ValueChanged += delegate { OnValueChanged("BottomLine"); };
                    }
                    OnPropertyChanged("BottomLine");
                    OnValueChanged("BottomLine");
                }
            }
        }

        /// <summary>
        /// LeftLine を取得または設定します。
        /// </summary>
        public override Line LeftLine {
            get { return _leftLine; }
            set {
                if (!object.ReferenceEquals(_leftLine, value)) {
                    _leftLine = value;
                    if (_leftLine != null) {
                        _leftLine.ValueChanged += delegate { OnValueChanged("LeftLine"); };
                    }
                    OnPropertyChanged("LeftLine");
                    OnValueChanged("LeftLine");
                }
            }
        }

        /// <summary>
        /// RightLine を取得または設定します。
        /// </summary>
        public override Line RightLine {
            get { return _rightLine; }
            set {
                if (!object.ReferenceEquals(_rightLine, value)) {
                    _rightLine = value;
                    if (_rightLine != null) {
                        _rightLine.ValueChanged += delegate { OnValueChanged("RightLine"); };
                    }
                    OnPropertyChanged("RightLine");
                    OnValueChanged("RightLine");
                }
            }
        }

        /// <summary>
        /// Background を取得または設定します。
        /// </summary>
        public override ColorInfo Background {
            get { return _background; }
            set {
                // ColorInfo is compared by reference, and unlike the Line properties no handler is
                // attached, so changes made inside the ColorInfo object raise nothing on this
                // label; only replacing the instance does.
                if (!object.ReferenceEquals(_background, value)) {
                    _background = value;
                    OnPropertyChanged("Background");
                    OnValueChanged("Background");
                }
            }
        }

        /// <summary>
        /// UseBackgroundTheme を取得または設定します。
        /// </summary>
        public override bool UseBackgroundTheme {
            get { return _useBackgroundTheme; }
            set {
                // Kept separately from Background; this class stores both and does not choose
                // between them.
                if (_useBackgroundTheme != value) {
                    _useBackgroundTheme = value;
                    OnPropertyChanged("UseBackgroundTheme");
                    OnValueChanged("UseBackgroundTheme");
                }
            }
        }

        /// <summary>
        /// FontName を取得または設定します。
        /// </summary>
        public override string FontName {
            get { return _fontName; }
            set {
                // String != compares contents ordinally, so a case-only change such as "A" to "a"
                // raises both events. Null is accepted even though the field starts as an empty
                // string.
                if (_fontName != value) {
                    _fontName = value;
                    OnPropertyChanged("FontName");
                    OnValueChanged("FontName");
                }
            }
        }

        /// <summary>
        /// FontSize を取得または設定します。
        /// </summary>
        public override double FontSize {
            get { return _fontSize; }
            set {
                // No check that the size is positive; the NaN rule described for X applies here
                // too.
                if (_fontSize != value) {
                    _fontSize = value;
                    OnPropertyChanged("FontSize");
                    OnValueChanged("FontSize");
                }
            }
        }

        /// <summary>
        /// IsBold を取得または設定します。
        /// </summary>
        public override bool IsBold {
            get { return _isBold; }
            set {
                // IsBold, IsItalic and IsUnderline are independent flags; any combination can be
                // stored.
                if (_isBold != value) {
                    _isBold = value;
                    OnPropertyChanged("IsBold");
                    OnValueChanged("IsBold");
                }
            }
        }

        /// <summary>
        /// IsItalic を取得または設定します。
        /// </summary>
        public override bool IsItalic {
            get { return _isItalic; }
            set {
                if (_isItalic != value) {
                    _isItalic = value;
                    OnPropertyChanged("IsItalic");
                    OnValueChanged("IsItalic");
                }
            }
        }

        /// <summary>
        /// IsUnderline を取得または設定します。
        /// </summary>
        public override bool IsUnderline {
            get { return _isUnderline; }
            set {
                if (_isUnderline != value) {
                    _isUnderline = value;
                    OnPropertyChanged("IsUnderline");
                    OnValueChanged("IsUnderline");
                }
            }
        }

        /// <summary>
        /// Color を取得または設定します。
        /// </summary>
        public override ColorInfo Color {
            get { return _color; }
            set {
                // Same reference rule as Background: mutating the current ColorInfo raises no
                // event here.
                if (!object.ReferenceEquals(_color, value)) {
                    _color = value;
                    OnPropertyChanged("Color");
                    OnValueChanged("Color");
                }
            }
        }

        /// <summary>
        /// UseFontTheme を取得または設定します。
        /// </summary>
        public override bool UseFontTheme {
            get { return _useFontTheme; }
            set {
                // UseFontTheme is only stored and reported; this class does not consult it when
                // returning FontName, FontSize or Color.
                if (_useFontTheme != value) {
                    _useFontTheme = value;
                    OnPropertyChanged("UseFontTheme");
                    OnValueChanged("UseFontTheme");
                }
            }
        }

        /// <summary>
        /// VerticalAlignment を取得または設定します。
        /// </summary>
        [XmlIgnore]
        public override VerticalAlignment VerticalAlignment {
            get { return _verticalAlignment; }
            set {
                // Enum inequality compares underlying numbers, so an undefined value cast from an
                // integer is stored and raises events like a named member.
                if (_verticalAlignment != value) {
                    _verticalAlignment = value;
                    OnPropertyChanged("VerticalAlignment");
                    OnValueChanged("VerticalAlignment");
                }
            }
        }

        /// <summary>
        /// VerticalAlignmentForStore を取得または設定します。
        /// </summary>
        [XmlElement("VerticalAlignment")]
        [EditorBrowsable(EditorBrowsableState.Never)]
        public string VerticalAlignmentForStore {
            get {
                // Enum.ToString yields the member name, or the number as text for a value with no
                // named member; Enum.Parse below accepts either form, so the XML round-trip keeps
                // the value.
                return VerticalAlignment.ToString();
            }
            set {
                // XmlSerializer writes this string under the element name VerticalAlignment and
                // calls this setter on read; this Enum.Parse overload is case-sensitive and throws
                // ArgumentException for an unknown or empty name and ArgumentNullException for
                // null. The parsed value goes through the real setter, so both events fire when it
                // differs.
                VerticalAlignment = (VerticalAlignment)Enum.Parse(typeof(VerticalAlignment), value);
            }
        }

        /// <summary>
        /// HorizontalAlignment を取得または設定します。
        /// </summary>
        [XmlIgnore]
        public override HorizontalAlignment HorizontalAlignment {
            get { return _horizontalAlignment; }
            set {
                if (_horizontalAlignment != value) {
                    _horizontalAlignment = value;
                    OnPropertyChanged("HorizontalAlignment");
                    OnValueChanged("HorizontalAlignment");
                }
            }
        }

        /// <summary>
        /// HorizontalAlignmentForStore を取得または設定します。
        /// </summary>
        [XmlElement("HorizontalAlignment")]
        [EditorBrowsable(EditorBrowsableState.Never)]
        public string HorizontalAlignmentForStore {
            get {
                // Same pattern as VerticalAlignmentForStore: the enum property itself is marked
                // XmlIgnore, so this string is the only form of the alignment in the XML.
                return HorizontalAlignment.ToString();
            }
            set {
                // A misspelled element value makes deserialization fail here with the exception
                // from Enum.Parse.
                HorizontalAlignment = (HorizontalAlignment)Enum.Parse(typeof(HorizontalAlignment), value);
            }
        }

        #endregion Properties

        #region IValueChanged

        /// <summary>
        /// PropertyChanged は、プロパティ値の変更時に発生します。
        /// </summary>
        [field: NonSerialized]
        public override event PropertyChangedEventHandler PropertyChanged;

        /// <summary>
        /// プロパティー値の変更を通知します。
        /// </summary>
        /// <param name="propertyName">変更されたプロパティ名</param>
        private void OnPropertyChanged(string propertyName) {
            // Skips the call when no handler is attached, which includes every instance just
            // created or just restored by binary deserialization, since the event field is marked
            // NonSerialized.
            if (PropertyChanged != null) {
                // The label itself is the sender, so a shared handler can tell which label
                // changed.
                this.PropertyChanged(this, new PropertyChangedEventArgs(propertyName));
            }
        }

        /// <summary>
        /// プロパティの値が変更されたときに発生します。
        /// </summary>
        [field: NonSerialized]
        public override event EventHandler<ValueChangedEventArgs> ValueChanged;

        /// <summary>
        /// プロパティ値の変更を通知します。
        /// </summary>
        /// <param name="propertyName">値が変更を受けたプロパティ名</param>
        private void OnValueChanged(string propertyName) {
            // Also reached from the delegates attached to Data and the Line properties, so it runs
            // for child edits as well as for this object's own setters.
            if (ValueChanged != null) {
                // ValueChangedEventArgs carries only the property name; for forwarded child edits
                // the name is the owning property, not the member changed inside the child.
                this.ValueChanged(this, new ValueChangedEventArgs(propertyName));
            }
        }

        #endregion IValueChanged
    }
}
