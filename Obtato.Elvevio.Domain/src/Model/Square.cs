/*
 * Describes a rectangle on a layout: position, Z order, page-visibility flags, Height and Width,
 * four corner-arc lines, four side lines and a background colour with a theme flag. Each setter
 * stores a value only when it changes, then raises PropertyChanged and ValueChanged with the
 * property name. Each of the eight Line properties attaches a handler to the assigned Line that
 * re-raises that Line's ValueChanged as this Square's ValueChanged under the property's name, so
 * one subscription on the Square sees edits to any border. Background is stored by reference
 * without such forwarding.
 */
using System;
using System.ComponentModel;
using System.Xml.Serialization;

namespace Obtato.Elvevio.Domain.Model
{
    [Serializable]
    public class Square : ILayoutControl,  ISizeEditable, IWideEditable, INotifyPropertyChanged, INotifyValueChanged, IRoundCornerEditable, IRuledLineEditable, IBackgroundEditable
    {
        #region フィールド
        private double _x;
        private double _y;
        private int _z;
        private bool _isSupplyForm;
        private bool _showOnlyLastPage;
        private bool _showOnlyFirstPage;
        /// <summary>
        /// Height and Width start at zero and are not range-checked.
        /// </summary>
        private double _height;
        private double _width;
        /// <summary>
        /// The corner-arc lines and the side lines start null; a Square built with the constructor
        /// has no borders until each Line is assigned.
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
        /// Background starts null; UseBackgroundTheme is a separate flag, and nothing here links
        /// the two.
        /// </summary>
        private ColorInfo _background;
        private bool _useBackgroundTheme;
        /// <summary>
        /// Handlers are NonSerialized, so after deserialization the Square has no listeners, and
        /// its Lines forward nothing until they are assigned again.
        /// </summary>
        [NonSerialized]
        private PropertyChangedEventHandler _propertyChanged;
        [NonSerialized]
        private EventHandler<ValueChangedEventArgs> _valueChanged;
        #endregion

        /// <summary>
        /// Public parameterless constructor, required by XmlSerializer.
        /// </summary>
        public Square()
        {
        }

        #region プロパティ
        /// <summary>
        /// Doubles are compared exactly, so assigning an equal value raises no events.
        /// </summary>
        public override double X
        {
            get { return _x; }
            set
            {
                if (_x != value)
                {
                    _x = value;
                    OnPropertyChanged("X");
                    OnValueChanged("X");
                }
            }
        }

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

        public override int Z
        {
            get { return _z; }
            set
            {
                if (_z != value)
                {
                    _z = value;
                    OnPropertyChanged("Z");
                    OnValueChanged("Z");
                }
            }
        }

        /// <summary>
        /// Position, Z and page-flag setters follow the same change-then-notify pattern as
        /// RuledLine.
        /// </summary>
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

        /// <summary>
        /// Height together with Width supports ISizeEditable; values are stored as given, including
        /// negatives.
        /// </summary>
        public double Height
        {
            get { return _height; }
            set
            {
                if (_height != value)
                {
                    _height = value;
                    OnPropertyChanged("Height");
                    OnValueChanged("Height");
                }
            }
        }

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

        /// <summary>
        /// Corner-arc properties, one per corner, each with its own forwarding name, so a listener
        /// can tell which corner changed.
        /// </summary>
        public Line LeftTopArcLine
        {
            get { return _leftTopArcLine; }
            set
            {
                // Comparison is by reference: the same instance is ignored and attaches no second
                // handler, while an equal but distinct Line counts as new.
                if (!ReferenceEquals(_leftTopArcLine, value))
                {
                    _leftTopArcLine = value;
                    if (_leftTopArcLine != null)
                    {
                        // Forwards only ValueChanged with the name "LeftTopArcLine";
                        // PropertyChanged is raised only when the reference itself is replaced.
                        _leftTopArcLine.ValueChanged += (sender, e) => OnValueChanged("LeftTopArcLine");
                    }
                    OnPropertyChanged("LeftTopArcLine");
                    OnValueChanged("LeftTopArcLine");
                }
            }
        }

