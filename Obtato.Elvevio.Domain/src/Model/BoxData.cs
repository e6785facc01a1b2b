/*
 * Holds a box's content and display settings as a serializable, observable object. It stores the
 * text in Data along with a data type, a format type and a format string. It also keeps string
 * prefix and suffix text and number options for commas, zero display, negatives, prefix and
 * suffix. Each setter stores a value only when it differs from the current one, then raises
 * PropertyChanged followed by ValueChanged, both carrying the property's name. Enum-typed
 * properties are kept out of XML and written through string twins under the same element names,
 * and the event handler fields are left out of binary serialization.
 */
using System;
using System.ComponentModel;
using System.Xml.Serialization;

namespace Obtato.Elvevio.Domain.Model
{
    /// <summary>
    /// Serializable lets binary formatters copy the fields; because both handler fields are marked
    /// NonSerialized, subscribers are not written and those fields come back null after
    /// deserialization.
    /// </summary>
    [Serializable]
    public class BoxData : INotifyPropertyChanged, INotifyValueChanged
    {
        #region フィールド
        /// <summary>
        /// String fields start empty rather than null, so a new instance serializes and compares
        /// without null checks; assigning null is still accepted and, differing from the empty
        /// string, raises both events.
        /// </summary>
        private string _data = string.Empty;
        /// <summary>
        /// Enum fields start at their enum's zero value until set directly or read back from XML
        /// through the ForStore properties.
        /// </summary>
        private BoxDataType _dataType;
        private BoxFormatType _formatType;
        private string _formatString = string.Empty;
        private string _stringPrefix = string.Empty;
        private string _stringSuffix = string.Empty;
        private bool _numberDisplayComma;
        private bool _numberDisplayZero;
        private NegateFormat _numberNegate;
        private NumberPrefix _numberPrefix;
        private NumberSuffix _numberSuffix;
        /// <summary>
        /// Backing delegate for the custom PropertyChanged accessors; holding it in an explicit
        /// NonSerialized field keeps listeners out of the serialized form.
        /// </summary>
        [NonSerialized]
        private PropertyChangedEventHandler _propertyChanged;
        [NonSerialized]
        private EventHandler<ValueChangedEventArgs> _valueChanged;
        #endregion

        /// <summary>
        /// XmlSerializer needs this public parameterless constructor to create the object before it
        /// assigns the stored properties.
        /// </summary>
        public BoxData()
        {
        }

        #region プロパティ
        public string Data
        {
            get { return _data; }
            set
            {
                // Strings compare by value, so assigning an equal string, even a different
                // instance, raises nothing; a handler that writes back the same value therefore
                // does not trigger another round of events.
                if (_data != value)
                {
                    _data = value;
                    // PropertyChanged is raised before ValueChanged, so binding listeners have
                    // seen the new value by the time ValueChanged subscribers run; both use the
                    // same name.
                    OnPropertyChanged("Data");
                    OnValueChanged("Data");
                }
            }
        }

        /// <summary>
        /// XmlIgnore keeps the enum itself out of XML; DataTypeForStore carries it in the DataType
        /// element instead.
        /// </summary>
        [XmlIgnore]
        public BoxDataType DataType
        {
            get { return _dataType; }
            set
            {
                if (_dataType != value)
                {
                    _dataType = value;
                    OnPropertyChanged("DataType");
                    OnValueChanged("DataType");
                }
            }
        }

        /// <summary>
        /// XML-only twin of DataType: the getter writes the enum member name, and the setter parses
        /// it back with Enum.Parse, which is case-sensitive here and throws for null or an unknown
        /// name. Because the setter assigns through DataType, loading still raises both events when
        /// the value changes. EditorBrowsable Never hides it from code completion.
        /// </summary>
        [EditorBrowsable(EditorBrowsableState.Never)]
        [XmlElement("DataType")]
        public string DataTypeForStore
        {
            get { return DataType.ToString(); }
            set { DataType = (BoxDataType)Enum.Parse(typeof(BoxDataType), value); }
        }

        [XmlIgnore]
        public BoxFormatType FormatType
        {
            get { return _formatType; }
            set
            {
                if (_formatType != value)
                {
                    _formatType = value;
                    OnPropertyChanged("FormatType");
                    OnValueChanged("FormatType");
                }
            }
        }

        /// <summary>
        /// Same string round trip as DataTypeForStore, for FormatType under the FormatType element.
        /// </summary>
        [EditorBrowsable(EditorBrowsableState.Never)]
        [XmlElement("FormatType")]
        public string FormatTypeForStore
        {
            get { return FormatType.ToString(); }
            set { FormatType = (BoxFormatType)Enum.Parse(typeof(BoxFormatType), value); }
        }

