/*
 * Holds one detailed business form: own and customer details, quote terms, line items, seal lists,
 * optional extra values and money totals, and reports every change to listeners. Every property
 * setter stores a value only when it differs from the current one, then raises PropertyChanged and
 * ValueChanged with the property's name; FormTypeForStore does this by passing through FormType.
 * The collection properties and Layout also subscribe to their contents, so edits inside them
 * raise ValueChanged under the owning property's name, and one handler can see any edit to the
 * form. Totals are not kept live: a caller must run RefreshMoney to derive Total, ConsumptionTax
 * and TotalWithoutTax from Items.
 */
using System;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Linq;
using System.Xml.Serialization;

namespace Obtato.Elvevio.Domain.Model
{
    /// <summary>
    /// Marked for binary serialization; the two event delegate fields at the end carry
    /// [NonSerialized], so a restored form comes back with no subscribers attached.
    /// </summary>
    [Serializable()]
    public class FormDetailed : IFormBilling
    {
        /// <summary>
        /// Seal lists nested two deep, an outer list of inner lists of SalesPersonSeal; the
        /// SealList setter watches the outer list, each inner list and each seal.
        /// </summary>
        ObservableCollection<ObservableCollection<SalesPersonSeal>> _sealList;
        ObservableCollection<FormDetailedItem> _items;
        /// <summary>
        /// Money fields are nullable so that an unset amount (null) is distinct from zero;
        /// RefreshMoney writes only Total, ConsumptionTax and TotalWithoutTax, and the rest hold
        /// whatever callers assign.
        /// </summary>
        decimal? _total;
        decimal? _consumptionTax;
        decimal? _gensenZeigaku;
        decimal? _totalWithoutTax;
        decimal? _prevTotal;
        decimal? _paidMoney;
        decimal? _carryOver;
        decimal? _thisBuy;
        decimal? _thisTotal;
        /// <summary>
        /// Three-state flag; the constructor sets it to false, so it is null only if a caller
        /// assigns null.
        /// </summary>
        bool? _paid;
        Guid _iD;
        DateTime _dateCreated;
        DateTime _dateUpdated;
        FormType _formType;
        bool _printed;
        /// <summary>
        /// String fields start as empty strings, so a new form returns "" rather than null until a
        /// setter assigns null explicitly.
        /// </summary>
        string _formName = string.Empty;
        string _memo = string.Empty;
        string _systemMemo = string.Empty;
        DateTime? _formDate;
        int? _formNo;
        string _businessName = string.Empty;
        string _ownZip = string.Empty;
        string _ownAddress1 = string.Empty;
        string _ownAddress2 = string.Empty;
        string _ownTel = string.Empty;
        string _ownFax = string.Empty;
        string _salesPerson = string.Empty;
        string _customerCode = string.Empty;
        string _customerName = string.Empty;
        string _customerZip = string.Empty;
        string _customerAddress1 = string.Empty;
        string _customerAddress2 = string.Empty;
        string _customerTel = string.Empty;
        string _customerFax = string.Empty;
        string _customerPosition = string.Empty;
        string _customerDepartment = string.Empty;
        string _customerContactPerson = string.Empty;
        string _customerTitle = string.Empty;
        string _quoteSubject = string.Empty;
        string _quoteDeliveryDueDate = string.Empty;
        string _quoteDealProcess = string.Empty;
        string _quoteDeliveryPlace = string.Empty;
        string _quoteExpirationDate = string.Empty;
        string _abstract = string.Empty;
        /// <summary>
        /// Free-form value lists; the constructor gives each an empty collection, and no entries
        /// are ever created for them in this class.
        /// </summary>
        ObservableCollection<string> _optionalStrings;
        ObservableCollection<decimal?> _optionalNumbers;
        ObservableCollection<DateTime?> _optionalDates;
        /// <summary>
        /// Holds the current layout; the Layout setter subscribes to each new layout's
        /// ValueChanged.
        /// </summary>
        ILayout _layout;

