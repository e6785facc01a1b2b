/*
 * Holds one sales form as a serializable model in which every settable value reports its changes
 * through two events. PropertyChanged serves binding, and ValueChanged also carries edits made
 * inside the form's collections, its layout, its seal lists and its line items. Each setter
 * compares the new value with its field and acts only when they differ: it stores the value, then
 * raises PropertyChanged and then ValueChanged with the property's name. Setters for collections
 * and for the layout also attach handlers to the new object, so later edits inside it raise
 * ValueChanged under the owning property's name. The public constructors set the identity,
 * timestamps and form type, pick a layout from that type and create empty collections through the
 * setters, so those hooks exist from the start.
 */
using System;
using System.ComponentModel;
using System.Xml.Serialization;
using System.Collections.ObjectModel;
using System.Collections.Specialized;

namespace Obtato.Elvevio.Domain.Model
{
    /// <summary>
    /// The class is marked for binary serialization. The two event delegate fields are excluded
    /// from it, so a deserialized instance raises its events to nobody until new subscribers
    /// attach. Members marked override replace members declared by the IForm base type.
    /// </summary>
    [Serializable()]
    public class FormHanbaiClassic : IForm, INotifyPropertyChanged, INotifyValueChanged
    {
        /// <summary>
        /// 印鑑ボックスの状態
        /// </summary>
        private ObservableCollection<ObservableCollection<SalesPersonSeal>> _sealList;
        #region Notification Properties

        /// <summary>
        /// 印鑑ボックスの状態
        /// </summary>
        public override ObservableCollection<ObservableCollection<SalesPersonSeal>> SealList
        {
            get
            {
                return this._sealList;
            }
            set
            {
                // This is a reference comparison. Assigning the same collection instance again
                // does nothing. A distinct instance with identical contents counts as a change and
                // receives its own set of handlers.
                if (this._sealList != value)
                {
                    this._sealList = value;
                    // Unlike Items, this setter raises both notifications before any handler is
                    // attached. Subscribers reacting to them already see the new collection
                    // through the getter.
                    this.OnPropertyChanged("SealList");
                    this.OnValueChanged("SealList");
                    // A null assignment has still raised both events above; it only skips the
                    // wiring.
                    if (this._sealList != null)
                    {
                        // The outer handler reports any change to the row list as a SealList value
                        // change, then wires the rows that the change added.
                        this._sealList.CollectionChanged += new NotifyCollectionChangedEventHandler((s, e) =>
                        {
                            // Raised before new rows are wired, so removals and moves that add
                            // nothing are reported too.
                            this.OnValueChanged("SealList");
                            // Inner lists added after this collection is assigned are hooked here.
                            // Inner lists already present at assignment are hooked after this handler.
                            e.ForEachNewItems<ObservableCollection<SalesPersonSeal>>(seal =>
                            {
                                // Each newly added row gets a handler that reports its own
                                // membership changes and wires seals added to it later.
                                seal.CollectionChanged += new NotifyCollectionChangedEventHandler((ss, ee) =>
                                {
                                    // A change to a row's membership is reported under the same
                                    // name as a change to the outer list, so the event alone does
                                    // not tell the two levels apart.
                                    this.OnValueChanged("SealList");
                                    ee.ForEachNewItems<SalesPersonSeal>(aSeal =>
                                    {
                                        // Every seal change is reported upward only as SealList,
                                        // whatever property the seal itself named.
                                        aSeal.ValueChanged += (sss, eee) =>
                                        {
                                            this.OnValueChanged("SealList");
                                        };
                                    });
                                });
                            });
                        });
                        // Rows present at assignment get the same two-level wiring as rows added
                        // later. For example, two rows of three seals each yield one outer
                        // handler, two row handlers and six seal handlers, and each of them raises
                        // ValueChanged("SealList").
                        foreach (ObservableCollection<SalesPersonSeal> inner in this._sealList)
                        {
                            // Null slots in the outer list have no CollectionChanged event to
                            // hook, so they are passed over.
                            if (inner == null)
                            {
                                continue;
                            }
                            // This handler has the same shape as the one given to rows added
                            // later, so both kinds of row report seal additions alike.
                            inner.CollectionChanged += new NotifyCollectionChangedEventHandler((ss, ee) =>
                            {
                                this.OnValueChanged("SealList");
                                ee.ForEachNewItems<SalesPersonSeal>(aSeal =>
                                {
                                    aSeal.ValueChanged += (sss, eee) =>
                                    {
                                        this.OnValueChanged("SealList");
                                    };
                                });
                            });
                            // Seals already in the row are hooked directly, because the row's
                            // CollectionChanged handler only sees seals added from now on.
                            foreach (SalesPersonSeal aSeal in inner)
                            {
                                // Null seals are skipped, because they have no ValueChanged event
                                // to subscribe to.
                                if (aSeal != null)
                                {
                                    aSeal.ValueChanged += (sss, eee) =>
                                    {
                                        this.OnValueChanged("SealList");
                                    };
                                }
                            }
                        }
                    }
                }
            }
        }

        /// <summary>
        /// 請求書名
        /// </summary>
        private string _title = string.Empty;

        /// <summary>
        /// 配送先（送付先）
        /// </summary>
        private string _deliveryDestination = string.Empty;

        /// <summary>
        /// 品目区分
        /// </summary>
        private string _categoryCode = string.Empty;

        /// <summary>
        /// 登録番号
        /// </summary>
        private string _formDivision = string.Empty;

        /// <summary>
        /// 自社コード
        /// </summary>
        private string _ownCompayCode = string.Empty;

        /// <summary>
        /// 自社メールアドレス
        /// </summary>
        private string _ownMailAddress = string.Empty;

        /// <summary>
        /// 自社ホームページ
        /// </summary>
        private string _ownHomepage = string.Empty;

        /// <summary>
        /// 得意先法人コード
        /// </summary>
        private string _customerCorporateCode = string.Empty;

        /// <summary>
        /// 請求先得意先コード
        /// </summary>
        private string _billingCustomerCode = string.Empty;

        /// <summary>
        /// 請求先得意先名
        /// </summary>
        private string _billingCustomerName = string.Empty;

        /// <summary>
        /// 得意先郵便番号1
        /// </summary>
        private string _customerZip1 = string.Empty;

        /// <summary>
        /// 得意先郵便番号2
        /// </summary>
        private string _customerZip2 = string.Empty;

        /// <summary>
        /// 得意先郵便番号3
        /// </summary>
        private string _customerZip3 = string.Empty;

        /// <summary>
        /// 得意先郵便番号4
        /// </summary>
        private string _customerZip4 = string.Empty;

        /// <summary>
        /// 得意先郵便番号5
        /// </summary>
        private string _customerZip5 = string.Empty;

        /// <summary>
        /// 得意先郵便番号6
        /// </summary>
        private string _customerZip6 = string.Empty;

