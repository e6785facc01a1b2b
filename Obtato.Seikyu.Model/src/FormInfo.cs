/*
 * Carries the full state of one form as a serializable, bindable record: identity, date and
 * number, type and layout, customer and product text, printed and paid status, creation and update
 * times, several amounts and ReductionUseFlag. Each setter stores a value only when it differs,
 * then raises PropertyChanged with the property's name. The amounts are independent fields:
 * setting TotalWithoutTax or ConsumptionTax does not recompute Total or any other field, so
 * whoever fills the record must keep them consistent.
 */
using System;
using Obtato.Seikyu.Model;
using System.ComponentModel;

namespace Obtato.Seikyu.Model
{
    /// <summary>
    /// 帳票情報クラス
    /// </summary>
    [Serializable]
    public class FormInfo : INotifyPropertyChanged
    {
        /// <summary>
        /// ID
        /// </summary>
        private Guid _ID;
        /// <summary>
        /// ID
        /// </summary>
        public Guid ID
        {
            get { return _ID; }
            set
            {
                // An unset ID is Guid.Empty, so setting Guid.Empty on a new record raises nothing
                // because it equals the default.
                if (_ID != value)
                {
                    _ID = value;
                    OnPropertyChanged("ID");
                }
            }
        }

        /// <summary>
        /// 帳票日付
        /// </summary>
        private DateTime? _FormDate;
        /// <summary>
        /// 帳票日付
        /// </summary>
        public DateTime? FormDate
        {
            get { return _FormDate; }
            set
            {
                // Null against null compares equal under the lifted operator, so clearing an empty
                // date is silent, while clearing a set date stores null and notifies.
                if (_FormDate != value)
                {
                    _FormDate = value;
                    OnPropertyChanged("FormDate");
                }
            }
        }

        /// <summary>
        /// 帳票番号
        /// </summary>
        private int? _FormNo;
        /// <summary>
        /// 帳票番号
        /// </summary>
        public int? FormNo
        {
            get { return _FormNo; }
            set
            {
                // FormNo is nullable, so null and 0 are different values, and going from null to 0
                // notifies.
                if (_FormNo != value)
                {
                    _FormNo = value;
                    OnPropertyChanged("FormNo");
                }
            }
        }

        /// <summary>
        /// 帳票種類
        /// </summary>
        private FormType _FormType;
        /// <summary>
        /// 帳票種類
        /// </summary>
        public FormType FormType
        {
            get { return _FormType; }
            set
            {
                // FormType is an enum compared by its underlying value; a new record starts at the
                // enum's zero value, so assigning that value first raises nothing.
                if (_FormType != value)
                {
                    _FormType = value;
                    OnPropertyChanged("FormType");
                }
            }
        }

        /// <summary>
        /// 帳票レイアウト名
        /// </summary>
        private string _LayoutName = string.Empty;
        /// <summary>
        /// 帳票レイアウト名
        /// </summary>
        public string LayoutName
        {
            get { return _LayoutName; }
            set
            {
                // LayoutName and LayoutID are separate fields; changing one does not update or
                // check the other.
                if (_LayoutName != value)
                {
                    _LayoutName = value;
                    OnPropertyChanged("LayoutName");
                }
            }
        }

        /// <summary>
        /// 顧客名
        /// </summary>
        private string _CustomerName = string.Empty;
        /// <summary>
        /// 顧客名
        /// </summary>
        public string CustomerName
        {
            get { return _CustomerName; }
            set
            {
                // The comparison is ordinal, so a change of case only, for example from "abc" to
                // "ABC", counts as a change and notifies.
                if (_CustomerName != value)
                {
                    _CustomerName = value;
                    OnPropertyChanged("CustomerName");
                }
            }
        }

        /// <summary>
        /// 品目名
        /// </summary>
        private string _ProductName = string.Empty;
        /// <summary>
        /// 品目名
        /// </summary>
        public string ProductName
        {
            get { return _ProductName; }
            set
            {
                // ProductName is free text; nothing here ties it to a product record.
                if (_ProductName != value)
                {
                    _ProductName = value;
                    OnPropertyChanged("ProductName");
                }
            }
        }

