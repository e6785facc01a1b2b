/*
 * Holds the settings of a seal box in a layout. These are a count, a text orientation, position
 * and size, page-visibility flags, eight border and corner Lines plus a vertical divider, and a
 * background colour with a theme switch. Every setter stores only a differing value, then raises
 * PropertyChanged followed by ValueChanged with the property's name. Each Line slot relays its
 * Line's ValueChanged as ValueChanged under the slot's name. An owner listening to ValueChanged
 * therefore hears nested edits, which arrive without PropertyChanged. For XML, StringOrientation
 * is kept as its name through a string companion property.
 */
using System;
using System.ComponentModel;
using System.Xml.Serialization;

namespace Obtato.Elvevio.Domain.Model
{
    [Serializable]
    public class SalesPersonSealLayout : ILayoutControl, ISizeEditable, IWideEditable, INotifyPropertyChanged, INotifyValueChanged, IRoundCornerEditable, IStackCellRuledLineEditable, IRuledLineEditable, IBackgroundEditable
    {
        /// <summary>
        /// No range check is made: zero or a negative count is stored as given.
        /// </summary>
        private int _count;
        public int Count
        {
            get { return _count; }

            set
            {
                if (_count != value)
                {
                    _count = value;
                    OnPropertyChanged("Count");
                    OnValueChanged("Count");
                }
            }
        }

        private StringOrientation _stringOrientation;
        /// <summary>
        /// XmlSerializer skips this enum property. The string property StringOrientationForStore
        /// below writes it as the element StringOrientation.
        /// </summary>
        [XmlIgnore]
        public StringOrientation StringOrientation
        {
            get { return _stringOrientation; }

            set
            {
                if (_stringOrientation != value)
                {
                    _stringOrientation = value;
                    OnPropertyChanged("StringOrientation");
                    OnValueChanged("StringOrientation");
                }
            }
        }

        [XmlElement("StringOrientation")]
        [EditorBrowsable(EditorBrowsableState.Never)]
        public string StringOrientationForStore
        {
            // Writes the member name, or the number as text when the value matches no defined
            // member.
            get { return this.StringOrientation.ToString(); }
            // Enum.Parse is case-sensitive and throws on null or an unknown name. A numeric string
            // passes even if it names no member. The value goes through the setter, so both events
            // fire when it differs.
            set { this.StringOrientation = (StringOrientation)Enum.Parse(typeof(StringOrientation), value); }
        }

        private double _x;
        public override double X
        {
            get { return _x; }

            set
            {
                // IEEE comparison applies. Assigning NaN over NaN raises both events each time.
                // 0.0 and -0.0 count as equal, so moving between them stores nothing.
                if (_x != value)
                {
                    _x = value;
                    // The field is written first, so handlers of either event read the new X.
                    // PropertyChanged always precedes ValueChanged.
                    OnPropertyChanged("X");
                    OnValueChanged("X");
                }
            }
        }

        private double _y;
        public override double Y
        {
            get { return _y; }

            set
            {
                if (_y != value)
                {
                    _y = value;
                    OnPropertyChanged("Y");
                    OnValueChanged("Y");
                }
            }
        }

        private int _z;
        public override int Z
        {
            get { return _z; }

            set
            {
                if (_z != value)
                {
                    // Any int is stored, including negatives; nothing here orders it against other
                    // controls.
                    _z = value;
                    OnPropertyChanged("Z");
                    OnValueChanged("Z");
                }
            }
        }

        private bool _isSupplyForm;
        public override bool IsSupplyForm
        {
            get { return _isSupplyForm; }

            set
            {
                if (_isSupplyForm != value)
                {
                    _isSupplyForm = value;
                    OnPropertyChanged("IsSupplyForm");
                    OnValueChanged("IsSupplyForm");
                }
            }
        }

        private bool _showOnlyLastPage;
        public override bool ShowOnlyLastPage
        {
            get { return _showOnlyLastPage; }

            // ShowOnlyLastPage and ShowOnlyFirstPage are independent fields. Setting one leaves
            // the other unchanged, so both may be true.
            set
            {
                if (_showOnlyLastPage != value)
                {
                    _showOnlyLastPage = value;
                    OnPropertyChanged("ShowOnlyLastPage");
                    OnValueChanged("ShowOnlyLastPage");
                }
            }
        }

        private bool _showOnlyFirstPage;
        public override bool ShowOnlyFirstPage
        {
            get { return _showOnlyFirstPage; }

            set
            {
                if (_showOnlyFirstPage != value)
                {
                    _showOnlyFirstPage = value;
                    OnPropertyChanged("ShowOnlyFirstPage");
                    OnValueChanged("ShowOnlyFirstPage");
                }
            }
        }

        private double _height;
        public double Height
        {
            get { return _height; }

            set
            {
                // Height and Width accept any double, including zero and negatives, and are not
                // checked against Count or the Lines.
                if (_height != value)
                {
                    _height = value;
                    OnPropertyChanged("Height");
                    OnValueChanged("Height");
                }
            }
        }

        private double _width;
        public double Width
        {
            get { return _width; }

            set
            {
                if (_width != value)
                {
                    _width = value;
                    OnPropertyChanged("Width");
                    OnValueChanged("Width");
                }
            }
        }