        /// <summary>
        /// 得意先郵便番号7
        /// </summary>
        private string _customerZip7 = string.Empty;

        /// <summary>
        /// 納品先得意先コード
        /// </summary>
        private string _deliveryCustomerCode = string.Empty;

        /// <summary>
        /// 納品先得意先郵便番号
        /// </summary>
        private string _deliveryCustomerZip = string.Empty;

        /// <summary>
        /// 納品先得意先住所1
        /// </summary>
        private string _deliveryCustomerAddress1 = string.Empty;

        /// <summary>
        /// 納品先得意先住所2
        /// </summary>
        private string _deliveryCustomerAddress2 = string.Empty;

        /// <summary>
        /// 納品先得意先名
        /// </summary>
        private string _deliveryCustomerName = string.Empty;

        /// <summary>
        /// 納品先得意先　ご担当者
        /// </summary>
        private string _deliveryCustomerContactPerson = string.Empty;

        /// <summary>
        /// 納品先得意先　電話番号
        /// </summary>
        private string _deliveryCustomerTel = string.Empty;

        /// <summary>
        /// 納品先得意先　FAX番号
        /// </summary>
        private string _deliveryCustomerFax = string.Empty;

        /// <summary>
        /// 納品書納品日
        /// </summary>
        private DateTime? _deliveryDueDate;

        /// <summary>
        /// 納品書請求締日
        /// </summary>
        private DateTime? _cutoffDate;

        /// <summary>
        /// 納品書発行日
        /// </summary>
        private DateTime? _issueDate;

        /// <summary>
        /// 納品書開始番号
        /// </summary>
        private int _formNoStart;

        /// <summary>
        /// 納品書終了番号
        /// </summary>
        private int _formNoEnd;

        /// <summary>
        /// 納品書合計
        /// </summary>
        private decimal? _total;

        /// <summary>
        /// 納品書合計（消費税除く額）
        /// </summary>
        private decimal? _totalWithoutTax;

        /// <summary>
        /// 納品書消費税
        /// </summary>
        private decimal? _consumptionTax;

        /// <summary>
        /// 納品書前回請求額
        /// </summary>
        private decimal? _prevTotal;

        /// <summary>
        /// 納品書入金額
        /// </summary>
        private decimal? _paidMoney;

        /// <summary>
        /// 納品書繰越額
        /// </summary>
        private decimal? _carryOver;

        /// <summary>
        /// 納品書今回仕入額
        /// </summary>
        private decimal? _thisBuy;

        /// <summary>
        /// 納品書今回頭書額
        /// </summary>
        private decimal? _thisTotal;

        /// <summary>
        /// 納品書　注文書No.
        /// </summary>
        private string _pageNum = string.Empty;

        /// <summary>
        /// 納品書　課税対象金額8%対象額タイトル
        /// </summary>
        private string _totalTitleByTax1 = string.Empty;
		
        /// <summary>
        /// 納品書　課税対象金額10%対象額タイトル
        /// </summary>
        private string _totalTitleByTax2 = string.Empty;
		
        /// <summary>
        /// 納品書　課税対象金額8%対象額
        /// </summary>
        private decimal? _totalAmountByTax1;

        /// <summary>
        /// 納品書　課税対象金額10%対象額
        /// </summary>
        private decimal? _totalAmountByTax2;

        /// <summary>
        /// 納品書　8%消費税
        /// </summary>
        private string _consumptionTaxTitle1 = string.Empty;

        /// <summary>
        /// 納品書　10%消費税
        /// </summary>
        private string _consumptionTaxTitle2 = string.Empty;
		
        /// <summary>
        /// 納品書　8%消費税
        /// </summary>
        private decimal? _consumptionTax1;

        /// <summary>
        /// 納品書　10％消費税
        /// </summary>
        private decimal? _consumptionTax2;

        /// <summary>
        /// 納品書明細レコード数
        /// </summary>
        private int _detailRecordSize;

        /// <summary>
        /// Holds the form's line items. The Items setter hooks this collection and each non-null
        /// item so that their edits surface as ValueChanged("Items").
        /// </summary>
        private ObservableCollection<FormItemBaseHanbaiClassic> _items;

        /// <summary>
        /// The fields from _iD through _layout back properties that override IForm members, apart
        /// from _customerTelForYamato. Title, Items and the other properties whose fields are
        /// declared above are declared by this class alone.
        /// </summary>
        private Guid _iD;

        /// <summary>
        /// The public constructor fills both timestamps from DateTime.Now, which gives local time.
        /// </summary>
        private DateTime _dateCreated;

        /// <summary>
        /// No other setter in this class touches this field, so edits elsewhere leave the update
        /// stamp as it was.
        /// </summary>
        private DateTime _dateUpdated;

        /// <summary>
        /// Decides at construction which layout is created. XML serialization stores this value
        /// through FormTypeForStore rather than directly.
        /// </summary>
        private FormType _formType;

        private bool _printed;

        /// <summary>
        /// The string fields start as empty rather than null. Readers can call string members on
        /// them without a null check until null is assigned through a setter.
        /// </summary>
        private string _formName = string.Empty;

        private string _memo = string.Empty;

        private string _systemMemo = string.Empty;

        /// <summary>
        /// Null means no date has been set. The lifted comparison in the setter keeps null distinct
        /// from any real date.
        /// </summary>
        private DateTime? _formDate;

        /// <summary>
        /// Null stays distinct from 0 under the setter's comparison, so a form can be without a
        /// number rather than numbered zero.
        /// </summary>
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

        /// <summary>
        /// This field's property is not an override, unlike the customer properties around it, so
        /// code that holds only the IForm type does not reach this value.
        /// </summary>
        private string _customerTelForYamato = string.Empty;

        private string _customerFax = string.Empty;

        private string _customerPosition = string.Empty;

        private string _customerDepartment = string.Empty;

        private string _customerContactPerson = string.Empty;

        private string _customerTitle = string.Empty;

        private string _quoteSubject = string.Empty;

        private string _quoteDeliveryDueDate = string.Empty;

        private string _quoteDealProcess = string.Empty;

        private string _quoteDeliveryPlace = string.Empty;

        private string _quoteExpirationDate = string.Empty;

        private string _abstract = string.Empty;

        /// <summary>
        /// The three optional collections stay null until a setter assigns them. The public
        /// constructors create empty ones; the private constructor leaves them null.
        /// </summary>
        private ObservableCollection<string> _optionalStrings;

        private ObservableCollection<decimal?> _optionalNumbers;

        private ObservableCollection<DateTime?> _optionalDates;

        /// <summary>
        /// When a public constructor builds the form, this holds a TileLayout for FormType.Total
        /// and a SectionLayout for any other type.
        /// </summary>
        private ILayout _layout;

