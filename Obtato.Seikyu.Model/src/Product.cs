/*
 * Holds one product: code, name, reading, unit, unit prices with and without tax, a tax-type
 * identifier, a memo and creation and update stamps. It also carries frecency figures (rating, a
 * user-defined flag, score, use count and use dates) for an IFrecencyWithRating consumer. Every
 * setter stores only changed values and raises PropertyChanged with the property name. A new
 * instance gets a fresh or given ID, the current local time for both stamps, and an empty date
 * list. Changing other properties later does not touch DateUpdated; callers must set it
 * themselves.
 */
using System;
using System.ComponentModel;
using Obtato.Seikyu.Model.Helpers;
using System.Collections.ObjectModel;

namespace Obtato.Seikyu.Model
{
    /// <summary>
    /// 商品情報を表すクラス
    /// </summary>
    [Serializable]
    public class Product : IFrecencyWithRating
    {
        #region Frecency 管理用プロパティ

        /// <summary>
        /// Starts at 0 and is only stored. This class places no range on it.
        /// </summary>
        private int _Rating = 0;
        public int Rating
        {
            get
            {
                return _Rating;
            }
            set
            {
                if (_Rating != value)
                {
                    _Rating = value;
                    OnPropertyChanged("Rating");
                }
            }
        }

        /// <summary>
        /// False by default, and nothing in this class sets it.
        /// </summary>
        private bool _UserDefined = false;
        public bool UserDefined
        {
            get
            {
                return _UserDefined;
            }
            set
            {
                if (_UserDefined != value)
                {
                    _UserDefined = value;
                    OnPropertyChanged("UserDefined");
                }
            }
        }

        private int _FrecencyScore = 0;
        public int FrecencyScore
        {
            get
            {
                return _FrecencyScore;
            }
            set
            {
                if (_FrecencyScore != value)
                {
                    _FrecencyScore = value;
                    OnPropertyChanged("FrecencyScore");
                }
            }
        }

        private int _UsedCount = 0;
        public int UsedCount
        {
            get
            {
                return _UsedCount;
            }
            set
            {
                if (_UsedCount != value)
                {
                    _UsedCount = value;
                    // As in the other frecency models, the new count is passed through
                    // IFrecencyHelper.TameUsedCount and written back through this setter. The
                    // inner call stops once the helper returns the value already stored, and each
                    // call that changed the value raises "UsedCount".
                    PostUsedCountSet();
                    OnPropertyChanged("UsedCount");
                }
            }
        }

        /// <summary>
        /// Has no initializer; the constructor is what gives it an empty collection.
        /// </summary>
        private ObservableCollection<DateTime> _UsedDates;
        public ObservableCollection<DateTime> UsedDates
        {
            get
            {
                return _UsedDates;
            }
            set
            {
                if (_UsedDates != value)
                {
                    _UsedDates = value;
                    OnPropertyChanged("UsedDates");
                }
            }
        }

        /// <summary>
        /// Called only from the UsedCount setter, after the new count has been stored.
        /// </summary>
        private void PostUsedCountSet()
        {
            UsedCount = IFrecencyHelper.TameUsedCount(this);
        }

        #endregion

        /// <summary>
        /// 品名コード
        /// </summary>
        private Guid _ID;
        /// <summary>
        /// Assigned by the constructor. The parameterless constructor supplies Guid.NewGuid(), so
        /// each default-built product gets its own ID.
        /// </summary>
        public Guid ID
        {
            get
            {
                return _ID;
            }
            set
            {
                if (_ID != value)
                {
                    _ID = value;
                    OnPropertyChanged("ID");
                }
            }
        }

        /// <summary>
        /// 品番
        /// </summary>
        private string _ProductCode = string.Empty;
        public string ProductCode
        {
            get
            {
                return _ProductCode;
            }
            set
            {
                if (_ProductCode != value)
                {
                    _ProductCode = value;
                    OnPropertyChanged("ProductCode");
                }
            }
        }

