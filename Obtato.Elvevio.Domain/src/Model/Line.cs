/*
 * Describes one ruled line: its type, its colour, and whether it takes the layout's line theme.
 * Each change is announced through PropertyChanged and then ValueChanged. Owners such as panels
 * and seal layouts subscribe to ValueChanged to relay these edits upward. For XML, LineType is
 * stored as its name through a string companion property.
 */
using System;
using System.ComponentModel;
using System.Xml.Serialization;

namespace Obtato.Elvevio.Domain.Model
{
    [Serializable]
    public class Line : INotifyPropertyChanged, INotifyValueChanged
    {
        private LineType _lineType;
        /// <summary>
        /// XmlSerializer skips this enum property. The string property LineTypeForStore below
        /// carries the value in an element named LineType instead.
        /// </summary>
        [XmlIgnore]
        public LineType LineType
        {
            get { return _lineType; }

            set
            {
                if (_lineType != value)
                {
                    _lineType = value;
                    OnPropertyChanged("LineType");
                    OnValueChanged("LineType");
                }
            }
        }

        [XmlElement("LineType")]
        [EditorBrowsable(EditorBrowsableState.Never)]
        public string LineTypeForStore
        {
            // Writes the member name, or the number as text when the value matches no defined
            // member.
            get { return this.LineType.ToString(); }
            // Enum.Parse here is case-sensitive and throws on null or an unknown name. A numeric
            // string is accepted even if it names no member. The value passes through the setter,
            // so both events fire when it differs.
            set { this.LineType = (LineType)Enum.Parse(typeof(LineType), value); }
        }

        private ColorInfo _color;
        public ColorInfo Color
        {
            get { return _color; }

            set
            {
                // The comparison uses ColorInfo's != operator, so what counts as a change depends
                // on that type.
                if (_color != value)
                {
                    _color = value;
                    OnPropertyChanged("Color");
                    OnValueChanged("Color");
                }
            }
        }

        private bool _useLineTheme;
        public bool UseLineTheme
        {
            get { return _useLineTheme; }

            set
            {
                if (_useLineTheme != value)
                {
                    _useLineTheme = value;
                    OnPropertyChanged("UseLineTheme");
                    OnValueChanged("UseLineTheme");
                }
            }
        }

        /// <summary>
        /// This field also holds the relay lambdas that owners attach. Because it is NonSerialized,
        /// a binary copy of a Line has no subscribers.
        /// </summary>
        [NonSerialized]
        private PropertyChangedEventHandler _propertyChanged;
        public event PropertyChangedEventHandler PropertyChanged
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

        [NonSerialized]
        private EventHandler<ValueChangedEventArgs> _valueChanged;
        public event EventHandler<ValueChangedEventArgs> ValueChanged
        {
            add { _valueChanged += value; }
            remove { _valueChanged -= value; }
        }

        private void OnValueChanged(string propertyName)
        {
            if (_valueChanged != null)
            {
                _valueChanged(this, new ValueChangedEventArgs(propertyName));
            }
        }
    }
}