        /// <summary>
        /// Backing store for PropertyChanged, excluded from binary serialization so that
        /// subscribers are not written out with the form.
        /// </summary>
        [NonSerialized()]
        private PropertyChangedEventHandler _propertyChanged;

        /// <summary>
        /// Backing store for ValueChanged. It receives direct setter notifications as well as
        /// forwarded ones from nested objects, and it is also excluded from serialization.
        /// </summary>
        [NonSerialized()]
        private EventHandler<ValueChangedEventArgs> _valueChanged;

        #endregion

        #region Constructors

        /// <summary>
        /// Leaves every field at its initializer: strings empty, nullable values null, ID as the
        /// empty Guid, and the collections and layout null with no handlers attached. Only code
        /// inside this class, or reflection, can call it.
        /// </summary>
        private FormHanbaiClassic()
        {
        }

        /// <summary>
        /// Generates a fresh identity and leaves everything else to the two-argument constructor.
        /// </summary>
        public FormHanbaiClassic(FormType formType)
            : this(Guid.NewGuid(), formType)
        {
        }

        public FormHanbaiClassic(Guid id, FormType formType)
        {
            // Every assignment here goes through the property setters. Nobody can be subscribed
            // yet, so OnPropertyChanged and OnValueChanged find null delegates and raise nothing.
            this.ID = id;
            this.DateCreated = DateTime.Now;
            this.DateUpdated = DateTime.Now;
            // FormType must be set before the layout choice below, which reads it back through the
            // getter.
            this.FormType = formType;
            // Only FormType.Total yields a TileLayout. Any other value, including the enum's
            // default, yields a SectionLayout.
            if (this.FormType == FormType.Total)
            {
                this.Layout = new TileLayout();
            }
            else
            {
                this.Layout = new SectionLayout();
            }
            // Assigning through the setters rather than the fields is what attaches the
            // CollectionChanged forwarding to each new collection.
            this.OptionalDates = new ObservableCollection<DateTime?>();
            this.OptionalNumbers = new ObservableCollection<decimal?>();
            this.OptionalStrings = new ObservableCollection<string>();
            // Items is empty at this point, so its loop over existing items hooks nothing and only
            // the collection-level handler is attached.
            this.Items = new ObservableCollection<FormItemBaseHanbaiClassic>();
        }

        #endregion

        #region Form Properties

        /// <summary>
        /// 請求書名
        /// </summary>
        public string Title
        {
            get
            {
                return this._title;
            }
            set
            {
                // String != compares contents ordinally. Assigning an equal string from another
                // source raises nothing, while switching between empty and null counts as a
                // change.
                if (this._title != value)
                {
                    this._title = value;
                    // Every simple setter keeps this order: field first, then PropertyChanged,
                    // then ValueChanged. Handlers of either event therefore read the new value
                    // through the getter.
                    this.OnPropertyChanged("Title");
                    this.OnValueChanged("Title");
                }
            }
        }

        /// <summary>
        /// 納品書納品日
        /// </summary>
        public DateTime? DeliveryDueDate
        {
            get
            {
                return this._deliveryDueDate;
            }
            set
            {
                // Lifted nullable comparison: going from null to a date, or from a date to null,
                // is a change. Two DateTime values with the same ticks compare equal even when
                // their Kind differs, so swapping Local for Utc with identical ticks raises
                // nothing.
                if (this._deliveryDueDate != value)
                {
                    this._deliveryDueDate = value;
                    this.OnPropertyChanged("DeliveryDueDate");
                    this.OnValueChanged("DeliveryDueDate");
                }
            }
        }

        /// <summary>
        /// 　納品書請求締日
        /// </summary>
        public DateTime? CutoffDate
        {
            get
            {
                return this._cutoffDate;
            }
            // No ordering against DeliveryDueDate or IssueDate is checked here. Any combination,
            // including all three null, is stored as given.
            set
            {
                if (this._cutoffDate != value)
                {
                    this._cutoffDate = value;
                    this.OnPropertyChanged("CutoffDate");
                    this.OnValueChanged("CutoffDate");
                }
            }
        }

        /// <summary>
        /// 納品書発行日
        /// </summary>
        public DateTime? IssueDate
        {
            get
            {
                return this._issueDate;
            }
            // The time of day is kept and compared, so 10:00 and 10:01 on the same day count as
            // different values.
            set
            {
                if (this._issueDate != value)
                {
                    this._issueDate = value;
                    this.OnPropertyChanged("IssueDate");
                    this.OnValueChanged("IssueDate");
                }
            }
        }

        /// <summary>
        /// 納品書開始番号
        /// </summary>
        public int FormNoStart
        {
            get
            {
                return this._formNoStart;
            }
            // Plain int with a default of 0. Setting 0 on a fresh instance therefore raises
            // nothing, because the field already holds it.
            set
            {
                if (this._formNoStart != value)
                {
                    this._formNoStart = value;
                    this.OnPropertyChanged("FormNoStart");
                    this.OnValueChanged("FormNoStart");
                }
            }
        }

        /// <summary>
        /// 納品書終了番号
        /// </summary>
        public int FormNoEnd
        {
            get
            {
                return this._formNoEnd;
            }
            // Not compared with FormNoStart: storing a start of 10 and an end of 5 is accepted,
            // and each setter notifies on its own.
            set
            {
                if (this._formNoEnd != value)
                {
                    this._formNoEnd = value;
                    this.OnPropertyChanged("FormNoEnd");
                    this.OnValueChanged("FormNoEnd");
                }
            }
        }

        /// <summary>
        /// 配送先（送付先）
        /// </summary>
        public string DeliveryDestination
        {
            get
            {
                return this._deliveryDestination;
            }
            set
            {
                // Values are stored as given with no trimming, so "A " and "A" differ and
                // switching between them notifies.
                if (this._deliveryDestination != value)
                {
                    this._deliveryDestination = value;
                    this.OnPropertyChanged("DeliveryDestination");
                    this.OnValueChanged("DeliveryDestination");
                }
            }
        }

        /// <summary>
        /// 品目区分
        /// </summary>
        public string CategoryCode
        {
            get
            {
                return this._categoryCode;
            }
            set
            {
                // Kept as a string, so leading zeros survive: "01" and "1" are different values
                // and replacing one with the other notifies.
                if (this._categoryCode != value)
                {
                    this._categoryCode = value;
                    this.OnPropertyChanged("CategoryCode");
                    this.OnValueChanged("CategoryCode");
                }
            }
        }

        /// <summary>
        /// 登録番号
        /// </summary>
        public string FormDivision
        {
            get
            {
                return this._formDivision;
            }
            set
            {
                if (this._formDivision != value)
                {
                    this._formDivision = value;
                    this.OnPropertyChanged("FormDivision");
                    this.OnValueChanged("FormDivision");
                }
            }
        }

