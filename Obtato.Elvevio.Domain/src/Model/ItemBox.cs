/*
 * Holds the layout and text-style settings of one printable box: its position, size, z-order,
 * page-visibility flags, four corner arcs, four edge lines, background, font and alignment. Each
 * setter compares the new value with the stored one. Only when they differ does it store the value
 * and raise PropertyChanged and then ValueChanged with the property's name. For the nested BoxData
 * and Line objects, the setter also attaches a relay handler, so a change inside them appears as a
 * ValueChanged on this box under the owning property's name, with no PropertyChanged. The two
 * alignment enums reach XML as strings through the ForStore properties, which route back through
 * the enum setters.
 */
using System;
using System.ComponentModel;
using System.Xml.Serialization;

namespace Obtato.Elvevio.Domain.Model
{
    /// <summary>
    /// 明細帳票オブジェクトの基底クラスを実装する。
    /// </summary>
    [Serializable]
    public class ItemBox : ITextBox, INotifyPropertyChanged, INotifyValueChanged
    {
        #region フィールド宣言
        /// <summary>
        /// Written only through the Data setter, which attaches the relay handler; assigning the
        /// field directly would skip both that subscription and the change events.
        /// </summary>
        private BoxData _data;
        /// <summary>
        /// The boolean settings are stored exactly as given; no setter checks one flag against
        /// another.
        /// </summary>
        private bool _hideIfGensenEmpty;
        /// <summary>
        /// Offsets and sizes are plain doubles with no range check, so negative, zero, NaN or
        /// infinite values are stored and announced like any other.
        /// </summary>
        private double _x;
        private double _y;
        /// <summary>
        /// Z is an int compared by value; no ordering rule between boxes is enforced here.
        /// </summary>
        private int _z;
        private bool _isSupplyForm;
        private bool _showOnlyLastPage;
        private bool _showOnlyFirstPage;
        private double _height;
        private double _width;
        /// <summary>
        /// Each of the eight Line fields is set through a setter that relays that line's own
        /// ValueChanged; a field left null has no relay and reads as null.
        /// </summary>
        private Line _leftTopArcLine;
        private Line _rightTopArcLine;
        private Line _leftBottomArcLine;
        private Line _rightBottomArcLine;
        private Line _topLine;
        private Line _bottomLine;
        private Line _leftLine;
        private Line _rightLine;
        /// <summary>
        /// ColorInfo values get no relay handler, so edits made inside a stored ColorInfo raise
        /// nothing on this box; only swapping the object is noticed.
        /// </summary>
        private ColorInfo _background;
        private bool _useBackgroundTheme;
        /// <summary>
        /// Starting at string.Empty makes FontName read as empty rather than null until it is
        /// assigned, though null can still be assigned later.
        /// </summary>
        private string _fontName = string.Empty;
        private double _fontSize;
        private bool _isBold;
        private bool _isItalic;
        private bool _isUnderline;
        private ColorInfo _color;
        private bool _useFontTheme;
        /// <summary>
        /// Both enum fields start at the enum's zero value, and that is what the ForStore getters
        /// write out if alignment was never set.
        /// </summary>
        private VerticalAlignment _verticalAlignment;
        private HorizontalAlignment _horizontalAlignment;
        #endregion // フィールド宣言

        /// <summary>
        /// 初期化して、新しいインスタンスを生成する。
        /// </summary>
        public ItemBox()
        {
            // Assigns through the Data setter so the new BoxData gets its relay handler; no
            // subscriber can exist yet, so the two event calls made by the setter do nothing here.
            Data = new BoxData();
        }

