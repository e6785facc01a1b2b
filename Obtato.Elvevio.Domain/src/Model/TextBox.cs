/*
 * Holds the layout, border, font and alignment settings of one text box and reports every change
 * through two events. Each setter compares the incoming value with its backing field using the
 * type's != operator and stores it only when it differs. It then raises PropertyChanged and
 * afterwards ValueChanged, both carrying the property name. Data and the eight Line properties
 * also listen to the assigned object's own ValueChanged, so an inner edit surfaces here as
 * ValueChanged under the owning property's name. The alignment enums are written to XML as strings
 * through proxy properties.
 */
using System;
using System.ComponentModel;
using System.Xml.Serialization;

namespace Obtato.Elvevio.Domain.Model
{
    /// <summary>テキストボックスを表します。</summary>
    [Serializable]
    public class TextBox : IFormTextBox, INotifyPropertyChanged, INotifyValueChanged
    {
        /// <summary>フォント名を取得/設定します。</summary>
        public override string FontName {get{return _fontName;} set{if(_fontName != value){_fontName = value; OnPropertyChanged("FontName"); OnValueChanged("FontName");}}}
        /// <summary>
        /// Initialised to an empty string rather than null, so FontName reads as empty on a new
        /// text box; the Line and ColorInfo fields start out null.
        /// </summary>
        string _fontName = string.Empty;

        /// <summary>データを取得/設定します。</summary>
        public override BoxData Data {get{return _data;} set{if(_data != value){_data = value; if(_data != null){_data.ValueChanged += delegate(object sender, ValueChangedEventArgs e) { OnValueChanged("Data") ; };} OnPropertyChanged("Data"); OnValueChanged("Data");}}}
        /// <summary>
        /// Backs Data. Assigning a different non-null BoxData attaches an anonymous handler to that
        /// object's ValueChanged, which re-raises this box's ValueChanged as "Data" without
        /// PropertyChanged. Assigning null raises both events but attaches nothing.
        /// </summary>
        BoxData _data;

        /// <summary>[元洋]ラベルが空ならボックスを非表示にするか取得/設定します。</summary>
        public override bool HideIfGensenEmpty {get{return _hideIfGensenEmpty;} set{if(_hideIfGensenEmpty != value){_hideIfGensenEmpty = value; OnPropertyChanged("HideIfGensenEmpty"); OnValueChanged("HideIfGensenEmpty");}}}
        bool _hideIfGensenEmpty;

        /// <summary>X座標(ミリメートル)を取得/設定します。</summary>
        public override double X {get{return _x;} set{if(_x != value){_x = value; OnPropertyChanged("X"); OnValueChanged("X");}}}
        /// <summary>
        /// Backs X. Setting X from 5.0 to 5.0 raises nothing; setting it from 5.0 to 7.5 stores
        /// 7.5, then raises PropertyChanged("X") and ValueChanged("X") in that order. The other
        /// value-typed properties behave the same way.
        /// </summary>
        double _x;

        /// <summary>Y座標(ミリメートル)を取得/設定します。</summary>
        public override double Y {get{return _y;} set{if(_y != value){_y = value; OnPropertyChanged("Y"); OnValueChanged("Y");}}}
        double _y;

        /// <summary>表示順序を取得/設定します。</summary>
        public override int Z {get{return _z;} set{if(_z != value){_z = value; OnPropertyChanged("Z"); OnValueChanged("Z");}}}
        /// <summary>
        /// Backs Z, the display order; any int is accepted, and only a real change raises events.
        /// </summary>
        int _z;

        /// <summary>控えに出力するか取得/設定します。</summary>
        public override bool IsSupplyForm {get{return _isSupplyForm;} set{if(_isSupplyForm != value){_isSupplyForm = value; OnPropertyChanged("IsSupplyForm"); OnValueChanged("IsSupplyForm");}}}
        bool _isSupplyForm;

        /// <summary>最終ページだけに表示するか取得/設定します。</summary>
        public override bool ShowOnlyLastPage {get{return _showOnlyLastPage;} set{if(_showOnlyLastPage != value){_showOnlyLastPage = value; OnPropertyChanged("ShowOnlyLastPage"); OnValueChanged("ShowOnlyLastPage");}}}
        bool _showOnlyLastPage;