        /// <summary>
        /// 自社コード
        /// </summary>
        public string OwnCompayCode
        {
            get
            {
                return this._ownCompayCode;
            }
            set
            {
                // The names passed to both events match the property name exactly, spelling
                // included. Anything listening by name must use "OwnCompayCode".
                if (this._ownCompayCode != value)
                {
                    this._ownCompayCode = value;
                    this.OnPropertyChanged("OwnCompayCode");
                    this.OnValueChanged("OwnCompayCode");
                }
            }
        }

        /// <summary>
        /// 自社メールアドレス
        /// </summary>
        public string OwnMailAddress
        {
            get
            {
                return this._ownMailAddress;
            }
            set
            {
                if (this._ownMailAddress != value)
                {
                    this._ownMailAddress = value;
                    this.OnPropertyChanged("OwnMailAddress");
                    this.OnValueChanged("OwnMailAddress");
                }
            }
        }

        /// <summary>
        /// 自社ホームページ
        /// </summary>
        public string OwnHomepage
        {
            get
            {
                return this._ownHomepage;
            }
            set
            {
                if (this._ownHomepage != value)
                {
                    this._ownHomepage = value;
                    this.OnPropertyChanged("OwnHomepage");
                    this.OnValueChanged("OwnHomepage");
                }
            }
        }

        /// <summary>
        /// 得意先法人コード
        /// </summary>
        public string CustomerCorporateCode
        {
            get
            {
                return this._customerCorporateCode;
            }
            set
            {
                if (this._customerCorporateCode != value)
                {
                    this._customerCorporateCode = value;
                    this.OnPropertyChanged("CustomerCorporateCode");
                    this.OnValueChanged("CustomerCorporateCode");
                }
            }
        }

        /// <summary>
        /// 請求先得意先コード
        /// </summary>
        public string BillingCustomerCode
        {
            get
            {
                return this._billingCustomerCode;
            }
            set
            {
                // Kept apart from CustomerCode and DeliveryCustomerCode. No setter here copies one
                // of them into another.
                if (this._billingCustomerCode != value)
                {
                    this._billingCustomerCode = value;
                    this.OnPropertyChanged("BillingCustomerCode");
                    this.OnValueChanged("BillingCustomerCode");
                }
            }
        }

        /// <summary>
        /// 請求先得意先名
        /// </summary>
        public string BillingCustomerName
        {
            get
            {
                return this._billingCustomerName;
            }
            set
            {
                if (this._billingCustomerName != value)
                {
                    this._billingCustomerName = value;
                    this.OnPropertyChanged("BillingCustomerName");
                    this.OnValueChanged("BillingCustomerName");
                }
            }
        }

        /// <summary>
        /// 納品書　課税対象金額8%対象額
        /// </summary>
        public decimal? TotalAmountByTax1
        {
            get
            {
                return this._totalAmountByTax1;
            }
            set
            {
                // Decimal comparison ignores scale. Replacing 1000 with 1000.00 raises nothing and
                // keeps the old scale, which shows if the value is later formatted with
                // ToString().
                if (this._totalAmountByTax1 != value)
                {
                    this._totalAmountByTax1 = value;
                    this.OnPropertyChanged("TotalAmountByTax1");
                    this.OnValueChanged("TotalAmountByTax1");
                }
            }
        }

        /// <summary>
        /// 納品書　課税対象金額10%対象額
        /// </summary>
        public decimal? TotalAmountByTax2
        {
            get
            {
                return this._totalAmountByTax2;
            }
            set
            {
                // Independent of TotalAmountByTax1, Total and ConsumptionTax2. Nothing in this
                // class sums these amounts or checks them against each other.
                if (this._totalAmountByTax2 != value)
                {
                    this._totalAmountByTax2 = value;
                    this.OnPropertyChanged("TotalAmountByTax2");
                    this.OnValueChanged("TotalAmountByTax2");
                }
            }
        }

        /// <summary>
        /// 得意先郵便番号1
        /// </summary>
        public string CustomerZip1
        {
            get
            {
                return this._customerZip1;
            }
            set
            {
                // The seven CustomerZip properties each raise their own pair of events, so
                // assigning all seven produces seven PropertyChanged and seven ValueChanged calls.
                if (this._customerZip1 != value)
                {
                    this._customerZip1 = value;
                    this.OnPropertyChanged("CustomerZip1");
                    this.OnValueChanged("CustomerZip1");
                }
            }
        }

        /// <summary>
        /// 得意先郵便番号2
        /// </summary>
        public string CustomerZip2
        {
            get
            {
                return this._customerZip2;
            }
            set
            {
                if (this._customerZip2 != value)
                {
                    this._customerZip2 = value;
                    this.OnPropertyChanged("CustomerZip2");
                    this.OnValueChanged("CustomerZip2");
                }
            }
        }

        /// <summary>
        /// 得意先郵便番号3
        /// </summary>
        public string CustomerZip3
        {
            get
            {
                return this._customerZip3;
            }
            set
            {
                if (this._customerZip3 != value)
                {
                    this._customerZip3 = value;
                    this.OnPropertyChanged("CustomerZip3");
                    this.OnValueChanged("CustomerZip3");
                }
            }
        }

        /// <summary>
        /// 得意先郵便番号4
        /// </summary>
        public string CustomerZip4
        {
            get
            {
                return this._customerZip4;
            }
            set
            {
                if (this._customerZip4 != value)
                {
                    this._customerZip4 = value;
                    this.OnPropertyChanged("CustomerZip4");
                    this.OnValueChanged("CustomerZip4");
                }
            }
        }

        /// <summary>
        /// 得意先郵便番号5
        /// </summary>
        public string CustomerZip5
        {
            get
            {
                return this._customerZip5;
            }
            set
            {
                if (this._customerZip5 != value)
                {
                    this._customerZip5 = value;
                    this.OnPropertyChanged("CustomerZip5");
                    this.OnValueChanged("CustomerZip5");
                }
            }
        }

        /// <summary>
        /// 得意先郵便番号6
        /// </summary>
        public string CustomerZip6
        {
            get
            {
                return this._customerZip6;
            }
            set
            {
                if (this._customerZip6 != value)
                {
                    this._customerZip6 = value;
                    this.OnPropertyChanged("CustomerZip6");
                    this.OnValueChanged("CustomerZip6");
                }
            }
        }

        /// <summary>
        /// 得意先郵便番号7
        /// </summary>
        public string CustomerZip7
        {
            get
            {
                return this._customerZip7;
            }
            set
            {
                if (this._customerZip7 != value)
                {
                    this._customerZip7 = value;
                    this.OnPropertyChanged("CustomerZip7");
                    this.OnValueChanged("CustomerZip7");
                }
            }
        }