        /// <summary>
        /// 帳票オブジェクトに表示するデータを取得または設定する。
        /// </summary>
        public override BoxData Data
        {
            get
            {
                return _data;
            }
            set
            {
                // An equal value returns at once, so re-assigning the current BoxData neither adds
                // a second relay handler nor raises any event.
                if (_data != value)
                {
                    _data = value;
                    // Null is accepted: it is stored and both events still fire, but no relay is
                    // attached.
                    if (_data != null)
                    {
                        // The lambda drops the inner event's arguments and reports only "Data", so
                        // listeners learn that something inside changed but not what.
                        // PropertyChanged is not raised for these inner changes.
                        _data.ValueChanged += (sender, e) => OnValueChanged("Data");
                    }

                    // PropertyChanged goes out before ValueChanged, so its handlers run first and
                    // already see the new value.
                    OnPropertyChanged("Data");
                    OnValueChanged("Data");
                }
            }
        }

        /// <summary>
        /// 元伝票の列が空白である設定の場合は、帳票に表示しないように設定されているかに関する情報を取得または設定する。
        /// </summary>
        public override bool HideIfGensenEmpty
        {
            get
            {
                return _hideIfGensenEmpty;
            }
            set
            {
                // Example: setting true while already true ends here with no event; setting false
                // after true raises both events once.
                if (_hideIfGensenEmpty != value)
                {
                    _hideIfGensenEmpty = value;
                    OnPropertyChanged("HideIfGensenEmpty");
                    OnValueChanged("HideIfGensenEmpty");
                }
            }
        }

        /// <summary>
        /// 帳票オブジェクトの左上を基点とした、帳票オブジェクトの X 軸方向へのオフセットを取得または設定する。
        /// </summary>
        public override double X
        {
            get
            {
                return _x;
            }
            set
            {
                // Double comparison treats NaN as unequal to itself, so assigning NaN while X is
                // already NaN still raises both events on every assignment.
                if (_x != value)
                {
                    _x = value;
                    // Both events carry the same name string, so a handler can switch on "X"
                    // whichever event it listens to.
                    OnPropertyChanged("X");
                    OnValueChanged("X");
                }
            }
        }

        /// <summary>
        /// 帳票オブジェクトの左上を基点とした、帳票オブジェクトの Y 軸方向へのオフセットを取得または設定する。
        /// </summary>
        public override double Y
        {
            get
            {
                return _y;
            }
            set
            {
                // Same rule as X: a change of any size, however small, counts, and no rounding is
                // applied before the comparison.
                if (_y != value)
                {
                    _y = value;
                    OnPropertyChanged("Y");
                    OnValueChanged("Y");
                }
            }
        }

        /// <summary>
        /// 帳票オブジェクトの Z オーダーを取得または設定する。
        /// </summary>
        public override int Z
        {
            get
            {
                return _z;
            }
            set
            {
                if (_z != value)
                {
                    _z = value;
                    // Listeners see the new Z only after it is stored, so reading Z inside a
                    // handler returns the updated order.
                    OnPropertyChanged("Z");
                    OnValueChanged("Z");
                }
            }
        }

        /// <summary>
        /// 明細累積の場合に複写情報に入力された時のみ表示するようにするかどうかの設定情報を取得または設定する。
        /// </summary>
        public override bool IsSupplyForm
        {
            get
            {
                return _isSupplyForm;
            }
            set
            {
                // Stored and announced only; nothing in this setter affects the page flags or the
                // other settings.
                if (_isSupplyForm != value)
                {
                    _isSupplyForm = value;
                    OnPropertyChanged("IsSupplyForm");
                    OnValueChanged("IsSupplyForm");
                }
            }
        }

        /// <summary>
        /// 帳票の最終ページのみ表示するかどうかの設定情報を取得または設定する。
        /// </summary>
        public override bool ShowOnlyLastPage
        {
            get
            {
                return _showOnlyLastPage;
            }
            set
            {
                // Nothing here clears ShowOnlyFirstPage, so both page flags can be true at the
                // same time.
                if (_showOnlyLastPage != value)
                {
                    _showOnlyLastPage = value;
                    OnPropertyChanged("ShowOnlyLastPage");
                    OnValueChanged("ShowOnlyLastPage");
                }
            }
        }