        /// <summary>最初のページだけに表示するか取得/設定します。</summary>
        public override bool ShowOnlyFirstPage {get{return _showOnlyFirstPage;} set{if(_showOnlyFirstPage != value){_showOnlyFirstPage = value; OnPropertyChanged("ShowOnlyFirstPage"); OnValueChanged("ShowOnlyFirstPage");}}}
        bool _showOnlyFirstPage;

        /// <summary>高さを取得/設定します。</summary>
        public override double Height {get{return _height;} set{if(_height != value){_height = value; OnPropertyChanged("Height"); OnValueChanged("Height");}}}
        double _height;

        /// <summary>幅を取得/設定します。</summary>
        public override double Width {get{return _width;} set{if(_width != value){_width = value; OnPropertyChanged("Width"); OnValueChanged("Width");}}}
        double _width;

        /// <summary>左上の曲線を表す線を取得/設定します。</summary>
        public override Line LeftTopArcLine {get{return _leftTopArcLine;} set{if(_leftTopArcLine != value){_leftTopArcLine = value; if(_leftTopArcLine != null){_leftTopArcLine.ValueChanged += delegate(object sender, ValueChangedEventArgs e) { OnValueChanged("LeftTopArcLine") ; };} OnPropertyChanged("LeftTopArcLine"); OnValueChanged("LeftTopArcLine");}}}
        /// <summary>
        /// Backs LeftTopArcLine. As with every Line property, the setter hooks the new Line's
        /// ValueChanged, so an edit inside the line is reported by this box as
        /// ValueChanged("LeftTopArcLine") and a listener on the box alone sees border edits.
        /// </summary>
        Line _leftTopArcLine;

        /// <summary>右上の曲線を表す線を取得/設定します。</summary>
        public override Line RightTopArcLine {get{return _rightTopArcLine;} set{if(_rightTopArcLine != value){_rightTopArcLine = value; if(_rightTopArcLine != null){_rightTopArcLine.ValueChanged += delegate(object sender, ValueChangedEventArgs e) { OnValueChanged("RightTopArcLine") ; };} OnPropertyChanged("RightTopArcLine"); OnValueChanged("RightTopArcLine");}}}
        Line _rightTopArcLine;

        /// <summary>左下の曲線を表す線を取得/設定します。</summary>
        public override Line LeftBottomArcLine {get{return _leftBottomArcLine;} set{if(_leftBottomArcLine != value){_leftBottomArcLine = value; if(_leftBottomArcLine != null){_leftBottomArcLine.ValueChanged += delegate(object sender, ValueChangedEventArgs e) { OnValueChanged("LeftBottomArcLine") ; };} OnPropertyChanged("LeftBottomArcLine"); OnValueChanged("LeftBottomArcLine");}}}
        Line _leftBottomArcLine;

        /// <summary>右下の曲線を表す線を取得/設定します。</summary>
        public override Line RightBottomArcLine {get{return _rightBottomArcLine;} set{if(_rightBottomArcLine != value){_rightBottomArcLine = value; if(_rightBottomArcLine != null){_rightBottomArcLine.ValueChanged += delegate(object sender, ValueChangedEventArgs e) { OnValueChanged("RightBottomArcLine") ; };} OnPropertyChanged("RightBottomArcLine"); OnValueChanged("RightBottomArcLine");}}}
        Line _rightBottomArcLine;

        /// <summary>上側の線を取得/設定します。</summary>
        public override Line TopLine {get{return _topLine;} set{if(_topLine != value){_topLine = value; if(_topLine != null){_topLine.ValueChanged += delegate(object sender, ValueChangedEventArgs e) { OnValueChanged("TopLine") ; };} OnPropertyChanged("TopLine"); OnValueChanged("TopLine");}}}
        Line _topLine;

        /// <summary>下側の線を取得/設定します。</summary>
        public override Line BottomLine {get{return _bottomLine;} set{if(_bottomLine != value){_bottomLine = value; if(_bottomLine != null){_bottomLine.ValueChanged += delegate(object sender, ValueChangedEventArgs e) { OnValueChanged("BottomLine") ; };} OnPropertyChanged("BottomLine"); OnValueChanged("BottomLine");}}}
        Line _bottomLine;