        /// <summary>
        /// 納品先得意先コード
        /// </summary>
        public string DeliveryCustomerCode
        {
            get
            {
                return this._deliveryCustomerCode;
            }
            set
            {
                if (this._deliveryCustomerCode != value)
                {
                    this._deliveryCustomerCode = value;
                    this.OnPropertyChanged("DeliveryCustomerCode");
                    this.OnValueChanged("DeliveryCustomerCode");
                }
            }
        }

        /// <summary>
        /// 納品先得意先郵便番号
        /// </summary>
        public string DeliveryCustomerZip
        {
            get
            {
                return this._deliveryCustomerZip;
            }
            set
            {
                // Separate from CustomerZip and CustomerZip1 through CustomerZip7. Changing one of
                // them leaves the others unchanged.
                if (this._deliveryCustomerZip != value)
                {
                    this._deliveryCustomerZip = value;
                    this.OnPropertyChanged("DeliveryCustomerZip");
                    this.OnValueChanged("DeliveryCustomerZip");
                }
            }
        }

        /// <summary>
        /// 納品先得意先住所1
        /// </summary>
        public string DeliveryCustomerAddress1
        {
            get
            {
                return this._deliveryCustomerAddress1;
            }
            set
            {
                if (this._deliveryCustomerAddress1 != value)
                {
                    this._deliveryCustomerAddress1 = value;
                    this.OnPropertyChanged("DeliveryCustomerAddress1");
                    this.OnValueChanged("DeliveryCustomerAddress1");
                }
            }
        }

        /// <summary>
        /// 納品先得意先住所2
        /// </summary>
        public string DeliveryCustomerAddress2
        {
            get
            {
                return this._deliveryCustomerAddress2;
            }
            set
            {
                if (this._deliveryCustomerAddress2 != value)
                {
                    this._deliveryCustomerAddress2 = value;
                    this.OnPropertyChanged("DeliveryCustomerAddress2");
                    this.OnValueChanged("DeliveryCustomerAddress2");
                }
            }
        }

        /// <summary>
        /// 納品先得意先名
        /// </summary>
        public string DeliveryCustomerName
        {
            get
            {
                return this._deliveryCustomerName;
            }
            set
            {
                if (this._deliveryCustomerName != value)
                {
                    this._deliveryCustomerName = value;
                    this.OnPropertyChanged("DeliveryCustomerName");
                    this.OnValueChanged("DeliveryCustomerName");
                }
            }
        }

        /// <summary>
        /// 納品先得意先　ご担当者
        /// </summary>
        public string DeliveryCustomerContactPerson
        {
            get
            {
                return this._deliveryCustomerContactPerson;
            }
            set
            {
                if (this._deliveryCustomerContactPerson != value)
                {
                    this._deliveryCustomerContactPerson = value;
                    this.OnPropertyChanged("DeliveryCustomerContactPerson");
                    this.OnValueChanged("DeliveryCustomerContactPerson");
                }
            }
        }

        /// <summary>
        /// 納品先得意先　電話番号
        /// </summary>
        public string DeliveryCustomerTel
        {
            get
            {
                return this._deliveryCustomerTel;
            }
            set
            {
                if (this._deliveryCustomerTel != value)
                {
                    this._deliveryCustomerTel = value;
                    this.OnPropertyChanged("DeliveryCustomerTel");
                    this.OnValueChanged("DeliveryCustomerTel");
                }
            }
        }

        /// <summary>
        /// 納品先得意先　FAX番号
        /// </summary>
        public string DeliveryCustomerFax
        {
            get
            {
                return this._deliveryCustomerFax;
            }
            set
            {
                if (this._deliveryCustomerFax != value)
                {
                    this._deliveryCustomerFax = value;
                    this.OnPropertyChanged("DeliveryCustomerFax");
                    this.OnValueChanged("DeliveryCustomerFax");
                }
            }
        }

        /// <summary>
        /// 納品書合計
        /// </summary>
        public decimal? Total
        {
            get
            {
                return this._total;
            }
            set
            {
                // Stored as given rather than computed. With TotalWithoutTax at 1000 and
                // ConsumptionTax at 100, Total keeps whatever was last assigned, null included,
                // instead of becoming 1100.
                if (this._total != value)
                {
                    this._total = value;
                    this.OnPropertyChanged("Total");
                    this.OnValueChanged("Total");
                }
            }
        }

