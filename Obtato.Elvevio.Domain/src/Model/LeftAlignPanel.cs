/*
 * Holds the editable state of a panel that contains text-box controls: position and stacking
 * order, size, page-visibility flags, eight border and corner lines, background, font and
 * alignment. Each setter stores a differing value and raises PropertyChanged, then ValueChanged,
 * with the property's name; an equal value raises nothing. Nested Line objects and the Controls
 * collection, including text boxes added to it later, forward their own changes as ValueChanged
 * under the owning property's name, so one subscription to this panel sees edits anywhere inside
 * it. The alignment enums are stored in XML as names through hidden string properties.
 */
using System;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Xml.Serialization;

namespace Obtato.Elvevio.Domain.Model
{
    [Serializable]
    public class LeftAlignPanel : ILayoutControl, ISizeEditable, IWideEditable, INotifyPropertyChanged, INotifyValueChanged, IRuledLineEditable, IRoundCornerEditable, IFontEditable, IBackgroundEditable
    {
        #region フィールド

        private bool _hideIfGensenEmpty;
        /// <summary>
        /// Written only through the Controls setter, which is where the CollectionChanged
        /// forwarding is attached.
        /// </summary>
        private ObservableCollection<IFormTextBox> _controls;
        private string _fontName = string.Empty;

        /// <summary>
        /// X and Y are doubles compared with !=, so assigning NaN counts as a change every time,
        /// because NaN never equals itself.
        /// </summary>
        private double _x;
        private double _y;
        private int _z;
        private bool _isSupplyForm;
        private bool _showOnlyLastPage;
        private bool _showOnlyFirstPage;
        private double _height;
        private double _width;
        /// <summary>
        /// Eight optional Line objects for the four corner arcs and the four edges. Each starts
        /// null and stays null until assigned through its setter, which is where its change
        /// forwarding is attached.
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
        /// Background and Color are compared with the != operator of ColorInfo. Unlike the Line
        /// properties, no handler is attached to them, so only replacing the object raises events
        /// here.
        /// </summary>
        private ColorInfo _background;
        private bool _useBackgroundTheme;
        private double _fontSize;
        private bool _isBold;
        private bool _isItalic;
        private bool _isUnderline;
        private ColorInfo _color;
        private bool _useFontTheme;
        /// <summary>
        /// Held as enums in memory but persisted in XML as names through the ForStore string
        /// properties below.
        /// </summary>
        private VerticalAlignment _verticalAlignment;
        private HorizontalAlignment _horizontalAlignment;

        /// <summary>
        /// Subscriber lists stay out of the serialized state, so a binary-deserialized panel starts
        /// with no PropertyChanged or ValueChanged subscribers.
        /// </summary>
        [NonSerialized]
        private PropertyChangedEventHandler _propertyChanged;
        [NonSerialized]
        private EventHandler<ValueChangedEventArgs> _valueChanged;

        #endregion

        #region コンストラクタ

        /// <summary>
        /// Starts with an empty collection assigned through the Controls setter, so text boxes are
        /// tracked from the first Add. Every Line property starts null and every ColorInfo at its
        /// default.
        /// </summary>
        public LeftAlignPanel()
        {
            this.Controls = new ObservableCollection<IFormTextBox>();
        }

        #endregion


        #region プロパティ

        public bool HideIfGensenEmpty
        {
            get => _hideIfGensenEmpty;
            set
            {
                if (_hideIfGensenEmpty != value)
                {
                    _hideIfGensenEmpty = value;
                    this.OnPropertyChanged(nameof(this.HideIfGensenEmpty));
                    this.OnValueChanged(nameof(this.HideIfGensenEmpty));
                }
            }
        }

        /// <summary>
        /// Assigning a collection hooks its CollectionChanged, so any add, remove, move, replace or
        /// reset raises ValueChanged for Controls. Each non-null item that the event reports as new
        /// also gets a ValueChanged handler that forwards its edits under the same name. Items
        /// already in a collection when it is assigned are not hooked by this setter. Assigning
        /// null stores null and raises both events without hooking anything.
        /// </summary>
        public ObservableCollection<IFormTextBox> Controls
        {
            get { return _controls; }
            set
            {
                if (_controls != value)
                {
                    _controls = value;
                    if (_controls != null)
                    {
                        // Raises ValueChanged before hooking the new items, so the change that
                        // added an item is reported once here, and later edits inside that item
                        // each report again.
                        _controls.CollectionChanged += (sender, e) =>
                        {
                            OnValueChanged(nameof(this.Controls));
                            ModelHelper.ForEachNewItems<IFormTextBox>(e, o =>
                            {
                                // The item's own event arguments are dropped: subscribers see this
                                // panel as the sender and Controls as the property name, not the
                                // text box's property.
                                o.ValueChanged += (ss, ee) => { this.OnValueChanged(nameof(this.Controls)); };
                            });
                        };
                    }
                    this.OnPropertyChanged(nameof(this.Controls));
                    this.OnValueChanged(nameof(this.Controls));
                }
            }
        }

