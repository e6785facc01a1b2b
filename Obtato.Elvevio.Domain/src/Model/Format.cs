/*
 * Holds the print settings of one form: a top and left margin, a PrintSameItem switch and a long
 * set of boolean flags, each deciding whether one field of the printed form is shown. Every
 * property works the same way: its setter compares the incoming value with its private field and,
 * only on a real change, stores it, raises PropertyChanged and then ValueChanged, both carrying
 * the property's name as a string. The constructor turns nearly every display flag on through
 * those same setters, while PrintSameItem, ShowGensenZeigaku, ShowPaid, ShowTaxClass, ShowItemType
 * and both margins keep their default of false or zero. The type is marked serializable, but both
 * event delegate fields are excluded, so subscribers are never written out with the settings.
 */
using System;
using System.ComponentModel;

namespace Obtato.Elvevio.Domain.Model
{
    /// <summary>
    /// 書式を表すエンティティです。
    /// </summary>
    [Serializable]
    public class Format : INotifyPropertyChanged, INotifyValueChanged
    {
        #region Internal fields

        /// <summary>
        /// Starts at 0.0 because the constructor never assigns MarginTop; the setter applies no
        /// range check, so negative, infinite or NaN values are stored exactly as given.
        /// </summary>
        private double _marginTop;
        /// <summary>
        /// Also starts at 0.0 and is stored without bounds checks; nothing here ties it to
        /// _marginTop, so the two margins change independently of each other.
        /// </summary>
        private double _marginLeft;

        /// <summary>
        /// Defaults to false, because the constructor leaves PrintSameItem alone while it switches
        /// almost every display flag below to true.
        /// </summary>
        private bool _printSameItem; // 前ページと同じ品目を印刷するか

        /// <summary>
        /// Each _show field backs exactly one Show property of the same name and is written only by
        /// that property's setter; the constructor goes through the properties, so even
        /// initialisation passes the change check.
        /// </summary>
        private bool _showFormDate;
        private bool _showFormNo;
        private bool _showBusinessName;
        private bool _showOwnZip;
        private bool _showOwnAddress1;
        private bool _showOwnAddress2;
        private bool _showOwnTel;
        private bool _showOwnFax;
        private bool _showSalesPerson;
        private bool _showCustomerCode;
        private bool _showCustomerName;
        private bool _showCustomerZip;
        private bool _showCustomerAddress1;
        private bool _showCustomerAddress2;
        private bool _showCustomerTel;
        /// <summary>
        /// Kept separate from _showCustomerTel; the two telephone flags are stored and changed
        /// independently, and clearing one leaves the other as it was.
        /// </summary>
        private bool _showCustomerTelForYamato;
        private bool _showCustomerFax;
        private bool _showCustomerPosition;
        private bool _showCustomerDepartment;
        private bool _showCustomerContactPerson;
        private bool _showCustomerTitle;
        private bool _showQuoteSubject;
        private bool _showQuoteDeliveryDueDate;
        private bool _showQuoteDealProcess;
        private bool _showQuoteDeliveryPlace;
        private bool _showQuoteExpirationDate;
        private bool _showAbstract;
        /// <summary>
        /// One of the four flags the constructor does not assign, so a freshly created Format holds
        /// false here while the neighbouring flags hold true.
        /// </summary>
        private bool _showGensenZeigaku;
        /// <summary>
        /// Separate from _showPaidMoney and _showDetailPaidMoney; those two start true, but this
        /// one starts false because the constructor does not set it.
        /// </summary>
        private bool _showPaid;
        private bool _showTitle;
        private bool _showDeliveryDueDate;
        private bool _showCutoffDate;
        private bool _showIssueDate;
        private bool _showFormNoStart;
        private bool _showFormNoEnd;
        private bool _showDeliveryDestination;
        private bool _showCategoryCode;
        private bool _showFormDivision;
        private bool _showOwnCompayCode;
        private bool _showOwnMailAddress;
        private bool _showOwnHomepage;
        private bool _showCustomerCorporateCode;
        private bool _showBillingCustomerCode;
        private bool _showBillingCustomerName;
        /// <summary>
        /// The seven numbered customer zip flags each have their own field; none of them is derived
        /// from _showCustomerZip, and changing one never changes another.
        /// </summary>
        private bool _showCustomerZip1;
        private bool _showCustomerZip2;
        private bool _showCustomerZip3;
        private bool _showCustomerZip4;
        private bool _showCustomerZip5;
        private bool _showCustomerZip6;
        private bool _showCustomerZip7;
        private bool _showDeliveryCustomerCode;
        private bool _showDeliveryCustomerZip;
        private bool _showDeliveryCustomerAddress1;
        private bool _showDeliveryCustomerAddress2;
        private bool _showDeliveryCustomerName;
        private bool _showDeliveryCustomerContactPerson;
        private bool _showDeliveryCustomerTel;
        private bool _showDeliveryCustomerFax;
        private bool _showTotal;
        private bool _showTotalWithoutTax;
        private bool _showConsumptionTax;
        private bool _showPrevTotal;
        private bool _showPaidMoney;
        private bool _showCarryOver;
        private bool _showThisBuy;
        private bool _showThisTotal;
        private bool _showProductCode;
        private bool _showProductName;
        private bool _showUnit;
        private bool _showEach;
        private bool _showQuantity;
        private bool _showPrice;
        private bool _showNote;
        /// <summary>
        /// Not set by the constructor, so it starts false, while the separate _showDetailTaxClass
        /// and _showDetailTaxClassSimbol start true.
        /// </summary>
        private bool _showTaxClass;
        /// <summary>
        /// Also left out of the constructor, so it stays false until a caller sets ShowItemType.
        /// </summary>
        private bool _showItemType;

        /// <summary>
        /// The detail flags are stored apart from the header flags with similar names; for example
        /// _showDetailFormDate and _showFormDate never influence each other.
        /// </summary>
        private bool _showDetailFormDate;
        private bool _showDetailFormNo;
        private bool _showDetailSaleMoney;
        private bool _showDetailPaidMoney;
        private bool _showDetailTaxClass;
        private bool _showDetailTaxClassSimbol;
        private bool _showDetailNumberOfCase;
        private bool _showDetailCase;
        private bool _showDetailModelNumber;
        private bool _showDetailColor;
        private bool _showDetailSize;
        private bool _showDetailSubject;
        private bool _showDetailTotalWithoutTax;
        private bool _showDetailConsumptionTax;
        private bool _showDetailQuotePrice;
        private bool _showPageIndexLabel;
        private bool _showDetailCategoryOnlyReturnedOrDiscount;
        private bool _showPageNum;

        /// <summary>
        /// All eight tax-split flags start true through the constructor, and no code links a title
        /// flag to the amount flag that shares its suffix, so a title can be shown while its amount
        /// is hidden.
        /// </summary>
        private bool _showTotalTitleByTax1;
        private bool _showTotalTitleByTax2;
        private bool _showConsumptionTaxTitle1;
        private bool _showConsumptionTaxTitle2;
        private bool _showTotalAmountByTax1;
        private bool _showTotalAmountByTax2;
        private bool _showConsumptionTax1;
        private bool _showConsumptionTax2;

        #endregion