        /// <summary>
        /// Creates a form with a new random ID and then runs the full initialization of the Guid
        /// constructor.
        /// </summary>
        public FormDetailed()
            : this(Guid.NewGuid())
        { }

        /// <summary>
        /// Initializes through the property setters instead of the fields, so each collection and
        /// the layout get their change subscriptions; the events raised here reach no outside
        /// handler, because none can be attached before construction ends.
        /// </summary>
        public FormDetailed(Guid id)
        {
            ID = id;
            Items = new ObservableCollection<FormDetailedItem>();
            SealList = new ObservableCollection<ObservableCollection<SalesPersonSeal>>();
            // DateCreated and DateUpdated each read local DateTime.Now on their own, so the two
            // stamps may differ by a few ticks.
            DateCreated = DateTime.Now;
            DateUpdated = DateTime.Now;
            // A SectionLayout is the default; replacing it through Layout subscribes to the new
            // layout instead.
            Layout = new SectionLayout();
            OptionalDates = new ObservableCollection<DateTime?>();
            OptionalNumbers = new ObservableCollection<decimal?>();
            OptionalStrings = new ObservableCollection<string>();
            // Moves Paid from null to false, so a new form starts as not settled rather than
            // unknown.
            Paid = false;
        }

        /// <summary>
        /// 項目から入力されている金額を計算し、総額、消費税、本体金額を更新します
        /// </summary>
        public void RefreshMoney()
        {
            // Enumerable.Sum over decimal? skips null prices and returns 0 when no item matches,
            // so each bucket ends as a plain number. Items whose type is not Normal, Tax or
            // Gensen, and tax items whose TaxCounting is neither Excluded nor Included, fall into
            // no bucket and affect no total. Every element of Items must be non-null, or the
            // lambdas throw.
            decimal normal = Items.Where(item => item.ItemType == ItemType.Normal).Select(item => item.Price).Sum() ?? 0;
            // Tax lines counted as excluded are charged on top of the normal prices, so they are
            // added to Total.
            decimal tax = Items.Where(item => item.ItemType == ItemType.Tax && item.TaxCounting == TaxCounting.Excluded).Select(item => item.Price).Sum() ?? 0;
            // Tax lines counted as included are already inside the normal prices, so they are
            // taken out of the body amount instead of being added to Total.
            decimal taxToRemove = Items.Where(item => item.ItemType == ItemType.Tax && item.TaxCounting == TaxCounting.Included).Select(item => item.Price).Sum() ?? 0;
            // Withholding lines reduce the amount payable.
            decimal gensen = Items.Where(item => item.ItemType == ItemType.Gensen).Select(item => item.Price).Sum() ?? 0;
            // Example: normal 10000, excluded tax 800, included tax 500, withholding 1021 gives
            // Total 10000 + 800 - 1021 = 9779. GensenZeigaku is not written here, so the withheld
            // sum shows only as a lower Total. Each assignment fires events only when the value
            // changes.
            Total = normal + tax - gensen;
            // With the example above, ConsumptionTax = 800 + 500 = 1300, gathering both kinds of
            // tax line.
            ConsumptionTax = tax + taxToRemove;
            // Ignores excluded tax and withholding: with the example, 10000 - 500 = 9500.
            TotalWithoutTax = normal - taxToRemove;
        }