        private Line _leftTopArcLine;
        public Line LeftTopArcLine
        {
            get { return _leftTopArcLine; }

            set
            {
                // Line defines no != operator, so the same instance assigned twice is ignored and
                // gets no second relay handler.
                if (_leftTopArcLine != value)
                {
                    _leftTopArcLine = value;

                    // Null empties the slot and attaches nothing, but both events still fire, so
                    // listeners learn of the removal.
                    if (_leftTopArcLine != null)
                    {
                        // The lambda captures this object. Example: changing LeftTopArcLine.Color
                        // makes the Line raise ValueChanged("Color"). This handler raises
                        // ValueChanged("LeftTopArcLine") here, with no PropertyChanged and without
                        // the inner name.
                        _leftTopArcLine.ValueChanged += (sender, e) =>
                        {
                            OnValueChanged("LeftTopArcLine");
                        };
                    }

                    OnPropertyChanged("LeftTopArcLine");
                    OnValueChanged("LeftTopArcLine");
                }
            }
        }

        private Line _rightTopArcLine;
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
                        _rightTopArcLine.ValueChanged += (sender, e) =>
                        {
                            OnValueChanged("RightTopArcLine");
                        };
                    }

                    OnPropertyChanged("RightTopArcLine");
                    OnValueChanged("RightTopArcLine");
                }
            }
        }

        private Line _leftBottomArcLine;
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
                        _leftBottomArcLine.ValueChanged += (sender, e) =>
                        {
                            OnValueChanged("LeftBottomArcLine");
                        };
                    }

                    OnPropertyChanged("LeftBottomArcLine");
                    OnValueChanged("LeftBottomArcLine");
                }
            }
        }

        private Line _rightBottomArcLine;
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
                        _rightBottomArcLine.ValueChanged += (sender, e) =>
                        {
                            OnValueChanged("RightBottomArcLine");
                        };
                    }

                    OnPropertyChanged("RightBottomArcLine");
                    OnValueChanged("RightBottomArcLine");
                }
            }
        }

        private Line _verticalLine;
        public Line VerticalLine
        {
            get { return _verticalLine; }

            set
            {
                if (_verticalLine != value)
                {
                    _verticalLine = value;

                    if (_verticalLine != null)
                    {
                        // VerticalLine has the same relay as the border slots. Changing its type
                        // surfaces here as ValueChanged("VerticalLine").
                        _verticalLine.ValueChanged += (sender, e) =>
                        {
                            OnValueChanged("VerticalLine");
                        };
                    }

                    OnPropertyChanged("VerticalLine");
                    OnValueChanged("VerticalLine");
                }
            }
        }

        private Line _topLine;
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
                        // Any change inside the top line reaches this object's ValueChanged
                        // listeners as ValueChanged("TopLine").
                        _topLine.ValueChanged += (sender, e) =>
                        {
                            OnValueChanged("TopLine");
                        };
                    }

                    OnPropertyChanged("TopLine");
                    OnValueChanged("TopLine");
                }
            }
        }

        private Line _bottomLine;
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
                        _bottomLine.ValueChanged += (sender, e) =>
                        {
                            OnValueChanged("BottomLine");
                        };
                    }

                    OnPropertyChanged("BottomLine");
                    OnValueChanged("BottomLine");
                }
            }
        }

        private Line _leftLine;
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
                        _leftLine.ValueChanged += (sender, e) =>
                        {
                            OnValueChanged("LeftLine");
                        };
                    }

                    OnPropertyChanged("LeftLine");
                    OnValueChanged("LeftLine");
                }
            }
        }

        private Line _rightLine;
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
                        _rightLine.ValueChanged += (sender, e) =>
                        {
                            OnValueChanged("RightLine");
                        };
                    }

                    OnPropertyChanged("RightLine");
                    OnValueChanged("RightLine");
                }
            }
        }

        private ColorInfo _background;
        public ColorInfo Background
        {
            get { return _background; }

            set
            {
                // The comparison uses ColorInfo's != operator. This colour and UseBackgroundTheme
                // are separate values, and setting one does not alter the other.
                if (_background != value)
                {
                    _background = value;
                    OnPropertyChanged("Background");
                    OnValueChanged("Background");
                }
            }
        }

        private bool _useBackgroundTheme;
        public bool UseBackgroundTheme
        {
            get { return _useBackgroundTheme; }

            set
            {
                if (_useBackgroundTheme != value)
                {
                    _useBackgroundTheme = value;
                    OnPropertyChanged("UseBackgroundTheme");
                    OnValueChanged("UseBackgroundTheme");
                }
            }
        }

        /// <summary>
        /// NonSerialized keeps subscribers out of binary serialization; a deserialized object
        /// starts with none.
        /// </summary>
        [NonSerialized]
        private PropertyChangedEventHandler _propertyChanged;
        public override event PropertyChangedEventHandler PropertyChanged
        {
            add { _propertyChanged += value; }
            remove { _propertyChanged -= value; }
        }

        private void OnPropertyChanged(string propertyName)
        {
            if (_propertyChanged != null)
            {
                _propertyChanged(this, new PropertyChangedEventArgs(propertyName));
            }
        }

        /// <summary>
        /// Line's handler field is NonSerialized too, and it holds the relays added by the Line
        /// setters. After binary deserialization, the nine Line slots no longer forward into this
        /// event until each is assigned again through its setter.
        /// </summary>
        [NonSerialized]
        private EventHandler<ValueChangedEventArgs> _valueChanged;
        public override event EventHandler<ValueChangedEventArgs> ValueChanged
        {
            add { _valueChanged += value; }
            remove { _valueChanged -= value; }
        }

        /// <summary>
        /// The sender is this object and the name is this object's property. With no subscribers
        /// nothing happens.
        /// </summary>
        private void OnValueChanged(string propertyName)
        {
            if (_valueChanged != null)
            {
                _valueChanged(this, new ValueChangedEventArgs(propertyName));
            }
        }
    }
}