        /// <summary>
        /// Uses the public setters rather than the fields, so each false-to-true assignment passes
        /// the change check and calls both raise helpers; at construction no handler can have
        /// subscribed yet, both delegate fields are null, and no event fires.
        /// </summary>
        public Format()
        {
            // The order of these assignments does not affect the result, since each setter touches
            // only its own field and no handler is attached yet to observe the sequence.
            ShowTitle = true;
            ShowFormDate = true;
            ShowCutoffDate = true;
            ShowIssueDate = true;
            ShowDeliveryDueDate = true;

            // ShowFormNo, ShowFormNoStart and ShowFormNoEnd are all switched on here, but each
            // stays independently settable afterwards.
            ShowFormNo = true;
            ShowFormNoStart = true;
            ShowFormNoEnd = true;

            // ShowGensenZeigaku and ShowPaid, whose fields sit next to _showAbstract, are not
            // assigned anywhere in this constructor, so they begin as false.
            ShowAbstract = true;
            ShowQuoteSubject = true;
            ShowQuoteDeliveryDueDate = true;
            ShowQuoteDeliveryPlace = true;
            ShowQuoteDealProcess = true;
            ShowQuoteExpirationDate = true;

            ShowDeliveryDestination = true;

            ShowCategoryCode = true;
            ShowFormDivision = true;

            ShowOwnCompayCode = true;
            ShowBusinessName = true;
            ShowOwnZip = true;
            ShowOwnAddress1 = true;
            ShowOwnAddress2 = true;
            ShowOwnTel = true;
            ShowOwnFax = true;
            ShowSalesPerson = true;
            ShowOwnMailAddress = true;
            ShowOwnHomepage = true;

            // All customer flags, including ShowCustomerTelForYamato, start true; a caller who
            // wants a minimal layout has to clear each one separately.
            ShowCustomerCorporateCode = true;
            ShowCustomerCode = true;
            ShowCustomerName = true;
            ShowCustomerZip = true;
            ShowCustomerAddress1 = true;
            ShowCustomerAddress2 = true;
            ShowCustomerTel = true;
            ShowCustomerTelForYamato = true;
            ShowCustomerFax = true;
            ShowCustomerDepartment = true;
            ShowCustomerPosition = true;
            ShowCustomerContactPerson = true;
            ShowCustomerTitle = true;

            ShowBillingCustomerCode = true;
            ShowBillingCustomerName = true;
            // The numbered zip flags are set one by one; setting ShowCustomerZip above does not
            // set these, so they each need their own assignment.
            ShowCustomerZip1 = true;
            ShowCustomerZip2 = true;
            ShowCustomerZip3 = true;
            ShowCustomerZip4 = true;
            ShowCustomerZip5 = true;
            ShowCustomerZip6 = true;
            ShowCustomerZip7 = true;

            ShowDeliveryCustomerCode = true;
            ShowDeliveryCustomerZip = true;
            ShowDeliveryCustomerAddress1 = true;
            ShowDeliveryCustomerAddress2 = true;
            ShowDeliveryCustomerName = true;
            ShowDeliveryCustomerContactPerson = true;
            ShowDeliveryCustomerTel = true;
            ShowDeliveryCustomerFax = true;

            ShowTotal = true;
            ShowConsumptionTax = true;
            ShowTotalWithoutTax = true;

            // ShowPaidMoney is set true here, which is a different flag from ShowPaid; the latter
            // is never touched by this constructor and starts false.
            ShowPrevTotal = true;
            ShowPaidMoney = true;
            ShowCarryOver = true;
            ShowThisBuy = true;
            ShowThisTotal = true;

            // ShowTaxClass and ShowItemType do not appear in this block, while ShowDetailTaxClass
            // does, so a new instance has ShowDetailTaxClass true but ShowTaxClass and
            // ShowItemType false.
            ShowDetailFormDate = true;
            ShowDetailFormNo = true;
            ShowProductCode = true;
            ShowProductName = true;
            ShowUnit = true;
            ShowQuantity = true;
            ShowEach = true;
            ShowPrice = true;
            ShowDetailSaleMoney = true;
            ShowDetailPaidMoney = true;
            ShowDetailTaxClass = true;
            ShowDetailTaxClassSimbol = true;
            ShowDetailNumberOfCase = true;
            ShowDetailCase = true;
            ShowDetailModelNumber = true;
            ShowDetailColor = true;
            ShowDetailSize = true;
            ShowNote = true;
            ShowDetailSubject = true;
            ShowDetailTotalWithoutTax = true;
            ShowDetailConsumptionTax = true;
            ShowDetailQuotePrice = true;
            ShowPageIndexLabel = true;
            ShowDetailCategoryOnlyReturnedOrDiscount = true;
            ShowPageNum = true;

            // Completes initialisation; any flag missing from this constructor, and both margins,
            // keep the zero value the runtime gave the field.
            ShowTotalTitleByTax1 = true;
            ShowTotalTitleByTax2 = true;
            ShowConsumptionTaxTitle1 = true;
            ShowConsumptionTaxTitle2 = true;
            ShowTotalAmountByTax1 = true;
            ShowTotalAmountByTax2 = true;
            ShowConsumptionTax1 = true;
            ShowConsumptionTax2 = true;
        }

        #region 上下左右のマージン

        /// <summary>
        /// 上部のマージンを取得または設定します。
        /// </summary>
        public double MarginTop
        {
            // Returns the stored field directly; no unit conversion or clamping happens in either
            // direction.
            get { return _marginTop; }
            set
            {
                // Exact double inequality: assigning 10.0 when 10.0 is stored raises nothing, 0.0
                // and -0.0 compare equal and count as no change, and NaN never equals itself, so
                // each assignment of NaN raises both events again.
                if (_marginTop != value)
                {
                    // The field is stored before either event fires, so a handler that reads
                    // MarginTop back sees the new value.
                    _marginTop = value;
                    // The string must spell the property name exactly; INotifyPropertyChanged
                    // listeners match on it, so renaming the property without updating this
                    // literal leaves them waiting for a name that is never raised.
                    OnPropertyChanged("MarginTop");
                    // ValueChanged is raised after PropertyChanged, so every PropertyChanged
                    // handler has already run when ValueChanged handlers start; both carry the
                    // same name.
                    OnValueChanged("MarginTop");
                }
            }
        }

        /// <summary>
        /// 左部のマージンを取得または設定します。
        /// </summary>
        public double MarginLeft
        {
            // Plain read of the backing field; the value is whatever was last accepted by the
            // setter, or 0.0 on a new instance.
            get { return _marginLeft; }
            set
            {
                // Same exact comparison as MarginTop: moving from 5.0 to 5.0 is silent, while
                // moving from 5.0 to 7.5 raises both events with "MarginLeft".
                if (_marginLeft != value)
                {
                    _marginLeft = value;
                    // Each property passes its own literal name; a setter that sent another
                    // property's name here would make listeners refresh the wrong value.
                    OnPropertyChanged("MarginLeft");
                    OnValueChanged("MarginLeft");
                }
            }
        }

        #endregion

        #region プロパティ

        /// <summary>
        /// 前ページと同じ品目を印刷するかどうかを取得または設定します。
        /// </summary>
        public bool PrintSameItem
        {
            get { return _printSameItem; }
            set
            {
                // A bool can only flip, so every accepted set raises both events exactly once;
                // because the constructor never sets this flag, the first meaningful change on a
                // new instance is false to true.
                if (_printSameItem != value)
                {
                    _printSameItem = value;
                    OnPropertyChanged("PrintSameItem");
                    OnValueChanged("PrintSameItem");
                }
            }
        }

        /// <summary>
        /// [売上日] RepFormDate, [日付] RepFormDateを表示するかどうかを取得または設定します。
        /// </summary>
        public bool ShowFormDate
        {
            get { return _showFormDate; }
            set
            {
                // Starts true from the constructor; assigning true again is ignored, and assigning
                // false fires PropertyChanged then ValueChanged named "ShowFormDate".
                if (_showFormDate != value)
                {
                    _showFormDate = value;
                    OnPropertyChanged("ShowFormDate");
                    OnValueChanged("ShowFormDate");
                }
            }
        }

        /// <summary>
        /// [伝入番] RepFormNumber を表示するかどうかを取得または設定します。
        /// </summary>
        public bool ShowFormNo
        {
            get { return _showFormNo; }
            set
            {
                // Independent of ShowFormNoStart, ShowFormNoEnd and ShowDetailFormNo; clearing
                // this flag changes none of them.
                if (_showFormNo != value)
                {
                    _showFormNo = value;
                    OnPropertyChanged("ShowFormNo");
                    OnValueChanged("ShowFormNo");
                }
            }
        }

        /// <summary>
        /// [自社] RepBusinessName を表示するかどうかを取得または設定します。
        /// </summary>
        public bool ShowBusinessName
        {
            get { return _showBusinessName; }
            set
            {
                // Starts true; the setter writes only _showBusinessName, so hiding it leaves the
                // other own-company flags such as ShowOwnZip as they were.
                if (_showBusinessName != value)
                {
                    _showBusinessName = value;
                    OnPropertyChanged("ShowBusinessName");
                    OnValueChanged("ShowBusinessName");
                }
            }
        }

        /// <summary>
        /// [郵便番号] RepOwnZip を表示するかどうかを取得または設定します。
        /// </summary>
        public bool ShowOwnZip
        {
            get { return _showOwnZip; }
            set
            {
                // Has no tie to ShowCustomerZip or ShowDeliveryCustomerZip; each zip flag lives in
                // its own field and raises its own name.
                if (_showOwnZip != value)
                {
                    _showOwnZip = value;
                    OnPropertyChanged("ShowOwnZip");
                    OnValueChanged("ShowOwnZip");
                }
            }
        }

        /// <summary>
        /// [住所1] RepOwnAddress1 を表示するかどうかを取得または設定します。
        /// </summary>
        public bool ShowOwnAddress1
        {
            get { return _showOwnAddress1; }
            set
            {
                if (_showOwnAddress1 != value)
                {
                    _showOwnAddress1 = value;
                    OnPropertyChanged("ShowOwnAddress1");
                    OnValueChanged("ShowOwnAddress1");
                }
            }
        }

        /// <summary>
        /// [住所2] RepOwnAddress2 を表示するかどうかを取得または設定します。
        /// </summary>
        public bool ShowOwnAddress2
        {
            get { return _showOwnAddress2; }
            set
            {
                // Either address flag can be set first with the same final state, because neither
                // setter reads the other field.
                if (_showOwnAddress2 != value)
                {
                    _showOwnAddress2 = value;
                    OnPropertyChanged("ShowOwnAddress2");
                    OnValueChanged("ShowOwnAddress2");
                }
            }
        }
        
