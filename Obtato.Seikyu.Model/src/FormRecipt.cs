/*
 * Models a receipt: on top of FormBase it stores the printed amount and the tax included in it,
 * both nullable so either can be left unset. Setters call OnPropertyChanged only when the value
 * actually changes. The Guid constructor sets up timestamps, a TileLayout, the seal and
 * optional-value collections and a Format, and the parameterless constructor passes it a new Guid.
 */
namespace Obtato.Seikyu.Model
{
    /// <summary>
    /// 領収書
    /// </summary>
    [global::System.Serializable]
    public class FormRecipt : Obtato.Seikyu.Model.FormBase, global::System.ComponentModel.INotifyPropertyChanged
    {
        /// <summary> 領収書金額 </summary>
        public decimal? RecieptPrice
        {
            get
            {
                return _RecieptPrice;
            }
            set
            {
                if (_RecieptPrice != value)
                {
                    _RecieptPrice = value;

                    OnPropertyChanged("RecieptPrice");
                }
            }
        }
        private decimal? _RecieptPrice;

        /// <summary>
        /// 印字金額内消費税
        /// </summary>
        public decimal? RecieptIncludedTax
        {
            get
            {
                return _RecieptIncludedTax;
            }
            set
            {
                if (_RecieptIncludedTax != value)
                {
                    _RecieptIncludedTax = value;

                    OnPropertyChanged("RecieptIncludedTax");
                }
            }
        }
        private decimal? _RecieptIncludedTax;

        /// <summary>
        /// 新しいFormReciptクラスのインスタンスを初期化します
        /// </summary>
        public FormRecipt()
            : this(System.Guid.NewGuid())
        {
        }
        /// <summary>
        /// 特定の既存オブジェクトから新しいFormReceiptクラスのインスタンスを初期化します
        /// </summary>
        /// <param name="id"></param>
        public FormRecipt(global::System.Guid id)
        {
            ID = id;
            DateCreated = global::System.DateTime.Now;
            DateUpdated = global::System.DateTime.Now;
            // Receipts use a TileLayout, whose parameterless constructor gives the layout its own
            // new Guid and an empty Controls list.
            Layout = new Obtato.Seikyu.Model.TileLayout();
            SealList = new global::System.Collections.ObjectModel.ObservableCollection<global::System.Collections.ObjectModel.ObservableCollection<Obtato.Seikyu.Model.SalesPersonSeal>>();
            OptionalDates = new global::System.Collections.ObjectModel.ObservableCollection<global::System.Nullable<global::System.DateTime>>();
            OptionalNumbers = new global::System.Collections.ObjectModel.ObservableCollection<decimal?>();
            OptionalStrings = new global::System.Collections.ObjectModel.ObservableCollection<string>();
            Format = new Format();
            // This has to follow the Format assignment above because it writes to the object just
            // created, so every receipt starts with PrintSameItem enabled.
            Format.PrintSameItem = true;
        }
    }
}
