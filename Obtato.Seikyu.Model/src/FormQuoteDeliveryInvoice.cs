/*
 * Models a combined quote, delivery note and invoice by extending FormBillingBase with tax and
 * rounding settings, a tax base date and an observable list of FormItem rows. Every setter stores
 * the value and calls OnPropertyChanged with the property's name only when the value changes. The
 * Guid constructor fills in the collections, layout and format, so a fresh instance has no null
 * collections, and the parameterless constructor delegates to it with a newly generated Guid. Copy
 * produces a shallow clone through MemberwiseClone.
 */
namespace Obtato.Seikyu.Model
{
    /// <summary>
    /// 見積納品請求書（納品書機能に対応）
    /// </summary>
    [global::System.Serializable]
    public class FormQuoteDeliveryInvoice : Obtato.Seikyu.Model.FormBillingBase, global::System.ComponentModel.INotifyPropertyChanged
    {
        /// <summary> 消費税計算 </summary>
        public TaxCounting TaxCounting
        {
            get
            {
                return _TaxCounting;
            }
            set
            {
                if (_TaxCounting != value)
                {
                    _TaxCounting = value;

                    OnPropertyChanged("TaxCounting");
                }
            }
        }
        private TaxCounting _TaxCounting;

        /// <summary> 端数処理 </summary>
        public global::System.Nullable<Obtato.Seikyu.Model.FractionHandling> Rounding
        {
            get
            {
                return _Rounding;
            }
            set
            {
                // Rounding is nullable, so null is a state distinct from any FractionHandling
                // value, and setting null over null raises nothing.
                if (_Rounding != value)
                {
                    _Rounding = value;

                    OnPropertyChanged("Rounding");
                }
            }
        }
        private global::System.Nullable<Obtato.Seikyu.Model.FractionHandling> _Rounding;

        /// <summary> 源泉税の計算設定 </summary>
        public GensenZeigakuType GensenZeigakuType
        {
            get
            {
                return _GensenZeigakuType;
            }
            set
            {
                if (_GensenZeigakuType != value)
                {
                    _GensenZeigakuType = value;

                    OnPropertyChanged("GensenZeigakuType");
                }
            }
        }
        private GensenZeigakuType _GensenZeigakuType;

        /// <summary> 付加税区分を税込区分からコピーしたかどうかのフラグ </summary>
        public bool FukkoZeiSetting
        {
            get
            {
                return _FukkoZeiSetting;
            }
            set
            {
                if (_FukkoZeiSetting != value)
                {
                    _FukkoZeiSetting = value;

                    OnPropertyChanged("FukkoZeiSetting");
                }
            }
        }
        private bool _FukkoZeiSetting;

        /// <summary> 消費税率の基準日 </summary>
        public global::System.Nullable<System.DateTime> TaxBaseDate
        {
            get
            {
                return _TaxBaseDate;
            }
            set
            {
                if (_TaxBaseDate != value)
                {
                    _TaxBaseDate = value;

                    OnPropertyChanged("TaxBaseDate");
                }
            }
        }
        private global::System.Nullable<System.DateTime> _TaxBaseDate;

        /// <summary> 入力欄 </summary>
        public global::System.Collections.ObjectModel.ObservableCollection<Obtato.Seikyu.Model.FormItem> Items
        {
            get
            {
                return _Items;
            }
            set
            {
                // Only replacing the whole collection raises Items here; adding or removing rows
                // is reported by the ObservableCollection's own CollectionChanged event instead.
                if (_Items != value)
                {
                    _Items = value;

                    OnPropertyChanged("Items");
                }
            }
        }
        private global::System.Collections.ObjectModel.ObservableCollection<Obtato.Seikyu.Model.FormItem> _Items;

        public override Obtato.Seikyu.Model.FormBase Copy()
        {
            // MemberwiseClone returns an object of the same runtime type, so the cast never yields
            // null. Reference members such as Items are shared, so adding a row to the copy's
            // Items also adds it to the original's.
            return MemberwiseClone() as FormBase;
        }

        /// <summary>
        /// 新しいFormクラスのインスタンスを初期化します
        /// </summary>
        public FormQuoteDeliveryInvoice()
            : this(System.Guid.NewGuid())
        {
        }
        /// <summary>
        /// 特定の既存オブジェクトから新しいFormクラスのインスタンスを初期化します
        /// </summary>
        /// <param name="id"></param>
        public FormQuoteDeliveryInvoice(global::System.Guid id)
        {
            ID = id;
            Items = new global::System.Collections.ObjectModel.ObservableCollection<Obtato.Seikyu.Model.FormItem>();
            SealList = new global::System.Collections.ObjectModel.ObservableCollection<global::System.Collections.ObjectModel.ObservableCollection<Obtato.Seikyu.Model.SalesPersonSeal>>();
            // DateTime.Now is read twice, so DateCreated and DateUpdated may differ by a few
            // ticks.
            DateCreated = global::System.DateTime.Now;
            DateUpdated = global::System.DateTime.Now;
            // Each instance built here gets its own SectionLayout, collections and Format, so two
            // constructed instances never share these objects.
            Layout = new Obtato.Seikyu.Model.SectionLayout();
            OptionalDates = new global::System.Collections.ObjectModel.ObservableCollection<global::System.Nullable<global::System.DateTime>>();
            OptionalNumbers = new global::System.Collections.ObjectModel.ObservableCollection<decimal?>();
            OptionalStrings = new global::System.Collections.ObjectModel.ObservableCollection<string>();
            Paid = false;
            Format = new Format();
        }
    }
}
