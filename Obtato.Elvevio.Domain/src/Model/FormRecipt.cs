/*
 * Keeps the data of one receipt-type form as properties that announce their own changes, for
 * binding and for saving. Each setter compares the new value with the stored one and, only when
 * they differ, stores it and raises PropertyChanged and then ValueChanged with the property's
 * name. The collection properties and Layout also hook the objects they hold, so an edit inside
 * them surfaces as ValueChanged on this form under the owning property's name. The constructors
 * fill every collection and the layout through these setters, which is what wires those hooks for
 * a new form. FormType goes to XML as text through FormTypeForStore.
 */
using System;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Xml.Serialization;
using Obtato.Elvevio.Domain.Helpers;

namespace Obtato.Elvevio.Domain.Model
{
    /// <summary>
    /// 領収書を表すクラスです。<see cref="IForm"/> を実装します。
    /// </summary>
    [Serializable]
    public class FormRecipt : IForm
    {
        #region Initializer

        /// <summary>
        /// Gives a new form a fresh random ID and leaves the rest of the setup to the Guid
        /// constructor.
        /// </summary>
        public FormRecipt()
            : this(Guid.NewGuid())
        {

        }

        /// <summary>
        /// 書類データを初期化します。IFormクラスで追加された要素も初期化します。
        /// </summary>
        /// <param name="id">この書類のID</param>
        public FormRecipt(Guid id)
        {
            // Each assignment here goes through the property setter and so raises both events, but
            // no handler can be attached to this instance before its constructor runs, so for
            // plain values this only stores them.
            this.ID = id;
            // DateTime.Now is read twice, so DateCreated and DateUpdated can differ by a few ticks
            // on a new form; both are local time, not UTC.
            this.DateCreated = DateTime.Now;
            this.DateUpdated = DateTime.Now;

            // Going through the Layout setter subscribes to the layout's ValueChanged; writing the
            // field directly would leave layout edits unreported.
            this.Layout = new TileLayout();

            // The empty outer list is assigned through the setter so its CollectionChanged handler
            // is attached before any inner list is added.
            this.SealList = new ObservableCollection<ObservableCollection<SalesPersonSeal>>();

            // The three optional lists start empty rather than null, and their setters attach the
            // handlers that turn any add, remove or replace into ValueChanged under the list's
            // name.
            this.OptionalDates = new ObservableCollection<DateTime?>();
            this.OptionalNumbers = new ObservableCollection<decimal?>();
            this.OptionalStrings = new ObservableCollection<string>();
        }
        #endregion

        #region Model Objects

        /// <summary>
        /// Backing field for SealList; null is allowed and means no hooks are attached.
        /// </summary>
        private ObservableCollection<ObservableCollection<SalesPersonSeal>> _sealList;
        public override ObservableCollection<ObservableCollection<SalesPersonSeal>> SealList
        {
            get { return _sealList; }
            set
            {
                // Reference comparison: handing in the same collection again neither re-raises the
                // events nor adds a second handler, while assigning null or another instance
                // raises both.
                if (_sealList != value)
                {
                    _sealList = value;
                    this.OnPropertyChanged("SealList");
                    this.OnValueChanged("SealList");


                    // Hooks are attached only to the newly assigned collection and only from its
                    // own CollectionChanged, so nothing here subscribes inner lists or seals that
                    // are already inside it at the moment it is assigned.
                    if (_sealList != null)
                    {
                        // Three levels of forwarding: any change to the outer list raises
                        // ValueChanged right away, then the event args go to
                        // ModelHelper.ForEachNewItems with a callback that subscribes each inner
                        // list the callback receives.
                        _sealList.CollectionChanged += (s, e) =>
                            {
                                this.OnValueChanged("SealList");

                                ModelHelper.ForEachNewItems<ObservableCollection<SalesPersonSeal>>(e,
                                    seal => seal.CollectionChanged += (ss, ee) =>
                                    {
                                        
                                        // A change inside an inner list is reported under the name
                                        // SealList as well, not under a name of its own, so
                                        // listeners cannot tell which level changed.
                                        this.OnValueChanged("SealList");
                                        // The same helper is used one level down, subscribing each
                                        // SalesPersonSeal the callback receives to that seal's
                                        // ValueChanged.
                                        ModelHelper.ForEachNewItems<SalesPersonSeal>(ee,
                                            aSeal => aSeal.ValueChanged += (sss, eee) =>
                                            {
                                               
                                                // A field change on a single seal ends up here; for
                                                // example, editing one seal in the second inner list
                                                // raises ValueChanged named SealList on the form
                                                // from this handler.
                                                this.OnValueChanged("SealList");
                                            });
                                    });
                            };
                    }

                }
            }
        }