        /// <summary>
        /// 品名
        /// </summary>
        private string _ProductName = string.Empty;
        public string ProductName
        {
            get
            {
                return _ProductName;
            }
            set
            {
                if (_ProductName != value)
                {
                    _ProductName = value;
                    OnPropertyChanged("ProductName");
                }
            }
        }

        /// <summary>
        /// 品名（フリガナ）
        /// </summary>
        private string _ProductKana = string.Empty;
        public string ProductKana
        {
            get
            {
                return _ProductKana;
            }
            set
            {
                if (_ProductKana != value)
                {
                    _ProductKana = value;
                    OnPropertyChanged("ProductKana");
                }
            }
        }

        /// <summary>
        /// 単位
        /// </summary>
        private string _Unit = string.Empty;
        public string Unit
        {
            get
            {
                return _Unit;
            }
            set
            {
                if (_Unit != value)
                {
                    _Unit = value;
                    OnPropertyChanged("Unit");
                }
            }
        }


        /// <summary>
        /// 取引金額（税込）
        /// </summary>
        private decimal? _EachWithTax;
        /// <summary>
        /// Nullable, so "no price" differs from zero. Going from null to 0 raises the event, while
        /// null to null does not.
        /// </summary>
        public decimal? EachWithTax
        {
            get
            {
                return _EachWithTax;
            }
            set
            {
                if (_EachWithTax != value)
                {
                    _EachWithTax = value;
                    OnPropertyChanged("EachWithTax");
                }
            }
        }

        /// <summary>
        /// 取引金額（非課税）
        /// </summary>
        private decimal? _EachWithoutTax;
        /// <summary>
        /// Independent of EachWithTax. Neither price is computed from the other or from TaxTypeID.
        /// </summary>
        public decimal? EachWithoutTax
        {
            get
            {
                return _EachWithoutTax;
            }
            set
            {
                if (_EachWithoutTax != value)
                {
                    _EachWithoutTax = value;
                    OnPropertyChanged("EachWithoutTax");
                }
            }
        }

        /// <summary>
        /// 消費税コード
        /// </summary>
        private Guid _TaxTypeID;
        /// <summary>
        /// Only stored as an identifier; this class does not look it up.
        /// </summary>
        public Guid TaxTypeID
        {
            get
            {
                return _TaxTypeID;
            }
            set
            {
                if (_TaxTypeID != value)
                {
                    _TaxTypeID = value;
                    OnPropertyChanged("TaxTypeID");
                }
            }
        }



        private string _Memo = string.Empty;

        /// <summary>
        /// 備考
        /// </summary>
        public string Memo
        {
            get
            {
                return _Memo;
            }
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
        /// 更新日付
        /// </summary>
        private DateTime _DateUpdated;
        /// <summary>
        /// Set once by the constructor and otherwise only by callers. Property changes here do not
        /// refresh it.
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
        /// 作成日付
        /// </summary>
        private DateTime _DateCreated;
        public DateTime DateCreated
        {
            get { return _DateCreated; }
            set
            {
                if (_DateCreated != value)
                {
                    _DateCreated = value;
                    OnPropertyChanged("DateCreated");
                }
            }
        }

        /// <summary>
        /// コンストラクタ
        /// </summary>
        public Product()
            : this(System.Guid.NewGuid())
        {
        }

        /// <summary>
        /// コンストラクタ
        /// </summary>
        /// <param name="id">GUID</param>
        public Product(Guid id)
        {
            // The ID goes through its setter, but no handler is attached yet, so no event is
            // raised.
            this.ID = id;
            // DateTime.Now is read twice, so the two stamps are in local time and can differ by a
            // few ticks.
            this.DateUpdated = DateTime.Now;
            this.DateCreated = DateTime.Now;

            // Without this line UsedDates would stay null, since its field has no initializer.
            UsedDates = new ObservableCollection<DateTime>();
        }


        /// <summary>
        /// Not serialized, so a deserialized product has no listeners until they subscribe again.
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
            if (_propertyChanged != null)
            {
                _propertyChanged(this, new PropertyChangedEventArgs(propertyName));
            }
        }
    }
}
