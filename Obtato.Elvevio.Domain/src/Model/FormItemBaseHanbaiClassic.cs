/*
 * Holds one row of a form with two groups of notifying properties: Detail-prefixed values, which
 * are free strings, nullable decimals, a nullable date and a nullable number, and the product
 * fields FormItem also has. Every setter stores a value only when it differs from the stored one,
 * then raises PropertyChanged followed by ValueChanged with the property's name. The Detail values
 * are written to XML as they are. TaxClass and ItemType go through string twins parsed with
 * Enum.Parse.
 */
using System;
using System.Xml.Serialization;

namespace Obtato.Elvevio.Domain.Model
{
    [Serializable]
    public class FormItemBaseHanbaiClassic : FormItemBase, INotifyValueChanged
    {
        /// <summary>
        /// A free string, not an enum, so any text is stored as given, including null over the
        /// initial empty string.
        /// </summary>
        private string _detailCategoryOnlyReturnedOrDiscount = string.Empty;
        public string DetailCategoryOnlyReturnedOrDiscount
        {
            get
            {
                return _detailCategoryOnlyReturnedOrDiscount;
            }
            set
            {
                if (_detailCategoryOnlyReturnedOrDiscount != value) {
                    _detailCategoryOnlyReturnedOrDiscount = value;
                    this.OnPropertyChanged("DetailCategoryOnlyReturnedOrDiscount");
                    this.OnValueChanged("DetailCategoryOnlyReturnedOrDiscount");
                }
            }
        }

        /// <summary>
        /// Equality compares ticks only, so setting the same moment with another DateTimeKind
        /// leaves the old value and raises nothing.
        /// </summary>
        private DateTime? _detailFormDate;
        public DateTime? DetailFormDate
        {
            get
            {
                return _detailFormDate;
            }
            set
            {
                if (_detailFormDate != value) {
                    _detailFormDate = value;
                    this.OnPropertyChanged("DetailFormDate");
                    this.OnValueChanged("DetailFormDate");
                }
            }
        }

        /// <summary>
        /// Null to 0 is a change under lifted !=, so clearing and zeroing are told apart, and both
        /// raise events.
        /// </summary>
        private int? _detailFormNo;
        public int? DetailFormNo
        {
            get
            {
                return _detailFormNo;
            }
            set
            {
                if (_detailFormNo != value) {
                    _detailFormNo = value;
                    this.OnPropertyChanged("DetailFormNo");
                    this.OnValueChanged("DetailFormNo");
                }
            }
        }

        /// <summary>
        /// Sale and paid money are set independently; neither is adjusted when the other, Price or
        /// Quantity changes.
        /// </summary>
        private decimal? _detailSaleMoney;
        public decimal? DetailSaleMoney
        {
            get
            {
                return _detailSaleMoney;
            }
            set
            {
                if (_detailSaleMoney != value) {
                    _detailSaleMoney = value;
                    this.OnPropertyChanged("DetailSaleMoney");
                    this.OnValueChanged("DetailSaleMoney");
                }
            }
        }

        /// <summary>
        /// Same nullable rules as DetailSaleMoney: null and 0 differ, and 5.0 replacing 5 is no
        /// change.
        /// </summary>
        private decimal? _detailPaidMoney;
        public decimal? DetailPaidMoney
        {
            get
            {
                return _detailPaidMoney;
            }
            set
            {
                if (_detailPaidMoney != value) {
                    _detailPaidMoney = value;
                    this.OnPropertyChanged("DetailPaidMoney");
                    this.OnValueChanged("DetailPaidMoney");
                }
            }
        }

        /// <summary>
        /// Stored as text, apart from the TaxClass enum further down; changing one leaves the other
        /// as it was.
        /// </summary>
        private string _detailTaxClass = string.Empty;
        public string DetailTaxClass
        {
            get
            {
                return _detailTaxClass;
            }
            set
            {
                if (_detailTaxClass != value) {
                    _detailTaxClass = value;
                    this.OnPropertyChanged("DetailTaxClass");
                    this.OnValueChanged("DetailTaxClass");
                }
            }
        }
        /// <summary>
        /// Also independent of DetailTaxClass; both start empty and compare by ordinal string
        /// value.
        /// </summary>
        private string _detailTaxClassSimbol = string.Empty;
        public string DetailTaxClassSimbol
        {
            get
            {
                return _detailTaxClassSimbol;
            }
            set
            {
                if (_detailTaxClassSimbol != value) {
                    _detailTaxClassSimbol = value;
                    this.OnPropertyChanged("DetailTaxClassSimbol");
                    this.OnValueChanged("DetailTaxClassSimbol");
                }
            }
        }

        /// <summary>
        /// Compared ignoring scale: 3 and 3.0 are equal, so replacing one with the other stores
        /// nothing, and the earlier scale stays.
        /// </summary>
        private decimal? _detailNumberOfCase;
        public decimal? DetailNumberOfCase
        {
            get
            {
                return _detailNumberOfCase;
            }
            set
            {
                if (_detailNumberOfCase != value) {
                    _detailNumberOfCase = value;
                    this.OnPropertyChanged("DetailNumberOfCase");
                    this.OnValueChanged("DetailNumberOfCase");
                }
            }
        }

        private decimal? _detailCase;
        public decimal? DetailCase
        {
            get
            {
                return _detailCase;
            }
            set
            {
                if (_detailCase != value) {
                    _detailCase = value;
                    this.OnPropertyChanged("DetailCase");
                    this.OnValueChanged("DetailCase");
                }
            }
        }