        /// <summary>
        /// 帳票の先頭ページのみ表示するかどうかの設定情報を取得または設定する。
        /// </summary>
        public override bool ShowOnlyFirstPage
        {
            get
            {
                return _showOnlyFirstPage;
            }
            set
            {
                // The mirror of ShowOnlyLastPage; neither setter resets the other flag.
                if (_showOnlyFirstPage != value)
                {
                    _showOnlyFirstPage = value;
                    OnPropertyChanged("ShowOnlyFirstPage");
                    OnValueChanged("ShowOnlyFirstPage");
                }
            }
        }

        /// <summary>
        /// 帳票オブジェクトの高さを取得または設定する。
        /// </summary>
        public override double Height
        {
            get
            {
                return _height;
            }
            set
            {
                // No lower bound: a negative or zero height is kept and announced like any other
                // change.
                if (_height != value)
                {
                    _height = value;
                    OnPropertyChanged("Height");
                    OnValueChanged("Height");
                }
            }
        }

        /// <summary>
        /// 帳票オブジェクトの幅を取得または設定する。
        /// </summary>
        public override double Width
        {
            get
            {
                return _width;
            }
            set
            {
                // Width and Height change independently, so resizing both raises two separate
                // pairs of events.
                if (_width != value)
                {
                    _width = value;
                    OnPropertyChanged("Width");
                    OnValueChanged("Width");
                }
            }
        }

        /// <summary>
        /// 帳票オブジェクトの左上の円弧を描写する設定情報を取得または設定する。
        /// </summary>
        public override Line LeftTopArcLine
        {
            get
            {
                return _leftTopArcLine;
            }
            set
            {
                // Follows the same pattern as Data: changes inside the assigned Line are relayed
                // as a ValueChanged named "LeftTopArcLine".
                if (_leftTopArcLine != value)
                {
                    _leftTopArcLine = value;
                    if (_leftTopArcLine != null)
                    {
                        _leftTopArcLine.ValueChanged += (sender, e) => OnValueChanged("LeftTopArcLine");
                    }

                    OnPropertyChanged("LeftTopArcLine");
                    OnValueChanged("LeftTopArcLine");
                }
            }
        }

        /// <summary>
        /// 帳票オブジェクトの右上の円弧を描写する設定情報を取得または設定する。
        /// </summary>
        public override Line RightTopArcLine
        {
            get
            {
                return _rightTopArcLine;
            }
            set
            {
                if (_rightTopArcLine != value)
                {
                    // Each corner and edge reports under its own name, so listeners can tell which
                    // of the eight lines changed.
                    _rightTopArcLine = value;
                    if (_rightTopArcLine != null)
                    {
                        _rightTopArcLine.ValueChanged += (sender, e) => OnValueChanged("RightTopArcLine");
                    }

                    OnPropertyChanged("RightTopArcLine");
                    OnValueChanged("RightTopArcLine");
                }
            }
        }

        /// <summary>
        /// 帳票オブジェクトの左下の円弧を描写する設定情報を取得または設定する。
        /// </summary>
        public override Line LeftBottomArcLine
        {
            get
            {
                return _leftBottomArcLine;
            }
            set
            {
                if (_leftBottomArcLine != value)
                {
                    _leftBottomArcLine = value;
                    if (_leftBottomArcLine != null)
                    {
                        // The relay fires only ValueChanged; a PropertyChanged listener sees the
                        // line being replaced but not edits made inside it.
                        _leftBottomArcLine.ValueChanged += (sender, e) => OnValueChanged("LeftBottomArcLine");
                    }

                    OnPropertyChanged("LeftBottomArcLine");
                    OnValueChanged("LeftBottomArcLine");
                }
            }
        }

