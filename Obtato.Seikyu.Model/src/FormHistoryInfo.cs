/*
 * Records one history entry for a form: the form it refers to, its date, type, number, customer
 * name, total, update time and layout, as a serializable, bindable record. Every setter follows
 * one pattern: compare with the stored value, store only if different, then raise PropertyChanged
 * with the property's name. Nothing here checks that FormID or LayoutID point at existing records
 * or keeps the entry in step with them; callers copy the values in.
 */
using System;
using System.ComponentModel;

namespace Obtato.Seikyu.Model
{
    /// <summary>
    /// 帳票履歴クラス
    /// </summary>
    [Serializable]
    public class FormHistoryInfo : INotifyPropertyChanged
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
                // A fresh entry has Guid.Empty here until it is set, so an unset ID cannot be told
                // apart from one explicitly set to Guid.Empty.
                if (_ID != value)
                {
                    _ID = value;
                    OnPropertyChanged("ID");
                }
            }
        }

        /// <summary>
        /// 帳票ID
        /// </summary>
        private Guid _FormID;
        /// <summary>
        /// 帳票ID
        /// </summary>
        public Guid FormID
        {
            get { return _FormID; }
            set
            {
                // FormID is stored apart from ID, and assigning the same Guid to both is accepted,
                // with each raising its own notification.
                if (_FormID != value)
                {
                    _FormID = value;
                    OnPropertyChanged("FormID");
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
                // The lifted != on DateTime? treats null against null as equal and null against a
                // date as different, so clearing a set date notifies but clearing an empty one
                // does not. DateTime equality compares ticks only, so a value with the same ticks
                // but a different Kind counts as no change, and the stored Kind is kept.
                if (_FormDate != value)
                {
                    _FormDate = value;
                    OnPropertyChanged("FormDate");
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
                if (_FormType != value)
                {
                    _FormType = value;
                    OnPropertyChanged("FormType");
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
                // Null means no number, and moving from null to 0 counts as a change and notifies.
                if (_FormNo != value)
                {
                    _FormNo = value;
                    OnPropertyChanged("FormNo");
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
                if (_CustomerName != value)
                {
                    _CustomerName = value;
                    OnPropertyChanged("CustomerName");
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
                // Decimal equality ignores scale, so setting 100.00 over a stored 100.0 is no
                // change: nothing is stored or raised, and the old scale stays for later
                // formatting.
                if (_Total != value)
                {
                    _Total = value;
                    OnPropertyChanged("Total");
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
                // DateUpdated is not nullable, so before it is set it holds DateTime.MinValue, and
                // changing other properties does not refresh it.
                if (_DateUpdated != value)
                {
                    _DateUpdated = value;
                    OnPropertyChanged("DateUpdated");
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
        /// The listener list is left out of serialization, so a restored entry has no subscribers.
        /// </summary>
        [field: NonSerialized]
        private PropertyChangedEventHandler _propertyChanged;
        /// <summary>
        /// プロパティ変更
        /// </summary>
        public event PropertyChangedEventHandler PropertyChanged
        {
            add { _propertyChanged += value; }
            remove { _propertyChanged -= value; }
        }

        /// <summary>
        /// プロパティ変更通知
        /// </summary>
        /// <param name="propertyName"></param>
        protected void OnPropertyChanged(string propertyName)
        {
            // With no listeners the field is null and the event is not raised.
            if (_propertyChanged != null)
            {
                _propertyChanged(this, new PropertyChangedEventArgs(propertyName));
            }
        }
    }
}