        /// <summary>
        /// Example: setting X from 10 to 10 raises nothing; setting it from 10 to 12.5 stores 12.5,
        /// then raises PropertyChanged("X") followed by ValueChanged("X").
        /// </summary>
        public override double X
        {
            get => _x;
            set
            {
                if (_x != value)
                {
                    _x = value;
                    this.OnPropertyChanged(nameof(this.X));
                    this.OnValueChanged(nameof(this.X));
                }
            }
        }

        public override double Y
        {
            get => _y;
            set
            {
                if (_y != value)
                {
                    _y = value;
                    this.OnPropertyChanged(nameof(this.Y));
                    this.OnValueChanged(nameof(this.Y));
                }
            }
        }

        /// <summary>
        /// Z is an int, so the comparison is exact; any different value, including a negative one,
        /// is stored without a range check.
        /// </summary>
        public override int Z
        {
            get => _z;
            set
            {
                if (_z != value)
                {
                    _z = value;
                    this.OnPropertyChanged(nameof(this.Z));
                    this.OnValueChanged(nameof(this.Z));
                }
            }
        }

        public override bool IsSupplyForm
        {
            get => _isSupplyForm;
            set
            {
                if (_isSupplyForm != value)
                {
                    _isSupplyForm = value;
                    OnPropertyChanged(nameof(IsSupplyForm));
                    this.OnValueChanged(nameof(this.IsSupplyForm));
                }
            }
        }

        /// <summary>
        /// ShowOnlyLastPage and ShowOnlyFirstPage are independent flags; nothing here stops both
        /// from being true at once.
        /// </summary>
        public override bool ShowOnlyLastPage
        {
            get => _showOnlyLastPage;
            set
            {
                if (_showOnlyLastPage != value)
                {
                    _showOnlyLastPage = value;
                    OnPropertyChanged(nameof(ShowOnlyLastPage));
                    this.OnValueChanged(nameof(this.ShowOnlyLastPage));
                }
            }
        }

        public override bool ShowOnlyFirstPage
        {
            get => _showOnlyFirstPage;
            set
            {
                if (_showOnlyFirstPage != value)
                {
                    _showOnlyFirstPage = value;
                    OnPropertyChanged(nameof(ShowOnlyFirstPage));
                    this.OnValueChanged(nameof(this.ShowOnlyFirstPage));
                }
            }
        }

        /// <summary>
        /// No bounds are enforced: zero, negative or NaN sizes are stored as given. Because NaN
        /// compares unequal to itself, assigning NaN again still raises both events.
        /// </summary>
        public double Height
        {
            get => _height;
            set
            {
                if (_height != value)
                {
                    _height = value;
                    OnPropertyChanged(nameof(Height));
                    OnValueChanged(nameof(Height));
                }
            }
        }

        public double Width
        {
            get => _width;
            set
            {
                if (_width != value)
                {
                    _width = value;
                    OnPropertyChanged(nameof(Width));
                    OnValueChanged(nameof(Width));
                }
            }
        }

        /// <summary>
        /// Only the newly assigned Line is hooked. Its ValueChanged is forwarded as ValueChanged
        /// for LeftTopArcLine, so edits made inside the Line object reach subscribers of this
        /// panel; PropertyChanged is not raised for those inner edits.
        /// </summary>
        public Line LeftTopArcLine
        {
            get { return _leftTopArcLine; }
            set
            {
                if (_leftTopArcLine != value)
                {
                    _leftTopArcLine = value;
                    if (_leftTopArcLine != null)
                    {
                        _leftTopArcLine.ValueChanged += (sender, e) => { this.OnValueChanged(nameof(this.LeftTopArcLine)); };
                    }
                    OnPropertyChanged(nameof(LeftTopArcLine));
                    OnValueChanged(nameof(LeftTopArcLine));
                }
            }
        }

        /// <summary>
        /// Forwards the same way as the other line properties, under the name RightTopArcLine;
        /// assigning null clears the line and raises both events without a subscription.
        /// </summary>
        public Line RightTopArcLine
        {
            get { return _rightTopArcLine; }
            set
            {
                if (_rightTopArcLine != value)
                {
                    _rightTopArcLine = value;
                    if (_rightTopArcLine != null)
                    {
                        _rightTopArcLine.ValueChanged += (sender, e) => { this.OnValueChanged(nameof(this.RightTopArcLine)); };
                    }
                    OnPropertyChanged(nameof(RightTopArcLine));
                    OnValueChanged(nameof(RightTopArcLine));
                }
            }
        }