        /// <summary>
        /// 帳票オブジェクトの右下の円弧を描写する設定情報を取得または設定する。
        /// </summary>
        public override Line RightBottomArcLine
        {
            get
            {
                return _rightBottomArcLine;
            }
            set
            {
                if (_rightBottomArcLine != value)
                {
                    _rightBottomArcLine = value;
                    if (_rightBottomArcLine != null)
                    {
                        _rightBottomArcLine.ValueChanged += (sender, e) => OnValueChanged("RightBottomArcLine");
                    }

                    OnPropertyChanged("RightBottomArcLine");
                    OnValueChanged("RightBottomArcLine");
                }
            }
        }

        /// <summary>
        /// 帳票オブジェクトの上部の線を描写する設定情報を取得または設定する。
        /// </summary>
        public override Line TopLine
        {
            get
            {
                return _topLine;
            }
            set
            {
                if (_topLine != value)
                {
                    _topLine = value;
                    if (_topLine != null)
                    {
                        // Assigning null after a Line leaves only the event pair for the swap; no
                        // new relay is attached.
                        _topLine.ValueChanged += (sender, e) => OnValueChanged("TopLine");
                    }

                    OnPropertyChanged("TopLine");
                    OnValueChanged("TopLine");
                }
            }
        }

        /// <summary>
        /// 帳票オブジェクトの下部の線を描写する設定情報を取得または設定する。
        /// </summary>
        public override Line BottomLine
        {
            get
            {
                return _bottomLine;
            }
            set
            {
                if (_bottomLine != value)
                {
                    _bottomLine = value;
                    if (_bottomLine != null)
                    {
                        // Example: editing a property inside the assigned bottom Line raises one
                        // ValueChanged named "BottomLine" on this box, with this box as sender.
                        _bottomLine.ValueChanged += (sender, e) => OnValueChanged("BottomLine");
                    }

                    OnPropertyChanged("BottomLine");
                    OnValueChanged("BottomLine");
                }
            }
        }

        /// <summary>
        /// 帳票オブジェクトの左部の線を描写する設定情報を取得または設定する。
        /// </summary>
        public override Line LeftLine
        {
            get
            {
                return _leftLine;
            }
            set
            {
                if (_leftLine != value)
                {
                    _leftLine = value;
                    if (_leftLine != null)
                    {
                        // Same relay rule as the other lines, reporting under "LeftLine".
                        _leftLine.ValueChanged += (sender, e) => OnValueChanged("LeftLine");
                    }

                    OnPropertyChanged("LeftLine");
                    OnValueChanged("LeftLine");
                }
            }
        }

        /// <summary>
        /// 帳票オブジェクトの右部の線を描写する設定情報を取得または設定する。
        /// </summary>
        public override Line RightLine
        {
            get
            {
                return _rightLine;
            }
            set
            {
                if (_rightLine != value)
                {
                    _rightLine = value;
                    if (_rightLine != null)
                    {
                        // Same relay rule as the other lines, reporting under "RightLine".
                        _rightLine.ValueChanged += (sender, e) => OnValueChanged("RightLine");
                    }

                    OnPropertyChanged("RightLine");
                    OnValueChanged("RightLine");
                }
            }
        }

        /// <summary>
        /// 帳票オブジェクトの文字を描写する背景の色に関する情報を取得または設定する。
        /// </summary>
        public override ColorInfo Background
        {
            get
            {
                return _background;
            }
            set
            {
                // Only replacing the ColorInfo is detected here; unlike the Line properties, no
                // handler is attached to the new object.
                if (_background != value)
                {
                    _background = value;
                    OnPropertyChanged("Background");
                    OnValueChanged("Background");
                }
            }
        }

        /// <summary>
        /// 背景の色をテーマの設定に合わせて変更するかどうかの設定情報を取得または設定する。
        /// </summary>
        public override bool UseBackgroundTheme
        {
            get
            {
                return _useBackgroundTheme;
            }
            set
            {
                // Stored independently of Background; the setter does not change or clear the
                // color when the theme flag flips.
                if (_useBackgroundTheme != value)
                {
                    _useBackgroundTheme = value;
                    OnPropertyChanged("UseBackgroundTheme");
                    OnValueChanged("UseBackgroundTheme");
                }
            }
        }