        /// <summary>
        /// [電話番号] RepOwnTel を表示するかどうかを取得または設定します。
        /// </summary>
        public bool ShowOwnTel
        {
            get { return _showOwnTel; }
            set
            {
                // Starts true; a repeated false assignment after the first one is swallowed by
                // this comparison and raises nothing.
                if (_showOwnTel != value)
                {
                    _showOwnTel = value;
                    OnPropertyChanged("ShowOwnTel");
                    OnValueChanged("ShowOwnTel");
                }
            }
        }

        /// <summary>
        /// [FAX] RepOwnFax を表示するかどうかを取得または設定します。
        /// </summary>
        public bool ShowOwnFax
        {
            get { return _showOwnFax; }
            set
            {
                // Changing only this flag produces exactly two notifications, one PropertyChanged
                // and one ValueChanged, both named "ShowOwnFax".
                if (_showOwnFax != value)
                {
                    _showOwnFax = value;
                    OnPropertyChanged("ShowOwnFax");
                    OnValueChanged("ShowOwnFax");
                }
            }
        }

        /// <summary>
        /// [担当者] RepSalesPerson を表示するかどうかを取得または設定します。
        /// </summary>
        public bool ShowSalesPerson
        {
            get { return _showSalesPerson; }
            set
            {
                // Starts true; the event name passed on below is "ShowSalesPerson", matching the
                // property, which listeners rely on to pick the changed setting.
                if (_showSalesPerson != value)
                {
                    _showSalesPerson = value;
                    OnPropertyChanged("ShowSalesPerson");
                    OnValueChanged("ShowSalesPerson");
                }
            }
        }

        /// <summary>
        /// [得意先] RepCustomerCode を表示するかどうかを取得または設定します。
        /// </summary>
        public bool ShowCustomerCode
        {
            get { return _showCustomerCode; }
            set
            {
                // Separate from ShowBillingCustomerCode and ShowDeliveryCustomerCode; the three
                // customer code flags are never kept in step by this class.
                if (_showCustomerCode != value)
                {
                    _showCustomerCode = value;
                    OnPropertyChanged("ShowCustomerCode");
                    OnValueChanged("ShowCustomerCode");
                }
            }
        }

        /// <summary>
        /// [宛名] RepCustomerName を表示するかどうかを取得または設定します。
        /// </summary>
        public bool ShowCustomerName
        {
            get { return _showCustomerName; }
            set
            {
                // Independent of ShowBillingCustomerName and ShowDeliveryCustomerName; each name
                // flag must be set on its own.
                if (_showCustomerName != value)
                {
                    _showCustomerName = value;
                    OnPropertyChanged("ShowCustomerName");
                    OnValueChanged("ShowCustomerName");
                }
            }
        }

        /// <summary>
        /// [郵便番号] RepCustomerZip を表示するかどうかを取得または設定します。
        /// </summary>
        public bool ShowCustomerZip
        {
            get { return _showCustomerZip; }
            set
            {
                // Not linked to ShowCustomerZip1 through ShowCustomerZip7; hiding this flag leaves
                // the numbered zip flags true unless they are cleared too.
                if (_showCustomerZip != value)
                {
                    _showCustomerZip = value;
                    OnPropertyChanged("ShowCustomerZip");
                    OnValueChanged("ShowCustomerZip");
                }
            }
        }

        /// <summary>
        /// [住所1] RepCustomerAddress1 を表示するかどうかを取得または設定します。
        /// </summary>
        public bool ShowCustomerAddress1
        {
            get { return _showCustomerAddress1; }
            set
            {
                // Starts true; the comparison keeps a redundant assignment from notifying
                // listeners a second time.
                if (_showCustomerAddress1 != value)
                {
                    _showCustomerAddress1 = value;
                    OnPropertyChanged("ShowCustomerAddress1");
                    OnValueChanged("ShowCustomerAddress1");
                }
            }
        }

        /// <summary>
        /// [住所2] RepCustomerAddress2 を表示するかどうかを取得または設定します。
        /// </summary>
        public bool ShowCustomerAddress2
        {
            get { return _showCustomerAddress2; }
            set
            {
                if (_showCustomerAddress2 != value)
                {
                    _showCustomerAddress2 = value;
                    OnPropertyChanged("ShowCustomerAddress2");
                    OnValueChanged("ShowCustomerAddress2");
                }
            }
        }

        /// <summary>
        /// [電話番号] RepCustomerTel を表示するかどうかを取得または設定します。
        /// </summary>
        public bool ShowCustomerTel
        {
            get { return _showCustomerTel; }
            set
            {
                // ShowCustomerTelForYamato is a separate flag with its own field, so clearing this
                // one leaves that one as it was.
                if (_showCustomerTel != value)
                {
                    _showCustomerTel = value;
                    OnPropertyChanged("ShowCustomerTel");
                    OnValueChanged("ShowCustomerTel");
                }
            }
        }

        /// <summary>
        /// [電話番号] RepCustomerTelForYamato を表示するかどうかを取得または設定します。
        /// </summary>
        public bool ShowCustomerTelForYamato
        {
            get { return _showCustomerTelForYamato; }
            set
            {
                // Starts true from the constructor and is handled exactly like the other telephone
                // flag, with its own event name "ShowCustomerTelForYamato".
                if (_showCustomerTelForYamato != value)
                {
                    _showCustomerTelForYamato = value;
                    OnPropertyChanged("ShowCustomerTelForYamato");
                    OnValueChanged("ShowCustomerTelForYamato");
                }
            }
        }

        /// <summary>
        /// [FAX] RepCustomerFax を表示するかどうかを取得または設定します。
        /// </summary>
        public bool ShowCustomerFax
        {
            get { return _showCustomerFax; }
            set
            {
                // Starts true; the setter touches only _showCustomerFax, so the delivery customer
                // fax flag keeps its own value.
                if (_showCustomerFax != value)
                {
                    _showCustomerFax = value;
                    OnPropertyChanged("ShowCustomerFax");
                    OnValueChanged("ShowCustomerFax");
                }
            }
        }

        /// <summary>
        /// [役職] RepCustomerPosition を表示するかどうかを取得または設定します。
        /// </summary>
        public bool ShowCustomerPosition
        {
            get { return _showCustomerPosition; }
            set
            {
                // Starts true; position, department and contact person are three independent flags
                // with no combined switch in this class.
                if (_showCustomerPosition != value)
                {
                    _showCustomerPosition = value;
                    OnPropertyChanged("ShowCustomerPosition");
                    OnValueChanged("ShowCustomerPosition");
                }
            }
        }

        /// <summary>
        /// [部署] RepCustomerDepartment を表示するかどうかを取得または設定します。
        /// </summary>
        public bool ShowCustomerDepartment
        {
            get { return _showCustomerDepartment; }
            set
            {
                // A real change raises "ShowCustomerDepartment" twice in total, once through each
                // event, in PropertyChanged-then-ValueChanged order.
                if (_showCustomerDepartment != value)
                {
                    _showCustomerDepartment = value;
                    OnPropertyChanged("ShowCustomerDepartment");
                    OnValueChanged("ShowCustomerDepartment");
                }
            }
        }

        /// <summary>
        /// [担当者] RepCustomerContactPerson を表示するかどうかを取得または設定します。
        /// </summary>
        public bool ShowCustomerContactPerson
        {
            get { return _showCustomerContactPerson; }
            set
            {
                // Distinct from ShowDeliveryCustomerContactPerson; the two contact person flags
                // are stored and notified separately.
                if (_showCustomerContactPerson != value)
                {
                    _showCustomerContactPerson = value;
                    OnPropertyChanged("ShowCustomerContactPerson");
                    OnValueChanged("ShowCustomerContactPerson");
                }
            }
        }

        /// <summary>
        /// [敬称] RepCustomerTitle を表示するかどうかを取得または設定します。
        /// </summary>
        public bool ShowCustomerTitle
        {
            get { return _showCustomerTitle; }
            set
            {
                // Starts true; setting it to false and back to true produces four notifications,
                // two per real change.
                if (_showCustomerTitle != value)
                {
                    _showCustomerTitle = value;
                    OnPropertyChanged("ShowCustomerTitle");
                    OnValueChanged("ShowCustomerTitle");
                }
            }
        }

        /// <summary>
        /// Starts true from the constructor and follows the same pattern as the other flags: only a
        /// real change raises the two events, named "ShowQuoteSubject".
        /// </summary>
        public bool ShowQuoteSubject
        {
            get { return _showQuoteSubject; }
            set
            {
                if (_showQuoteSubject != value)
                {
                    _showQuoteSubject = value;
                    OnPropertyChanged("ShowQuoteSubject");
                    OnValueChanged("ShowQuoteSubject");
                }
            }
        }

        /// <summary>
        /// Separate from ShowDeliveryDueDate; the quote due date and the general due date are
        /// switched independently.
        /// </summary>
        public bool ShowQuoteDeliveryDueDate
        {
            get { return _showQuoteDeliveryDueDate; }
            set
            {
                if (_showQuoteDeliveryDueDate != value)
                {
                    _showQuoteDeliveryDueDate = value;
                    OnPropertyChanged("ShowQuoteDeliveryDueDate");
                    OnValueChanged("ShowQuoteDeliveryDueDate");
                }
            }
        }