        public Line LeftBottomArcLine
        {
            get { return _leftBottomArcLine; }
            set
            {
                if (_leftBottomArcLine != value)
                {
                    _leftBottomArcLine = value;
                    if (_leftBottomArcLine != null)
                    {
                        _leftBottomArcLine.ValueChanged += (sender, e) => { this.OnValueChanged(nameof(this.LeftBottomArcLine)); };
                    }
                    OnPropertyChanged(nameof(LeftBottomArcLine));
                    OnValueChanged(nameof(LeftBottomArcLine));
                }
            }
        }

        public Line RightBottomArcLine
        {
            get { return _rightBottomArcLine; }
            set
            {
                if (_rightBottomArcLine != value)
                {
                    _rightBottomArcLine = value;
                    if (_rightBottomArcLine != null)
                    {
                        _rightBottomArcLine.ValueChanged += (sender, e) => { this.OnValueChanged(nameof(this.RightBottomArcLine)); };
                    }
                    OnPropertyChanged(nameof(RightBottomArcLine));
                    OnValueChanged(nameof(RightBottomArcLine));
                }
            }
        }

        /// <summary>
        /// Edits inside the assigned TopLine reach this panel only as ValueChanged named TopLine,
        /// so a single subscriber on the panel can track border changes without watching each Line.
        /// </summary>
        public Line TopLine
        {
            get { return _topLine; }
            set
            {
                if (_topLine != value)
                {
                    _topLine = value;
                    if (_topLine != null)
                    {
                        _topLine.ValueChanged += (sender, e) => { this.OnValueChanged(nameof(this.TopLine)); };
                    }
                    OnPropertyChanged(nameof(TopLine));
                    OnValueChanged(nameof(TopLine));
                }
            }
        }

        public Line BottomLine
        {
            get { return _bottomLine; }
            set
            {
                if (_bottomLine != value)
                {
                    _bottomLine = value;
                    if (_bottomLine != null)
                    {
                        _bottomLine.ValueChanged += (sender, e) => { this.OnValueChanged(nameof(this.BottomLine)); };
                    }
                    OnPropertyChanged(nameof(BottomLine));
                    OnValueChanged(nameof(BottomLine));
                }
            }
        }

        public Line LeftLine
        {
            get { return _leftLine; }
            set
            {
                if (_leftLine != value)
                {
                    _leftLine = value;
                    if (_leftLine != null)
                    {
                        _leftLine.ValueChanged += (sender, e) => { this.OnValueChanged(nameof(this.LeftLine)); };
                    }
                    OnPropertyChanged(nameof(LeftLine));
                    OnValueChanged(nameof(LeftLine));
                }
            }
        }

        public Line RightLine
        {
            get { return _rightLine; }
            set
            {
                if (_rightLine != value)
                {
                    _rightLine = value;
                    if (_rightLine != null)
                    {
                        _rightLine.ValueChanged += (sender, e) => { this.OnValueChanged(nameof(this.RightLine)); };
                    }
                    OnPropertyChanged(nameof(RightLine));
                    OnValueChanged(nameof(RightLine));
                }
            }
        }

        public ColorInfo Background
        {
            get => _background;
            set
            {
                if (_background != value)
                {
                    _background = value;
                    OnPropertyChanged(nameof(Background));
                    OnValueChanged(nameof(this.Background));
                }
            }
        }

        public bool UseBackgroundTheme
        {
            get => _useBackgroundTheme;
            set
            {
                if (_useBackgroundTheme != value)
                {
                    _useBackgroundTheme = value;
                    OnPropertyChanged(nameof(UseBackgroundTheme));
                    OnValueChanged(nameof(this.UseBackgroundTheme));
                }
            }
        }

        /// <summary>
        /// FontName starts as an empty string rather than null. String comparison is by value, so
        /// assigning an equal string held in a different instance raises nothing.
        /// </summary>
        public string FontName
        {
            get => _fontName;
            set
            {
                if (_fontName != value)
                {
                    _fontName = value;
                    this.OnPropertyChanged(nameof(this.FontName));
                    this.OnValueChanged(nameof(this.FontName));
                }
            }
        }

        /// <summary>
        /// FontSize accepts any double; no minimum or maximum is applied here.
        /// </summary>
        public double FontSize
        {
            get => _fontSize;
            set
            {
                if (_fontSize != value)
                {
                    _fontSize = value;
                    this.OnPropertyChanged(nameof(this.FontSize));
                    this.OnValueChanged(nameof(this.FontSize));
                }
            }
        }

