/*
 * Holds one customer's record as a serializable, bindable object. Every property setter compares
 * the new value with the stored one and raises PropertyChanged with the property's name only when
 * they differ, so setting a property to its current value notifies no one. The record also carries
 * usage data (score, count and dates) for IFrecency. The change event lives in a non-serialized
 * delegate field, so serialized data carries no subscribers.
 */
using System;
using System.Collections.ObjectModel;
using System.ComponentModel;

namespace Obtato.Seikyu.Model
{
    /// <summary>
    /// 得意先情報 (stored whole in the Customer storage; CustomerInfo holds its summary row)
    /// </summary>
    [Serializable]
    public class Customer : IFrecency, INotifyPropertyChanged
    {
        /// <summary>
        /// Set by the constructor: the parameterless one passes a new Guid, so each new Customer
        /// gets its own ID unless one is given.
        /// </summary>
        private Guid _ID;
        /// <summary> ID </summary>
        public Guid ID
        {
            get { return _ID; }
            set
            {
                // Guid inequality compares values, so assigning an equal Guid raises nothing.
                if (_ID != value)
                {
                    _ID = value;
                    OnPropertyChanged("ID");
                }
            }
        }

        private int _FrecencyScore;
        /// <summary> 利用頻度スコア </summary>
        public int FrecencyScore
        {
            get { return _FrecencyScore; }
            set
            {
                // Stored as given; nothing in this class derives the score from UsedCount or
                // UsedDates.
                if (_FrecencyScore != value)
                {
                    _FrecencyScore = value;
                    OnPropertyChanged("FrecencyScore");
                }
            }
        }

        /// <summary>
        /// Kept separately from UsedDates.Count; nothing here keeps the two equal.
        /// </summary>
        private int _UsedCount;
        /// <summary> 利用回数 </summary>
        public int UsedCount
        {
            get { return _UsedCount; }
            set
            {
                if (_UsedCount != value)
                {
                    _UsedCount = value;
                    OnPropertyChanged("UsedCount");
                }
            }
        }

        private ObservableCollection<DateTime> _UsedDates;
        /// <summary> 利用日 </summary>
        public ObservableCollection<DateTime> UsedDates
        {
            get { return _UsedDates; }
            set
            {
                // This compares references, so replacing the collection raises a change. Adding or
                // removing dates inside it does not; those changes show only through the
                // collection's own CollectionChanged.
                if (_UsedDates != value)
                {
                    _UsedDates = value;
                    OnPropertyChanged("UsedDates");
                }
            }
        }

        /// <summary>
        /// String fields start empty rather than null, so a new customer binds as blank text. A
        /// setter can still store null, which counts as a change from empty.
        /// </summary>
        private string _CustomerCode = string.Empty;
        /// <summary> 得意先コード </summary>
        public string CustomerCode
        {
            get { return _CustomerCode; }
            set
            {
                // String inequality is an ordinal value compare, so the same text raises nothing,
                // while a change only in case still raises a change.
                if (_CustomerCode != value)
                {
                    _CustomerCode = value;
                    OnPropertyChanged("CustomerCode");
                }
            }
        }

        private string _CustomerName = string.Empty;
        /// <summary> 得意先名 </summary>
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

        private string _CustomerKana = string.Empty;
        /// <summary> 得意先名フリガナ </summary>
        public string CustomerKana
        {
            get { return _CustomerKana; }
            set
            {
                if (_CustomerKana != value)
                {
                    _CustomerKana = value;
                    OnPropertyChanged("CustomerKana");
                }
            }
        }

        /// <summary>
        /// Kept as free text; no format is checked here.
        /// </summary>
        private string _Zip = string.Empty;
        /// <summary> 郵便番号 </summary>
        public string Zip
        {
            get { return _Zip; }
            set
            {
                if (_Zip != value)
                {
                    _Zip = value;
                    OnPropertyChanged("Zip");
                }
            }
        }

