/*
 * Holds one detail line of a quote or invoice, adding a tax counting mode, a date and a number to
 * the fields inherited from FormItemBase. Each setter compares the new value with the stored one
 * and calls OnPropertyChanged with the property name only when they differ, so reassigning the
 * same value raises no notification.
 */
namespace Obtato.Seikyu.Model
{
    /// <summary>
    /// 見積書及び請求書の明細情報
    /// </summary>
    [global::System.Serializable]
    public class FormDetailedItem : Obtato.Seikyu.Model.FormItemBase, global::System.ComponentModel.INotifyPropertyChanged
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

        /// <summary> 日付 </summary>
        public global::System.Nullable<System.DateTime> FormDate
        {
            get
            {
                return _FormDate;
            }
            set
            {
                // Nullable comparison is lifted: null to null counts as equal, and null to a date
                // counts as different.
                if (_FormDate != value)
                {
                    _FormDate = value;

                    OnPropertyChanged("FormDate");
                }
            }
        }
        private global::System.Nullable<System.DateTime> _FormDate;

        /// <summary> 号数 </summary>
        public global::System.Nullable<int> FormNo
        {
            get
            {
                return _FormNo;
            }
            set
            {
                if (_FormNo != value)
                {
                    _FormNo = value;

                    OnPropertyChanged("FormNo");
                }
            }
        }
        private global::System.Nullable<int> _FormNo;

        /// <summary>
        /// 明細情報のインスタンスを初期化します。
        /// </summary>
        public FormDetailedItem()
        {
        }
    }
}