        /// <summary>左側の線を取得/設定します。</summary>
        public override Line LeftLine {get{return _leftLine;} set{if(_leftLine != value){_leftLine = value; if(_leftLine != null){_leftLine.ValueChanged += delegate(object sender, ValueChangedEventArgs e) { OnValueChanged("LeftLine") ; };} OnPropertyChanged("LeftLine"); OnValueChanged("LeftLine");}}}
        Line _leftLine;

        /// <summary>右側の線を取得/設定します。</summary>
        public override Line RightLine {get{return _rightLine;} set{if(_rightLine != value){_rightLine = value; if(_rightLine != null){_rightLine.ValueChanged += delegate(object sender, ValueChangedEventArgs e) { OnValueChanged("RightLine") ; };} OnPropertyChanged("RightLine"); OnValueChanged("RightLine");}}}
        Line _rightLine;

        /// <summary>背景色を取得/設定します。</summary>
        public override ColorInfo Background {get{return _background;} set{if(_background != value){_background = value; OnPropertyChanged("Background"); OnValueChanged("Background");}}}
        /// <summary>
        /// Backs Background. No handler is attached to a ColorInfo, so a change inside it goes
        /// unreported here; only assigning a different object raises events. UseBackgroundTheme is
        /// separate and not read by this setter.
        /// </summary>
        ColorInfo _background;

        /// <summary>デザインテーマの背景色を使用するか取得/設定します。</summary>
        public override bool UseBackgroundTheme {get{return _useBackgroundTheme;} set{if(_useBackgroundTheme != value){_useBackgroundTheme = value; OnPropertyChanged("UseBackgroundTheme"); OnValueChanged("UseBackgroundTheme");}}}
        bool _useBackgroundTheme;

        /// <summary>フォントサイズを取得/設定します。</summary>
        public override double FontSize {get{return _fontSize;} set{if(_fontSize != value){_fontSize = value; OnPropertyChanged("FontSize"); OnValueChanged("FontSize");}}}
        double _fontSize;

        /// <summary>太字を取得/設定します。</summary>
        public override bool IsBold {get{return _isBold;} set{if(_isBold != value){_isBold = value; OnPropertyChanged("IsBold"); OnValueChanged("IsBold");}}}
        bool _isBold;

        /// <summary>斜体を取得/設定します。</summary>
        public override bool IsItalic {get{return _isItalic;} set{if(_isItalic != value){_isItalic = value; OnPropertyChanged("IsItalic"); OnValueChanged("IsItalic");}}}
        bool _isItalic;

        /// <summary>下線を取得/設定します。</summary>
        public override bool IsUnderline {get{return _isUnderline;} set{if(_isUnderline != value){_isUnderline = value; OnPropertyChanged("IsUnderline"); OnValueChanged("IsUnderline");}}}
        bool _isUnderline;

        /// <summary>文字の色を取得/設定します。</summary>
        public override ColorInfo Color {get{return _color;} set{if(_color != value){_color = value; OnPropertyChanged("Color"); OnValueChanged("Color");}}}
        /// <summary>
        /// Backs Color; like Background, only replacing the ColorInfo is reported, and UseFontTheme
        /// is kept in its own field.
        /// </summary>
        ColorInfo _color;

        /// <summary>デザインテーマのフォント色を使用するか取得/設定します。</summary>
        public override bool UseFontTheme {get{return _useFontTheme;} set{if(_useFontTheme != value){_useFontTheme = value; OnPropertyChanged("UseFontTheme"); OnValueChanged("UseFontTheme");}}}
        bool _useFontTheme;