        private string _Address1 = string.Empty;
        /// <summary> 住所1 </summary>
        public string Address1
        {
            get { return _Address1; }
            set
            {
                if (_Address1 != value)
                {
                    _Address1 = value;
                    OnPropertyChanged("Address1");
                }
            }
        }

        private string _Address2 = string.Empty;
        /// <summary> 住所2 </summary>
        public string Address2
        {
            get { return _Address2; }
            set
            {
                if (_Address2 != value)
                {
                    _Address2 = value;
                    OnPropertyChanged("Address2");
                }
            }
        }

        private string _Tel = string.Empty;
        /// <summary> 電話番号 </summary>
        public string Tel
        {
            get { return _Tel; }
            set
            {
                if (_Tel != value)
                {
                    _Tel = value;
                    OnPropertyChanged("Tel");
                }
            }
        }

        /// <summary>
        /// Like every string property here, a null value is accepted and stored.
        /// </summary>
        private string _Fax = string.Empty;
        /// <summary> FAX番号 </summary>
        public string Fax
        {
            get { return _Fax; }
            set
            {
                if (_Fax != value)
                {
                    _Fax = value;
                    OnPropertyChanged("Fax");
                }
            }
        }

        private string _Department = string.Empty;
        /// <summary> 部署名 </summary>
        public string Department
        {
            get { return _Department; }
            set
            {
                if (_Department != value)
                {
                    _Department = value;
                    OnPropertyChanged("Department");
                }
            }
        }

        private string _Position = string.Empty;
        /// <summary> 役職 </summary>
        public string Position
        {
            get { return _Position; }
            set
            {
                if (_Position != value)
                {
                    _Position = value;
                    OnPropertyChanged("Position");
                }
            }
        }

        private string _ContactPerson = string.Empty;
        /// <summary> 担当者名 </summary>
        public string ContactPerson
        {
            get { return _ContactPerson; }
            set
            {
                if (_ContactPerson != value)
                {
                    _ContactPerson = value;
                    OnPropertyChanged("ContactPerson");
                }
            }
        }

        private string _Title = string.Empty;
        /// <summary> 敬称 </summary>
        public string Title
        {
            get { return _Title; }
            set
            {
                if (_Title != value)
                {
                    _Title = value;
                    OnPropertyChanged("Title");
                }
            }
        }

        /// <summary>
        /// The memo may hold any text; nothing here limits its length.
        /// </summary>
        private string _Memo = string.Empty;
        /// <summary> メモ </summary>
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
        /// Set to local time at construction; no other setter in this class updates it when other
        /// properties change.
        /// </summary>
        private DateTime _DateUpdated;
        /// <summary> 更新日付 </summary>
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
        /// コンストラクタ
        /// </summary>
        public Customer()
            : this(Guid.NewGuid())
        {
        }

        /// <summary>
        /// コンストラクタ
        /// </summary>
        /// <param name="id">GUID</param>
        public Customer(Guid id)
        {
            // Both assignments go through the properties, so they run the change check, though no
            // handler can be attached yet.
            this.ID = id;
            this.DateUpdated = DateTime.Now;
            // Starts empty rather than null, so dates can be added to a new customer right away.
            UsedDates = new ObservableCollection<DateTime>();
        }

        /// <summary>
        /// Kept out of serialization, so subscribers such as views are not written along with the
        /// data and need not be serializable themselves.
        /// </summary>
        [NonSerialized]
        private PropertyChangedEventHandler _propertyChanged;
        public event PropertyChangedEventHandler PropertyChanged
        {
            add { _propertyChanged += value; }
            remove { _propertyChanged -= value; }
        }

        protected void OnPropertyChanged(string propertyName)
        {
            // The null-conditional call reads the delegate once, so a handler removed by another
            // thread between the check and the call cannot cause a null dereference here.
            _propertyChanged?.Invoke(this, new PropertyChangedEventArgs(propertyName));
        }
    }
}