        /// <summary>
        /// Starts true; writing the current value again is a no-op that raises neither event.
        /// </summary>
        public bool ShowQuoteDealProcess
        {
            get { return _showQuoteDealProcess; }
            set
            {
                if (_showQuoteDealProcess != value)
                {
                    _showQuoteDealProcess = value;
                    OnPropertyChanged("ShowQuoteDealProcess");
                    OnValueChanged("ShowQuoteDealProcess");
                }
            }
        }

        /// <summary>
        /// Starts true and is unrelated to ShowDeliveryDestination and the delivery customer flags;
        /// each has its own backing field.
        /// </summary>
        public bool ShowQuoteDeliveryPlace
        {
            get { return _showQuoteDeliveryPlace; }
            set
            {
                if (_showQuoteDeliveryPlace != value)
                {
                    _showQuoteDeliveryPlace = value;
                    OnPropertyChanged("ShowQuoteDeliveryPlace");
                    OnValueChanged("ShowQuoteDeliveryPlace");
                }
            }
        }

        /// <summary>
        /// Starts true; the event name string below matches the property name exactly, which is
        /// what binding listeners compare against.
        /// </summary>
        public bool ShowQuoteExpirationDate
        {
            get { return _showQuoteExpirationDate; }
            set
            {
                if (_showQuoteExpirationDate != value)
                {
                    _showQuoteExpirationDate = value;
                    OnPropertyChanged("ShowQuoteExpirationDate");
                    OnValueChanged("ShowQuoteExpirationDate");
                }
            }
        }

        /// <summary>
        /// [摘要] RepAbstract を表示するかどうかを取得または設定します。
        /// </summary>
        public bool ShowAbstract
        {
            get { return _showAbstract; }
            set
            {
                // Starts true; the setter neither validates nor adjusts related flags, it only
                // records the new state and notifies.
                if (_showAbstract != value)
                {
                    _showAbstract = value;
                    OnPropertyChanged("ShowAbstract");
                    OnValueChanged("ShowAbstract");
                }
            }
        }

        /// <summary>
        /// [源泉徴収] RepGensenZeigaku を表示するかどうかを取得または設定します。
        /// </summary>
        public bool ShowGensenZeigaku
        {
            get { return _showGensenZeigaku; }
            set
            {
                // Because the constructor never sets this flag, it reads false on a new instance,
                // and the first assignment of true is a real change that raises both events.
                if (_showGensenZeigaku != value)
                {
                    _showGensenZeigaku = value;
                    OnPropertyChanged("ShowGensenZeigaku");
                    OnValueChanged("ShowGensenZeigaku");
                }
            }
        }

        /// <summary>
        /// [入金] RepPaid を表示するかどうかを取得または設定します。
        /// </summary>
        public bool ShowPaid
        {
            get { return _showPaid; }
            set
            {
                // Starts false, unlike ShowPaidMoney and ShowDetailPaidMoney which start true;
                // assigning false on a new instance therefore raises nothing.
                if (_showPaid != value)
                {
                    _showPaid = value;
                    OnPropertyChanged("ShowPaid");
                    OnValueChanged("ShowPaid");
                }
            }
        }

        /// <summary>
        /// [表題] RepTitle を表示するかどうかを取得または設定します。
        /// </summary>
        public bool ShowTitle
        {
            get { return _showTitle; }
            set
            {
                // Starts true; it is among the first flags the constructor assigns, though
                // assignment order has no effect on the final state.
                if (_showTitle != value)
                {
                    _showTitle = value;
                    OnPropertyChanged("ShowTitle");
                    OnValueChanged("ShowTitle");
                }
            }
        }

        /// <summary>
        /// [納入予定日] RepDeliveryDueDate を表示するかどうかを取得または設定します。
        /// </summary>
        public bool ShowDeliveryDueDate
        {
            get { return _showDeliveryDueDate; }
            set
            {
                // Independent of ShowQuoteDeliveryDueDate; hiding one due date leaves the other
                // flag untouched.
                if (_showDeliveryDueDate != value)
                {
                    _showDeliveryDueDate = value;
                    OnPropertyChanged("ShowDeliveryDueDate");
                    OnValueChanged("ShowDeliveryDueDate");
                }
            }
        }

        /// <summary>
        /// [締日] RepCutoffDate を表示するかどうかを取得または設定します。
        /// </summary>
        public bool ShowCutoffDate
        {
            get { return _showCutoffDate; }
            set
            {
                // Starts true; the cutoff, issue and form dates are stored in three separate
                // fields.
                if (_showCutoffDate != value)
                {
                    _showCutoffDate = value;
                    OnPropertyChanged("ShowCutoffDate");
                    OnValueChanged("ShowCutoffDate");
                }
            }
        }

        /// <summary>
        /// [発行日] RepIssueDate を表示するかどうかを取得または設定します。
        /// </summary>
        public bool ShowIssueDate
        {
            get { return _showIssueDate; }
            set
            {
                // Starts true; a change notifies with "ShowIssueDate" and nothing else is
                // recalculated.
                if (_showIssueDate != value)
                {
                    _showIssueDate = value;
                    OnPropertyChanged("ShowIssueDate");
                    OnValueChanged("ShowIssueDate");
                }
            }
        }

        /// <summary>
        /// [開始番号] RepFormNoStart を表示するかどうかを取得または設定します。
        /// </summary>
        public bool ShowFormNoStart
        {
            get { return _showFormNoStart; }
            set
            {
                // Starts true; no rule here ties the start flag to the end flag.
                if (_showFormNoStart != value)
                {
                    _showFormNoStart = value;
                    OnPropertyChanged("ShowFormNoStart");
                    OnValueChanged("ShowFormNoStart");
                }
            }
        }

        /// <summary>
        /// [終了番号] RepFormNoEnd を表示するかどうかを取得または設定します。
        /// </summary>
        public bool ShowFormNoEnd
        {
            get { return _showFormNoEnd; }
            set
            {
                // Nothing keeps the start and end flags consistent, so ShowFormNoStart can be true
                // while this one is false.
                if (_showFormNoEnd != value)
                {
                    _showFormNoEnd = value;
                    OnPropertyChanged("ShowFormNoEnd");
                    OnValueChanged("ShowFormNoEnd");
                }
            }
        }

        /// <summary>
        /// [送り先] RepDeliveryDestination を表示するかどうかを取得または設定します。
        /// </summary>
        public bool ShowDeliveryDestination
        {
            get { return _showDeliveryDestination; }
            set
            {
                // Starts true; independent of the eight ShowDeliveryCustomer flags further down.
                if (_showDeliveryDestination != value)
                {
                    _showDeliveryDestination = value;
                    OnPropertyChanged("ShowDeliveryDestination");
                    OnValueChanged("ShowDeliveryDestination");
                }
            }
        }

        /// <summary>
        /// [売上区分] RepCategoryCode を表示するかどうかを取得または設定します。
        /// </summary>
        public bool ShowCategoryCode
        {
            get { return _showCategoryCode; }
            set
            {
                // Starts true; the setter records only this flag and does not consult
                // ShowFormDivision.
                if (_showCategoryCode != value)
                {
                    _showCategoryCode = value;
                    OnPropertyChanged("ShowCategoryCode");
                    OnValueChanged("ShowCategoryCode");
                }
            }
        }

        /// <summary>
        /// [伝票種別] RepFormDivision を表示するかどうかを取得または設定します。
        /// </summary>
        public bool ShowFormDivision
        {
            get { return _showFormDivision; }
            set
            {
                // Starts true; setting it false and then false again raises events only on the
                // first assignment.
                if (_showFormDivision != value)
                {
                    _showFormDivision = value;
                    OnPropertyChanged("ShowFormDivision");
                    OnValueChanged("ShowFormDivision");
                }
            }
        }

        /// <summary>
        /// The property keeps the spelling ShowOwnCompayCode and the event name string uses the
        /// same spelling, so listeners must subscribe for that exact name.
        /// </summary>
        public bool ShowOwnCompayCode
        {
            get { return _showOwnCompayCode; }
            set
            {
                if (_showOwnCompayCode != value)
                {
                    _showOwnCompayCode = value;
                    OnPropertyChanged("ShowOwnCompayCode");
                    OnValueChanged("ShowOwnCompayCode");
                }
            }
        }

        /// <summary>
        /// [自社] RepMailAddress を表示するかどうかを取得または設定します。
        /// </summary>
        public bool ShowOwnMailAddress
        {
            get { return _showOwnMailAddress; }
            set
            {
                // Starts true; the own mail address and homepage flags are separate and can be
                // mixed freely.
                if (_showOwnMailAddress != value)
                {
                    _showOwnMailAddress = value;
                    OnPropertyChanged("ShowOwnMailAddress");
                    OnValueChanged("ShowOwnMailAddress");
                }
            }
        }