        /// <summary>列挙体 "Obtato.Elvevio.Domain.Model.VerticalAlignment" の値による縦に関する文字列の配置方法を取得/設定します。</summary>
        [XmlIgnore]
        public override VerticalAlignment VerticalAlignment {get{return _verticalAlignment;} set{if(_verticalAlignment != value){_verticalAlignment = value; OnPropertyChanged("VerticalAlignment"); OnValueChanged("VerticalAlignment");}}}
        /// <summary>
        /// Backs VerticalAlignment, which is XmlIgnore; VerticalAlignmentForStore carries it to XML
        /// under the element name VerticalAlignment. ToString writes the member name, and
        /// Enum.Parse reads it back case-sensitively, throwing on null or an unknown name. The
        /// proxy assigns through the enum setter, so loading raises the usual events for listeners
        /// already attached.
        /// </summary>
        VerticalAlignment _verticalAlignment;

        /// <summary>XMLにシリアライズ関数等がデータを保存/取得する場合に使用します。</summary>
        [EditorBrowsable(EditorBrowsableState.Never)]
        [XmlElement("VerticalAlignment")]
        public string VerticalAlignmentForStore {get{return VerticalAlignment.ToString();} set{VerticalAlignment = (VerticalAlignment)Enum.Parse(typeof(VerticalAlignment), value);}}

        /// <summary>列挙体 "Obtato.Elvevio.Domain.Model.HorizontalAlignment" の値による横に関する文字列の配置方法を取得/設定します。</summary>
        [XmlIgnore]
        public override HorizontalAlignment HorizontalAlignment {get{return _horizontalAlignment;} set{if(_horizontalAlignment != value){_horizontalAlignment = value; OnPropertyChanged("HorizontalAlignment"); OnValueChanged("HorizontalAlignment");}}}
        /// <summary>
        /// Backs HorizontalAlignment; HorizontalAlignmentForStore mirrors the vertical proxy, so a
        /// stored member name round-trips to the same member, and Enum.Parse also accepts a numeric
        /// string such as "1".
        /// </summary>
        HorizontalAlignment _horizontalAlignment;

        /// <summary>XMLにシリアライズ関数等がデータを保存/取得する場合に使用します。</summary>
        [EditorBrowsable(EditorBrowsableState.Never)]
        [XmlElement("HorizontalAlignment")]
        public string HorizontalAlignmentForStore {get{return HorizontalAlignment.ToString();} set{HorizontalAlignment = (HorizontalAlignment)Enum.Parse(typeof(HorizontalAlignment), value);}}

        /// <summary>プロパティが変更された時に発生します。</summary>
        public override event PropertyChangedEventHandler  PropertyChanged{add{_propertyChanged+=value;} remove{_propertyChanged-=value;}}

        /// <summary>
        /// NonSerialized keeps subscribers out of binary serialization; a deserialized box has this
        /// field null until someone subscribes, and OnPropertyChanged checks for null so setters
        /// still work.
        /// </summary>
        [NonSerialized]
        PropertyChangedEventHandler _propertyChanged;
        /// <summary>
        /// Raises PropertyChanged with this box as sender; private, so only the setters here call
        /// it, always just before OnValueChanged.
        /// </summary>
        void OnPropertyChanged(string propertyName){if(_propertyChanged!=null){_propertyChanged(this, new PropertyChangedEventArgs(propertyName));}}

        /// <summary>プロパティの値が変更された時に発生します。</summary>
        public override event EventHandler<ValueChangedEventArgs> ValueChanged{add{_valueChanged+=value;} remove{_valueChanged-=value;}}

        /// <summary>
        /// Backs ValueChanged; also NonSerialized, so a deserialized box starts with no
        /// ValueChanged subscribers.
        /// </summary>
        [NonSerialized]
        EventHandler<ValueChangedEventArgs> _valueChanged;
        /// <summary>
        /// Raises ValueChanged with this box as sender; direct setter calls and the handlers
        /// forwarded from Data and the Line properties all end here.
        /// </summary>
        void OnValueChanged(string propertyName){if(_valueChanged!=null){_valueChanged(this, new ValueChangedEventArgs(propertyName));}}

        /// <summary>コンストラクタ。</summary>
        public TextBox()
        {
            // Uses the Data setter instead of the field so the forwarding handler is attached to
            // the new BoxData; with no subscribers yet, the raised events reach nobody, and Data
            // is non-null on every newly constructed box.
            Data = new BoxData();
        }
    }
    
}