        #endregion

        /// <summary>
        /// Backing field for RecieptPrice; null means the amount is left blank, which is distinct
        /// from zero.
        /// </summary>
        private decimal? _recieptPrice;
        /// <summary>
        /// 合計金額などの記入欄の金額を取得します。
        /// 領収書の時のみ使用します。
        /// </summary>
        public decimal? RecieptPrice
        {
            get { return _recieptPrice; }
            set
            {
                // decimal? comparison is by value: null against null counts as equal and raises
                // nothing, null against 0 counts as different, and 1.0 against 1.00 counts as
                // equal, so changing only the scale stores nothing and raises nothing.
                if (this._recieptPrice != value)
                {
                    this._recieptPrice = value;
                    // PropertyChanged goes first, then ValueChanged; every setter in this class
                    // raises the two in this order.
                    OnPropertyChanged("RecieptPrice");
                    OnValueChanged("RecieptPrice");
                }
            }
        }

        private decimal? _recieptIncludedTax;
        /// <summary>
        /// 合計金額（税込欄）の記入欄の金額を取得します。
        /// 領収書の時のみ使用します。
        /// </summary>
        public decimal? RecieptIncludedTax
        {
            get { return _recieptIncludedTax; }
            set
            {
                // Same rules as RecieptPrice; the two amounts are stored independently and nothing
                // here derives one from the other.
                if (this._recieptIncludedTax != value)
                {
                    this._recieptIncludedTax = value;
                    OnPropertyChanged("RecieptIncludedTax");
                    OnValueChanged("RecieptIncludedTax");
                }
            }
        }

        /// <summary>
        /// Starts as Guid.Empty, so the constructor's assignment of a non-empty id raises the
        /// change events, while passing Guid.Empty stores nothing and raises nothing.
        /// </summary>
        private Guid _iD;
        /// <summary>
        /// 書類のIDを取得または設定します。
        /// </summary>
        public override Guid ID
        {
            get { return _iD; }
            set
            {
                // Guid comparison is by value, so setting an equal Guid obtained elsewhere is a
                // no-op.
                if (this._iD != value)
                {
                    this._iD = value;
                    this.OnPropertyChanged("ID");
                    this.OnValueChanged("ID");
                }
            }
        }

        /// <summary>
        /// Backing field for DateCreated; the constructor fills it and nothing else in this class
        /// writes it.
        /// </summary>
        private DateTime _dateCreated;
        /// <summary>
        /// この書類が作成された日付。
        /// </summary>
        public override DateTime DateCreated
        {
            get { return _dateCreated; }
            set
            {
                // DateTime equality compares ticks only and ignores Kind, so switching a value
                // between local and UTC with the same ticks is not seen as a change.
                if (this._dateCreated != value)
                {
                    this._dateCreated = value;
                    this.OnPropertyChanged("DateCreated");
                    this.OnValueChanged("DateCreated");
                }
            }
        }


        private DateTime _dateUpdated;
        /// <summary>
        /// この書類が最後に編集された日付
        /// </summary>
        public override DateTime DateUpdated
        {
            get { return _dateUpdated; }
            set
            {
                // No other setter in this class touches DateUpdated; changing another property
                // leaves it as it was.
                if (this._dateUpdated != value)
                {
                    this._dateUpdated = value;
                    this.OnPropertyChanged("DateUpdated");
                    this.OnValueChanged("DateUpdated");
                }
            }
        }