        /// <summary>
        /// [ホームページ] RepHomepage を表示するかどうかを取得または設定します。
        /// </summary>
        public bool ShowOwnHomepage
        {
            get { return _showOwnHomepage; }
            set
            {
                // Starts true; a real change notifies with "ShowOwnHomepage" through both events.
                if (_showOwnHomepage != value)
                {
                    _showOwnHomepage = value;
                    OnPropertyChanged("ShowOwnHomepage");
                    OnValueChanged("ShowOwnHomepage");
                }
            }
        }

        /// <summary>
        /// [法人番号] RepCustomerCorporateCode を表示するかどうかを取得または設定します。
        /// </summary>
        public bool ShowCustomerCorporateCode
        {
            get { return _showCustomerCorporateCode; }
            set
            {
                // Starts true; only this flag's field changes, the other customer flags stay as
                // they were.
                if (_showCustomerCorporateCode != value)
                {
                    _showCustomerCorporateCode = value;
                    OnPropertyChanged("ShowCustomerCorporateCode");
                    OnValueChanged("ShowCustomerCorporateCode");
                }
            }
        }

        /// <summary>
        /// [得意先] RepBillingCustomerCode を表示するかどうかを取得または設定します。
        /// </summary>
        public bool ShowBillingCustomerCode
        {
            get { return _showBillingCustomerCode; }
            set
            {
                // Separate from ShowCustomerCode; a billing code can be hidden while the customer
                // code stays visible, or the reverse.
                if (_showBillingCustomerCode != value)
                {
                    _showBillingCustomerCode = value;
                    OnPropertyChanged("ShowBillingCustomerCode");
                    OnValueChanged("ShowBillingCustomerCode");
                }
            }
        }

        /// <summary>
        /// [宛名] RepBillingCustomerName を表示するかどうかを取得または設定します。
        /// </summary>
        public bool ShowBillingCustomerName
        {
            get { return _showBillingCustomerName; }
            set
            {
                // Starts true; independent of ShowCustomerName even though both relate to a
                // customer name.
                if (_showBillingCustomerName != value)
                {
                    _showBillingCustomerName = value;
                    OnPropertyChanged("ShowBillingCustomerName");
                    OnValueChanged("ShowBillingCustomerName");
                }
            }
        }

        /// <summary>
        /// [郵便番号] RepCustomerZip を表示するかどうかを取得または設定します。
        /// </summary>
        public bool ShowCustomerZip1
        {
            get { return _showCustomerZip1; }
            set
            {
                // ShowCustomerZip1 to ShowCustomerZip7 are seven independent flags, each with its
                // own field and event name; none is computed from ShowCustomerZip.
                if (_showCustomerZip1 != value)
                {
                    _showCustomerZip1 = value;
                    OnPropertyChanged("ShowCustomerZip1");
                    OnValueChanged("ShowCustomerZip1");
                }
            }
        }

        /// <summary>
        /// [郵便番号] RepCustomerZip を表示するかどうかを取得または設定します。
        /// </summary>
        public bool ShowCustomerZip2
        {
            get { return _showCustomerZip2; }
            set
            {
                // Starts true; its event name ends in 2, matching the property, so a listener
                // filtering on "ShowCustomerZip1" does not see this change.
                if (_showCustomerZip2 != value)
                {
                    _showCustomerZip2 = value;
                    OnPropertyChanged("ShowCustomerZip2");
                    OnValueChanged("ShowCustomerZip2");
                }
            }
        }

        /// <summary>
        /// [郵便番号] RepCustomerZip を表示するかどうかを取得または設定します。
        /// </summary>
        public bool ShowCustomerZip3
        {
            get { return _showCustomerZip3; }
            set
            {
                // Starts true; clearing this flag alone leaves the other six numbered zip flags
                // showing.
                if (_showCustomerZip3 != value)
                {
                    _showCustomerZip3 = value;
                    OnPropertyChanged("ShowCustomerZip3");
                    OnValueChanged("ShowCustomerZip3");
                }
            }
        }

        /// <summary>
        /// [郵便番号] RepCustomerZip を表示するかどうかを取得または設定します。
        /// </summary>
        public bool ShowCustomerZip4
        {
            get { return _showCustomerZip4; }
            set
            {
                // Clearing all seven numbered zip flags takes seven assignments and produces
                // fourteen notifications, two per flag.
                if (_showCustomerZip4 != value)
                {
                    _showCustomerZip4 = value;
                    OnPropertyChanged("ShowCustomerZip4");
                    OnValueChanged("ShowCustomerZip4");
                }
            }
        }

        /// <summary>
        /// [郵便番号] RepCustomerZip を表示するかどうかを取得または設定します。
        /// </summary>
        public bool ShowCustomerZip5
        {
            get { return _showCustomerZip5; }
            set
            {
                // Starts true; a repeated assignment of the stored value raises nothing.
                if (_showCustomerZip5 != value)
                {
                    _showCustomerZip5 = value;
                    OnPropertyChanged("ShowCustomerZip5");
                    OnValueChanged("ShowCustomerZip5");
                }
            }
        }

        /// <summary>
        /// [郵便番号] RepCustomerZip を表示するかどうかを取得または設定します。
        /// </summary>
        public bool ShowCustomerZip6
        {
            get { return _showCustomerZip6; }
            set
            {
                // Starts true; the flag has no dependency on its numbered neighbours.
                if (_showCustomerZip6 != value)
                {
                    _showCustomerZip6 = value;
                    OnPropertyChanged("ShowCustomerZip6");
                    OnValueChanged("ShowCustomerZip6");
                }
            }
        }

        /// <summary>
        /// [郵便番号] RepCustomerZip を表示するかどうかを取得または設定します。
        /// </summary>
        public bool ShowCustomerZip7
        {
            get { return _showCustomerZip7; }
            set
            {
                // Last of the numbered zip flags; its name string ends in 7, matching the
                // property, which listeners rely on.
                if (_showCustomerZip7 != value)
                {
                    _showCustomerZip7 = value;
                    OnPropertyChanged("ShowCustomerZip7");
                    OnValueChanged("ShowCustomerZip7");
                }
            }
        }

        /// <summary>
        /// [送付先] RepDeliveryCustomerCode を表示するかどうかを取得または設定します。
        /// </summary>
        public bool ShowDeliveryCustomerCode
        {
            get { return _showDeliveryCustomerCode; }
            set
            {
                // Starts true; the eight delivery customer flags are independent of the plain
                // customer flags with similar names.
                if (_showDeliveryCustomerCode != value)
                {
                    _showDeliveryCustomerCode = value;
                    OnPropertyChanged("ShowDeliveryCustomerCode");
                    OnValueChanged("ShowDeliveryCustomerCode");
                }
            }
        }

        /// <summary>
        /// [送付先] RepDeliveryCustomerZip を表示するかどうかを取得または設定します。
        /// </summary>
        public bool ShowDeliveryCustomerZip
        {
            get { return _showDeliveryCustomerZip; }
            set
            {
                // Separate from ShowCustomerZip and ShowOwnZip; the three kinds of zip flag are
                // never synchronised.
                if (_showDeliveryCustomerZip != value)
                {
                    _showDeliveryCustomerZip = value;
                    OnPropertyChanged("ShowDeliveryCustomerZip");
                    OnValueChanged("ShowDeliveryCustomerZip");
                }
            }
        }

        /// <summary>
        /// [送付先] RepDeliveryCustomerAddress1 を表示するかどうかを取得または設定します。
        /// </summary>
        public bool ShowDeliveryCustomerAddress1
        {
            get { return _showDeliveryCustomerAddress1; }
            set
            {
                if (_showDeliveryCustomerAddress1 != value)
                {
                    _showDeliveryCustomerAddress1 = value;
                    OnPropertyChanged("ShowDeliveryCustomerAddress1");
                    OnValueChanged("ShowDeliveryCustomerAddress1");
                }
            }
        }

        /// <summary>
        /// [送付先] RepDeliveryCustomerAddress2 を表示するかどうかを取得または設定します。
        /// </summary>
        public bool ShowDeliveryCustomerAddress2
        {
            get { return _showDeliveryCustomerAddress2; }
            set
            {
                if (_showDeliveryCustomerAddress2 != value)
                {
                    _showDeliveryCustomerAddress2 = value;
                    OnPropertyChanged("ShowDeliveryCustomerAddress2");
                    OnValueChanged("ShowDeliveryCustomerAddress2");
                }
            }
        }

        /// <summary>
        /// [送付先] RepDeliveryCustomerName を表示するかどうかを取得または設定します。
        /// </summary>
        public bool ShowDeliveryCustomerName
        {
            get { return _showDeliveryCustomerName; }
            set
            {
                // Starts true; a real change raises "ShowDeliveryCustomerName" first through
                // PropertyChanged, then ValueChanged.
                if (_showDeliveryCustomerName != value)
                {
                    _showDeliveryCustomerName = value;
                    OnPropertyChanged("ShowDeliveryCustomerName");
                    OnValueChanged("ShowDeliveryCustomerName");
                }
            }
        }

