using System.Collections.ObjectModel;
using Obtato.Elvevio.Domain.Helpers;

namespace Obtato.Elvevio.Domain.Model
{
    using System;
    using System.ComponentModel;

    /// <summary>
    /// The Product.
    /// </summary>
    [Serializable]
    public class Product : IFrecencyWithRating, IFrecency, INotifyPropertyChanged, INotifyValueChanged
    {
        #region Private Fields

        /// <summary>
        /// The _ id.
        /// </summary>
        private Guid _iD;

        /// <summary>
        /// The _ product code.
        /// </summary>
        private string _productCode = string.Empty;

        /// <summary>
        /// The _ product name.
        /// </summary>
        private string _productName = string.Empty;

        /// <summary>
        /// The _ product kana.
        /// </summary>
        private string _productKana = string.Empty;

        /// <summary>
        /// The _ unit.
        /// </summary>
        private string _unit = string.Empty;

        /// <summary>
        /// The _ each with tax.
        /// </summary>
        private decimal? _eachWithTax;

        /// <summary>
        /// The _ each without tax.
        /// </summary>
        private decimal? _eachWithoutTax;

        /// <summary>
        /// The _ tax class
        /// </summary>
        private TaxClass _taxClass;

        /// <summary>
        /// The _memo
        /// </summary>
        private string _memo = string.Empty;

        /// <summary>
        /// The _ date updated.
        /// </summary>
        private DateTime _dateUpdated;

        /// <summary>
        /// The _ date created.
        /// </summary>
        private DateTime _dateCreated;

        private int _rating;

        private bool _userDefined;
        private int _frecencyScore;

        private int _usedCount;

        private ObservableCollection<DateTime> _usedDates;
        #endregion