        /// <summary>
        /// Backing field for FormType; it starts as the enum's zero value because the constructor
        /// does not set it.
        /// </summary>
        private FormType _formType;
        /// <summary>
        /// この書類のフォームタイプを取得または設定します。
        /// </summary>
        [XmlIgnore]
        public override FormType FormType
        {
            get { return _formType; }
            set
            {
                // Enum comparison is on the underlying number, so two member names sharing one
                // value count as the same.
                if (this._formType != value)
                {
                    this._formType = value;
                    this.OnPropertyChanged("FormType");
                    this.OnValueChanged("FormType");
                }
            }
        }

        /// <summary>
        /// データベースに保存する際利用します。エディタでの利用は推奨しません。
        /// </summary>
        [EditorBrowsable(EditorBrowsableState.Never)]
        [XmlElement("FormType")]
        public string FormTypeForStore
        {
            // The value is written as the member name that ToString gives; a value with no named
            // member is written as its number.
            get { return this.FormType.ToString(); }
            // Enum.Parse matches case-sensitively and accepts a member name or a number string,
            // even a number no member has; null throws ArgumentNullException and an unknown name
            // throws ArgumentException, so a bad stored string fails here.
            set { this.FormType = (FormType)Enum.Parse(typeof(FormType), value); }
        }

