/*
 * Holds one row of a form as notifying properties for product code, name, unit, Each, quantity,
 * price, note, tax class and item type, the same set FormDetailedItem has, minus tax counting,
 * form date and form number. Each setter stores a value only when it differs from the current one.
 * It then raises PropertyChanged followed by ValueChanged under the property's name. Tax class and
 * item type reach XML through string twins that are parsed back with Enum.Parse, and the event
 * delegates are left out of binary serialization.
 */
using System;
using System.Xml.Serialization;

namespace Obtato.Elvevio.Domain.Model
{
    [Serializable]
    public class FormItem : FormItemBase, INotifyValueChanged
    {
        /// <summary>
        /// Initialized to string.Empty, yet null is accepted. Comparison is ordinal by value, so
        /// "abc" replacing "ABC" is a change and raises events.
        /// </summary>
        private string _productCode = string.Empty;
        public string ProductCode
        {
            get
            {
                return _productCode;
            }
            set
            {
                if (_productCode != value) {
                    _productCode = value;
                    this.OnPropertyChanged("ProductCode");
                    this.OnValueChanged("ProductCode");
                }
            }
        }

        private string _productName = string.Empty;
        public string ProductName
        {
            get
            {
                return _productName;
            }
            set
            {
                if (_productName != value) {
                    _productName = value;
                    this.OnPropertyChanged("ProductName");
                    this.OnValueChanged("ProductName");
                }
            }
        }

        private string _unit = string.Empty;
        public string Unit
        {
            get
            {
                return _unit;
            }
            set
            {
                if (_unit != value) {
                    _unit = value;
                    this.OnPropertyChanged("Unit");
                    this.OnValueChanged("Unit");
                }
            }
        }

        /// <summary>
        /// With null stored, any number is a change. Between numbers, scale is ignored, so 1.00
        /// replacing 1.0 stores nothing.
        /// </summary>
        private decimal? _each;
        public decimal? Each
        {
            get
            {
                return _each;
            }
            set
            {
                if (_each != value) {
                    _each = value;
                    this.OnPropertyChanged("Each");
                    this.OnValueChanged("Each");
                }
            }
        }

        private decimal? _quantity;
        public decimal? Quantity
        {
            get
            {
                return _quantity;
            }
            set
            {
                if (_quantity != value) {
                    _quantity = value;
                    this.OnPropertyChanged("Quantity");
                    this.OnValueChanged("Quantity");
                }
            }
        }

        private decimal? _price;
        public decimal? Price
        {
            get
            {
                return _price;
            }
            set
            {
                if (_price != value) {
                    _price = value;
                    this.OnPropertyChanged("Price");
                    this.OnValueChanged("Price");
                }
            }
        }

        private string _note = string.Empty;
        public string Note
        {
            get
            {
                return _note;
            }
            set
            {
                if (_note != value) {
                    _note = value;
                    this.OnPropertyChanged("Note");
                    this.OnValueChanged("Note");
                }
            }
        }

        /// <summary>
        /// Marked XmlIgnore, so its XML value comes only through TaxClassForStore; until set, it
        /// holds the enum's zero value.
        /// </summary>
        private TaxClass _taxClass;
        [XmlIgnore]
        public TaxClass TaxClass
        {
            set
            {
                if (_taxClass != value) {
                    _taxClass = value;
                    this.OnPropertyChanged("TaxClass");
                    this.OnValueChanged("TaxClass");
                }
            }
            get
            {
                return _taxClass;
            }
        }

        /// <summary>
        /// Reading runs Enum.Parse case-sensitively, so a lower-cased member name throws
        /// ArgumentException and leaves TaxClass unchanged. A parsed value equal to the current one
        /// raises no events.
        /// </summary>
        [System.ComponentModel.EditorBrowsable(System.ComponentModel.EditorBrowsableState.Never)]
        [XmlElement("TaxClass")]
        public string TaxClassForStore
        {
            set
            {
                this.TaxClass = (TaxClass)Enum.Parse(typeof(TaxClass), value);
            }
            get
            {
                return this.TaxClass.ToString();
            }
        }

        private ItemType _itemType;
        [XmlIgnore]
        public ItemType ItemType
        {
            set
            {
                if (_itemType != value) {
                    _itemType = value;
                    this.OnPropertyChanged("ItemType");
                    this.OnValueChanged("ItemType");
                }
            }
            get
            {
                return _itemType;
            }
        }


        /// <summary>
        /// Hidden from IntelliSense by EditorBrowsable. It must stay public with a getter and a
        /// setter, as XmlSerializer only reads and writes such properties, here as element
        /// ItemType.
        /// </summary>
        [System.ComponentModel.EditorBrowsable(System.ComponentModel.EditorBrowsableState.Never)]
        [XmlElement("ItemType")]
        public string ItemTypeForStore
        {
            set
            {
                this.ItemType = (ItemType)Enum.Parse(typeof(ItemType), value);
            }
            get
            {
                return this.ItemType.ToString();
            }
        }

        /// <summary>
        /// NonSerialized keeps subscribers out of binary serialization, so a deserialized copy
        /// starts with no PropertyChanged or ValueChanged handlers.
        /// </summary>
        [NonSerialized]
        private System.ComponentModel.PropertyChangedEventHandler _propertyChanged;
        public event System.ComponentModel.PropertyChangedEventHandler PropertyChanged
        {
            add
            {
                _propertyChanged += value;
            }
            remove
            {
                _propertyChanged -= value;
            }
        }

        /// <summary>
        /// Checks for subscribers before invoking, so a change with no listeners only updates the
        /// field.
        /// </summary>
        private void OnPropertyChanged(string propertyName)
        {
            if (_propertyChanged != null) {
                _propertyChanged(this, new System.ComponentModel.PropertyChangedEventArgs(propertyName));
            }
        }

        [NonSerialized]
        private EventHandler<ValueChangedEventArgs> _valueChanged;
        public event EventHandler<ValueChangedEventArgs> ValueChanged
        {
            add
            {
                _valueChanged += value;
            }
            remove
            {
                _valueChanged -= value;
            }
        }

        /// <summary>
        /// Runs after OnPropertyChanged in every setter. An exception from a PropertyChanged
        /// handler stops it from running, though the field already holds the new value.
        /// </summary>
        private void OnValueChanged(string propertyName)
        {
            if (_valueChanged != null) {
                _valueChanged(this, new ValueChangedEventArgs(propertyName));
            }
        }
    }
}
