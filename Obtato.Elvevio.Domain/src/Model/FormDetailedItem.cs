/*
 * Holds one detail row of a form as notifying properties: the fields FormItem carries plus tax
 * counting, form date and form number. Every setter follows one path: it compares the new value
 * with the stored one and, only on a difference, stores it and raises PropertyChanged and then
 * ValueChanged under the property's name. The three enum properties are hidden from XmlSerializer.
 * They are stored instead through string twins that round-trip via ToString and Enum.Parse, so
 * setting a twin runs the enum setter and raises its events.
 */
using System;
using System.Xml.Serialization;

namespace Obtato.Elvevio.Domain.Model
{
    [Serializable]
    public class FormDetailedItem : FormItemBase, INotifyValueChanged
    {
        /// <summary>
        /// Defaults to the enum's zero value, which TaxCountingForStore writes as that member's
        /// name, or as the number when no member has value zero.
        /// </summary>
        private TaxCounting _taxCounting;
        [XmlIgnore]
        public TaxCounting TaxCounting
        {
            // Events fire only on a real change, so assigning the current value is silent, even
            // when it comes through TaxCountingForStore.
            set
            {
                if (_taxCounting != value) {
                    _taxCounting = value;
                    this.OnPropertyChanged("TaxCounting");
                    this.OnValueChanged("TaxCounting");
                }
            }
            get
            {
                return _taxCounting;
            }
        }

        /// <summary>
        /// Serialized as element TaxCounting in place of the ignored enum property. On read,
        /// Enum.Parse is case-sensitive here and throws on null, empty or unknown names. It also
        /// accepts a numeric string such as "1", which ToString writes back as "1" if no member has
        /// that value.
        /// </summary>
        [System.ComponentModel.EditorBrowsable(System.ComponentModel.EditorBrowsableState.Never)]
        [XmlElement("TaxCounting")]
        public string TaxCountingForStore
        {
            set
            {
                this.TaxCounting = (TaxCounting)Enum.Parse(typeof(TaxCounting), value);
            }
            get
            {
                return this.TaxCounting.ToString();
            }
        }

        /// <summary>
        /// DateTime equality compares ticks only, so setting the same moment with a different Kind
        /// is no change, and the old Kind stays.
        /// </summary>
        private DateTime? _formDate;
        public DateTime? FormDate
        {
            get
            {
                return _formDate;
            }
            set
            {
                if (_formDate != value) {
                    _formDate = value;
                    this.OnPropertyChanged("FormDate");
                    this.OnValueChanged("FormDate");
                }
            }
        }

        /// <summary>
        /// Lifted != treats null and 0 as different, so going from null to 0 stores 0 and raises
        /// both events.
        /// </summary>
        private int? _formNo;
        public int? FormNo
        {
            get
            {
                return _formNo;
            }
            set
            {
                if (_formNo != value) {
                    _formNo = value;
                    this.OnPropertyChanged("FormNo");
                    this.OnValueChanged("FormNo");
                }
            }
        }

        /// <summary>
        /// Starts as an empty string, but the setter accepts null: setting null over "" is a
        /// change, and the getter then returns null.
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
        /// Decimal comparison ignores scale. With 2.5 stored, setting 2.50 counts as equal, so
        /// nothing is stored, no event fires and the value keeps its first scale.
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

        private TaxClass _taxClass;
        [XmlIgnore]
        public TaxClass TaxClass {
            set {
                if (_taxClass != value) {
                    _taxClass = value;
                    this.OnPropertyChanged("TaxClass");
                    this.OnValueChanged("TaxClass");
                }
            }
            get {
                return _taxClass;
            }
        }

        [System.ComponentModel.EditorBrowsable(System.ComponentModel.EditorBrowsableState.Never)]
        [XmlElement("TaxClass")]
        public string TaxClassForStore {
            set {
                this.TaxClass = (TaxClass)Enum.Parse(typeof(TaxClass), value);
            }
            get {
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
        /// Kept out of binary serialization so that subscribers are not written with the item;
        /// after such deserialization, events reach no one until handlers are added again.
        /// </summary>
        [NonSerialized]
        private System.ComponentModel.PropertyChangedEventHandler _propertyChanged;
        /// <summary>
        /// Plain delegate combination: adding the same handler twice makes it run twice per change,
        /// and each remove takes off one registration.
        /// </summary>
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
        /// Every setter calls this before OnValueChanged, and the field already holds the new
        /// value. If a PropertyChanged handler throws, ValueChanged is skipped for that change, but
        /// the new value stays stored.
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
        /// A no-op when nobody subscribes. The event args are built from the property name alone,
        /// so handlers read the new value from the item itself.
        /// </summary>
        private void OnValueChanged(string propertyName)
        {
            if (_valueChanged != null) {
                _valueChanged(this, new ValueChangedEventArgs(propertyName));
            }
        }
    }
}