        /// <summary>
        /// [送付先] RepDeliveryCustomerContactPerson を表示するかどうかを取得または設定します。
        /// </summary>
        public bool ShowDeliveryCustomerContactPerson
        {
            get { return _showDeliveryCustomerContactPerson; }
            set
            {
                // Separate from ShowCustomerContactPerson; the two contact person flags must be
                // set individually.
                if (_showDeliveryCustomerContactPerson != value)
                {
                    _showDeliveryCustomerContactPerson = value;
                    OnPropertyChanged("ShowDeliveryCustomerContactPerson");
                    OnValueChanged("ShowDeliveryCustomerContactPerson");
                }
            }
        }

        /// <summary>
        /// [送付先] RepDeliveryCustomerTel を表示するかどうかを取得または設定します。
        /// </summary>
        public bool ShowDeliveryCustomerTel
        {
            get { return _showDeliveryCustomerTel; }
            set
            {
                // Starts true; independent of both ShowCustomerTel and ShowCustomerTelForYamato.
                if (_showDeliveryCustomerTel != value)
                {
                    _showDeliveryCustomerTel = value;
                    OnPropertyChanged("ShowDeliveryCustomerTel");
                    OnValueChanged("ShowDeliveryCustomerTel");
                }
            }
        }

        /// <summary>
        /// [送付先] RepDeliveryCustomerFax を表示するかどうかを取得または設定します。
        /// </summary>
        public bool ShowDeliveryCustomerFax
        {
            get { return _showDeliveryCustomerFax; }
            set
            {
                // Starts true; the last delivery customer flag, handled with the same
                // change-check-then-notify steps as the rest.
                if (_showDeliveryCustomerFax != value)
                {
                    _showDeliveryCustomerFax = value;
                    OnPropertyChanged("ShowDeliveryCustomerFax");
                    OnValueChanged("ShowDeliveryCustomerFax");
                }
            }
        }

        /// <summary>
        /// [金額合計] RepTotal を表示するかどうかを取得または設定します。
        /// </summary>
        public bool ShowTotal
        {
            get { return _showTotal; }
            set
            {
                // Starts true; hiding the total does not hide the tax-exclusive total or the
                // consumption tax, which have their own flags.
                if (_showTotal != value)
                {
                    _showTotal = value;
                    OnPropertyChanged("ShowTotal");
                    OnValueChanged("ShowTotal");
                }
            }
        }

        /// <summary>
        /// [金額合計] RepTotalWithoutTax を表示するかどうかを取得または設定します。
        /// </summary>
        public bool ShowTotalWithoutTax
        {
            get { return _showTotalWithoutTax; }
            set
            {
                // Starts true; independent of ShowDetailTotalWithoutTax, which governs a different
                // field.
                if (_showTotalWithoutTax != value)
                {
                    _showTotalWithoutTax = value;
                    OnPropertyChanged("ShowTotalWithoutTax");
                    OnValueChanged("ShowTotalWithoutTax");
                }
            }
        }

        /// <summary>
        /// [金額合計] RepConsumptionTax を表示するかどうかを取得または設定します。
        /// </summary>
        public bool ShowConsumptionTax
        {
            get { return _showConsumptionTax; }
            set
            {
                // Starts true; separate from ShowConsumptionTax1, ShowConsumptionTax2 and
                // ShowDetailConsumptionTax.
                if (_showConsumptionTax != value)
                {
                    _showConsumptionTax = value;
                    OnPropertyChanged("ShowConsumptionTax");
                    OnValueChanged("ShowConsumptionTax");
                }
            }
        }

        /// <summary>
        /// [前回額] RepPrevTotal を表示するかどうかを取得または設定します。
        /// </summary>
        public bool ShowPrevTotal
        {
            get { return _showPrevTotal; }
            set
            {
                // Starts true; the previous total, paid money, carry over and this-period flags
                // are five independent switches.
                if (_showPrevTotal != value)
                {
                    _showPrevTotal = value;
                    OnPropertyChanged("ShowPrevTotal");
                    OnValueChanged("ShowPrevTotal");
                }
            }
        }

        /// <summary>
        /// [入金額] RepPaidMoney を表示するかどうかを取得または設定します。
        /// </summary>
        public bool ShowPaidMoney
        {
            get { return _showPaidMoney; }
            set
            {
                // Starts true, unlike ShowPaid, which starts false; the two flags are not linked.
                if (_showPaidMoney != value)
                {
                    _showPaidMoney = value;
                    OnPropertyChanged("ShowPaidMoney");
                    OnValueChanged("ShowPaidMoney");
                }
            }
        }

        /// <summary>
        /// [繰越額] RepCarryOver を表示するかどうかを取得または設定します。
        /// </summary>
        public bool ShowCarryOver
        {
            get { return _showCarryOver; }
            set
            {
                // Starts true; the setter records only this flag and notifies with
                // "ShowCarryOver".
                if (_showCarryOver != value)
                {
                    _showCarryOver = value;
                    OnPropertyChanged("ShowCarryOver");
                    OnValueChanged("ShowCarryOver");
                }
            }
        }

        /// <summary>
        /// [今回額] RepThisBuy を表示するかどうかを取得または設定します。
        /// </summary>
        public bool ShowThisBuy
        {
            get { return _showThisBuy; }
            set
            {
                // Starts true; toggling it does not change ShowThisTotal.
                if (_showThisBuy != value)
                {
                    _showThisBuy = value;
                    OnPropertyChanged("ShowThisBuy");
                    OnValueChanged("ShowThisBuy");
                }
            }
        }

        /// <summary>
        /// [請求額] RepThisTotal を表示するかどうかを取得または設定します。
        /// </summary>
        public bool ShowThisTotal
        {
            get { return _showThisTotal; }
            set
            {
                // Starts true; a no-op assignment raises nothing, a real change raises both
                // events.
                if (_showThisTotal != value)
                {
                    _showThisTotal = value;
                    OnPropertyChanged("ShowThisTotal");
                    OnValueChanged("ShowThisTotal");
                }
            }
        }

        /// <summary>
        /// [商品コード] RepProductCode を表示するかどうかを取得または設定します。
        /// </summary>
        public bool ShowProductCode
        {
            get { return _showProductCode; }
            set
            {
                // Starts true; product code and product name are independent flags.
                if (_showProductCode != value)
                {
                    _showProductCode = value;
                    OnPropertyChanged("ShowProductCode");
                    OnValueChanged("ShowProductCode");
                }
            }
        }

        /// <summary>
        /// [品名] RepProductName を表示するかどうかを取得または設定します。
        /// </summary>
        public bool ShowProductName
        {
            get { return _showProductName; }
            set
            {
                // Starts true; changes only _showProductName.
                if (_showProductName != value)
                {
                    _showProductName = value;
                    OnPropertyChanged("ShowProductName");
                    OnValueChanged("ShowProductName");
                }
            }
        }

        /// <summary>
        /// [単位] RepUnit を表示するかどうかを取得または設定します。
        /// </summary>
        public bool ShowUnit
        {
            get { return _showUnit; }
            set
            {
                // Starts true; the event name passed on is "ShowUnit", matching the property.
                if (_showUnit != value)
                {
                    _showUnit = value;
                    OnPropertyChanged("ShowUnit");
                    OnValueChanged("ShowUnit");
                }
            }
        }

        /// <summary>
        /// RepEach を表示するかどうかを取得または設定します。
        /// </summary>
        public bool ShowEach
        {
            get { return _showEach; }
            set
            {
                // Starts true; handled like every other flag, with no link to ShowQuantity or
                // ShowPrice.
                if (_showEach != value)
                {
                    _showEach = value;
                    OnPropertyChanged("ShowEach");
                    OnValueChanged("ShowEach");
                }
            }
        }

        /// <summary>
        /// [数量] RepQuantity を表示するかどうかを取得または設定します。
        /// </summary>
        public bool ShowQuantity
        {
            get { return _showQuantity; }
            set
            {
                // Starts true; independent of ShowDetailNumberOfCase and ShowDetailCase.
                if (_showQuantity != value)
                {
                    _showQuantity = value;
                    OnPropertyChanged("ShowQuantity");
                    OnValueChanged("ShowQuantity");
                }
            }
        }

        /// <summary>
        /// [単価] RepPrice を表示するかどうかを取得または設定します。
        /// </summary>
        public bool ShowPrice
        {
            get { return _showPrice; }
            set
            {
                // Starts true; separate from ShowDetailQuotePrice.
                if (_showPrice != value)
                {
                    _showPrice = value;
                    OnPropertyChanged("ShowPrice");
                    OnValueChanged("ShowPrice");
                }
            }
        }

        /// <summary>
        /// [備考] RepNote を表示するかどうかを取得または設定します。
        /// </summary>
        public bool ShowNote
        {
            get { return _showNote; }
            set
            {
                // Starts true; a change notifies with "ShowNote" and touches no other field.
                if (_showNote != value)
                {
                    _showNote = value;
                    OnPropertyChanged("ShowNote");
                    OnValueChanged("ShowNote");
                }
            }
        }