        /// <summary>
        /// Same forwarding as LeftTopArcLine, using the name "RightTopArcLine".
        /// </summary>
        public Line RightTopArcLine
        {
            get { return _rightTopArcLine; }
            set
            {
                if (!ReferenceEquals(_rightTopArcLine, value))
                {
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
        /// Same forwarding, using the name "LeftBottomArcLine".
        /// </summary>
        public Line LeftBottomArcLine
        {
            get { return _leftBottomArcLine; }
            set
            {
                if (!ReferenceEquals(_leftBottomArcLine, value))
                {
                    _leftBottomArcLine = value;
                    if (_leftBottomArcLine != null)
                    {
                        _leftBottomArcLine.ValueChanged += (sender, e) => OnValueChanged("LeftBottomArcLine");
                    }
                    OnPropertyChanged("LeftBottomArcLine");
                    OnValueChanged("LeftBottomArcLine");
                }
            }
        }

        /// <summary>
        /// Same forwarding, using the name "RightBottomArcLine".
        /// </summary>
        public Line RightBottomArcLine
        {
            get { return _rightBottomArcLine; }
            set
            {
                if (!ReferenceEquals(_rightBottomArcLine, value))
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
        /// Side-line properties follow the same pattern as the corner arcs, one per edge, with
        /// their own forwarded names.
        /// </summary>
        public Line TopLine
        {
            get { return _topLine; }
            set
            {
                if (!ReferenceEquals(_topLine, value))
                {
                    _topLine = value;
                    if (_topLine != null)
                    {
                        // Edits to the top line reach Square listeners as ValueChanged("TopLine");
                        // assigning null raises both events but attaches nothing.
                        _topLine.ValueChanged += (sender, e) => OnValueChanged("TopLine");
                    }
                    OnPropertyChanged("TopLine");
                    OnValueChanged("TopLine");
                }
            }
        }

        public Line BottomLine
        {
            get { return _bottomLine; }
            set
            {
                if (!ReferenceEquals(_bottomLine, value))
                {
                    _bottomLine = value;
                    if (_bottomLine != null)
                    {
                        // Forwarded under "BottomLine".
                        _bottomLine.ValueChanged += (sender, e) => OnValueChanged("BottomLine");
                    }
                    OnPropertyChanged("BottomLine");
                    OnValueChanged("BottomLine");
                }
            }
        }

        public Line LeftLine
        {
            get { return _leftLine; }
            set
            {
                if (!ReferenceEquals(_leftLine, value))
                {
                    _leftLine = value;
                    if (_leftLine != null)
                    {
                        // Forwarded under "LeftLine".
                        _leftLine.ValueChanged += (sender, e) => OnValueChanged("LeftLine");
                    }
                    OnPropertyChanged("LeftLine");
                    OnValueChanged("LeftLine");
                }
            }
        }

        public Line RightLine
        {
            get { return _rightLine; }
            set
            {
                if (!ReferenceEquals(_rightLine, value))
                {
                    _rightLine = value;
                    if (_rightLine != null)
                    {
                        // Forwarded under "RightLine".
                        _rightLine.ValueChanged += (sender, e) => OnValueChanged("RightLine");
                    }
                    OnPropertyChanged("RightLine");
                    OnValueChanged("RightLine");
                }
            }
        }

        /// <summary>
        /// Background is compared with ReferenceEquals rather than by value.
        /// </summary>
        public ColorInfo Background
        {
            get { return _background; }
            set
            {
                // Unlike the Line properties, no handler is attached here, so this Square does not
                // report changes made inside the assigned ColorInfo; only replacing it raises
                // events.
                if (!ReferenceEquals(_background, value))
                {
                    _background = value;
                    OnPropertyChanged("Background");
                    OnValueChanged("Background");
                }
            }
        }

        /// <summary>
        /// A plain flag with the usual change check; it does not alter Background when toggled.
        /// </summary>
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
        #endregion

        #region イベント
        /// <summary>
        /// The override accessors store subscribers in the NonSerialized field, so they are never
        /// serialized.
        /// </summary>
        public override event PropertyChangedEventHandler PropertyChanged
        {
            add { _propertyChanged += value; }
            remove { _propertyChanged -= value; }
        }

        /// <summary>
        /// No-op when there are no subscribers; raised before ValueChanged by every setter.
        /// </summary>
        private void OnPropertyChanged(string propertyName)
        {
            if (_propertyChanged != null)
            {
                _propertyChanged(this, new PropertyChangedEventArgs(propertyName));
            }
        }

        /// <summary>
        /// Carries both direct property edits and edits forwarded from any of the eight Lines.
        /// </summary>
        public override event EventHandler<ValueChangedEventArgs> ValueChanged
        {
            add { _valueChanged += value; }
            remove { _valueChanged -= value; }
        }

        /// <summary>
        /// Called by setters and by the forwarding lambdas; the name passed tells listeners which
        /// property or border changed.
        /// </summary>
        private void OnValueChanged(string propertyName)
        {
            if (_valueChanged != null)
            {
                _valueChanged(this, new ValueChangedEventArgs(propertyName));
            }
        }
        #endregion
    }
}
