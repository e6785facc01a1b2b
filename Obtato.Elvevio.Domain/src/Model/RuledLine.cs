/*
 * Describes a ruled line on a layout: X and Y position, Z stacking order, page-visibility flags, a
 * Width and a Line object for the stroke. Each setter applies a value only when it changes, then
 * raises PropertyChanged and ValueChanged with the property name. When a Line is assigned, its own
 * ValueChanged is forwarded as ValueChanged("Line"), so edits inside the stroke reach this
 * object's listeners without raising PropertyChanged.
 */
using System;
using System.ComponentModel;
using System.Xml.Serialization;

namespace Obtato.Elvevio.Domain.Model
{
    [Serializable]
    public class RuledLine : ILayoutControl, IWideEditable, INotifyPropertyChanged, INotifyValueChanged, ILineEditable
    {

        #region フィールド
        /// <summary>
        /// Numeric fields start at zero, flags at false and _line at null until a Line is assigned.
        /// </summary>
        private double _x;
        private double _y;
        private int _z;
        private bool _isSupplyForm;
        private bool _showOnlyLastPage;
        private bool _showOnlyFirstPage;
        private double _width;
        private Line _line;
        /// <summary>
        /// Like BoxData, the handlers are NonSerialized, so a deserialized RuledLine has no
        /// listeners and no forwarding from its Line until Line is set again.
        /// </summary>
        [NonSerialized]
        private PropertyChangedEventHandler _propertyChanged;
        [NonSerialized]
        private EventHandler<ValueChangedEventArgs> _valueChanged;
        #endregion

        public RuledLine()
        {
        }

        #region プロパティ
        /// <summary>
        /// Doubles are compared exactly, so setting 1.0 twice raises the events once.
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

        /// <summary>
        /// ShowOnlyLastPage and ShowOnlyFirstPage are independent fields, and nothing here stops
        /// both from being true at once.
        /// </summary>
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
        /// Only a width is kept, no height, which fits IWideEditable; it is not checked for
        /// negative values.
        /// </summary>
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

        public Line Line
        {
            get { return _line; }
            set
            {
                // The check compares references, so a different Line object with identical
                // settings still counts as a change, while reassigning the same instance does
                // nothing and attaches no second handler.
                if (!ReferenceEquals(_line, value))
                {
                    _line = value;
                    if (_line != null)
                    {
                        // The forwarding lambda raises only ValueChanged, because the Line
                        // reference is unchanged when the stroke is edited; assigning null
                        // attaches nothing but still raises both events.
                        _line.ValueChanged += (sender, e) => OnValueChanged("Line");
                    }
                    OnPropertyChanged("Line");
                    OnValueChanged("Line");
                }
            }
        }
        #endregion

        #region イベント
        /// <summary>
        /// The override accessors keep subscribers in the NonSerialized field.
        /// </summary>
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

        public override event EventHandler<ValueChangedEventArgs> ValueChanged
        {
            add { _valueChanged += value; }
            remove { _valueChanged -= value; }
        }

        /// <summary>
        /// Raised by each setter after PropertyChanged, and by the lambda attached to the current
        /// Line.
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