        public string FormatString
        {
            get { return _formatString; }
            set
            {
                if (_formatString != value)
                {
                    _formatString = value;
                    OnPropertyChanged("FormatString");
                    OnValueChanged("FormatString");
                }
            }
        }

        public string StringPrefix
        {
            get { return _stringPrefix; }
            set
            {
                if (_stringPrefix != value)
                {
                    _stringPrefix = value;
                    OnPropertyChanged("StringPrefix");
                    OnValueChanged("StringPrefix");
                }
            }
        }

        public string StringSuffix
        {
            get { return _stringSuffix; }
            set
            {
                if (_stringSuffix != value)
                {
                    _stringSuffix = value;
                    OnPropertyChanged("StringSuffix");
                    OnValueChanged("StringSuffix");
                }
            }
        }

        public bool NumberDisplayComma
        {
            get { return _numberDisplayComma; }
            set
            {
                if (_numberDisplayComma != value)
                {
                    _numberDisplayComma = value;
                    OnPropertyChanged("NumberDisplayComma");
                    OnValueChanged("NumberDisplayComma");
                }
            }
        }

        public bool NumberDisplayZero
        {
            get { return _numberDisplayZero; }
            set
            {
                if (_numberDisplayZero != value)
                {
                    _numberDisplayZero = value;
                    OnPropertyChanged("NumberDisplayZero");
                    OnValueChanged("NumberDisplayZero");
                }
            }
        }

        [XmlIgnore]
        public NegateFormat NumberNegate
        {
            get { return _numberNegate; }
            set
            {
                if (_numberNegate != value)
                {
                    _numberNegate = value;
                    OnPropertyChanged("NumberNegate");
                    OnValueChanged("NumberNegate");
                }
            }
        }

        /// <summary>
        /// Same pattern for NumberNegate; Enum.Parse also accepts a numeric string, so a stored "2"
        /// becomes the value 2 whether or not a member has that value.
        /// </summary>
        [EditorBrowsable(EditorBrowsableState.Never)]
        [XmlElement("NumberNegate")]
        public string NumberNegateForStore
        {
            get { return NumberNegate.ToString(); }
            set { NumberNegate = (NegateFormat)Enum.Parse(typeof(NegateFormat), value); }
        }

        [XmlIgnore]
        public NumberPrefix NumberPrefix
        {
            get { return _numberPrefix; }
            set
            {
                if (_numberPrefix != value)
                {
                    _numberPrefix = value;
                    OnPropertyChanged("NumberPrefix");
                    OnValueChanged("NumberPrefix");
                }
            }
        }

        /// <summary>
        /// Same pattern for NumberPrefix, stored in the NumberPrefix element.
        /// </summary>
        [EditorBrowsable(EditorBrowsableState.Never)]
        [XmlElement("NumberPrefix")]
        public string NumberPrefixForStore
        {
            get { return this.NumberPrefix.ToString(); }
            set { this.NumberPrefix = (NumberPrefix)Enum.Parse(typeof(NumberPrefix), value); }
        }

        [XmlIgnore]
        public NumberSuffix NumberSuffix
        {
            get { return _numberSuffix; }
            set
            {
                if (_numberSuffix != value)
                {
                    _numberSuffix = value;
                    OnPropertyChanged("NumberSuffix");
                    OnValueChanged("NumberSuffix");
                }
            }
        }

        /// <summary>
        /// Same pattern for NumberSuffix, stored in the NumberSuffix element.
        /// </summary>
        [EditorBrowsable(EditorBrowsableState.Never)]
        [XmlElement("NumberSuffix")]
        public string NumberSuffixForStore
        {
            get { return this.NumberSuffix.ToString(); }
            set { this.NumberSuffix = (NumberSuffix)Enum.Parse(typeof(NumberSuffix), value); }
        }
        #endregion

        #region イベント
        /// <summary>
        /// Custom accessors route subscriptions into the NonSerialized field rather than a
        /// compiler-generated one.
        /// </summary>
        public event PropertyChangedEventHandler PropertyChanged
        {
            add { _propertyChanged += value; }
            remove { _propertyChanged -= value; }
        }

        /// <summary>
        /// Does nothing when no one has subscribed, including right after deserialization, when the
        /// field is null.
        /// </summary>
        private void OnPropertyChanged(string propertyName)
        {
            if (_propertyChanged != null)
            {
                _propertyChanged(this, new PropertyChangedEventArgs(propertyName));
            }
        }

        /// <summary>
        /// A second notification channel beside PropertyChanged; listeners can react to value edits
        /// through INotifyValueChanged without using the binding interface.
        /// </summary>
        public event EventHandler<ValueChangedEventArgs> ValueChanged
        {
            add { _valueChanged += value; }
            remove { _valueChanged -= value; }
        }

        /// <summary>
        /// Raised after PropertyChanged by every setter, with the same property name, and skipped
        /// when there are no subscribers.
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