        /// <summary>
        /// [税区分] RepTaxClass を表示するかどうかを取得または設定します。
        /// </summary>
        public bool ShowTaxClass
        {
            get { return _showTaxClass; }
            set
            {
                // Not assigned by the constructor, so it starts false while ShowDetailTaxClass
                // starts true.
                if (_showTaxClass != value)
                {
                    _showTaxClass = value;
                    OnPropertyChanged("ShowTaxClass");
                    OnValueChanged("ShowTaxClass");
                }
            }
        }

        /// <summary>
        /// [商品種別区分] RepItemType を表示するかどうかを取得または設定します。
        /// </summary>
        public bool ShowItemType
        {
            get { return _showItemType; }
            set
            {
                // Starts false because the constructor does not set it; the first assignment of
                // true raises both events.
                if (_showItemType != value)
                {
                    _showItemType = value;
                    OnPropertyChanged("ShowItemType");
                    OnValueChanged("ShowItemType");
                }
            }
        }

        /// <summary>
        /// [日付] RepDetailFormDate を表示するかどうかを取得または設定します。
        /// </summary>
        public bool ShowDetailFormDate
        {
            get { return _showDetailFormDate; }
            set
            {
                // Starts true; independent of the header-level ShowFormDate.
                if (_showDetailFormDate != value)
                {
                    _showDetailFormDate = value;
                    OnPropertyChanged("ShowDetailFormDate");
                    OnValueChanged("ShowDetailFormDate");
                }
            }
        }

        /// <summary>
        /// [伝票番号] RepDetailFormNo を表示するかどうかを取得または設定します。
        /// </summary>
        public bool ShowDetailFormNo
        {
            get { return _showDetailFormNo; }
            set
            {
                // Starts true; independent of ShowFormNo and of the start and end number flags.
                if (_showDetailFormNo != value)
                {
                    _showDetailFormNo = value;
                    OnPropertyChanged("ShowDetailFormNo");
                    OnValueChanged("ShowDetailFormNo");
                }
            }
        }

        /// <summary>
        /// [売上額] RepDetailSaleMoney を表示するかどうかを取得または設定します。
        /// </summary>
        public bool ShowDetailSaleMoney
        {
            get { return _showDetailSaleMoney; }
            set
            {
                // Starts true; the sale money and paid money detail flags are separate.
                if (_showDetailSaleMoney != value)
                {
                    _showDetailSaleMoney = value;
                    OnPropertyChanged("ShowDetailSaleMoney");
                    OnValueChanged("ShowDetailSaleMoney");
                }
            }
        }

        /// <summary>
        /// [入金額] RepDetailPaidMoney を表示するかどうかを取得または設定します。
        /// </summary>
        public bool ShowDetailPaidMoney
        {
            get { return _showDetailPaidMoney; }
            set
            {
                // Starts true; unrelated to ShowPaid and ShowPaidMoney.
                if (_showDetailPaidMoney != value)
                {
                    _showDetailPaidMoney = value;
                    OnPropertyChanged("ShowDetailPaidMoney");
                    OnValueChanged("ShowDetailPaidMoney");
                }
            }
        }

        /// <summary>
        /// [税区分] RepDetailTaxClass を表示するかどうかを取得または設定します。
        /// </summary>
        public bool ShowDetailTaxClass
        {
            get { return _showDetailTaxClass; }
            set
            {
                // Starts true; ShowDetailTaxClassSimbol is a separate flag and is not cleared
                // along with this one.
                if (_showDetailTaxClass != value)
                {
                    _showDetailTaxClass = value;
                    OnPropertyChanged("ShowDetailTaxClass");
                    OnValueChanged("ShowDetailTaxClass");
                }
            }
        }

        /// <summary>
        /// [税区分] RepDetailTaxClassSimbol を表示するかどうかを取得または設定します。
        /// </summary>
        public bool ShowDetailTaxClassSimbol
        {
            get { return _showDetailTaxClassSimbol; }
            set
            {
                // Keeps the spelling Simbol both in the property and in the event name string, so
                // listeners must use that exact text.
                if (_showDetailTaxClassSimbol != value)
                {
                    _showDetailTaxClassSimbol = value;
                    OnPropertyChanged("ShowDetailTaxClassSimbol");
                    OnValueChanged("ShowDetailTaxClassSimbol");
                }
            }
        }

        /// <summary>
        /// [入数] RepDetailNumberOfCase を表示するかどうかを取得または設定します。
        /// </summary>
        public bool ShowDetailNumberOfCase
        {
            get { return _showDetailNumberOfCase; }
            set
            {
                // Starts true; independent of ShowDetailCase.
                if (_showDetailNumberOfCase != value)
                {
                    _showDetailNumberOfCase = value;
                    OnPropertyChanged("ShowDetailNumberOfCase");
                    OnValueChanged("ShowDetailNumberOfCase");
                }
            }
        }

        /// <summary>
        /// [ケース] RepDetailCase を表示するかどうかを取得または設定します。
        /// </summary>
        public bool ShowDetailCase
        {
            get { return _showDetailCase; }
            set
            {
                // Starts true; changes only _showDetailCase.
                if (_showDetailCase != value)
                {
                    _showDetailCase = value;
                    OnPropertyChanged("ShowDetailCase");
                    OnValueChanged("ShowDetailCase");
                }
            }
        }

        /// <summary>
        /// [型番] RepDetailModelNumber を表示するかどうかを取得または設定します。
        /// </summary>
        public bool ShowDetailModelNumber
        {
            get { return _showDetailModelNumber; }
            set
            {
                // Starts true; model number, colour and size are three independent detail flags.
                if (_showDetailModelNumber != value)
                {
                    _showDetailModelNumber = value;
                    OnPropertyChanged("ShowDetailModelNumber");
                    OnValueChanged("ShowDetailModelNumber");
                }
            }
        }

        /// <summary>
        /// [色] RepDetailColor を表示するかどうかを取得または設定します。
        /// </summary>
        public bool ShowDetailColor
        {
            get { return _showDetailColor; }
            set
            {
                // Starts true; a repeated assignment of the stored value raises nothing.
                if (_showDetailColor != value)
                {
                    _showDetailColor = value;
                    OnPropertyChanged("ShowDetailColor");
                    OnValueChanged("ShowDetailColor");
                }
            }
        }

        /// <summary>
        /// [サイズ] RepDetailSize を表示するかどうかを取得または設定します。
        /// </summary>
        public bool ShowDetailSize
        {
            get { return _showDetailSize; }
            set
            {
                // Starts true; notifies with "ShowDetailSize" on a real change.
                if (_showDetailSize != value)
                {
                    _showDetailSize = value;
                    OnPropertyChanged("ShowDetailSize");
                    OnValueChanged("ShowDetailSize");
                }
            }
        }

        /// <summary>
        /// [件名] RepDetailSubject を表示するかどうかを取得または設定します。
        /// </summary>
        public bool ShowDetailSubject
        {
            get { return _showDetailSubject; }
            set
            {
                // Starts true; independent of ShowQuoteSubject.
                if (_showDetailSubject != value)
                {
                    _showDetailSubject = value;
                    OnPropertyChanged("ShowDetailSubject");
                    OnValueChanged("ShowDetailSubject");
                }
            }
        }

        /// <summary>
        /// [金額合計] RepDetailTotalWithoutTax を表示するかどうかを取得または設定します。
        /// </summary>
        public bool ShowDetailTotalWithoutTax
        {
            get { return _showDetailTotalWithoutTax; }
            set
            {
                // Starts true; independent of the header-level ShowTotalWithoutTax.
                if (_showDetailTotalWithoutTax != value)
                {
                    _showDetailTotalWithoutTax = value;
                    OnPropertyChanged("ShowDetailTotalWithoutTax");
                    OnValueChanged("ShowDetailTotalWithoutTax");
                }
            }
        }

        /// <summary>
        /// [金額合計] RepDetailConsumptionTax を表示するかどうかを取得または設定します。
        /// </summary>
        public bool ShowDetailConsumptionTax
        {
            get { return _showDetailConsumptionTax; }
            set
            {
                // Starts true; independent of ShowConsumptionTax and the two numbered consumption
                // tax flags.
                if (_showDetailConsumptionTax != value)
                {
                    _showDetailConsumptionTax = value;
                    OnPropertyChanged("ShowDetailConsumptionTax");
                    OnValueChanged("ShowDetailConsumptionTax");
                }
            }
        }

        /// <summary>
        /// [見合い単価] RepDetailQuotePrice を表示するかどうかを取得または設定します。
        /// </summary>
        public bool ShowDetailQuotePrice
        {
            get { return _showDetailQuotePrice; }
            set
            {
                // Starts true; separate from ShowPrice.
                if (_showDetailQuotePrice != value)
                {
                    _showDetailQuotePrice = value;
                    OnPropertyChanged("ShowDetailQuotePrice");
                    OnValueChanged("ShowDetailQuotePrice");
                }
            }
        }