        /// <summary>
        /// Backing field for Printed; false on a new form since the constructor leaves it at
        /// default.
        /// </summary>
        private bool _printed;
        /// <summary>
        /// 印刷済みかどうかを取得または設定します。
        /// </summary>
        public override bool Printed
        {
            get { return _printed; }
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

        /// <summary>
        /// String fields start as String.Empty so a new form returns empty text, not null; a caller
        /// can still assign null, and the getter then returns null.
        /// </summary>
        private string _formName = String.Empty;
        /// <summary>
        /// この書類のタイトルを取得または設定します。
        /// </summary>
        public override string FormName
        {
            get { return _formName; }
            set
            {
                // String != is an ordinal value comparison, so a change only in case or trailing
                // spaces still counts and raises both events.
                if (this._formName != value)
                {
                    this._formName = value;
                    this.OnPropertyChanged("FormName");
                    this.OnValueChanged("FormName");
                }
            }
        }

        private string _memo = String.Empty;
        /// <summary>
        /// ユーザ定義のメモ欄
        /// </summary>
        public override string Memo
        {
            get { return _memo; }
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
        /// Stored like Memo; nothing in this class reads or parses its contents.
        /// </summary>
        private string _systemMemo = String.Empty;
        /// <summary>
        /// システム用メモ欄。主に管理番号や分類番号などに利用されます。
        /// </summary>
        public override string SystemMemo
        {
            get { return _systemMemo; }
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
        /// Backing field for FormDate; null means no date is set, and the constructor leaves it
        /// null.
        /// </summary>
        private DateTime? _formDate;
        /// <summary>
        /// 作業日
        /// </summary>
        public override DateTime? FormDate
        {
            get { return _formDate; }
            set
            {
                // Lifted DateTime? comparison: null to a date or a date to null is a change, two
                // equal dates are not.
                if (_formDate != value)
                {
                    _formDate = value;
                    OnPropertyChanged("FormDate");
                    OnValueChanged("FormDate");
                }
            }
        }

        /// <summary>
        /// Backing field for FormNo; null until set, since the constructor assigns nothing here.
        /// </summary>
        private int? _formNo;
        /// <summary>
        /// 任意の書類番号
        /// </summary>
        public override int? FormNo
        {
            get { return _formNo; }
            set
            {
                // Setting 0 on a new form counts as a change, because null and 0 differ under int?
                // comparison.
                if (this._formNo != value)
                {
                    this._formNo = value;
                    this.OnPropertyChanged("FormNo");
                    this.OnValueChanged("FormNo");
                }
            }
        }

        private string _businessName = String.Empty;
        /// <summary>
        /// 自社の名称を取得または設定します。
        /// </summary>
        public override string BusinessName
        {
            get { return _businessName; }
            set
            {
                if (this._businessName != value)
                {
                    _businessName = value;
                    this.OnPropertyChanged("BusinessName");
                    this.OnValueChanged("BusinessName");
                }
            }
        }

        private string _ownZip = String.Empty;
        /// <summary>
        /// 自社の郵便番号を取得または設定します。
        /// </summary>
        public override string OwnZip
        {
            get { return _ownZip; }
            set
            {
                if (this._ownZip != value)
                {
                    _ownZip = value;
                    this.OnPropertyChanged("OwnZip");
                    this.OnValueChanged("OwnZip");
                }
            }
        }

        private string _ownAddress1 = String.Empty;
        /// <summary>
        /// 自社の住所1を取得または設定します。
        /// </summary>
        public override string OwnAddress1
        {
            get { return _ownAddress1; }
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

        private string _ownAddress2 = String.Empty;
        /// <summary>
        /// 自社の住所2を取得または設定します。
        /// </summary>
        public override string OwnAddress2
        {
            get { return _ownAddress2; }
            set
            {
                if (this._ownAddress2 != value)
                {
                    _ownAddress2 = value;
                    this.OnPropertyChanged("OwnAddress2");
                    this.OnValueChanged("OwnAddress2");
                }
            }
        }

        private string _ownTel = String.Empty;
        /// <summary>
        /// 自社の電話番号を取得または設定します。
        /// </summary>
        public override string OwnTel
        {
            get { return _ownTel; }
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

        private string _ownFax = String.Empty;
        /// <summary>
        /// 自社のFAX番号を取得または設定します。
        /// </summary>
        public override string OwnFax
        {
            get { return _ownFax; }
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

        private string _salesPerson = String.Empty;
        /// <summary>
        /// 担当者の名称を取得または設定します。
        /// </summary>
        public override string SalesPerson
        {
            get { return _salesPerson; }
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

        /// <summary>
        /// Plain text; no lookup against customer data happens when it changes.
        /// </summary>
        private string _customerCode = String.Empty;
        /// <summary>
        /// 顧客コードを取得または設定します。
        /// </summary>
        public override string CustomerCode
        {
            get { return _customerCode; }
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

        private string _customerName = String.Empty;
        /// <summary>
        /// 顧客の名称を取得または設定します。
        /// </summary>
        public override string CustomerName
        {
            get { return _customerName; }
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

        private string _customerZip = String.Empty;
        /// <summary>
        /// 顧客の郵便番号を取得または設定します。
        /// </summary>
        public override string CustomerZip
        {
            get { return _customerZip; }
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

        private string _customerAddress1 = String.Empty;
        /// <summary>
        /// 顧客の住所1を取得または設定します。
        /// </summary>
        public override string CustomerAddress1
        {
            get { return _customerAddress1; }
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

        private string _customerAddress2 = String.Empty;
        /// <summary>
        /// 顧客の住所2を取得または設定します。
        /// </summary>
        public override string CustomerAddress2
        {
            get { return _customerAddress2; }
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

        private string _customerTel = String.Empty;
        /// <summary>
        /// 顧客の電話番号を取得または設定します。
        /// </summary>
        public override string CustomerTel
        {
            get { return _customerTel; }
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

        private string _customerFax = String.Empty;
        /// <summary>
        /// 顧客のFAX番号を取得または設定します。
        /// </summary>
        public override string CustomerFax
        {
            get { return _customerFax; }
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

        private string _customerPosition = String.Empty;
        /// <summary>
        /// 顧客の部を取得または設定します。
        /// </summary>
        public override string CustomerPosition
        {
            get { return _customerPosition; }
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

        private string _customerDepartment = String.Empty;
        /// <summary>
        /// 顧客の課を取得または設定します。
        /// </summary>
        public override string CustomerDepartment
        {
            get { return _customerDepartment; }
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

        private string _customerContactPerson = String.Empty;
        /// <summary>
        /// 顧客の相手方を取得または設定します。
        /// </summary>
        public override string CustomerContactPerson
        {
            get { return _customerContactPerson; }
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

        private string _customerTitle = String.Empty;
        /// <summary>
        /// 顧客の肩書を取得または設定します。
        /// </summary>
        public override string CustomerTitle
        {
            get { return _customerTitle; }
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
        /// The quote fields exist on this receipt type because IForm declares them abstract and
        /// every non-abstract subclass must override them; here they are plain stored text.
        /// </summary>
        private string _quoteSubject = String.Empty;
        /// <summary>
        /// 見積書に記入される題や件名を取得または設定します。
        /// </summary>
        public override string QuoteSubject
        {
            get { return _quoteSubject; }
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
        /// The delivery date is kept as free text rather than a DateTime, so no parsing or
        /// validation happens here.
        /// </summary>
        private string _quoteDeliveryDueDate = String.Empty;
        /// <summary>
        /// 見積書に記入される納入予定日を取得または設定します。
        /// </summary>
        public override string QuoteDeliveryDueDate
        {
            get { return _quoteDeliveryDueDate; }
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

        private string _quoteDealProcess = String.Empty;
        /// <summary>
        /// 見積書に記入される取引経過を取得または設定します。
        /// </summary>
        public override string QuoteDealProcess
        {
            get { return _quoteDealProcess; }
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

        private string _quoteDeliveryPlace = String.Empty;
        /// <summary>
        /// 見積書に記入される受渡場所を取得または設定します。
        /// </summary>
        public override string QuoteDeliveryPlace
        {
            get { return _quoteDeliveryPlace; }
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
        /// The expiration date is likewise free text, compared ordinally.
        /// </summary>
        private string _quoteExpirationDate = String.Empty;
        /// <summary>
        /// 見積書に記入される見積有効期限を取得または設定します。
        /// </summary>
        public override string QuoteExpirationDate
        {
            get { return _quoteExpirationDate; }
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

        private string _abstract = String.Empty;
        /// <summary>
        /// 領収書に記入されるべつ書きを取得または設定します。
        /// </summary>
        public override string Abstract
        {
            get { return _abstract; }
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
        /// Backing field for OptionalStrings; the constructor sets an empty list, so it is null
        /// only if a caller assigns null.
        /// </summary>
        private ObservableCollection<string> _optionalStrings;
        /// <summary>
        /// 任意の登録された文字列要素を取得します。
        /// </summary>
        public override ObservableCollection<string> OptionalStrings
        {
            get { return _optionalStrings; }
            set
            {
                // Reference check: reassigning the same list does not attach a second handler.
                if (this._optionalStrings != value)
                {
                    this._optionalStrings = value;

                    // The handler is attached before the events are raised, so a listener that
                    // edits the list in response to the assignment already triggers its
                    // ValueChanged.
                    if (_optionalStrings != null)
                    {
                        // Every kind of collection change, including the single Reset from Clear,
                        // raises one ValueChanged named OptionalStrings; content changes raise no
                        // PropertyChanged.
                        _optionalStrings.CollectionChanged += (sender, e) =>
                        {
                            OnValueChanged("OptionalStrings");
                        };
                    }

                    this.OnPropertyChanged("OptionalStrings");
                    this.OnValueChanged("OptionalStrings");
                }
            }
        }


        private ObservableCollection<decimal?> _optionalNumbers;
        /// <summary>
        /// 任意の登録された小数要素を取得します。
        /// </summary>
        public override ObservableCollection<decimal?> OptionalNumbers
        {
            get { return _optionalNumbers; }
            set
            {
                if (this._optionalNumbers != value)
                {
                    // Entries are decimal? so a slot can be blank; setting an element through the
                    // indexer raises a Replace change and so ValueChanged too.
                    this._optionalNumbers = value;

                    if (_optionalNumbers != null)
                    {
                        _optionalNumbers.CollectionChanged += (sender, e) =>
                        {
                            OnValueChanged("OptionalNumbers");
                        };
                    }

                    this.OnPropertyChanged("OptionalNumbers");
                    this.OnValueChanged("OptionalNumbers");
                }
            }
        }

        private ObservableCollection<DateTime?> _optionalDates;
        /// <summary>
        /// 任意の登録された日付要素を取得します。
        /// </summary>
        public override ObservableCollection<DateTime?> OptionalDates
        {
            get { return _optionalDates; }
            set
            {
                if (this._optionalDates != value)
                {
                    this._optionalDates = value;

                    // Null is accepted and simply stored with no handler attached; the getter then
                    // returns null.
                    if (_optionalDates != null)
                    {
                        _optionalDates.CollectionChanged += (sender, e) =>
                        {
                            OnValueChanged("OptionalDates");
                        };
                    }

                    this.OnPropertyChanged("OptionalDates");
                    this.OnValueChanged("OptionalDates");
                }
            }
        }

        /// <summary>
        /// Backing field for Layout; the constructor sets a TileLayout, but any ILayout can be
        /// assigned.
        /// </summary>
        private ILayout _layout;
        /// <summary>
        /// この書類のレイアウトを取得または設定します。
        /// </summary>
        public override ILayout Layout
        {
            get { return _layout; }
            set
            {
                if (this._layout != value)
                {
                    this._layout = value;

                    // Only the new layout is subscribed, and any change it reports is raised on
                    // this form under the name Layout, whatever changed inside it.
                    if (_layout != null)
                    {
                        _layout.ValueChanged += (sender, e) =>
                        {
                            OnValueChanged("Layout");
                        };
                    }
                    this.OnPropertyChanged("Layout");
                    this.OnValueChanged("Layout");
                }
            }
        }

        /// <summary>
        /// Subscribers are kept in this field instead of a field-like event so the field can carry
        /// NonSerialized; serialized copies carry no listeners and start with this field null.
        /// </summary>
        [NonSerialized()]
        private PropertyChangedEventHandler _propertyChanged;

        /// <summary>
        /// プロパティの値が変更された場合に発生するイベントです。
        /// </summary>
        public override event PropertyChangedEventHandler PropertyChanged
        {
            // The custom add and remove only combine delegates: adding the same handler twice
            // makes it run twice, and removing one that was never added does nothing.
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
        /// プロパティ変更イベントを呼び出します。
        /// </summary>
        /// <param name="propertyName">値が変更されたプロパティの名前</param>
        private void OnPropertyChanged(string propertyName)
        {
            // With no subscribers the field is null and the call is skipped.
            if (_propertyChanged != null)
            {
                _propertyChanged(this, new PropertyChangedEventArgs(propertyName));
            }
        }

        /// <summary>
        /// Kept apart from PropertyChanged; ValueChanged also fires for changes inside the
        /// collections and the layout, which PropertyChanged never reports.
        /// </summary>
        [NonSerialized()]
        private EventHandler<ValueChangedEventArgs> _valueChanged;

        /// <summary>
        /// プロパティの値が変更された場合に発生するイベントです。
        /// </summary>
        public override event EventHandler<ValueChangedEventArgs> ValueChanged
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
        /// プロパティ変更イベントを呼び出します。
        /// </summary>
        /// <param name="propertyName">値が変更されたプロパティの名前</param>
        private void OnValueChanged(string propertyName)
        {
            if (_valueChanged != null)
            {
                // The args carry only a property name; nested changes pass the owning property's
                // name, such as SealList or Layout.
                _valueChanged(this, new ValueChangedEventArgs(propertyName));
            }
        }
    }
}