        /// <summary>
        /// メモ
        /// </summary>
        private string _Memo = string.Empty;
        /// <summary>
        /// メモ
        /// </summary>
        public string Memo
        {
            get { return _Memo; }
            set
            {
                if (_Memo != value)
                {
                    _Memo = value;
                    OnPropertyChanged("Memo");
                }
            }
        }

        /// <summary>
        /// 印刷済みフラグ
        /// </summary>
        private bool _Printed;
        /// <summary>
        /// 印刷済みフラグ
        /// </summary>
        public bool Printed
        {
            get { return _Printed; }
            set
            {
                // Printed starts false, so setting false on a new record is not a change.
                if (_Printed != value)
                {
                    _Printed = value;
                    OnPropertyChanged("Printed");
                }
            }
        }

        /// <summary>
        /// 入金済フラグ
        /// </summary>
        private bool? _Paid;
        /// <summary>
        /// 入金済フラグ
        /// </summary>
        public bool? Paid
        {
            get { return _Paid; }
            set
            {
                // Paid has three states, and null, true and false are all distinct, so moving from
                // null to false notifies.
                if (_Paid != value)
                {
                    _Paid = value;
                    OnPropertyChanged("Paid");
                }
            }
        }

        /// <summary>
        /// 作成日
        /// </summary>
        private DateTime _DateCreated;
        /// <summary>
        /// 作成日
        /// </summary>
        public DateTime DateCreated
        {
            get { return _DateCreated; }
            set
            {
                // DateCreated and DateUpdated start at DateTime.MinValue and are set only by
                // callers; this class never stamps them itself.
                if (_DateCreated != value)
                {
                    _DateCreated = value;
                    OnPropertyChanged("DateCreated");
                }
            }
        }

        /// <summary>
        /// 更新日
        /// </summary>
        private DateTime _DateUpdated;
        /// <summary>
        /// 更新日
        /// </summary>
        public DateTime DateUpdated
        {
            get { return _DateUpdated; }
            set
            {
                if (_DateUpdated != value)
                {
                    _DateUpdated = value;
                    OnPropertyChanged("DateUpdated");
                }
            }
        }

        /// <summary>
        /// 顧客担当者名
        /// </summary>
        private string _CustomerContactPerson = string.Empty;
        /// <summary>
        /// 顧客担当者名
        /// </summary>
        public string CustomerContactPerson
        {
            get { return _CustomerContactPerson; }
            set
            {
                // As with the other strings, null replacing the initial empty string is a real
                // change and is stored as null.
                if (_CustomerContactPerson != value)
                {
                    _CustomerContactPerson = value;
                    OnPropertyChanged("CustomerContactPerson");
                }
            }
        }

        /// <summary>
        /// 合計金額
        /// </summary>
        private decimal? _Total;
        /// <summary>
        /// 合計金額
        /// </summary>
        public decimal? Total
        {
            get { return _Total; }
            set
            {
                // Decimal equality ignores trailing zeros, so 1000.0 and 1000.00 are equal, and
                // the setter then keeps the old value with its old scale and raises nothing.
                if (_Total != value)
                {
                    _Total = value;
                    OnPropertyChanged("Total");
                }
            }
        }

        /// <summary>
        /// 税抜き合計金額
        /// </summary>
        private decimal? _TotalWithoutTax;
        /// <summary>
        /// 税抜き合計金額
        /// </summary>
        public decimal? TotalWithoutTax
        {
            get { return _TotalWithoutTax; }
            set
            {
                if (_TotalWithoutTax != value)
                {
                    // Null here is distinct from 0, so clearing the amount notifies even when it
                    // was zero.
                    _TotalWithoutTax = value;
                    OnPropertyChanged("TotalWithoutTax");
                }
            }
        }

