/*
 * Holds one form's data: header and customer text, line items, seal lists, totals, payment fields
 * and a layout. Each property setter raises PropertyChanged and ValueChanged only when the value
 * actually changes. The setters for collections and the layout also attach handlers, so edits
 * inside those objects come back as ValueChanged under the owning property's name. RefreshMoney
 * turns Items into totals through GetTotalMoney, subtracts the amount GetGensenZeigaku picks for
 * the current GensenZeigakuType, and writes the results back only when the total stays under a
 * limit. The enum properties are hidden from XmlSerializer and stored as name strings through
 * companion properties.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Linq;
using Obtato.Elvevio.Domain.Helpers;

namespace Obtato.Elvevio.Domain.Model
{
    /// <summary>
    /// Management form
    /// </summary>
    [Serializable]
    public class FormQuoteDeliveryInvoice : IFormBilling, INotifyPropertyChanged, INotifyValueChanged
    {
        /// <summary>
        /// MemberwiseClone makes a shallow copy. The clone shares the same Items, SealList, Layout
        /// and optional collections, the same ID, and the same event delegate fields, so
        /// subscribers of the original also receive the clone's notifications. The handlers already
        /// attached to the shared collections captured the original instance, so edits made through
        /// the clone's collections are raised from the original.
        /// </summary>
        public IForm Copy()
        {
            return (this.MemberwiseClone() as IForm);
        }

        #region IFormBilling members
        #region Right Side Seals

        /// <summary>
        /// Outer collection of inner seal collections. The SealList setter hooks both levels and
        /// the individual seals, so a change at any depth is reported as ValueChanged("SealList").
        /// </summary>
        private ObservableCollection<ObservableCollection<SalesPersonSeal>> _sealList;
        #endregion

        #region Tax and Rounding Fraction

        /// <summary>
        /// Selects which branch of GetTotalMoney computes the totals. A value outside the three
        /// handled ones makes RefreshMoney throw NotSupportedException.
        /// </summary>
        private TaxCounting _taxCounting;

        /// <summary>
        /// Chooses how GetGensenZeigaku derives the amount subtracted from Total. Calc computes it,
        /// Input reads back the stored GensenZeigaku, and any other value gives 0.
        /// </summary>
        private GensenZeigakuType _gensenZeigakuType;
        #endregion

        #region Items and Totals
        /// <summary>
        /// Lines summed by GetTotalMoney. Only Normal lines count toward prices and tax groups, Tax
        /// lines supply an explicit tax in Excluded mode, and lines of other types are ignored in
        /// totals. The collection must be non-null when RefreshMoney runs, because LINQ's Where
        /// throws on a null source.
        /// </summary>
        private ObservableCollection<FormItem> _items;

        /// <summary>
        /// Written by RefreshMoney as the computed total minus the GensenZeigaku amount. It is left
        /// untouched when the refresh is rejected by the limit check.
        /// </summary>
        private decimal? _total;

        /// <summary>
        /// Rounded through FractionHandling, except when explicit Tax lines supply it as an exact
        /// sum, or 0 in ExcludedDetailed mode.
        /// </summary>
        private decimal? _consumptionTax;

        /// <summary>
        /// Read by RefreshMoney as its input in Input mode and written as its output in the other
        /// modes. RefreshMoney sets it to null when the type is None.
        /// </summary>
        private decimal? _gensenZeigaku;

        /// <summary>
        /// Sum of Normal line prices, minus the derived tax in Included mode. It is the base
        /// GetGensenZeigaku works from, and the GensenZeigaku amount is never subtracted from it.
        /// </summary>
        private decimal? _totalWithoutTax;
        #endregion

        #region Payment Information

        /// <summary>
        /// The payment fields are stored and notified only. Nothing in this class derives them from
        /// the totals or from each other.
        /// </summary>
        private decimal? _prevTotal;
        private decimal? _paidMoney;

        private decimal? _carryOver;

        private decimal? _thisBuy;

        private decimal? _thisTotal;

        /// <summary>
        /// Although nullable, it starts as false through the constructor rather than null.
        /// </summary>
        private bool? _paid;
        #endregion

        #region Common
        /// <summary>
        /// Assigned by the constructor; the parameterless constructor supplies a new Guid.
        /// </summary>
        private Guid _iD;

        /// <summary>
        /// Both dates are stamped with local DateTime.Now at construction. No other setter updates
        /// them afterwards; they change only when assigned directly.
        /// </summary>
        private DateTime _dateCreated;

        private DateTime _dateUpdated;
        /// <summary>
        /// Persisted through FormTypeForStore as the enum name, because the FormType property
        /// itself is XmlIgnore.
        /// </summary>
        private FormType _formType;

        private bool _printed;
        /// <summary>
        /// String fields start empty rather than null, so readers get empty text until a value is
        /// assigned.
        /// </summary>
        private string _formName = string.Empty;

        private string _memo = string.Empty;
        private string _systemMemo = string.Empty;

        private DateTime? _formDate;

        private int? _formNo;

        private string _businessName = string.Empty;

        private string _ownZip = string.Empty;

        private string _ownAddress1 = string.Empty;

        private string _ownAddress2 = string.Empty;

        private string _ownTel = string.Empty;

        private string _ownFax = string.Empty;

        private string _salesPerson = string.Empty;

        private string _customerCode = string.Empty;

        private string _customerName = string.Empty;

        private string _customerZip = string.Empty;

        private string _customerAddress1 = string.Empty;

        private string _customerAddress2 = string.Empty;

        private string _customerTel = string.Empty;

        private string _customerFax = string.Empty;

        private string _customerPosition = string.Empty;

        private string _customerDepartment = string.Empty;

        private string _customerContactPerson = string.Empty;

        private string _customerTitle = string.Empty;
        #endregion

        #region Named Strings
        private string _quoteSubject = string.Empty;

        private string _quoteDeliveryDueDate = string.Empty;

        private string _quoteDealProcess = string.Empty;

        private string _quoteDeliveryPlace = string.Empty;

        private string _quoteExpirationDate = string.Empty;

        private string _abstract = string.Empty;

        /// <summary>
        /// Free-form extra values. Their setters forward any collection change as ValueChanged
        /// under the property name, without hooking the elements themselves.
        /// </summary>
        private ObservableCollection<string> _optionalStrings;

        private ObservableCollection<decimal?> _optionalNumbers;

        private ObservableCollection<DateTime?> _optionalDates;
        #endregion

        /// <summary>
        /// Starts as a SectionLayout. The Layout setter forwards the layout's own ValueChanged as
        /// ValueChanged("Layout").
        /// </summary>
        private ILayout _layout;

        /// <summary>
        /// NonSerialized keeps subscribers out of binary serialization. After deserialization this
        /// field is null, and notifications reach no one until something subscribes again.
        /// </summary>
        [NonSerialized]
        private PropertyChangedEventHandler _propertyChanged;

        /// <summary>
        /// Handlers are excluded from serialization under the same rule as _propertyChanged.
        /// </summary>
        [NonSerialized]
        private EventHandler<ValueChangedEventArgs> _valueChanged;
        /// <summary>
        /// Chains to the Guid constructor with a fresh id, so both construction paths share one
        /// initialization sequence.
        /// </summary>
        public FormQuoteDeliveryInvoice() : this(Guid.NewGuid())
        {
        }

        /// <summary>
        /// Initialization goes through the property setters rather than the fields, so each
        /// collection and the layout get their change-forwarding handlers attached. No listener can
        /// be subscribed yet, so the notifications raised here reach no one.
        /// </summary>
        public FormQuoteDeliveryInvoice(Guid id)
        {
            this.ID = id;
            this.Items = new ObservableCollection<FormItem>();
            this.SealList = new ObservableCollection<ObservableCollection<SalesPersonSeal>>();
            this.DateCreated = DateTime.Now;
            this.DateUpdated = DateTime.Now;
            this.Layout = new SectionLayout();
            this.OptionalDates = new ObservableCollection<DateTime?>();
            this.OptionalNumbers = new ObservableCollection<decimal?>();
            this.OptionalStrings = new ObservableCollection<string>();
            this.Paid = false;
        }

        /// <summary>
        /// Check total money error, return false do not save this form
        /// </summary>
        /// <param name="fraction"></param>
        /// <returns></returns>
        public bool RefreshMoney(FractionHandling fraction)
        {
            // Totals are computed first. The GensenZeigaku amount is then based on
            // TotalWithoutTax, which this method never reduces.
            var money = GetTotalMoney(this.Items, this.TaxCounting, fraction);
            var argument = this.GetGensenZeigaku(money.TotalWithoutTax);
            // Only Total is reduced. For example, Excluded mode with a 1,500,000 Normal line at
            // rate 0.1 gives 150,000 tax and a total of 1,650,000; Calc type then takes 200,000
            // off, leaving 1,450,000.
            money.Total -= argument;

            // The limit is checked after the subtraction. On rejection no property is written, so
            // the form keeps its previous totals and raises no change events.
            if (money.Total >= 1000000000M)
                return false;

            this.Total = money.Total;
            this.TotalWithoutTax = money.TotalWithoutTax;
            this.ConsumptionTax = money.ConsumptionTax;
            // With None, GetGensenZeigaku returned 0 and the stored value becomes null. With
            // Input, the amount read back is written back unchanged, so no event fires for it.
            this.GensenZeigaku = this.GensenZeigakuType == GensenZeigakuType.None ? default(decimal?) : argument;

            return true;
        }

        /// <summary>
        /// Works only on the given lines and returns a new TotalMoney without touching instance
        /// state. RefreshMoney decides whether to apply the result.
        /// </summary>
        private static TotalMoney GetTotalMoney(
            IEnumerable<FormItem> items,
            TaxCounting taxCounting,
            FractionHandling fraction)
        {
            // LINQ queries are deferred, so valueItems is re-enumerated by each Sum and by the
            // GroupBy below. A null price counts as 0.
            var valueItems = items.Where(item => item.ItemType == ItemType.Normal);
            var itemPrices = valueItems.Select(item => item.Price.GetValueOrDefault());

            // Groups Normal lines by TaxClass so that tax is computed on each class's subtotal.
            // For example, lines of 600 and 500 in one class form a single group of 1,100.
            var groupGen = valueItems.GroupBy(item => item.TaxClass);

            var taxGen = from g in groupGen
                         select new
                         {
                             TaxRate = g.Key.GetTaxRate(),
                             GroupTotal = g.Sum(gi => gi.Price.GetValueOrDefault()),
                         };

            // Prices already include tax here, so each group's tax is its total minus
            // total/(1+rate): 1,100 - 1,100/1.1 = 100 at rate 0.1. The group amounts are summed
            // first and rounded once, so fractions from several classes combine before
            // FractionHandling applies.
            if (taxCounting == TaxCounting.Included)
            {
                var total = itemPrices.Sum();
                var consumptionTax = NumberHelper.Round(fraction,
                    taxGen.Select(g => g.GroupTotal - g.GroupTotal / (1 + g.TaxRate)).Sum());
                return new TotalMoney()
                {
                    Total = total,
                    ConsumptionTax = consumptionTax,
                    TotalWithoutTax = total - consumptionTax,
                };
            }
            else if (taxCounting == TaxCounting.Excluded)
            {
                // Reads all items rather than valueItems, because Tax lines act as explicit tax
                // entries.
                var itemTaxes = from item in items
                                where item.ItemType == ItemType.Tax
                                select item.Price.GetValueOrDefault();
                // If any Tax line exists, their prices are summed as they are, with no rate or
                // rounding. Otherwise the tax is the rounded sum of each group total times its
                // rate: 1,000 at 0.1 plus 500 at 0.08 gives 140, for a Total of 1,640.
                var consumptionTax = itemTaxes.Any()
                    ? itemTaxes.Sum()
                    : NumberHelper.Round(fraction, taxGen.Select(g => g.GroupTotal * g.TaxRate).Sum());
                var totalWithoutTax = itemPrices.Sum();
                return new TotalMoney()
                {
                    ConsumptionTax = consumptionTax,
                    TotalWithoutTax = totalWithoutTax,
                    Total = totalWithoutTax + consumptionTax,
                };
            }
            else if (taxCounting == TaxCounting.ExcludedDetailed)
            {
                // Total equals the Normal line sum and ConsumptionTax is 0. Tax-type lines add
                // nothing in this mode.
                var total = itemPrices.Sum();
                return new TotalMoney()
                {
                    Total = total,
                    TotalWithoutTax = total,
                    ConsumptionTax = 0,
                };
            }
            // Reached for any TaxCounting value other than the three handled above; RefreshMoney
            // lets the exception propagate to its caller.
            throw new NotSupportedException();
        }

        /// <summary>
        /// Returns the amount RefreshMoney subtracts from Total. Any type other than Calc or Input,
        /// None included, yields 0.
        /// </summary>
        private decimal GetGensenZeigaku(decimal argTotalWithoutTax)
        {
            if (this.GensenZeigakuType == GensenZeigakuType.Calc)
            {
                // The base is split at 1,000,000: 10% applies to the part up to it and 20% to the
                // part above, then the result is truncated to a multiple of 100. For example,
                // 123,456 gives 12,345.6, which ends as 12,300; 1,500,000 gives 100,000 + 100,000
                // = 200,000.
                var tmp1 = Math.Min(argTotalWithoutTax, 1000000M);
                var tmp2 = Math.Max(argTotalWithoutTax - 1000000M, 0);
                // Math.Truncate moves toward zero, and a negative base leaves tmp2 at 0. So
                // -50,000 yields -5,000.
                return Math.Truncate(
                    NumberHelper.Round(FractionHandling.RoundDown, (tmp1 * 0.1M) + (tmp2 * 0.2M)) / 100) * 100;
            }
            else if (this.GensenZeigakuType == GensenZeigakuType.Input)
            {
                // Returns the stored value itself, so in Input mode the amount is whatever was
                // last assigned to GensenZeigaku, with null treated as 0.
                return this.GensenZeigaku.GetValueOrDefault();
            }
            return 0;
        }

        #region Parameterized SealList
        public override ObservableCollection<ObservableCollection<SalesPersonSeal>> SealList
        {
            get { return this._sealList; }
            set
            {
                // Comparison is by reference: assigning the same collection instance does nothing
                // and attaches no second set of handlers.
                if (this._sealList != value)
                {
                    this._sealList = value;
                    this.OnPropertyChanged("SealList");
                    this.OnValueChanged("SealList");

                    if (this._sealList != null)
                    {
                        // Nested changes raise only ValueChanged, never PropertyChanged, so
                        // bindings see only whole-collection replacement while ValueChanged
                        // listeners see every edit. Each inner collection passed to the
                        // ForEachNewItems callback gets its own handler, which in turn hooks the
                        // ValueChanged of each seal it is passed.
                        this._sealList.CollectionChanged += (s, e) =>
                        {
                            OnValueChanged("SealList");
                            e.ForEachNewItems<ObservableCollection<SalesPersonSeal>>(
                                seal =>
                                {
                                    seal.CollectionChanged += (ss, ee) =>
                                    {
                                        OnValueChanged("SealList");
                                        ee.ForEachNewItems<SalesPersonSeal>(aSeal =>
                                        {
                                            aSeal.ValueChanged += (sss, eee) =>
                                            {
                                                OnValueChanged("SealList");
                                            };
                                        });
                                    };
                                });
                        };
                    }
                }
            }
        }
        #endregion

        #region Tax and Rounding Fraction
        /// <summary>
        /// XmlIgnore hides the enum from XmlSerializer; the value is written and read through
        /// TaxCountingForStore instead.
        /// </summary>
        [System.Xml.Serialization.XmlIgnore]
        public TaxCounting TaxCounting
        {
            get { return this._taxCounting; }
            set
            {
                // A setter notifies only on an actual change, so assigning the current value
                // raises neither event. The same pattern holds for every property below.
                if (this._taxCounting != value)
                {
                    this._taxCounting = value;
                    this.OnPropertyChanged("TaxCounting");
                    this.OnValueChanged("TaxCounting");
                }
            }
        }

        [System.Xml.Serialization.XmlElement("TaxCounting")]
        [System.ComponentModel.EditorBrowsable(System.ComponentModel.EditorBrowsableState.Never)]
        public string TaxCountingForStore
        {
            // Round-trips through the enum's name. Enum.Parse here is case-sensitive and throws on
            // an unknown name or on null, so a stored value must match a current member exactly.
            get { return this.TaxCounting.ToString(); }
            set { this.TaxCounting = (TaxCounting)Enum.Parse(typeof(TaxCounting), value); }
        }

        [System.Xml.Serialization.XmlIgnore]
        public GensenZeigakuType GensenZeigakuType
        {
            get { return this._gensenZeigakuType; }
            set
            {
                if (this._gensenZeigakuType != value)
                {
                    this._gensenZeigakuType = value;
                    this.OnPropertyChanged("GensenZeigakuType");
                    this.OnValueChanged("GensenZeigakuType");
                }
            }
        }

        [System.Xml.Serialization.XmlElement("GensenZeigakuType")]
        [System.ComponentModel.EditorBrowsable(System.ComponentModel.EditorBrowsableState.Never)]
        public string GensenZeigakuTypeForStore
        {
            get { return this.GensenZeigakuType.ToString(); }
            // Same name-based round trip as TaxCountingForStore, so an unrecognized stored name
            // fails inside this setter.
            set { this.GensenZeigakuType = (GensenZeigakuType)Enum.Parse(typeof(GensenZeigakuType), value); }
        }
        #endregion

        #region Parameterized Items and Totals
        public ObservableCollection<FormItem> Items
        {
            get { return this._items; }
            set
            {
                if (this._items != value)
                {
                    this._items = value;
                    // The handler is attached before the notifications are raised, so a listener
                    // reacting to "Items" is already covered for later edits. Each FormItem passed
                    // to the ForEachNewItems callback gets its own ValueChanged hook, so editing a
                    // line's fields also reports "Items".
                    if (this._items != null)
                    {
                        this._items.CollectionChanged += (sender, e) =>
                        {
                            OnValueChanged("Items");
                            e.ForEachNewItems<FormItem>(
                                o =>
                                {
                                    o.ValueChanged += (ss, ee) =>
                                    {
                                        OnValueChanged("Items");
                                    };
                                });
                        };
                    }
                    this.OnPropertyChanged("Items");
                    this.OnValueChanged("Items");
                }
            }
        }

        public override decimal? Total
        {
            get { return this._total; }
            set
            {
                // Lifted decimal equality applies here: null and 0 count as different, while 100
                // and 100.00 count as equal, so a rescaled value raises nothing.
                if (this._total != value)
                {
                    this._total = value;
                    this.OnPropertyChanged("Total");
                    this.OnValueChanged("Total");
                }
            }
        }

        public override decimal? ConsumptionTax
        {
            get { return this._consumptionTax; }
            set
            {
                if (this._consumptionTax != value)
                {
                    this._consumptionTax = value;
                    this.OnPropertyChanged("ConsumptionTax");
                    this.OnValueChanged("ConsumptionTax");
                }
            }
        }

        /// <summary>
        /// Setting this does not recompute Total. RefreshMoney must run again before an Input
        /// amount shows up in Total.
        /// </summary>
        public override decimal? GensenZeigaku
        {
            get { return this._gensenZeigaku; }
            set
            {
                if (this._gensenZeigaku != value)
                {
                    this._gensenZeigaku = value;
                    this.OnPropertyChanged("GensenZeigaku");
                    this.OnValueChanged("GensenZeigaku");
                }
            }
        }

        public override decimal? TotalWithoutTax
        {
            get { return this._totalWithoutTax; }
            set
            {
                if (this._totalWithoutTax != value)
                {
                    this._totalWithoutTax = value;
                    this.OnPropertyChanged("TotalWithoutTax");
                    this.OnValueChanged("TotalWithoutTax");
                }
            }
        }
        #endregion

        #region Payment Information
        public override decimal? PrevTotal
        {
            get { return this._prevTotal; }
            set
            {
                if (this._prevTotal != value)
                {
                    this._prevTotal = value;
                    this.OnPropertyChanged("PrevTotal");
                    this.OnValueChanged("PrevTotal");
                }
            }
        }

        public override decimal? PaidMoney
        {
            get { return this._paidMoney; }
            set
            {
                if (this._paidMoney != value)
                {
                    this._paidMoney = value;
                    this.OnPropertyChanged("PaidMoney");
                    this.OnValueChanged("PaidMoney");
                }
            }
        }

        public override decimal? CarryOver
        {
            get { return this._carryOver; }
            set
            {
                if (this._carryOver != value)
                {
                    this._carryOver = value;
                    this.OnPropertyChanged("CarryOver");
                    this.OnValueChanged("CarryOver");
                }
            }
        }

        public override decimal? ThisBuy
        {
            get { return this._thisBuy; }
            set
            {
                if (this._thisBuy != value)
                {
                    this._thisBuy = value;
                    this.OnPropertyChanged("ThisBuy");
                    this.OnValueChanged("ThisBuy");
                }
            }
        }

        public override decimal? ThisTotal
        {
            get { return this._thisTotal; }
            set
            {
                if (this._thisTotal != value)
                {
                    this._thisTotal = value;
                    this.OnPropertyChanged("ThisTotal");
                    this.OnValueChanged("ThisTotal");
                }
            }
        }

        /// <summary>
        /// Nullable equality treats null and false as different, so changing one to the other
        /// raises both events.
        /// </summary>
        public override bool? Paid
        {
            get { return this._paid; }
            set
            {
                if (this._paid != value)
                {
                    this._paid = value;
                    this.OnPropertyChanged("Paid");
                    this.OnValueChanged("Paid");
                }
            }
        }
        #endregion

        #region Common

        /// <summary>
        /// Changing the ID after construction notifies like any other field, and a clone from Copy
        /// carries the same ID until one is assigned.
        /// </summary>
        public override Guid ID
        {
            get { return this._iD; }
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

        public override DateTime DateCreated
        {
            get { return this._dateCreated; }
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

        public override DateTime DateUpdated
        {
            get { return this._dateUpdated; }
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

        [System.Xml.Serialization.XmlIgnore]
        public override FormType FormType
        {
            get { return this._formType; }
            set
            {
                if (this._formType != value)
                {
                    this._formType = value;
                    this.OnPropertyChanged("FormType");
                    this.OnValueChanged("FormType");
                }
            }
        }

        /// <summary>
        /// Stores FormType by name, under the same parsing rules as TaxCountingForStore.
        /// </summary>
        [System.Xml.Serialization.XmlElement("FormType")]
        [System.ComponentModel.EditorBrowsable(System.ComponentModel.EditorBrowsableState.Never)]
        public string FormTypeForStore
        {
            get { return this.FormType.ToString(); }
            set { this.FormType = (FormType)Enum.Parse(typeof(FormType), value); }
        }

        public override bool Printed
        {
            get { return this._printed; }
            set
            {
                if (this._printed != value)
                {
                    this._printed = value;
                    this.OnPropertyChanged("Printed");
                    this.OnValueChanged("Printed");
                }
            }
        }

        public override string FormName
        {
            get { return this._formName; }
            set
            {
                // String setters compare by value, so assigning equal text from another string
                // instance raises nothing, while assigning null over empty text does notify.
                if (this._formName != value)
                {
                    this._formName = value;
                    this.OnPropertyChanged("FormName");
                    this.OnValueChanged("FormName");
                }
            }
        }

        public override string Memo
        {
            get { return this._memo; }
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

        public override string SystemMemo
        {
            get { return this._systemMemo; }
            set
            {
                if (this._systemMemo != value)
                {
                    this._systemMemo = value;
                    this.OnPropertyChanged("SystemMemo");
                    this.OnValueChanged("SystemMemo");
                }
            }
        }

        public override DateTime? FormDate
        {
            get { return this._formDate; }
            set
            {
                if (this._formDate != value)
                {
                    this._formDate = value;
                    this.OnPropertyChanged("FormDate");
                    this.OnValueChanged("FormDate");
                }
            }
        }

        public override int? FormNo
        {
            get { return this._formNo; }
            set
            {
                // Nullable int, so null and 0 are distinct values for the change check.
                if (this._formNo != value)
                {
                    this._formNo = value;
                    this.OnPropertyChanged("FormNo");
                    this.OnValueChanged("FormNo");
                }
            }
        }



        public override string BusinessName
        {
            get { return this._businessName; }
            set
            {
                if (this._businessName != value)
                {
                    this._businessName = value;
                    this.OnPropertyChanged("BusinessName");
                    this.OnValueChanged("BusinessName");
                }
            }
        }

        public override string OwnZip
        {
            get { return this._ownZip; }
            set
            {
                if (this._ownZip != value)
                {
                    this._ownZip = value;
                    this.OnPropertyChanged("OwnZip");
                    this.OnValueChanged("OwnZip");
                }
            }
        }

        public override string OwnAddress1
        {
            get { return this._ownAddress1; }
            set
            {
                if (this._ownAddress1 != value)
                {
                    this._ownAddress1 = value;
                    this.OnPropertyChanged("OwnAddress1");
                    this.OnValueChanged("OwnAddress1");
                }
            }
        }

        public override string OwnAddress2
        {
            get { return this._ownAddress2; }
            set
            {
                if (this._ownAddress2 != value)
                {
                    this._ownAddress2 = value;
                    this.OnPropertyChanged("OwnAddress2");
                    this.OnValueChanged("OwnAddress2");
                }
            }
        }

        public override string OwnTel
        {
            get { return this._ownTel; }
            set
            {
                if (this._ownTel != value)
                {
                    this._ownTel = value;
                    this.OnPropertyChanged("OwnTel");
                    this.OnValueChanged("OwnTel");
                }
            }
        }

        public override string OwnFax
        {
            get { return this._ownFax; }
            set
            {
                if (this._ownFax != value)
                {
                    this._ownFax = value;
                    this.OnPropertyChanged("OwnFax");
                    this.OnValueChanged("OwnFax");
                }
            }
        }

        public override string SalesPerson
        {
            get { return this._salesPerson; }
            set
            {
                if (this._salesPerson != value)
                {
                    this._salesPerson = value;
                    this.OnPropertyChanged("SalesPerson");
                    this.OnValueChanged("SalesPerson");
                }
            }
        }

        public override string CustomerCode
        {
            get { return this._customerCode; }
            set
            {
                if (this._customerCode != value)
                {
                    this._customerCode = value;
                    this.OnPropertyChanged("CustomerCode");
                    this.OnValueChanged("CustomerCode");
                }
            }
        }

        public override string CustomerName
        {
            get { return this._customerName; }
            set
            {
                if (this._customerName != value)
                {
                    this._customerName = value;
                    this.OnPropertyChanged("CustomerName");
                    this.OnValueChanged("CustomerName");
                }
            }
        }

        public override string CustomerZip
        {
            get { return this._customerZip; }
            set
            {
                if (this._customerZip != value)
                {
                    this._customerZip = value;
                    this.OnPropertyChanged("CustomerZip");
                    this.OnValueChanged("CustomerZip");
                }
            }
        }

        public override string CustomerAddress1
        {
            get { return this._customerAddress1; }
            set
            {
                if (this._customerAddress1 != value)
                {
                    this._customerAddress1 = value;
                    this.OnPropertyChanged("CustomerAddress1");
                    this.OnValueChanged("CustomerAddress1");
                }
            }
        }

        public override string CustomerAddress2
        {
            get { return this._customerAddress2; }
            set
            {
                if (this._customerAddress2 != value)
                {
                    this._customerAddress2 = value;
                    this.OnPropertyChanged("CustomerAddress2");
                    this.OnValueChanged("CustomerAddress2");
                }
            }
        }

        public override string CustomerTel
        {
            get { return this._customerTel; }
            set
            {
                if (this._customerTel != value)
                {
                    this._customerTel = value;
                    this.OnPropertyChanged("CustomerTel");
                    this.OnValueChanged("CustomerTel");
                }
            }
        }

        public override string CustomerFax
        {
            get { return this._customerFax; }
            set
            {
                if (this._customerFax != value)
                {
                    this._customerFax = value;
                    this.OnPropertyChanged("CustomerFax");
                    this.OnValueChanged("CustomerFax");
                }
            }
        }

        public override string CustomerPosition
        {
            get { return this._customerPosition; }
            set
            {
                if (this._customerPosition != value)
                {
                    this._customerPosition = value;
                    this.OnPropertyChanged("CustomerPosition");
                    this.OnValueChanged("CustomerPosition");
                }
            }
        }

        public override string CustomerDepartment
        {
            get { return this._customerDepartment; }
            set
            {
                if (this._customerDepartment != value)
                {
                    this._customerDepartment = value;
                    this.OnPropertyChanged("CustomerDepartment");
                    this.OnValueChanged("CustomerDepartment");
                }
            }
        }

        public override string CustomerContactPerson
        {
            get { return this._customerContactPerson; }
            set
            {
                if (this._customerContactPerson != value)
                {
                    this._customerContactPerson = value;
                    this.OnPropertyChanged("CustomerContactPerson");
                    this.OnValueChanged("CustomerContactPerson");
                }
            }
        }
        public override string CustomerTitle
        {
            get { return this._customerTitle; }
            set
            {
                if (this._customerTitle != value)
                {
                    this._customerTitle = value;
                    this.OnPropertyChanged("CustomerTitle");
                    this.OnValueChanged("CustomerTitle");
                }
            }
        }

        #endregion

        #region Named Strings
        /// <summary>
        /// The named strings are plain text, so date-like values such as QuoteExpirationDate are
        /// neither parsed nor validated here.
        /// </summary>
        public override string QuoteSubject
        {
            get { return this._quoteSubject; }
            set
            {
                if (this._quoteSubject != value)
                {
                    this._quoteSubject = value;
                    this.OnPropertyChanged("QuoteSubject");
                    this.OnValueChanged("QuoteSubject");
                }
            }
        }

        public override string QuoteDeliveryDueDate
        {
            get { return this._quoteDeliveryDueDate; }
            set
            {
                if (this._quoteDeliveryDueDate != value)
                {
                    this._quoteDeliveryDueDate = value;
                    this.OnPropertyChanged("QuoteDeliveryDueDate");
                    this.OnValueChanged("QuoteDeliveryDueDate");
                }
            }
        }

        public override string QuoteDealProcess
        {
            get { return this._quoteDealProcess; }
            set
            {
                if (this._quoteDealProcess != value)
                {
                    this._quoteDealProcess = value;
                    this.OnPropertyChanged("QuoteDealProcess");
                    this.OnValueChanged("QuoteDealProcess");
                }
            }
        }

        public override string QuoteDeliveryPlace
        {
            get { return this._quoteDeliveryPlace; }
            set
            {
                if (this._quoteDeliveryPlace != value)
                {
                    this._quoteDeliveryPlace = value;
                    this.OnPropertyChanged("QuoteDeliveryPlace");
                    this.OnValueChanged("QuoteDeliveryPlace");
                }
            }
        }

        public override string QuoteExpirationDate
        {
            get { return this._quoteExpirationDate; }
            set
            {
                if (this._quoteExpirationDate != value)
                {
                    this._quoteExpirationDate = value;
                    this.OnPropertyChanged("QuoteExpirationDate");
                    this.OnValueChanged("QuoteExpirationDate");
                }
            }
        }

        public override string Abstract
        {
            get { return this._abstract; }
            set
            {
                if (this._abstract != value)
                {
                    this._abstract = value;
                    this.OnPropertyChanged("Abstract");
                    this.OnValueChanged("Abstract");
                }
            }
        }

        public override ObservableCollection<string> OptionalStrings
        {
            get { return this._optionalStrings; }
            set
            {
                if (this._optionalStrings != value)
                {
                    this._optionalStrings = value;
                    if (this._optionalStrings != null)
                    {
                        // Any add, remove, replace, move or reset raises ValueChanged only. The
                        // elements are values, so nothing deeper is hooked.
                        this._optionalStrings.CollectionChanged += (sender, e) => { OnValueChanged("OptionalStrings"); };
                    }
                    this.OnPropertyChanged("OptionalStrings");
                    this.OnValueChanged("OptionalStrings");
                }
            }
        }

        public override ObservableCollection<decimal?> OptionalNumbers
        {
            get { return this._optionalNumbers; }
            set
            {
                if (this._optionalNumbers != value)
                {
                    this._optionalNumbers = value;
                    if (this._optionalNumbers != null)
                    {
                        this._optionalNumbers.CollectionChanged += (sender, e) => { OnValueChanged("OptionalNumbers"); };
                    }
                    this.OnPropertyChanged("OptionalNumbers");
                    this.OnValueChanged("OptionalNumbers");
                }
            }
        }

        public override ObservableCollection<DateTime?> OptionalDates
        {
            get { return this._optionalDates; }
            set
            {
                if (this._optionalDates != value)
                {
                    this._optionalDates = value;
                    if (this._optionalDates != null)
                    {
                        this._optionalDates.CollectionChanged += (sender, e) => { OnValueChanged("OptionalDates"); };
                    }
                    this.OnPropertyChanged("OptionalDates");
                    this.OnValueChanged("OptionalDates");
                }
            }
        }
        #endregion

        #region Layout Layouts

        public override ILayout Layout
        {
            get { return this._layout; }
            set
            {
                if (this._layout != value)
                {
                    this._layout = value;
                    // The layout is compared by reference through the interface. Its own
                    // ValueChanged is forwarded as "Layout", so layout edits count as form edits
                    // for ValueChanged listeners.
                    if (this._layout != null)
                    {
                        this._layout.ValueChanged += (sender, e) => { OnValueChanged("Layout"); };
                    }
                    this.OnPropertyChanged("Layout");
                    this.OnValueChanged("Layout");
                }
            }
        }

        #endregion
        #endregion

        #region INotifyPropertyChanged mambers

        public override event PropertyChangedEventHandler PropertyChanged
        {
            // Explicit add and remove accessors route subscriptions into the NonSerialized field,
            // which keeps handlers out of serialized data.
            add { this._propertyChanged += value; }
            remove { this._propertyChanged -= value; }
        }

        private void OnPropertyChanged(string propertyName)
        {
            if (this._propertyChanged != null)
            {
                // Handlers run synchronously, so a handler that sets another property runs nested
                // inside the setter that raised this event.
                this._propertyChanged(this, new PropertyChangedEventArgs(propertyName));
            }
        }
        #endregion

        #region INotifyValueChanged mambers

        public override event EventHandler<ValueChangedEventArgs> ValueChanged
        {
            add { this._valueChanged += value; }
            remove { this._valueChanged -= value; }
        }

        private void OnValueChanged(string propertyName)
        {
            if (this._valueChanged != null)
            {
                // This fires for every property change and for nested collection, item, seal and
                // layout changes, each named by the owning property, so one subscription tracks
                // any edit to the form.
                this._valueChanged(this, new ValueChangedEventArgs(propertyName));
            }
        }
        #endregion

        /// <summary>
        /// Result holder for GetTotalMoney with non-nullable decimals. RefreshMoney copies its
        /// values into the nullable total properties only when the limit check passes.
        /// </summary>
        private class TotalMoney
        {
            public decimal Total { get; set; }
            public decimal TotalWithoutTax { get; set; }
            public decimal ConsumptionTax { get; set; }
        }
    }
}