        /// <summary>
        /// Model number, color and size are free strings with no validation; only inequality with
        /// the stored text gates the update.
        /// </summary>
        private string _detailModelNumber = string.Empty;
        public string DetailModelNumber
        {
            get
            {
                return _detailModelNumber;
            }
            set
            {
                if (_detailModelNumber != value) {
                    _detailModelNumber = value;
                    this.OnPropertyChanged("DetailModelNumber");
                    this.OnValueChanged("DetailModelNumber");
                }
            }
        }


        private string _detailColor = string.Empty;
        public string DetailColor
        {
            get
            {
                return _detailColor;
            }
            set
            {
                if (_detailColor != value) {
                    _detailColor = value;
                    this.OnPropertyChanged("DetailColor");
                    this.OnValueChanged("DetailColor");
                }
            }
        }

        private string _detailSize = string.Empty;
        public string DetailSize
        {
            get
            {
                return _detailSize;
            }
            set
            {
                if (_detailSize != value) {
                    _detailSize = value;
                    this.OnPropertyChanged("DetailSize");
                    this.OnValueChanged("DetailSize");
                }
            }
        }

        /// <summary>
        /// Text is compared by ordinal value, so a change of letter case alone counts and raises
        /// both events.
        /// </summary>
        private string _detailSubject = string.Empty;
        public string DetailSubject
        {
            get
            {
                return _detailSubject;
            }
            set
            {
                if (_detailSubject != value) {
                    _detailSubject = value;
                    this.OnPropertyChanged("DetailSubject");
                    this.OnValueChanged("DetailSubject");
                }
            }
        }

        /// <summary>
        /// Holds whatever value the caller assigns; nothing in this class derives it from Price or
        /// Quantity or adds DetailConsumptionTax to it.
        /// </summary>
        private decimal? _detailTotalWithoutTax;
        public decimal? DetailTotalWithoutTax {
            get {
                return _detailTotalWithoutTax;
            }
            set {
                if (_detailTotalWithoutTax != value) {
                    _detailTotalWithoutTax = value;
                    this.OnPropertyChanged("DetailTotalWithoutTax");
                    this.OnValueChanged("DetailTotalWithoutTax");
                }
            }
        }

        /// <summary>
        /// Not calculated from DetailTotalWithoutTax or TaxClass in this class; the stored value is
        /// the last distinct value assigned.
        /// </summary>
        private decimal? _detailConsumptionTax;
        public decimal? DetailConsumptionTax {
            get {
                return _detailConsumptionTax;
            }
            set {
                if (_detailConsumptionTax != value) {
                    _detailConsumptionTax = value;
                    this.OnPropertyChanged("DetailConsumptionTax");
                    this.OnValueChanged("DetailConsumptionTax");
                }
            }
        }
        /// <summary>
        /// Serialized as element DetailQuotePrice under XmlSerializer's default naming, since no
        /// XmlElement attribute renames it.
        /// </summary>
        private decimal? _detailQuotePrice;
        public decimal? DetailQuotePrice {
            get {
                return _detailQuotePrice;
            }
            set {
                if (_detailQuotePrice != value) {
                    _detailQuotePrice = value;
                    this.OnPropertyChanged("DetailQuotePrice");
                    this.OnValueChanged("DetailQuotePrice");
                }
            }
        }


        /// <summary>
        /// From here on, the properties mirror FormItem: the same names, types, change checks and
        /// event order.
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
                if (_productName != value)
                {
                    _productName = value;
                    this.OnPropertyChanged("ProductName");
                    this.OnValueChanged("ProductName");
                }
            }
        }

        /// <summary>
        /// Starts as string.Empty; assigning null stores null, and the getter then returns null
        /// rather than an empty string.
        /// </summary>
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
        /// Each, Quantity and Price are independent nullable decimals; no product of them is kept,
        /// and each raises its own pair of events.
        /// </summary>
        private decimal? _each;
        public decimal? Each {
            get {
                return _each;
            }
            set {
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
        /// The enum form of the tax class, kept apart from the DetailTaxClass text; XmlIgnore
        /// leaves its XML value to TaxClassForStore.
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
        /// Parsing a name that matches the current value changes nothing. An unknown name throws
        /// ArgumentException before the TaxClass setter runs, so no event fires.
        /// </summary>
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

        /// <summary>
        /// Defaults to the enum's zero value, which ItemTypeForStore writes as that member's name,
        /// or as the number if no member has value zero.
        /// </summary>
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
        /// The getter writes ItemType.ToString(), which Enum.Parse in the setter reads back to the
        /// same value on deserialization.
        /// </summary>
        [System.ComponentModel.EditorBrowsable(System.ComponentModel.EditorBrowsableState.Never)]
        [XmlElement("ItemType")]
        public string ItemTypeForStore {
            set {
                this.ItemType = (ItemType)Enum.Parse(typeof(ItemType), value);
            }
            get {
                return this.ItemType.ToString();
            }
        }

        /// <summary>
        /// Left out of binary serialization so that listeners are not written with the item;
        /// handlers must be added again on a deserialized copy.
        /// </summary>
        [NonSerialized]
        private System.ComponentModel.PropertyChangedEventHandler _propertyChanged;
        /// <summary>
        /// Duplicate subscriptions are kept: a handler added twice runs twice per change until it
        /// is removed twice.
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
        /// Sends only the property name; handlers read the new value from the item, which already
        /// holds it when they run.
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
        /// Called right after OnPropertyChanged in each setter, so ValueChanged listeners see the
        /// side effects of every PropertyChanged listener.
        /// </summary>
        private void OnValueChanged(string propertyName)
        {
            if (_valueChanged != null) {
                _valueChanged(this, new ValueChangedEventArgs(propertyName));
            }
        }
    }
}