        /// <summary>
        /// フォント種別を取得または設定する。
        /// </summary>
        public override string FontName
        {
            get
            {
                return _fontName;
            }
            set
            {
                // String comparison with != compares text, so a different instance holding the
                // same characters raises nothing, while null and empty count as different values.
                if (_fontName != value)
                {
                    _fontName = value;
                    OnPropertyChanged("FontName");
                    OnValueChanged("FontName");
                }
            }
        }

        /// <summary>
        /// フォントサイズを取得または設定する。
        /// </summary>
        public override double FontSize
        {
            get
            {
                return _fontSize;
            }
            set
            {
                // No bounds are checked, so a zero or negative size is stored as given.
                if (_fontSize != value)
                {
                    _fontSize = value;
                    OnPropertyChanged("FontSize");
                    OnValueChanged("FontSize");
                }
            }
        }

        /// <summary>
        /// 太字であるかどうかの設定情報を取得または設定する。
        /// </summary>
        public override bool IsBold
        {
            get
            {
                return _isBold;
            }
            set
            {
                // The three style flags are independent booleans, so any combination may be set.
                if (_isBold != value)
                {
                    _isBold = value;
                    OnPropertyChanged("IsBold");
                    OnValueChanged("IsBold");
                }
            }
        }

        /// <summary>
        /// イタリックであるかどうかの設定情報を取得または設定する。
        /// </summary>
        public override bool IsItalic
        {
            get
            {
                return _isItalic;
            }
            set
            {
                if (_isItalic != value)
                {
                    _isItalic = value;
                    OnPropertyChanged("IsItalic");
                    OnValueChanged("IsItalic");
                }
            }
        }

        /// <summary>
        /// 下線であるかどうかの設定情報を取得または設定する。
        /// </summary>
        public override bool IsUnderline
        {
            get
            {
                return _isUnderline;
            }
            set
            {
                if (_isUnderline != value)
                {
                    _isUnderline = value;
                    OnPropertyChanged("IsUnderline");
                    OnValueChanged("IsUnderline");
                }
            }
        }

        /// <summary>
        /// フォントの色に関する情報を取得または設定する。
        /// </summary>
        public override ColorInfo Color
        {
            get
            {
                return _color;
            }
            set
            {
                // Like Background, a replaced font color is announced but edits inside the
                // ColorInfo are not.
                if (_color != value)
                {
                    _color = value;
                    OnPropertyChanged("Color");
                    OnValueChanged("Color");
                }
            }
        }

        /// <summary>
        /// フォントの色をテーマの設定に合わせて変更するかどうかの設定情報を取得または設定する。
        /// </summary>
        public override bool UseFontTheme
        {
            get
            {
                return _useFontTheme;
            }
            set
            {
                // Independent of Color; toggling the flag leaves the stored color untouched.
                if (_useFontTheme != value)
                {
                    _useFontTheme = value;
                    OnPropertyChanged("UseFontTheme");
                    OnValueChanged("UseFontTheme");
                }
            }
        }

        /// <summary>
        /// 垂直方向の位置合わせを取得または設定する。
        /// </summary>
        [XmlIgnore]
        public override VerticalAlignment VerticalAlignment
        {
            // XmlIgnore keeps the enum out of XML; the VerticalAlignmentForStore string carries it
            // under the element name "VerticalAlignment".
            get
            {
                return _verticalAlignment;
            }
            set
            {
                if (_verticalAlignment != value)
                {
                    _verticalAlignment = value;
                    OnPropertyChanged("VerticalAlignment");
                    OnValueChanged("VerticalAlignment");
                }
            }
        }