        /// <summary>
        /// Initializes a new instance of the <see cref="Product"/> class.
        /// </summary>
        public Product()
            : this(Guid.NewGuid())
        {
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="Product"/> class.
        /// </summary>
        /// <param name="id"> product id.</param>
        public Product(Guid id)
        {
            // Assigning through the setters raises events, but no one can have subscribed yet, so
            // construction is silent.
            this.ID = id;
            // Both dates take separate DateTime.Now readings, so DateCreated can come out a tick
            // later than DateUpdated.
            this.DateUpdated = DateTime.Now;
            this.DateCreated = DateTime.Now;
            // UsedDates is set through its setter so the collection's CollectionChanged is wired
            // to raise "UsedDates". Assigning the field directly would skip that wiring.
            this.UsedDates = new ObservableCollection<DateTime>();
        }

        #region Public Properties

        /// <summary>
        /// Gets or sets _id.
        /// </summary>
        public Guid ID
        {
            get
            {
                return this._iD;
            }

            set
            {
                if (this._iD != value)
                {
                    this._iD = value;
                    this.OnPropertyChanged("ID");
                    this.OnValueChanged("ID");
                }
            }
        }

        /// <summary>
        /// Gets or sets _product code.
        /// </summary>
        public string ProductCode
        {
            get
            {
                return this._productCode;
            }

            set
            {
                // Ordinal string compare: changing only the letter case still raises events, while
                // assigning null over empty also counts as a change.
                if (this._productCode != value)
                {
                    this._productCode = value;
                    this.OnPropertyChanged("ProductCode");
                    this.OnValueChanged("ProductCode");
                }
            }
        }

        /// <summary>
        /// Gets or sets _product name.
        /// </summary>
        public string ProductName
        {
            get
            {
                return this._productName;
            }

            set
            {
                if (this._productName != value)
                {
                    this._productName = value;
                    this.OnPropertyChanged("ProductName");
                    this.OnValueChanged("ProductName");
                }
            }
        }

        /// <summary>
        /// Gets or sets _product kana.
        /// </summary>
        public string ProductKana
        {
            get
            {
                return this._productKana;
            }

            set
            {
                if (this._productKana != value)
                {
                    this._productKana = value;
                    this.OnPropertyChanged("ProductKana");
                    this.OnValueChanged("ProductKana");
                }
            }
        }

        /// <summary>
        /// Gets or sets _unit.
        /// </summary>
        public string Unit
        {
            get
            {
                return this._unit;
            }

            set
            {
                if (this._unit != value)
                {
                    this._unit = value;
                    this.OnPropertyChanged("Unit");
                    this.OnValueChanged("Unit");
                }
            }
        }

        /// <summary>
        /// Gets or sets _each with tax.
        /// </summary>
        public decimal? EachWithTax
        {
            get
            {
                return this._eachWithTax;
            }

            set
            {
                // Gross and net prices are stored separately, and neither setter updates the
                // other. Either price can be null, meaning no price is set.
                if (this._eachWithTax != value)
                {
                    this._eachWithTax = value;
                    this.OnPropertyChanged("EachWithTax");
                    this.OnValueChanged("EachWithTax");
                }
            }
        }

        /// <summary>
        /// Gets or sets _each without tax.
        /// </summary>
        public decimal? EachWithoutTax
        {
            get
            {
                return this._eachWithoutTax;
            }

            set
            {
                if (this._eachWithoutTax != value)
                {
                    this._eachWithoutTax = value;
                    this.OnPropertyChanged("EachWithoutTax");
                    this.OnValueChanged("EachWithoutTax");
                }
            }
        }

        /// <summary>
        /// Gets or sets value of _tax class
        /// </summary>
        [System.Xml.Serialization.XmlIgnore]
        public TaxClass TaxClass
        {
            get
            {
                return this._taxClass;
            }
            set
            {
                if (this._taxClass != value)
                {
                    this._taxClass = value;
                    this.OnPropertyChanged("TaxClass");
                    this.OnValueChanged("TaxClass");
                }
            }
        }

        /// <summary>
        /// TaxClass is written to XML by name. Parsing throws on an empty, missing or renamed
        /// member name.
        /// </summary>
        [System.Xml.Serialization.XmlElement("TaxClass")]
        [System.ComponentModel.EditorBrowsable(System.ComponentModel.EditorBrowsableState.Never)]
        public string TaxClassForStore
        {
            get { return this.TaxClass.ToString(); }
            // Enum.Parse also accepts a numeric string, so "1" loads as the member with that
            // value.
            set { this.TaxClass = (TaxClass)System.Enum.Parse(typeof(TaxClass), value); }
        }

        /// <summary>
        /// Gets or sets value of _memo
        /// </summary>
        public string Memo
        {
            get
            {
                return this._memo;
            }
            set
            {
                if (this._memo != value)
                {
                    this._memo = value;
                    this.OnPropertyChanged("Memo");
                    this.OnValueChanged("Memo");
                }
            }
        }

        /// <summary>
        /// Gets or sets _date updated.
        /// </summary>
        public DateTime DateUpdated
        {
            get
            {
                return this._dateUpdated;
            }

            set
            {
                if (this._dateUpdated != value)
                {
                    this._dateUpdated = value;
                    this.OnPropertyChanged("DateUpdated");
                    this.OnValueChanged("DateUpdated");
                }
            }
        }

        /// <summary>
        /// Gets or sets _date created.
        /// </summary>
        public DateTime DateCreated
        {
            get
            {
                return this._dateCreated;
            }

            set
            {
                if (this._dateCreated != value)
                {
                    this._dateCreated = value;
                    this.OnPropertyChanged("DateCreated");
                    this.OnValueChanged("DateCreated");
                }
            }
        }

        /// <summary>
        /// Gets or sets _Rating.
        /// </summary>
        public int Rating
        {
            get { return this._rating; }
            set
            {
                // Rating is an unbounded int; no range is enforced here.
                if (this._rating != value)
                {
                    this._rating = value;
                    this.OnPropertyChanged("Rating");
                    this.OnValueChanged("Rating");
                }
            }

        }

        /// <summary>
        /// Gets or sets _UserDefined.
        /// </summary>
        public bool UserDefined
        {
            get { return this._userDefined; }
            set
            {
                if (this._userDefined != value)
                {
                    this._userDefined = value;
                    this.OnPropertyChanged("UserDefined");
                    this.OnValueChanged("UserDefined");
                }
            }

        }

        /// <summary>
        /// Gets or sets _FrecencyScore.
        /// </summary>
        public int FrecencyScore
        {
            get { return this._frecencyScore; }
            set
            {
                if (this._frecencyScore != value)
                {
                    this._frecencyScore = value;
                    this.OnPropertyChanged("FrecencyScore");
                    this.OnValueChanged("FrecencyScore");
                }
            }
        }

        /// <summary>
        /// Gets or sets _UsedCount.
        /// </summary>
        public int UsedCount
        {
            get { return this._usedCount; }
            set
            {
                if (this._usedCount != value)
                {
                    this._usedCount = value;
                    // Runs after the field is stored and before the events. TameUsedCount can
                    // assign UsedCount again. That nested set only happens when the tamed value
                    // differs, and it raises its own events first. The outer set then raises
                    // "UsedCount" once more, for a value the nested call may already have
                    // replaced.
                    this.PostUsedCountSet();
                    this.OnPropertyChanged("UsedCount");
                    this.OnValueChanged("UsedCount");
                }
            }
        }

        public ObservableCollection<DateTime> UsedDates
        {
            get { return this._usedDates; }
            set
            {
                if (this._usedDates != value)
                {
                    this._usedDates = value;
                    // Adding or removing a date raises "UsedDates" on the product, so usage
                    // history counts as a data change. A collection that is replaced keeps the
                    // handler it was given.
                    if (_usedDates != null) {
                        _usedDates.CollectionChanged +=
                            (sender, e) => this.OnValueChanged("UsedDates");
                    }
                    this.OnPropertyChanged("UsedDates");
                    this.OnValueChanged("UsedDates");
                }
            }
        }
        #endregion

        /// <summary>
        /// Adjusts the used count after it has been set.
        /// </summary>
        private void PostUsedCountSet()
        {
            // Feeds the result back through the setter. The loop ends once TameUsedCount returns
            // the value already stored, because the equality check then skips the set. The helper
            // must settle on a fixed value, or the loop does not end.
            UsedCount = IFrecencyHelper.TameUsedCount(this);
        }

        #region PropertyChanged
        /// <summary>
        /// The _property changed.
        /// </summary>
        [NonSerialized]
        private PropertyChangedEventHandler _propertyChanged;

        /// <summary>
        /// Property changed event.
        /// </summary>
        public event PropertyChangedEventHandler PropertyChanged
        {
            add
            {
                this._propertyChanged += value;
            }
            remove
            {
                this._propertyChanged -= value;
            }
        }

        /// <summary>
        /// On property changed.
        /// </summary>
        /// <param name="propertyName">
        /// The property name.
        /// </param>
        private void OnPropertyChanged(string propertyName)
        {
            if (this._propertyChanged != null)
            {
                this._propertyChanged(this, new PropertyChangedEventArgs(propertyName));
            }
        }
        #endregion

        #region ValueChanged
        /// <summary>
        /// The _value changed.
        /// </summary>
        [NonSerialized]
        private EventHandler<ValueChangedEventArgs> _valueChanged;

        /// <summary>
        /// Value changed event.
        /// </summary>
        public event EventHandler<ValueChangedEventArgs> ValueChanged
        {
            add
            {
                this._valueChanged += value;
            }
            remove
            {
                this._valueChanged -= value;
            }
        }

        /// <summary>
        /// On value changed.
        /// </summary>
        /// <param name="propertyName">
        /// The property name.
        /// </param>
        private void OnValueChanged(string propertyName)
        {
            if (this._valueChanged != null)
            {
                this._valueChanged(this, new ValueChangedEventArgs(propertyName));
            }
        }
        #endregion
    }
}