        /// <summary>
        /// [PageIndexLabel] 「-欄終-」を表示するかどうかを取得または設定します。
        /// </summary>
        public bool ShowPageIndexLabel
        {
            get { return _showPageIndexLabel; }
            set
            {
                // Starts true; no other flag is consulted or changed when this one is set.
                if (_showPageIndexLabel != value)
                {
                    _showPageIndexLabel = value;
                    OnPropertyChanged("ShowPageIndexLabel");
                    OnValueChanged("ShowPageIndexLabel");
                }
            }
        }

        /// <summary>
        /// Starts true from the constructor and follows the same change-check and double
        /// notification as the other flags, using its full name as the event string.
        /// </summary>
        public bool ShowDetailCategoryOnlyReturnedOrDiscount
        {
            get { return _showDetailCategoryOnlyReturnedOrDiscount; }
            set
            {
                if (_showDetailCategoryOnlyReturnedOrDiscount != value)
                {
                    _showDetailCategoryOnlyReturnedOrDiscount = value;
                    OnPropertyChanged("ShowDetailCategoryOnlyReturnedOrDiscount");
                    OnValueChanged("ShowDetailCategoryOnlyReturnedOrDiscount");
                }
            }
        }

        /// <summary>
        /// [ページ番号] RepPageNum を表示するかどうかを取得または設定します。
        /// </summary>
        public bool ShowPageNum
        {
            get { return _showPageNum; }
            set
            {
                // Starts true; a real change raises "ShowPageNum" through both events.
                if (_showPageNum != value)
                {
                    _showPageNum = value;
                    OnPropertyChanged("ShowPageNum");
                    OnValueChanged("ShowPageNum");
                }
            }
        }

        /// <summary>
        /// ShowTotalTitleByTax1 を表示するかどうかを取得または設定します。
        /// </summary>
        public bool ShowTotalTitleByTax1
        {
            get { return _showTotalTitleByTax1; }
            set
            {
                // Starts true; the title flag and ShowTotalAmountByTax1 are not kept in step.
                if (_showTotalTitleByTax1 != value)
                {
                    _showTotalTitleByTax1 = value;
                    OnPropertyChanged("ShowTotalTitleByTax1");
                    OnValueChanged("ShowTotalTitleByTax1");
                }
            }
        }

        /// <summary>
        /// [8.0%対象] ShowTotalTitleByTax2 を表示するかどうかを取得または設定します。
        /// </summary>
        public bool ShowTotalTitleByTax2
        {
            get { return _showTotalTitleByTax2; }
            set
            {
                // Starts true; independent of ShowTotalTitleByTax1 and ShowTotalAmountByTax2.
                if (_showTotalTitleByTax2 != value)
                {
                    _showTotalTitleByTax2 = value;
                    OnPropertyChanged("ShowTotalTitleByTax2");
                    OnValueChanged("ShowTotalTitleByTax2");
                }
            }
        }

        /// <summary>
        /// [消費税等] ShowConsumptionTaxTitle1 を表示するかどうかを取得または設定します。
        /// </summary>
        public bool ShowConsumptionTaxTitle1
        {
            get { return _showConsumptionTaxTitle1; }
            set
            {
                // Starts true; the consumption tax title and the consumption tax amount flags are
                // switched separately.
                if (_showConsumptionTaxTitle1 != value)
                {
                    _showConsumptionTaxTitle1 = value;
                    OnPropertyChanged("ShowConsumptionTaxTitle1");
                    OnValueChanged("ShowConsumptionTaxTitle1");
                }
            }
        }

        /// <summary>
        /// [内消費税等] ShowConsumptionTaxTitle2 を表示するかどうかを取得または設定します。
        /// </summary>
        public bool ShowConsumptionTaxTitle2
        {
            get { return _showConsumptionTaxTitle2; }
            set
            {
                // Starts true; changes only _showConsumptionTaxTitle2.
                if (_showConsumptionTaxTitle2 != value)
                {
                    _showConsumptionTaxTitle2 = value;
                    OnPropertyChanged("ShowConsumptionTaxTitle2");
                    OnValueChanged("ShowConsumptionTaxTitle2");
                }
            }
        }

        /// <summary>
        /// [5%対象] RepTotalAmountByTax1 を表示するかどうかを取得または設定します。
        /// </summary>
        public bool ShowTotalAmountByTax1
        {
            get { return _showTotalAmountByTax1; }
            set
            {
                // Starts true; hiding this amount does not hide its title flag,
                // ShowTotalTitleByTax1.
                if (_showTotalAmountByTax1 != value)
                {
                    _showTotalAmountByTax1 = value;
                    OnPropertyChanged("ShowTotalAmountByTax1");
                    OnValueChanged("ShowTotalAmountByTax1");
                }
            }
        }

        /// <summary>
        /// [8.0%対象] RepTotalAmountByTax2 を表示するかどうかを取得または設定します。
        /// </summary>
        public bool ShowTotalAmountByTax2
        {
            get { return _showTotalAmountByTax2; }
            set
            {
                // Starts true; independent of ShowTotalAmountByTax1.
                if (_showTotalAmountByTax2 != value)
                {
                    _showTotalAmountByTax2 = value;
                    OnPropertyChanged("ShowTotalAmountByTax2");
                    OnValueChanged("ShowTotalAmountByTax2");
                }
            }
        }

        /// <summary>
        /// [消費税等] RepConsumptionTax1 を表示するかどうかを取得または設定します。
        /// </summary>
        public bool ShowConsumptionTax1
        {
            get { return _showConsumptionTax1; }
            set
            {
                // Starts true; separate from ShowConsumptionTax and ShowDetailConsumptionTax.
                if (_showConsumptionTax1 != value)
                {
                    _showConsumptionTax1 = value;
                    OnPropertyChanged("ShowConsumptionTax1");
                    OnValueChanged("ShowConsumptionTax1");
                }
            }
        }

        /// <summary>
        /// [内消費税等] RepConsumptionTax2 を表示するかどうかを取得または設定します。
        /// </summary>
        public bool ShowConsumptionTax2
        {
            get { return _showConsumptionTax2; }
            set
            {
                // Last flag in the class; like the rest it starts true and only a real change
                // raises both events.
                if (_showConsumptionTax2 != value)
                {
                    _showConsumptionTax2 = value;
                    OnPropertyChanged("ShowConsumptionTax2");
                    OnValueChanged("ShowConsumptionTax2");
                }
            }
        }

        #endregion

        #region プロパティの変更を通知するイベント

        /// <summary>
        /// Keeps the handler list out of serialized data; without the attribute, serializing a
        /// Format would also pull every subscriber's target object into the output. After
        /// deserialization this field is null, so listeners must subscribe again.
        /// </summary>
        [NonSerialized]
        private PropertyChangedEventHandler _propertyChanged;

        /// <summary>
        /// プロパティの値が変更されたときに発生します。
        /// </summary>
        public event PropertyChangedEventHandler PropertyChanged
        {
            // The explicit accessors route subscriptions into the non-serialized field above;
            // adding the same handler twice makes it run twice per change.
            add
            {
                _propertyChanged += value;
            }
            // Removing a handler that was never added leaves the list unchanged; removing one that
            // was added twice drops only one occurrence.
            remove
            {
                _propertyChanged -= value;
            }
        }

        /// <summary>
        /// プロパティの値を変更するときに通知します。
        /// </summary>
        /// <param name="propertyName">変更するプロパティの名称</param>
        private void OnPropertyChanged(string propertyName)
        {
            // The null check covers the case of no subscribers, which includes every setter call
            // made from the constructor.
            if (_propertyChanged != null)
            {
                // The sender is this instance and the argument carries only the name, not the old
                // or new value; handlers read the new value from the property, which the setter
                // has already stored.
                _propertyChanged(this, new PropertyChangedEventArgs(propertyName));
            }
        }

        #endregion

        #region プロパティの値が変更されたことを通知するイベント

        /// <summary>
        /// Excluded from serialization for the same reason as the PropertyChanged field; a
        /// deserialized instance starts with no ValueChanged subscribers.
        /// </summary>
        [NonSerialized]
        private EventHandler<ValueChangedEventArgs> _valueChanged;

        /// <summary>
        /// プロパティの値が変更されたときに発生します。
        /// </summary>
        public event EventHandler<ValueChangedEventArgs> ValueChanged
        {
            // Combines the new handler into the non-serialized delegate; handlers run in the order
            // they were added.
            add
            {
                _valueChanged += value;
            }
            // Detaches one occurrence of the handler; the event keeps working with any handlers
            // still attached.
            remove
            {
                _valueChanged -= value;
            }
        }

        /// <summary>
        /// プロパティの値が変更されたことを通知します。
        /// </summary>
        /// <param name="propertyName">設定したプロパティの名称</param>
        private void OnValueChanged(string propertyName)
        {
            // With no subscriber nothing is created or raised, so constructing a Format never
            // produces ValueChanged notifications.
            if (_valueChanged != null)
            {
                // Runs after the matching PropertyChanged call in every setter, and the argument
                // is built from the property name alone.
                _valueChanged(this, new ValueChangedEventArgs(propertyName));
            }
        }

        #endregion
    }
}