        #region プロパティー
        #region ObservableCollection
        /// <summary>
        /// SealList
        /// </summary>
        public override ObservableCollection<ObservableCollection<SalesPersonSeal>> SealList
        {
            get { return this._sealList; }
            set
            {
                // Reference comparison: assigning the same instance again does nothing and adds no
                // second subscription.
                if (this._sealList != value)
                {
                    this._sealList = value;
                    // Both events fire before the handlers below are attached, so listeners see
                    // the new list already stored.
                    OnPropertyChanged("SealList");
                    OnValueChanged("SealList");
                    if (this._sealList != null)
                    {
                        // Any add, remove, move, replace or reset of the outer list raises
                        // ValueChanged("SealList"); inner lists that the event reports as new then
                        // get their own handler. Handlers are attached only inside change
                        // handlers, so inner lists already present when the outer list is
                        // assigned, and seals already inside an inner list when it is added, are
                        // not watched by this code.
                        this._sealList.CollectionChanged += (object s, System.Collections.Specialized.NotifyCollectionChangedEventArgs e) => { OnValueChanged("SealList"); 
                            ModelHelper.ForEachNewItems(e, (ObservableCollection<SalesPersonSeal> seal) => {
                                // Any change to an inner list is reported under the same top-level
                                // name, "SealList", so a listener cannot tell which inner list
                                // changed.
                                seal.CollectionChanged += (object ss, System.Collections.Specialized.NotifyCollectionChangedEventArgs ee) => { OnValueChanged("SealList");
                                    ModelHelper.ForEachNewItems(ee, (SalesPersonSeal aSeal) => {
                                        // Each seal added to a watched inner list forwards its own
                                        // ValueChanged as ValueChanged("SealList"), so editing one
                                        // seal marks the whole form as changed.
                                        aSeal.ValueChanged += delegate {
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

        /// <summary>
        /// 項目
        /// </summary>
        public ObservableCollection<FormDetailedItem> Items
        {
            get { return this._items; }
            set
            {
                // Reference comparison, as for SealList: reassigning the same collection does
                // nothing.
                if (this._items != value)
                {
                    this._items = value;
                    if (this._items != null)
                    {
                        // Subscribes before raising the events, unlike SealList. Any add, remove,
                        // move, replace or reset raises ValueChanged("Items"), and each item the
                        // event reports as new forwards its ValueChanged under "Items". Nothing
                        // here calls RefreshMoney, so a listener that needs fresh totals must call
                        // it. Items already in a collection when it is assigned get no item-level
                        // handler.
                        this._items.CollectionChanged += new System.Collections.Specialized.NotifyCollectionChangedEventHandler((object sender, System.Collections.Specialized.NotifyCollectionChangedEventArgs e) =>
                        {
                            OnValueChanged("Items");
                            ModelHelper.ForEachNewItems(e, (FormDetailedItem o) =>
                            {
                                o.ValueChanged += delegate
                                {
                                    OnValueChanged("Items");
                                };
                            });

                        });
                    }
                    // PropertyChanged fires only when the collection reference itself is replaced,
                    // never for changes inside it.
                    OnPropertyChanged("Items");
                    OnValueChanged("Items");
                }
            }
        }

        #endregion

        #region 値

        /// <summary>
        /// 総計
        /// </summary>
        public override decimal? Total
        {
            get { return this._total; }
            set
            {
                // Lifted decimal? comparison: null versus 0 counts as a change, while 1.0 and 1.00
                // compare equal and raise nothing. The other amount setters behave the same way.
                if (this._total != value)
                {
                    this._total = value;
                    OnPropertyChanged("Total");
                    OnValueChanged("Total");
                }
            }
        }

        /// <summary>
        /// 消費税
        /// </summary>
        public override decimal? ConsumptionTax
        {
            get { return this._consumptionTax; }
            set
            {
                if (this._consumptionTax != value)
                {
                    this._consumptionTax = value;
                    OnPropertyChanged("ConsumptionTax");
                    OnValueChanged("ConsumptionTax");
                }
            }
        }

        /// <summary>
        /// 源泉税額
        /// </summary>
        public override decimal? GensenZeigaku
        {
            // Stored as assigned; RefreshMoney never writes it, even though withholding items
            // lower Total.
            get { return this._gensenZeigaku; }
            set
            {
                if (this._gensenZeigaku != value)
                {
                    this._gensenZeigaku = value;
                    OnPropertyChanged("GensenZeigaku");
                    OnValueChanged("GensenZeigaku");
                }
            }
        }

        /// <summary>
        /// 本体金額
        /// </summary>
        public override decimal? TotalWithoutTax
        {
            get { return this._totalWithoutTax; }
            set
            {
                if (this._totalWithoutTax != value)
                {
                    this._totalWithoutTax = value;
                    OnPropertyChanged("TotalWithoutTax");
                    OnValueChanged("TotalWithoutTax");
                }
            }
        }

        /// <summary>
        /// 前回合計
        /// </summary>
        public override decimal? PrevTotal
        {
            get { return this._prevTotal; }
            set
            {
                if (this._prevTotal != value)
                {
                    this._prevTotal = value;
                    OnPropertyChanged("PrevTotal");
                    OnValueChanged("PrevTotal");
                }
            }
        }

        /// <summary>
        /// 今回入金
        /// </summary>
        public override decimal? PaidMoney
        {
            get { return this._paidMoney; }
            set
            {
                if (this._paidMoney != value)
                {
                    this._paidMoney = value;
                    OnPropertyChanged("PaidMoney");
                    OnValueChanged("PaidMoney");
                }
            }
        }

        /// <summary>
        /// 繰越金額
        /// </summary>
        public override decimal? CarryOver
        {
            get { return this._carryOver; }
            set
            {
                if (this._carryOver != value)
                {
                    this._carryOver = value;
                    OnPropertyChanged("CarryOver");
                    OnValueChanged("CarryOver");
                }
            }
        }

        /// <summary>
        /// 今回御買上
        /// </summary>
        public override decimal? ThisBuy
        {
            get { return this._thisBuy; }
            set
            {
                if (this._thisBuy != value)
                {
                    this._thisBuy = value;
                    OnPropertyChanged("ThisBuy");
                    OnValueChanged("ThisBuy");
                }
            }
        }

        /// <summary>
        /// 今回合計
        /// </summary>
        public override decimal? ThisTotal
        {
            // Nothing in this class derives ThisTotal from PrevTotal, PaidMoney, CarryOver or
            // ThisBuy; each of these amounts is stored exactly as given.
            get { return this._thisTotal; }
            set
            {
                if (this._thisTotal != value)
                {
                    this._thisTotal = value;
                    OnPropertyChanged("ThisTotal");
                    OnValueChanged("ThisTotal");
                }
            }
        }

        /// <summary>
        /// 帳尻
        /// </summary>
        public override bool? Paid
        {
            get { return this._paid; }
            set
            {
                // Nullable comparison, so null and false are separate states and switching between
                // them raises both events.
                if (this._paid != value)
                {
                    this._paid = value;
                    OnPropertyChanged("Paid");
                    OnValueChanged("Paid");
                }
            }
        }

        #endregion


        /// <summary>
        /// ID
        /// </summary>
        public override Guid ID
        {
            get { return this._iD; }
            set
            {
                // Changing the ID raises both events just like any other field; the constructor
                // sets it first.
                if (this._iD != value)
                {
                    this._iD = value;
                    OnPropertyChanged("ID");
                    OnValueChanged("ID");
                }
            }
        }

        /// <summary>
        ///  作成日
        /// </summary>
        public override DateTime DateCreated
        {
            get { return this._dateCreated; }
            set
            {
                if (this._dateCreated != value)
                {
                    this._dateCreated = value;
                    OnPropertyChanged("DateCreated");
                    OnValueChanged("DateCreated");
                }
            }
        }

        /// <summary>
        ///  更新日
        /// </summary>
        public override DateTime DateUpdated
        {
            get { return this._dateUpdated; }
            set
            {
                // No other setter touches this stamp; callers that want it to track edits must
                // assign it themselves.
                if (this._dateUpdated != value)
                {
                    this._dateUpdated = value;
                    OnPropertyChanged("DateUpdated");
                    OnValueChanged("DateUpdated");
                }
            }
        }

        /// <summary>
        /// 帳票のタイプ
        /// </summary>
        [XmlIgnore]
        public override FormType FormType
        {
            // Hidden from XmlSerializer by [XmlIgnore]; the XML element named FormType is read and
            // written through FormTypeForStore instead.
            get { return this._formType; }
            set
            {
                if (this._formType != value)
                {
                    this._formType = value;
                    OnPropertyChanged("FormType");
                    OnValueChanged("FormType");
                }
            }
        }

        /// <summary>
        /// 帳票のタイプ (XML保存用)
        /// </summary>
        [EditorBrowsable(EditorBrowsableState.Never)]
        [XmlElement("FormType")]
        public string FormTypeForStore
        {
            // Writes the enum member's name; a value with no defined member is written as its
            // number in digits.
            get { return this.FormType.ToString(); }
            // Enum.Parse is case-sensitive, accepts member names or digit strings, and throws
            // ArgumentException for unknown or empty text and ArgumentNullException for null. The
            // value goes through the FormType setter, so both events are raised under "FormType",
            // not "FormTypeForStore".
            set { this.FormType = (FormType)Enum.Parse(typeof(FormType), value); }
        }

        /// <summary>
        ///  印刷済みかどうか
        /// </summary>
        public override bool Printed
        {
            get { return this._printed; }
            set
            {
                if (this._printed != value)
                {
                    this._printed = value;
                    OnPropertyChanged("Printed");
                    OnValueChanged("Printed");
                }
            }
        }

        /// <summary>
        ///  件名
        /// </summary>
        public override string FormName
        {
            get { return this._formName; }
            set
            {
                // String != compares values ordinally, so assigning an equal string raises
                // nothing, while assigning null over the initial "" counts as a change. The other
                // string setters follow the same rule.
                if (this._formName != value)
                {
                    this._formName = value;
                    OnPropertyChanged("FormName");
                    OnValueChanged("FormName");
                }
            }
        }

        /// <summary>
        /// メモ
        /// </summary>
        public override string Memo
        {
            get { return this._memo; }
            set
            {
                if (this._memo != value)
                {
                    this._memo = value;
                    OnPropertyChanged("Memo");
                    OnValueChanged("Memo");
                }
            }
        }

        /// <summary>
        /// システム用のメモ
        /// </summary>
        public override string SystemMemo
        {
            get { return this._systemMemo; }
            set
            {
                if (this._systemMemo != value)
                {
                    this._systemMemo = value;
                    OnPropertyChanged("SystemMemo");
                    OnValueChanged("SystemMemo");
                }
            }
        }

        /// <summary>
        /// 日付
        /// </summary>
        public override DateTime? FormDate
        {
            get { return this._formDate; }
            set
            {
                if (this._formDate != value)
                {
                    this._formDate = value;
                    OnPropertyChanged("FormDate");
                    OnValueChanged("FormDate");
                }
            }
        }

        /// <summary>
        /// 番号
        /// </summary>
        public override int? FormNo
        {
            // Nullable so that an unnumbered form is distinct from number 0.
            get { return this._formNo; }
            set
            {
                if (this._formNo != value)
                {
                    this._formNo = value;
                    OnPropertyChanged("FormNo");
                    OnValueChanged("FormNo");
                }
            }
        }

        /// <summary>
        /// 屋号
        /// </summary>
        public override string BusinessName
        {
            get { return this._businessName; }
            set
            {
                if (this._businessName != value)
                {
                    this._businessName = value;
                    OnPropertyChanged("BusinessName");
                    OnValueChanged("BusinessName");
                }
            }
        }

        /// <summary>
        /// 自社の郵便番号
        /// </summary>
        public override string OwnZip
        {
            get { return this._ownZip; }
            set
            {
                if (this._ownZip != value)
                {
                    this._ownZip = value;
                    OnPropertyChanged("OwnZip");
                    OnValueChanged("OwnZip");
                }
            }
        }

        /// <summary>
        /// 自社の住所1
        /// </summary>
        public override string OwnAddress1
        {
            get { return this._ownAddress1; }
            set
            {
                if (this._ownAddress1 != value)
                {
                    this._ownAddress1 = value;
                    OnPropertyChanged("OwnAddress1");
                    OnValueChanged("OwnAddress1");
                }
            }
        }

        /// <summary>
        /// 自社の住所2
        /// </summary>
        public override string OwnAddress2
        {
            get { return this._ownAddress2; }
            set
            {
                if (this._ownAddress2 != value)
                {
                    this._ownAddress2 = value;
                    OnPropertyChanged("OwnAddress2");
                    OnValueChanged("OwnAddress2");
                }
            }
        }

        /// <summary>
        /// 自社の電話番号
        /// </summary>
        public override string OwnTel
        {
            get { return this._ownTel; }
            set
            {
                if (this._ownTel != value)
                {
                    this._ownTel = value;
                    OnPropertyChanged("OwnTel");
                    OnValueChanged("OwnTel");
                }
            }
        }

        /// <summary>
        /// 自社の FAX 番号
        /// </summary>
        public override string OwnFax
        {
            get { return this._ownFax; }
            set
            {
                if (this._ownFax != value)
                {
                    this._ownFax = value;
                    OnPropertyChanged("OwnFax");
                    OnValueChanged("OwnFax");
                }
            }
        }

        /// <summary>
        /// 営業担当者
        /// </summary>
        public override string SalesPerson
        {
            get { return this._salesPerson; }
            set
            {
                if (this._salesPerson != value)
                {
                    this._salesPerson = value;
                    OnPropertyChanged("SalesPerson");
                    OnValueChanged("SalesPerson");
                }
            }
        }

        /// <summary>
        /// 得意先の ID
        /// </summary>
        public override string CustomerCode
        {
            get { return this._customerCode; }
            set
            {
                if (this._customerCode != value)
                {
                    this._customerCode = value;
                    OnPropertyChanged("CustomerCode");
                    OnValueChanged("CustomerCode");
                }
            }
        }

        /// <summary>
        /// 得意先の名称
        /// </summary>
        public override string CustomerName
        {
            get { return this._customerName; }
            set
            {
                if (this._customerName != value)
                {
                    this._customerName = value;
                    OnPropertyChanged("CustomerName");
                    OnValueChanged("CustomerName");
                }
            }
        }

        /// <summary>
        /// 得意先の郵便番号
        /// </summary>
        public override string CustomerZip
        {
            get { return this._customerZip; }
            set
            {
                if (this._customerZip != value)
                {
                    this._customerZip = value;
                    OnPropertyChanged("CustomerZip");
                    OnValueChanged("CustomerZip");
                }
            }
        }

        /// <summary>
        /// 得意先の住所1
        /// </summary>
        public override string CustomerAddress1
        {
            get { return this._customerAddress1; }
            set
            {
                if (this._customerAddress1 != value)
                {
                    this._customerAddress1 = value;
                    OnPropertyChanged("CustomerAddress1");
                    OnValueChanged("CustomerAddress1");
                }
            }
        }

        /// <summary>
        /// 得意先の住所2
        /// </summary>
        public override string CustomerAddress2
        {
            get { return this._customerAddress2; }
            set
            {
                if (this._customerAddress2 != value)
                {
                    this._customerAddress2 = value;
                    OnPropertyChanged("CustomerAddress2");
                    OnValueChanged("CustomerAddress2");
                }
            }
        }

        /// <summary>
        /// 得意先の電話番号
        /// </summary>
        public override string CustomerTel
        {
            get { return this._customerTel; }
            set
            {
                if (this._customerTel != value)
                {
                    this._customerTel = value;
                    OnPropertyChanged("CustomerTel");
                    OnValueChanged("CustomerTel");
                }
            }
        }

        /// <summary>
        /// 得意先の FAX 番号
        /// </summary>
        public override string CustomerFax
        {
            get { return this._customerFax; }
            set
            {
                if (this._customerFax != value)
                {
                    this._customerFax = value;
                    OnPropertyChanged("CustomerFax");
                    OnValueChanged("CustomerFax");
                }
            }
        }

        /// <summary>
        /// 部長
        /// </summary>
        public override string CustomerPosition
        {
            get { return this._customerPosition; }
            set
            {
                if (this._customerPosition != value)
                {
                    this._customerPosition = value;
                    OnPropertyChanged("CustomerPosition");
                    OnValueChanged("CustomerPosition");
                }
            }
        }

        /// <summary>
        /// 営業部部長
        /// </summary>
        public override string CustomerDepartment
        {
            get { return this._customerDepartment; }
            set
            {
                if (this._customerDepartment != value)
                {
                    this._customerDepartment = value;
                    OnPropertyChanged("CustomerDepartment");
                    OnValueChanged("CustomerDepartment");
                }
            }
        }

        /// <summary>
        /// ○○様
        /// </summary>
        public override string CustomerContactPerson
        {
            get { return this._customerContactPerson; }
            set
            {
                if (this._customerContactPerson != value)
                {
                    this._customerContactPerson = value;
                    OnPropertyChanged("CustomerContactPerson");
                    OnValueChanged("CustomerContactPerson");
                }
            }
        }

        /// <summary>
        /// 役職名
        /// </summary>
        public override string CustomerTitle
        {
            get { return this._customerTitle; }
            set
            {
                if (this._customerTitle != value)
                {
                    this._customerTitle = value;
                    OnPropertyChanged("CustomerTitle");
                    OnValueChanged("CustomerTitle");
                }
            }
        }

        /// <summary>
        /// 件名
        /// </summary>
        public override string QuoteSubject
        {
            get { return this._quoteSubject; }
            set
            {
                if (this._quoteSubject != value)
                {
                    this._quoteSubject = value;
                    OnPropertyChanged("QuoteSubject");
                    OnValueChanged("QuoteSubject");
                }
            }
        }

        /// <summary>
        /// 納期
        /// </summary>
        public override string QuoteDeliveryDueDate
        {
            get { return this._quoteDeliveryDueDate; }
            set
            {
                if (this._quoteDeliveryDueDate != value)
                {
                    this._quoteDeliveryDueDate = value;
                    OnPropertyChanged("QuoteDeliveryDueDate");
                    OnValueChanged("QuoteDeliveryDueDate");
                }
            }
        }

        /// <summary>
        /// 取引方法
        /// </summary>
        public override string QuoteDealProcess
        {
            get { return this._quoteDealProcess; }
            set
            {
                if (this._quoteDealProcess != value)
                {
                    this._quoteDealProcess = value;
                    OnPropertyChanged("QuoteDealProcess");
                    OnValueChanged("QuoteDealProcess");
                }
            }
        }

        /// <summary>
        /// 納品場所
        /// </summary>
        public override string QuoteDeliveryPlace
        {
            get { return this._quoteDeliveryPlace; }
            set
            {
                if (this._quoteDeliveryPlace != value)
                {
                    this._quoteDeliveryPlace = value;
                    OnPropertyChanged("QuoteDeliveryPlace");
                    OnValueChanged("QuoteDeliveryPlace");
                }
            }
        }

        /// <summary>
        /// 有効期限
        /// </summary>
        public override string QuoteExpirationDate
        {
            get { return this._quoteExpirationDate; }
            set
            {
                if (this._quoteExpirationDate != value)
                {
                    this._quoteExpirationDate = value;
                    OnPropertyChanged("QuoteExpirationDate");
                    OnValueChanged("QuoteExpirationDate");
                }
            }
        }

        /// <summary>
        /// 摘要
        /// </summary>
        public override string Abstract
        {
            get { return this._abstract; }
            set
            {
                if (this._abstract != value)
                {
                    this._abstract = value;
                    OnPropertyChanged("Abstract");
                    OnValueChanged("Abstract");
                }
            }
        }


        /// <summary>
        /// 文字列型の汎用項目
        /// 生成時に値は設定されない
        /// </summary>
        public override ObservableCollection<string> OptionalStrings
        {
            get { return this._optionalStrings; }
            set
            {
                // Reference comparison; any change to the list's contents, including replacing an
                // entry through the indexer, raises ValueChanged("OptionalStrings"). The entries
                // are plain values, so there is nothing per item to subscribe to.
                if (this._optionalStrings != value)
                {
                    this._optionalStrings = value;
                    if (this._optionalStrings != null)
                    {
                        this._optionalStrings.CollectionChanged += delegate { OnValueChanged("OptionalStrings"); };
                    }
                    OnPropertyChanged("OptionalStrings");
                    OnValueChanged("OptionalStrings");
                }
            }
        }

        /// <summary>
        /// 数値型の汎用項目
        /// 生成時に値は設定されない
        /// </summary>
        public override ObservableCollection<decimal?> OptionalNumbers
        {
            get { return this._optionalNumbers; }
            set
            {
                // Works like OptionalStrings: content changes surface as
                // ValueChanged("OptionalNumbers"), and null entries are allowed.
                if (this._optionalNumbers != value)
                {
                    this._optionalNumbers = value;
                    if (this._optionalNumbers != null)
                    {
                        this._optionalNumbers.CollectionChanged += delegate { OnValueChanged("OptionalNumbers"); };
                    }
                    OnPropertyChanged("OptionalNumbers");
                    OnValueChanged("OptionalNumbers");
                }
            }
        }

        /// <summary>
        /// 日時型の汎用項目
        /// 生成時に値は設定されない
        /// </summary>
        public override ObservableCollection<DateTime?> OptionalDates
        {
            get { return this._optionalDates; }
            set
            {
                // Works like OptionalStrings: content changes surface as
                // ValueChanged("OptionalDates").
                if (this._optionalDates != value)
                {
                    this._optionalDates = value;
                    if (this._optionalDates != null)
                    {
                        this._optionalDates.CollectionChanged += delegate { OnValueChanged("OptionalDates"); };
                    }
                    OnPropertyChanged("OptionalDates");
                    OnValueChanged("OptionalDates");
                }
            }
        }

        public override ILayout Layout
        {
            get { return this._layout; }
            set
            {
                // The layout's own ValueChanged is forwarded as ValueChanged("Layout"), so the
                // inner property name is lost. Assigning null stores null and subscribes to
                // nothing.
                if (this._layout != value)
                {
                    this._layout = value;
                    if (this._layout != null)
                    {
                        this._layout.ValueChanged += delegate { OnValueChanged("Layout"); };
                    }
                    OnPropertyChanged("Layout");
                    OnValueChanged("Layout");
                }
            }
        }

        #endregion

        #region INotifyPropertyChanged 実装

        /// <summary>
        /// An explicit delegate field lets [NonSerialized] apply to it, so subscribers are not
        /// written out with the form by binary serialization.
        /// </summary>
        [NonSerialized]
        PropertyChangedEventHandler _propertyChanged;

        /// <summary>
        /// The accessors only combine or remove handlers on the field above.
        /// </summary>
        public override event PropertyChangedEventHandler PropertyChanged
        {
            add { this._propertyChanged += value; }
            remove { this._propertyChanged -= value; }
        }

        /// <summary>
        /// Raises only when at least one handler is attached; it is called solely from property
        /// setters, so bindings are told about reassignments and not about edits inside
        /// collections.
        /// </summary>
        void OnPropertyChanged(string propertyName)
        {
            if (this._propertyChanged != null)
                this._propertyChanged(this, new PropertyChangedEventArgs(propertyName));
        }

        #endregion

        #region INotifyValueChanged 実装

        /// <summary>
        /// 値が変更された際に発生するイベント。
        /// Property が変更される時に発生するイベント PropertyChangedEventHandler とは使い方が違います。
        /// </summary>
        [NonSerialized]
        EventHandler<ValueChangedEventArgs> _valueChanged;

        /// <summary>
        /// The broader signal: raised for direct assignments and also for changes inside Items,
        /// SealList, the optional lists and Layout.
        /// </summary>
        public override event EventHandler<ValueChangedEventArgs> ValueChanged
        {
            add { this._valueChanged += value; }
            remove { this._valueChanged -= value; }
        }

        /// <summary>
        /// The argument carries only the top-level property name, so a listener learns which area
        /// changed but not which element changed or what the old and new values were.
        /// </summary>
        void OnValueChanged(string propertyName)
        {
            if (this._valueChanged != null)
                this._valueChanged(this, new ValueChangedEventArgs(propertyName));
        }

        #endregion
    }
}