        /// <summary>
        /// フォームのストアに格納される文字列を表現する情報を取得または設定する。
        /// </summary>
        [EditorBrowsable(EditorBrowsableState.Never)]
        [XmlElement("VerticalAlignment")]
        public string VerticalAlignmentForStore
        {
            get
            {
                // Yields the enum member's name, or its number when the value has no named member,
                // and that text is what the XML element stores.
                return VerticalAlignment.ToString();
            }
            set
            {
                // Enum.Parse is case-sensitive. A null value throws ArgumentNullException and an
                // unknown name throws ArgumentException, which ends deserialization. A numeric
                // string is accepted even when no member has that value. Because the value goes
                // through the enum setter, events fire only if the parsed value differs.
                VerticalAlignment = (VerticalAlignment)Enum.Parse(typeof(VerticalAlignment), value);
            }
        }

        /// <summary>
        /// 横方向の位置合わせを取得または設定する。
        /// </summary>
        [XmlIgnore]
        public override HorizontalAlignment HorizontalAlignment
        {
            get
            {
                return _horizontalAlignment;
            }
            set
            {
                if (_horizontalAlignment != value)
                {
                    // Same pattern as VerticalAlignment, with HorizontalAlignmentForStore as the
                    // XML carrier.
                    _horizontalAlignment = value;
                    OnPropertyChanged("HorizontalAlignment");
                    OnValueChanged("HorizontalAlignment");
                }
            }
        }

        /// <summary>
        /// フォームのストアに格納される文字列を表現する情報を取得または設定する。
        /// </summary>
        [EditorBrowsable(EditorBrowsableState.Never)]
        [XmlElement("HorizontalAlignment")]
        public string HorizontalAlignmentForStore
        {
            get
            {
                return HorizontalAlignment.ToString();
            }
            set
            {
                // Same parsing rules as the vertical version: case-sensitive, throws on null or an
                // unknown name, and routes through the setter so an unchanged value raises
                // nothing.
                HorizontalAlignment = (HorizontalAlignment)Enum.Parse(typeof(HorizontalAlignment), value);
            }
        }

        #region INotifyPropertyChanged メンバー
        /// <summary>
        /// NonSerialized keeps subscribers out of binary serialization, so a deserialized box
        /// starts with no PropertyChanged listeners.
        /// </summary>
        [NonSerialized]
        private PropertyChangedEventHandler _propertyChanged;

        /// <summary>
        /// プロパティを変更したときに発生するイベントを取得する。
        /// </summary>
        public override event PropertyChangedEventHandler PropertyChanged
        {
            // Explicit accessors keep the delegate in a private field that can carry
            // NonSerialized; += and -= on a null delegate are valid, so the first subscribe needs
            // no setup.
            add { _propertyChanged += value; }
            remove { _propertyChanged -= value; }
        }

        private void OnPropertyChanged(string propertyName)
        {
            // With no subscribers nothing is raised, which is always the case during construction.
            if (_propertyChanged != null)
            {
                _propertyChanged(this, new PropertyChangedEventArgs(propertyName));
            }
        }
        #endregion // INotifyPropertyChanged メンバー

        #region INotifyValueChanged メンバー
        [NonSerialized]
        private EventHandler<ValueChangedEventArgs> _valueChanged;

        /// <summary>
        /// 値が変更になったときに発生するイベントを取得する。
        /// </summary>
        public override event EventHandler<ValueChangedEventArgs> ValueChanged
        {
            add { _valueChanged += value; }
            remove { _valueChanged -= value; }
        }

        /// <summary>
        /// Called by each setter after OnPropertyChanged, and on its own by the relay lambdas for
        /// nested BoxData and Line changes.
        /// </summary>
        private void OnValueChanged(string propertyName)
        {
            if (_valueChanged != null)
            {
                // The sender is this box even when the change began inside a nested BoxData or
                // Line, so listeners cannot reach the inner object from the sender.
                _valueChanged(this, new ValueChangedEventArgs(propertyName));
            }
        }
        #endregion // INotifyValueChanged メンバー
    }
}
