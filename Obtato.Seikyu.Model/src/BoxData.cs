/*
 * Holds the content of one box together with the settings for showing it. Data is the raw text,
 * and there are enum values for its kind and format, a format string, literal prefix and suffix
 * text, and number options for a separator, negative style and number prefix or suffix. Each
 * setter stores a value only when it differs from the current one and then raises PropertyChanged
 * with the property's name, so assigning an equal value is silent. No formatting is applied here;
 * the class only carries the choices. The handler list is left out of serialization, so a
 * serialized copy carries the values but no subscribers.
 */
using System;
using System.ComponentModel;

namespace Obtato.Seikyu.Model
{
    [Serializable]
    public class BoxData:INotifyPropertyChanged
    {
        /// <summary>
        /// Starts as an empty string, so readers need no null check until a caller assigns null,
        /// which the setter accepts, stores and reports like any other change.
        /// </summary>
        private string _Data = string.Empty;
        public string Data
        {
            get
            {
                return _Data;
            }
            set
            {
                // String != compares by value and ordinally. Assigning "12" over "12" does
                // nothing, while "abc" over "ABC" stores the new text and raises the event.
                if (_Data != value)
                {
                    _Data = value;
                    // The name passed must match the property name exactly, because listeners use
                    // it to tell which value changed.
                    OnPropertyChanged("Data");
                }
            }
        }

        /// <summary>
        /// Keeps the enum's default value until assigned. The comparison below is on the underlying
        /// value, so setting the same member again raises nothing.
        /// </summary>
        private BoxDataType _DataType;
        public BoxDataType DataType
        {
            get
            {
                return _DataType;
            }
            set
            {
                if (_DataType != value)
                {
                    _DataType = value;
                    OnPropertyChanged("DataType");
                }
            }
        }

        private BoxFormatType _FormatType;
        public BoxFormatType FormatType
        {
            get
            {
                return _FormatType;
            }
            set
            {
                if (_FormatType != value)
                {
                    _FormatType = value;
                    OnPropertyChanged("FormatType");
                }
            }
        }

        /// <summary>
        /// FormatString, StringPrefix and StringSuffix are stored independently. Nothing in this
        /// class combines them with Data.
        /// </summary>
        private string _FormatString = string.Empty;
        public string FormatString
        {
            get
            {
                return _FormatString;
            }
            set
            {
                if (_FormatString != value)
                {
                    _FormatString = value;
                    OnPropertyChanged("FormatString");
                }
            }
        }

        private string _StringPrefix = string.Empty;
        public string StringPrefix
        {
            get
            {
                return _StringPrefix;
            }
            set
            {
                if (_StringPrefix != value)
                {
                    _StringPrefix = value;
                    OnPropertyChanged("StringPrefix");
                }
            }
        }

        private string _StringSuffix = string.Empty;
        public string StringSuffix
        {
            get
            {
                return _StringSuffix;
            }
            set
            {
                if (_StringSuffix != value)
                {
                    _StringSuffix = value;
                    OnPropertyChanged("StringSuffix");
                }
            }
        }

        /// <summary>
        /// Off by default. Like the other number options, it only records a choice and changes
        /// nothing in Data.
        /// </summary>
        private bool _NumberDisplayComma = false;
        public bool NumberDisplayComma
        {
            get
            {
                return _NumberDisplayComma;
            }
            set
            {
                if (_NumberDisplayComma != value)
                {
                    _NumberDisplayComma = value;
                    OnPropertyChanged("NumberDisplayComma");
                }
            }
        }

        /// <summary>
        /// NumberNegate, NumberPrefix and NumberSuffix start at their types' default values, since
        /// nothing sets them at construction.
        /// </summary>
        private NegateFormat _NumberNegate;
        public NegateFormat NumberNegate
        {
            get
            {
                return _NumberNegate;
            }
            set
            {
                if (_NumberNegate != value)
                {
                    _NumberNegate = value;
                    OnPropertyChanged("NumberNegate");
                }
            }
        }

        private NumberPrefix _NumberPrefix;
        public NumberPrefix NumberPrefix
        {
            get
            {
                return _NumberPrefix;
            }
            set
            {
                if (_NumberPrefix != value)
                {
                    _NumberPrefix = value;
                    OnPropertyChanged("NumberPrefix");
                }
            }
        }

        private NumberSuffix _NumberSuffix;
        public NumberSuffix NumberSuffix
        {
            get
            {
                return _NumberSuffix;
            }
            set
            {
                if (_NumberSuffix != value)
                {
                    _NumberSuffix = value;
                    OnPropertyChanged("NumberSuffix");
                }
            }
        }

        /// <summary>
        /// Excluded from serialization, so the subscriber objects are not written out and a
        /// deserialized instance starts with this field null.
        /// </summary>
        [NonSerialized]
        private PropertyChangedEventHandler _propertyChanged;

        /// <summary>
        /// Explicit accessors place subscriptions in the non-serialized field above.
        /// </summary>
        public event PropertyChangedEventHandler PropertyChanged
        {
            add { _propertyChanged += value; }
            remove { _propertyChanged -= value; }
        }

        /// <summary>
        /// Does nothing while no handler is attached, which is the case right after construction or
        /// deserialization.
        /// </summary>
        protected void OnPropertyChanged(string propertyName)
        {
            if (_propertyChanged != null)
            {
                _propertyChanged(this, new PropertyChangedEventArgs(propertyName));
            }
        }
    }
}