        /// <summary>
        /// IsBold, IsItalic and IsUnderline are independent flags, each announced under its own
        /// name.
        /// </summary>
        public bool IsBold
        {
            get { return _isBold; }
            set
            {
                if (_isBold != value)
                {
                    _isBold = value;
                    this.OnPropertyChanged(nameof(this.IsBold));
                    this.OnValueChanged(nameof(this.IsBold));
                }
            }
        }

        public bool IsItalic
        {
            get { return _isItalic; }
            set
            {
                if (_isItalic != value)
                {
                    _isItalic = value;
                    this.OnPropertyChanged(nameof(this.IsItalic));
                    this.OnValueChanged(nameof(this.IsItalic));
                }
            }
        }

        public bool IsUnderline
        {
            get { return _isUnderline; }
            set
            {
                if (_isUnderline != value)
                {
                    _isUnderline = value;
                    this.OnPropertyChanged(nameof(this.IsUnderline));
                    this.OnValueChanged(nameof(this.IsUnderline));
                }
            }
        }

        public ColorInfo Color
        {
            get => _color;
            set
            {
                if (_color != value)
                {
                    _color = value;
                    OnPropertyChanged(nameof(Color));
                    OnValueChanged(nameof(this.Color));
                }
            }
        }

        public bool UseFontTheme
        {
            get => _useFontTheme;
            set
            {
                if (_useFontTheme != value)
                {
                    _useFontTheme = value;
                    OnPropertyChanged(nameof(UseFontTheme));
                    OnValueChanged(nameof(this.UseFontTheme));
                }
            }
        }

        /// <summary>
        /// XmlSerializer skips this property; the value is written and read through
        /// VerticalAlignmentForStore instead.
        /// </summary>
        [XmlIgnore]
        public VerticalAlignment VerticalAlignment
        {
            get => _verticalAlignment;
            set
            {
                if (_verticalAlignment != value)
                {
                    _verticalAlignment = value;
                    this.OnPropertyChanged(nameof(this.VerticalAlignment));
                    this.OnValueChanged(nameof(this.VerticalAlignment));
                }
            }
        }

        /// <summary>
        /// Writes the enum name under an element named VerticalAlignment. Reading it back goes
        /// through the VerticalAlignment setter, so the usual change events fire during
        /// deserialization for any value that differs from the default. An unknown or null name
        /// makes Enum.Parse throw.
        /// </summary>
        [EditorBrowsable(EditorBrowsableState.Never)]
        [XmlElement(nameof(VerticalAlignment))]
        public string VerticalAlignmentForStore
        {
            get { return this.VerticalAlignment.ToString(); }
            set { this.VerticalAlignment = (VerticalAlignment)Enum.Parse(typeof(VerticalAlignment), value); }
        }

        [XmlIgnore]
        public HorizontalAlignment HorizontalAlignment
        {
            get => _horizontalAlignment;
            set
            {
                if (_horizontalAlignment != value)
                {
                    _horizontalAlignment = value;
                    this.OnPropertyChanged(nameof(this.HorizontalAlignment));
                    this.OnValueChanged(nameof(this.HorizontalAlignment));
                }
            }
        }

        /// <summary>
        /// Mirrors VerticalAlignmentForStore for HorizontalAlignment; EditorBrowsable hides it from
        /// editor completion so code uses the enum property.
        /// </summary>
        [EditorBrowsable(EditorBrowsableState.Never)]
        [XmlElement(nameof(HorizontalAlignment))]
        public string HorizontalAlignmentForStore
        {
            get { return this.HorizontalAlignment.ToString(); }
            set { this.HorizontalAlignment = (HorizontalAlignment)Enum.Parse(typeof(HorizontalAlignment), value); }
        }

        #endregion


        #region イベント

        /// <summary>
        /// Explicit accessors keep the subscriber list in the NonSerialized field, so the event
        /// adds no serialized state.
        /// </summary>
        public override event PropertyChangedEventHandler PropertyChanged
        {
            add { this._propertyChanged += value; }
            remove { this._propertyChanged -= value; }
        }

        /// <summary>
        /// The ?. operator reads the delegate once, so a handler removed at the same moment cannot
        /// cause a call on null; each call allocates fresh event arguments.
        /// </summary>
        private void OnPropertyChanged(string propertyName)
        {
            this._propertyChanged?.Invoke(this, new PropertyChangedEventArgs(propertyName));
        }

        public override event EventHandler<ValueChangedEventArgs> ValueChanged
        {
            add { this._valueChanged += value; }
            remove { this._valueChanged -= value; }
        }

        /// <summary>
        /// Every setter and every forwarding lambda ends up here, so this is the one point where
        /// ValueChanged fires; in setters it always follows the matching PropertyChanged.
        /// </summary>
        private void OnValueChanged(string propertyName)
        {
            this._valueChanged?.Invoke(this, new ValueChangedEventArgs(propertyName));
        }

        #endregion
    }
}
