/*
 * Holds the position, size, page-visibility flags and the eight border and corner Line objects of
 * a panel in a layout, and reports every change through two events. Each setter stores the new
 * value only when it differs from the old one. It then raises PropertyChanged followed by
 * ValueChanged, both carrying the property's name. Each Line setter also subscribes to the
 * assigned Line's ValueChanged. An edit made inside a Line therefore reaches this panel's
 * listeners as ValueChanged alone, named after the slot that holds the Line. An owner that watches
 * only ValueChanged thus learns of nested edits too.
 */
using System;
using System.ComponentModel;

namespace Obtato.Elvevio.Domain.Model
{
    [Serializable]
    public class ImagePanel : ILayoutControl, ISizeEditable, IWideEditable, INotifyPropertyChanged, INotifyValueChanged, IRuledLineEditable, IRoundCornerEditable
    {
        /// <summary>
        /// Binary serialization writes and restores this field directly, not through the setter, so
        /// restoring a panel raises no events.
        /// </summary>
        private Guid _iD;
        public Guid ID
        {
            get { return _iD; }

            set
            {
                // Guid comparison is by value, so assigning an equal Guid that was created
                // elsewhere raises nothing.
                if (_iD != value)
                {
                    _iD = value;
                    OnPropertyChanged("ID");
                    OnValueChanged("ID");
                }
            }
        }

        private double _x;
        public override double X
        {
            get { return _x; }

            set
            {
                // For doubles, != follows IEEE rules. If the field already holds NaN, assigning
                // NaN again still counts as a change and raises both events every time. 0.0 and
                // -0.0 compare equal, so switching between them stores nothing and raises nothing.
                if (_x != value)
                {
                    _x = value;
                    // PropertyChanged fires before ValueChanged, and both fire after the field is
                    // written, so handlers of either event already read the new X.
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
                    // No range check is made: zero, negative or any other int is stored as given.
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
        /// <summary>
        /// ShowOnlyFirstPage and ShowOnlyLastPage are stored independently. Setting one does not
        /// clear the other, so both can be true at once.
        /// </summary>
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
                // Height and Width accept any double, including zero and negatives; nothing here
                // clamps them or relates them to X and Y.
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
                // Line defines no != operator, so this is a reference comparison. Reassigning the
                // same Line instance does nothing and adds no second handler.
                if (_leftTopArcLine != value)
                {
                    _leftTopArcLine = value;

                    // Null empties the slot: no handler is attached, but both events below still
                    // fire, so listeners see the removal.
                    if (_leftTopArcLine != null)
                    {
                        // The lambda captures this panel, so the Line keeps the panel reachable.
                        // For example, setting LeftTopArcLine.UseLineTheme to true makes the Line
                        // raise ValueChanged("UseLineTheme"). This handler turns that into
                        // ValueChanged("LeftTopArcLine") on the panel, with no PropertyChanged and
                        // without the inner property name.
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
                        // Same relay as the corner slots: any change inside the top line reaches
                        // this panel's listeners as ValueChanged("TopLine").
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

        /// <summary>
        /// An explicit field behind custom add/remove accessors lets [NonSerialized] mark the
        /// delegate. Binary serialization then skips all subscribers, and a deserialized panel
        /// starts with none.
        /// </summary>
        [NonSerialized]
        private PropertyChangedEventHandler _propertyChanged;
        public override event PropertyChangedEventHandler PropertyChanged
        {
            add { _propertyChanged += value; }
            remove { _propertyChanged -= value; }
        }

        /// <summary>
        /// The sender is this panel. With no subscribers the method does nothing.
        /// </summary>
        private void OnPropertyChanged(string propertyName)
        {
            if (_propertyChanged != null)
            {
                _propertyChanged(this, new PropertyChangedEventArgs(propertyName));
            }
        }

        [NonSerialized]
        private EventHandler<ValueChangedEventArgs> _valueChanged;
        /// <summary>
        /// Line's own handler field is also NonSerialized, and that field holds the relay lambdas
        /// added by the Line setters. After binary deserialization, no Line slot forwards into this
        /// event until the slot is assigned again through its setter.
        /// </summary>
        public override event EventHandler<ValueChangedEventArgs> ValueChanged
        {
            add { _valueChanged += value; }
            remove { _valueChanged -= value; }
        }

        /// <summary>
        /// The event args carry only the name of this panel's property, never the name of the
        /// property changed inside a nested Line.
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