        /// <summary>
        /// 納品書合計（消費税除く額）
        /// </summary>
        public decimal? TotalWithoutTax
        {
            get
            {
                return this._totalWithoutTax;
            }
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

        /// <summary>
        /// 納品書消費税
        /// </summary>
        public decimal? ConsumptionTax
        {
            get
            {
                return this._consumptionTax;
            }
            set
            {
                // Separate from ConsumptionTax1 and ConsumptionTax2; this setter updates only its
                // own field.
                if (this._consumptionTax != value)
                {
                    this._consumptionTax = value;
                    this.OnPropertyChanged("ConsumptionTax");
                    this.OnValueChanged("ConsumptionTax");
                }
            }
        }

        /// <summary>
        /// 納品書前回請求額
        /// </summary>
        public decimal? PrevTotal
        {
            get
            {
                return this._prevTotal;
            }
            set
            {
                // Null and 0 differ here, so assigning 0 to an unset amount raises both events.
                if (this._prevTotal != value)
                {
                    this._prevTotal = value;
                    this.OnPropertyChanged("PrevTotal");
                    this.OnValueChanged("PrevTotal");
                }
            }
        }

        /// <summary>
        /// 納品書入金額
        /// </summary>
        public decimal? PaidMoney
        {
            get
            {
                return this._paidMoney;
            }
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

        /// <summary>
        /// 納品書繰越額
        /// </summary>
        public decimal? CarryOver
        {
            get
            {
                return this._carryOver;
            }
            set
            {
                // Not derived from PrevTotal and PaidMoney. With PrevTotal 5000 and PaidMoney
                // 3000, this stays null until someone assigns a value such as 2000.
                if (this._carryOver != value)
                {
                    this._carryOver = value;
                    this.OnPropertyChanged("CarryOver");
                    this.OnValueChanged("CarryOver");
                }
            }
        }

        /// <summary>
        /// 納品書今回仕入額
        /// </summary>
        public decimal? ThisBuy
        {
            get
            {
                return this._thisBuy;
            }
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

        /// <summary>
        /// 納品書今回頭書額
        /// </summary>
        public decimal? ThisTotal
        {
            get
            {
                return this._thisTotal;
            }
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
        /// 納品書　注文書No.
        /// </summary>
        public string PageNum
        {
            get
            {
                return this._pageNum;
            }
            set
            {
                // Stored as text, unlike FormNo and FormNoStart, so leading zeros or separators in
                // the value are kept as entered.
                if (this._pageNum != value)
                {
                    this._pageNum = value;
                    this.OnPropertyChanged("PageNum");
                    this.OnValueChanged("PageNum");
                }
            }
        }

        /// <summary>
        /// 納品書　課税対象金額8%対象額タイトル
        /// </summary>
        public string TotalTitleByTax1
        {
            get
            {
                return this._totalTitleByTax1;
            }
            set
            {
                // Label text that pairs with TotalAmountByTax1. The two are assigned separately,
                // and nothing here keeps them in step.
                if (this._totalTitleByTax1 != value)
                {
                    this._totalTitleByTax1 = value;
                    this.OnPropertyChanged("TotalTitleByTax1");
                    this.OnValueChanged("TotalTitleByTax1");
                }
            }
        }

        /// <summary>
        /// 納品書　課税対象金額10%対象額タイトル
        /// </summary>
        public string TotalTitleByTax2
        {
            get
            {
                return this._totalTitleByTax2;
            }
            set
            {
                if (this._totalTitleByTax2 != value)
                {
                    this._totalTitleByTax2 = value;
                    this.OnPropertyChanged("TotalTitleByTax2");
                    this.OnValueChanged("TotalTitleByTax2");
                }
            }
        }

        /// <summary>
        /// 納品書　8%消費税
        /// </summary>
        public string ConsumptionTaxTitle1
        {
            get { return _consumptionTaxTitle1; }
            set
            {
                // The getter above skips the this. prefix but reads the same field. The setter
                // follows the usual compare, store and notify sequence.
                if (this._consumptionTaxTitle1 != value)
                {
                    this._consumptionTaxTitle1 = value;
                    this.OnPropertyChanged("ConsumptionTaxTitle1");
                    this.OnValueChanged("ConsumptionTaxTitle1");
                }
            }
        }

        /// <summary>
        /// 納品書　10%消費税
        /// </summary>
        public string ConsumptionTaxTitle2
        {
            get { return _consumptionTaxTitle2; }
            set
            {
                if (this._consumptionTaxTitle2 != value)
                {
                    this._consumptionTaxTitle2 = value;
                    this.OnPropertyChanged("ConsumptionTaxTitle2");
                    this.OnValueChanged("ConsumptionTaxTitle2");
                }
            }
        }
        /// <summary>
        /// 納品書　8%消費税
        /// </summary>
        public decimal? ConsumptionTax1
        {
            get
            {
                return this._consumptionTax1;
            }
            set
            {
                if (this._consumptionTax1 != value)
                {
                    this._consumptionTax1 = value;
                    this.OnPropertyChanged("ConsumptionTax1");
                    this.OnValueChanged("ConsumptionTax1");
                }
            }
        }

        /// <summary>
        /// 納品書　10％消費税
        /// </summary>
        public decimal? ConsumptionTax2
        {
            get
            {
                return this._consumptionTax2;
            }
            set
            {
                if (this._consumptionTax2 != value)
                {
                    this._consumptionTax2 = value;
                    this.OnPropertyChanged("ConsumptionTax2");
                    this.OnValueChanged("ConsumptionTax2");
                }
            }
        }

        /// <summary>
        /// 納品書明細レコード数
        /// </summary>
        public int DetailRecordSize
        {
            get
            {
                return this._detailRecordSize;
            }
            set
            {
                // Set independently of Items: adding or removing items does not change it, and no
                // setter in this class reads Items.Count.
                if (this._detailRecordSize != value)
                {
                    this._detailRecordSize = value;
                    this.OnPropertyChanged("DetailRecordSize");
                    this.OnValueChanged("DetailRecordSize");
                }
            }
        }

        /// <summary>
        /// 商品情報
        /// </summary>
        public ObservableCollection<FormItemBaseHanbaiClassic> Items
        {
            get
            {
                return this._items;
            }
            set
            {
                // This is a reference comparison, as with SealList. An equal but distinct
                // collection is treated as new and receives fresh handlers.
                if (this._items != value)
                {
                    this._items = value;
                    if (this._items != null)
                    {
                        this._items.CollectionChanged += new NotifyCollectionChangedEventHandler((sender, e) =>
                        {
                            // Raised before the callback that wires new items, so removals, moves
                            // and resets that add nothing are reported as well.
                            this.OnValueChanged("Items");
                            // Items added after the collection is assigned are hooked here. Items
                            // already in the collection at assignment are hooked after this
                            // handler. An item's own property name is dropped and reported as
                            // "Items".
                            e.ForEachNewItems<FormItemBaseHanbaiClassic>(o =>
                            {
                                o.ValueChanged += new EventHandler<ValueChangedEventArgs>((ss, ee) =>
                                {
                                    this.OnValueChanged("Items");
                                });
                            });
                        });
                        // For example, assigning a list of three items, one of them null, attaches
                        // the collection handler plus two item handlers.
                        foreach (FormItemBaseHanbaiClassic o in this._items)
                        {
                            if (o != null)
                            {
                                o.ValueChanged += new EventHandler<ValueChangedEventArgs>((ss, ee) =>
                                {
                                    this.OnValueChanged("Items");
                                });
                            }
                        }
                    }
                    // Here the notifications come after the wiring. A subscriber that edits the
                    // new Items in response already triggers ValueChanged("Items"). A null
                    // assignment skips the wiring but still raises both events.
                    this.OnPropertyChanged("Items");
                    this.OnValueChanged("Items");
                }
            }
        }

        /// <summary>
        /// ID
        /// </summary>
        public override Guid ID
        {
            get
            {
                return this._iD;
            }
            set
            {
                // Guid equality compares all sixteen bytes. On an instance built by the private
                // constructor, assigning Guid.Empty raises nothing, because that is already the
                // field's value.
                if (this._iD != value)
                {
                    this._iD = value;
                    this.OnPropertyChanged("ID");
                    this.OnValueChanged("ID");
                }
            }
        }

        /// <summary>
        /// 作成日
        /// </summary>
        public override DateTime DateCreated
        {
            get
            {
                return this._dateCreated;
            }
            set
            {
                // The value set by the constructor can be replaced freely. Nothing here checks it
                // against DateUpdated.
                if (this._dateCreated != value)
                {
                    this._dateCreated = value;
                    this.OnPropertyChanged("DateCreated");
                    this.OnValueChanged("DateCreated");
                }
            }
        }

        /// <summary>
        /// 更新日
        /// </summary>
        public override DateTime DateUpdated
        {
            get
            {
                return this._dateUpdated;
            }
            set
            {
                // Changes only when assigned; edits to any other property leave the update stamp
                // as it was.
                if (this._dateUpdated != value)
                {
                    this._dateUpdated = value;
                    this.OnPropertyChanged("DateUpdated");
                    this.OnValueChanged("DateUpdated");
                }
            }
        }

        /// <summary>
        /// 伝票の種別
        /// </summary>
        [XmlIgnore]
        public override FormType FormType
        {
            get
            {
                return this._formType;
            }
            set
            {
                // Changing the type after construction does not replace Layout. The TileLayout or
                // SectionLayout that the constructor picked stays in place.
                if (this._formType != value)
                {
                    this._formType = value;
                    this.OnPropertyChanged("FormType");
                    this.OnValueChanged("FormType");
                }
            }
        }

        /// <summary>
        /// 伝票の種別（DBに格納する用）
        /// </summary>
        [EditorBrowsable(EditorBrowsableState.Never)]

        [XmlElement("FormType")]
        public string FormTypeForStore
        {
            // XmlIgnore on FormType and XmlElement("FormType") here mean that XML stores the form
            // type as this text under the element name FormType. EditorBrowsable hides the member
            // from code-completion lists in editors that honour the attribute.
            get
            {
                // Writes the enum member name, for example "Total" for FormType.Total. A value
                // that matches no member comes out as its number in text.
                return this.FormType.ToString();
            }
            set
            {
                // Enum.Parse here is case-sensitive. It throws ArgumentException for a name that
                // matches no member and ArgumentNullException for null, and it accepts numeric
                // strings even when no member has that number. Going through FormType means events
                // fire only if the parsed value differs.
                this.FormType = (FormType)Enum.Parse(typeof(FormType), value);
            }
        }

        /// <summary>
        /// 印刷済フラグ
        /// </summary>
        public override bool Printed
        {
            get
            {
                return this._printed;
            }
            set
            {
                // A repeated assignment of true raises events only the first time; later ones find
                // the same value and return.
                if (this._printed != value)
                {
                    this._printed = value;
                    this.OnPropertyChanged("Printed");
                    this.OnValueChanged("Printed");
                }
            }
        }

        /// <summary>
        /// 伝票文書名
        /// </summary>
        public override string FormName
        {
            get
            {
                return this._formName;
            }
            set
            {
                if (this._formName != value)
                {
                    this._formName = value;
                    this.OnPropertyChanged("FormName");
                    this.OnValueChanged("FormName");
                }
            }
        }

        /// <summary>
        /// 備考
        /// </summary>
        public override string Memo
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
        /// 伝票備考(システムメモ)
        /// </summary>
        public override string SystemMemo
        {
            get
            {
                return this._systemMemo;
            }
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

        /// <summary>
        /// 伝票日付
        /// </summary>
        public override DateTime? FormDate
        {
            get
            {
                return this._formDate;
            }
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

        /// <summary>
        /// 伝票番号
        /// </summary>
        public override int? FormNo
        {
            get
            {
                return this._formNo;
            }
            set
            {
                // Lifted int? comparison: 0 and null differ, so clearing a number to null
                // notifies, while setting 5 over 5 does not.
                if (this._formNo != value)
                {
                    this._formNo = value;
                    this.OnPropertyChanged("FormNo");
                    this.OnValueChanged("FormNo");
                }
            }
        }

        /// <summary>
        /// 自社名
        /// </summary>
        public override string BusinessName
        {
            get
            {
                return this._businessName;
            }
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

        /// <summary>
        /// 自社郵便番号
        /// </summary>
        public override string OwnZip
        {
            get
            {
                return this._ownZip;
            }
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

        /// <summary>
        /// 自社住所１
        /// </summary>
        public override string OwnAddress1
        {
            get
            {
                return this._ownAddress1;
            }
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

        /// <summary>
        /// 自社住所２
        /// </summary>
        public override string OwnAddress2
        {
            get
            {
                return this._ownAddress2;
            }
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

        /// <summary>
        /// 自社ＴＥＬ
        /// </summary>
        public override string OwnTel
        {
            get
            {
                return this._ownTel;
            }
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

        /// <summary>
        /// 自社ＦＡＸ
        /// </summary>
        public override string OwnFax
        {
            get
            {
                return this._ownFax;
            }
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

        /// <summary>
        /// 自社担当者
        /// </summary>
        public override string SalesPerson
        {
            get
            {
                return this._salesPerson;
            }
            set
            {
                // A single string, separate from SealList. Changing it does not touch the seal
                // collections, and seal edits do not change it.
                if (this._salesPerson != value)
                {
                    this._salesPerson = value;
                    this.OnPropertyChanged("SalesPerson");
                    this.OnValueChanged("SalesPerson");
                }
            }
        }

        /// <summary>
        /// 得意先コード
        /// </summary>
        public override string CustomerCode
        {
            get
            {
                return this._customerCode;
            }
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

        /// <summary>
        /// 得意先名称
        /// </summary>
        public override string CustomerName
        {
            get
            {
                return this._customerName;
            }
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

        /// <summary>
        /// 得意先郵便番号
        /// </summary>
        public override string CustomerZip
        {
            get
            {
                return this._customerZip;
            }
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

        /// <summary>
        /// 得意先住所１
        /// </summary>
        public override string CustomerAddress1
        {
            get
            {
                return this._customerAddress1;
            }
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

        /// <summary>
        /// 得意先住所２
        /// </summary>
        public override string CustomerAddress2
        {
            get
            {
                return this._customerAddress2;
            }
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

        /// <summary>
        /// 得意先ＴＥＬ
        /// </summary>
        public override string CustomerTel
        {
            get
            {
                return this._customerTel;
            }
            set
            {
                // Separate from CustomerTelForYamato; assigning one leaves the other unchanged.
                if (this._customerTel != value)
                {
                    this._customerTel = value;
                    this.OnPropertyChanged("CustomerTel");
                    this.OnValueChanged("CustomerTel");
                }
            }
        }

        /// <summary>
        /// 得意先ＴＥＬ（ヤマト運輸に渡すＴＥＬ）
        /// </summary>
        public string CustomerTelForYamato
        {
            get
            {
                return this._customerTelForYamato;
            }
            set
            {
                if (this._customerTelForYamato != value)
                {
                    this._customerTelForYamato = value;
                    this.OnPropertyChanged("CustomerTelForYamato");
                    this.OnValueChanged("CustomerTelForYamato");
                }
            }
        }


        /// <summary>
        /// 得意先ＦＡＸ
        /// </summary>
        public override string CustomerFax
        {
            get
            {
                return this._customerFax;
            }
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

        /// <summary>
        /// 得意先役職
        /// </summary>
        public override string CustomerPosition
        {
            get
            {
                return this._customerPosition;
            }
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

        /// <summary>
        /// 得意先部署
        /// </summary>
        public override string CustomerDepartment
        {
            get
            {
                return this._customerDepartment;
            }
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

        /// <summary>
        /// 得意先担当者
        /// </summary>
        public override string CustomerContactPerson
        {
            get
            {
                return this._customerContactPerson;
            }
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

        /// <summary>
        /// 得意先敬称
        /// </summary>
        public override string CustomerTitle
        {
            get
            {
                return this._customerTitle;
            }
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

        /// <summary>
        /// 見積書　件名
        /// </summary>
        public override string QuoteSubject
        {
            get
            {
                return this._quoteSubject;
            }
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

        /// <summary>
        /// 見積書　納期
        /// </summary>
        public override string QuoteDeliveryDueDate
        {
            get
            {
                return this._quoteDeliveryDueDate;
            }
            set
            {
                // This and QuoteExpirationDate are strings, not DateTime?. Any text is accepted
                // and compared literally, unlike DeliveryDueDate.
                if (this._quoteDeliveryDueDate != value)
                {
                    this._quoteDeliveryDueDate = value;
                    this.OnPropertyChanged("QuoteDeliveryDueDate");
                    this.OnValueChanged("QuoteDeliveryDueDate");
                }
            }
        }

        /// <summary>
        /// 見積書　取引方法
        /// </summary>
        public override string QuoteDealProcess
        {
            get
            {
                return this._quoteDealProcess;
            }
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

        /// <summary>
        /// 見積書　納入場所
        /// </summary>
        public override string QuoteDeliveryPlace
        {
            get
            {
                return this._quoteDeliveryPlace;
            }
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

        /// <summary>
        /// 見積書　有効期限
        /// </summary>
        public override string QuoteExpirationDate
        {
            get
            {
                return this._quoteExpirationDate;
            }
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

        /// <summary>
        /// 要約
        /// </summary>
        public override string Abstract
        {
            get
            {
                return this._abstract;
            }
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

        /// <summary>
        /// オプショナル項目（文字列）
        /// </summary>
        public override ObservableCollection<string> OptionalStrings
        {
            get
            {
                return this._optionalStrings;
            }
            set
            {
                // Reference comparison again. Only a different collection instance receives a new
                // handler and triggers the notifications.
                if (this._optionalStrings != value)
                {
                    this._optionalStrings = value;
                    if (this._optionalStrings != null)
                    {
                        // Only the collection's own changes are forwarded here. The element type
                        // is a plain value, so there is no per-element wiring as in Items and
                        // SealList.
                        this._optionalStrings.CollectionChanged += new NotifyCollectionChangedEventHandler((sender, e) =>
                        {
                            this.OnValueChanged("OptionalStrings");
                        });
                    }
                    this.OnPropertyChanged("OptionalStrings");
                    this.OnValueChanged("OptionalStrings");
                }
            }
        }

        /// <summary>
        /// オプショナル項目（数値）
        /// </summary>
        public override ObservableCollection<decimal?> OptionalNumbers
        {
            get
            {
                return this._optionalNumbers;
            }
            set
            {
                if (this._optionalNumbers != value)
                {
                    this._optionalNumbers = value;
                    if (this._optionalNumbers != null)
                    {
                        // Setting an element by index raises a Replace change on
                        // ObservableCollection, so numbers[0] = 5 reports
                        // ValueChanged("OptionalNumbers").
                        this._optionalNumbers.CollectionChanged += new NotifyCollectionChangedEventHandler((sender, e) =>
                        {
                            this.OnValueChanged("OptionalNumbers");
                        });
                    }
                    this.OnPropertyChanged("OptionalNumbers");
                    this.OnValueChanged("OptionalNumbers");
                }
            }
        }

        /// <summary>
        /// オプショナル項目（日付）
        /// </summary>
        public override ObservableCollection<DateTime?> OptionalDates
        {
            get
            {
                return this._optionalDates;
            }
            set
            {
                if (this._optionalDates != value)
                {
                    this._optionalDates = value;
                    if (this._optionalDates != null)
                    {
                        // Null entries are allowed and are reported like any other insertion or
                        // replacement.
                        this._optionalDates.CollectionChanged += new NotifyCollectionChangedEventHandler((sender, e) =>
                        {
                            this.OnValueChanged("OptionalDates");
                        });
                    }
                    this.OnPropertyChanged("OptionalDates");
                    this.OnValueChanged("OptionalDates");
                }
            }
        }

        /// <summary>
        /// レイアウト
        /// </summary>
        public override ILayout Layout
        {
            get
            {
                return this._layout;
            }
            set
            {
                // ILayout is compared by reference, because interfaces cannot define operators.
                // Assigning another layout with equal settings still counts as a change.
                if (this._layout != value)
                {
                    this._layout = value;
                    if (this._layout != null)
                    {
                        // Changes inside the layout lose their own property name and reach
                        // subscribers as "Layout".
                        this._layout.ValueChanged += new EventHandler<ValueChangedEventArgs>((sender, e) =>
                        {
                            this.OnValueChanged("Layout");
                        });
                    }
                    // As with Items, the notifications follow the wiring, so a subscriber that
                    // adjusts the new layout in response is already forwarded.
                    this.OnPropertyChanged("Layout");
                    this.OnValueChanged("Layout");
                }
            }
        }
        #endregion

        #region INotifyPropertyChanged Members

        /// <summary>
        /// プロパティ変更通知
        /// </summary>
        public override event PropertyChangedEventHandler PropertyChanged
        {
            // The custom accessors keep handlers in the NonSerialized field instead of a
            // compiler-generated one, which keeps them out of binary serialization.
            add
            {
                this._propertyChanged += value;
            }
            remove
            {
                // Removing a handler that was never added leaves the delegate unchanged, because
                // Delegate.Remove ignores a missing entry.
                this._propertyChanged -= value;
            }
        }

        /// <summary>
        /// プロパティ変更通知
        /// </summary>
        /// <param name="propertyName"></param>
        private void OnPropertyChanged(string propertyName)
        {
            // Without subscribers the delegate is null, so every setter changes its field
            // silently. With subscribers, handlers run in the order they were added.
            if (this._propertyChanged != null)
            {
                // A new PropertyChangedEventArgs is made for each call. An exception thrown by a
                // handler reaches the setter's caller after the field has already changed, and
                // ValueChanged is then not raised for that assignment.
                this._propertyChanged(this, new PropertyChangedEventArgs(propertyName));
            }
        }

        #endregion

        #region INotifyValueChanged Members

        /// <summary>
        /// 値変更通知
        /// </summary>
        public override event EventHandler<ValueChangedEventArgs> ValueChanged
        {
            add
            {
                // This event is the target of both the direct setter calls and the forwarding
                // lambdas attached to nested items, seals, rows and the layout.
                this._valueChanged += value;
            }
            remove
            {
                this._valueChanged -= value;
            }
        }

        /// <summary>
        /// 値変更通知
        /// </summary>
        /// <param name="propertyName"></param>
        private void OnValueChanged(string propertyName)
        {
            // A single edit inside a seal or item reaches subscribers here as one ValueChanged
            // that names SealList or Items rather than the inner property.
            if (this._valueChanged != null)
            {
                // The argument carries only the property name, not the old or new value.
                // Subscribers read the current value through the getter.
                this._valueChanged(this, new ValueChangedEventArgs(propertyName));
            }
        }

        #endregion
    }
}