        /// <summary>
        /// 消費税
        /// </summary>
        private decimal? _ConsumptionTax;
        /// <summary>
        /// 消費税
        /// </summary>
        public decimal? ConsumptionTax
        {
            get { return _ConsumptionTax; }
            set
            {
                // ConsumptionTax is not checked against Total minus TotalWithoutTax; for example,
                // Total 1100, TotalWithoutTax 1000 and ConsumptionTax 50 are all accepted as set.
                if (_ConsumptionTax != value)
                {
                    _ConsumptionTax = value;
                    OnPropertyChanged("ConsumptionTax");
                }
            }
        }

        /// <summary>
        /// 源泉税額
        /// </summary>
        private decimal? _GensenZeigaku;
        /// <summary>
        /// 源泉税額
        /// </summary>
        public decimal? GensenZeigaku
        {
            get { return _GensenZeigaku; }
            set
            {
                // GensenZeigaku has no sign or range check, so negative amounts are stored as
                // given.
                if (_GensenZeigaku != value)
                {
                    _GensenZeigaku = value;
                    OnPropertyChanged("GensenZeigaku");
                }
            }
        }

        /// <summary>
        /// レシート用金額
        /// </summary>
        private decimal? _RecieptPrice;
        /// <summary>
        /// レシート用金額
        /// </summary>
        public decimal? RecieptPrice
        {
            get { return _RecieptPrice; }
            set
            {
                // RecieptPrice and RecieptIncludedTax are kept apart from Total and ConsumptionTax
                // and are not derived from them.
                if (_RecieptPrice != value)
                {
                    _RecieptPrice = value;
                    OnPropertyChanged("RecieptPrice");
                }
            }
        }

        /// <summary>
        /// レシート用内税額
        /// </summary>
        private decimal? _RecieptIncludedTax;
        /// <summary>
        /// レシート用内税額
        /// </summary>
        public decimal? RecieptIncludedTax
        {
            get { return _RecieptIncludedTax; }
            set
            {
                if (_RecieptIncludedTax != value)
                {
                    _RecieptIncludedTax = value;
                    OnPropertyChanged("RecieptIncludedTax");
                }
            }
        }

        /// <summary>
        /// レイアウトID
        /// </summary>
        private Guid _LayoutID;
        /// <summary>
        /// レイアウトID
        /// </summary>
        public Guid LayoutID
        {
            get { return _LayoutID; }
            set
            {
                if (_LayoutID != value)
                {
                    _LayoutID = value;
                    OnPropertyChanged("LayoutID");
                }
            }
        }

        /// <summary>
        /// 軽減税率を使用しているかどうか
        /// </summary>
        private bool _ReductionUseFlag;
        /// <summary>
        /// 軽減税率を使用しているかどうか
        /// </summary>
        public bool ReductionUseFlag
        {
            get { return _ReductionUseFlag; }
            set
            {
                // The flag only stores the choice; no amount in this class is recalculated when it
                // changes.
                if (_ReductionUseFlag != value)
                {
                    _ReductionUseFlag = value;
                    OnPropertyChanged("ReductionUseFlag");
                }
            }
        }


        /// <summary>
        /// Left out of serialization, so a restored record has no listeners until they subscribe
        /// again.
        /// </summary>
        [field: NonSerialized]
        private PropertyChangedEventHandler _propertyChanged;
        /// <summary>
        /// プロパティ変更
        /// </summary>
        public event PropertyChangedEventHandler PropertyChanged
        {
            // Handlers are combined into the non-serialized field, so subscribing the same handler
            // twice makes it run twice per change, and each removal takes off one copy.
            add { _propertyChanged += value; }
            remove { _propertyChanged -= value; }
        }

        /// <summary>
        /// プロパティ変更通知
        /// </summary>
        /// <param name="propertyName"></param>
        protected void OnPropertyChanged(string propertyName)
        {
            // The field is null when nobody has subscribed, which makes raising a no-op.
            if (_propertyChanged != null)
            {
                _propertyChanged(this, new PropertyChangedEventArgs(propertyName));
            }
        }
    }
}
