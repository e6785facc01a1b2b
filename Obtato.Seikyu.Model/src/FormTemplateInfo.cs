/*
 * Describes a saved template as a serializable, bindable record: its ID, form type, name, customer
 * name and contact person, total, creation and update times and layout. Each setter compares
 * against the stored value, stores only a real change, then raises PropertyChanged with the
 * property's name, and listeners are not serialized. Unlike FormInfo it keeps only one amount,
 * Total, and has no form date or number.
 */
using System;
using System.ComponentModel;

namespace Obtato.Seikyu.Model
{
    /// <summary>
    /// テンプレート情報クラス
    /// </summary>
    [Serializable]
    public class FormTemplateInfo : INotifyPropertyChanged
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
                // Guid.Empty is the starting value, so assigning it to a new template raises
                // nothing.
                if (_ID != value)
                {
                    _ID = value;
                    OnPropertyChanged("ID");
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
                // A new template starts at the enum's zero value, so assigning that same value is
                // not a change.
                if (_FormType != value)
                {
                    _FormType = value;
                    OnPropertyChanged("FormType");
                }
            }
        }

        /// <summary>
        /// 帳票名
        /// </summary>
        private string _FormName = string.Empty;
        /// <summary>
        /// 帳票名
        /// </summary>
        public string FormName
        {
            get { return _FormName; }
            set
            {
                // FormName has no uniqueness or emptiness check: two templates may share a name,
                // and an empty name is accepted.
                if (_FormName != value)
                {
                    _FormName = value;
                    OnPropertyChanged("FormName");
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
                // Null is a real change from the initial empty string and is stored as null, so
                // readers cannot assume a non-null value.
                if (_CustomerName != value)
                {
                    _CustomerName = value;
                    OnPropertyChanged("CustomerName");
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
                // Null and 0 are distinct. Amounts equal in value but with different trailing
                // zeros, such as 500.0 and 500.00, compare equal and leave the stored value
                // untouched.
                if (_Total != value)
                {
                    _Total = value;
                    OnPropertyChanged("Total");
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
                // Starts at DateTime.MinValue; DateTime equality compares ticks only, so a value
                // with the same ticks but a different Kind is ignored.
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
                // Only the Guid is stored; whether a layout with this ID exists is not checked
                // here.
                if (_LayoutID != value)
                {
                    _LayoutID = value;
                    OnPropertyChanged("LayoutID");
                }
            }
        }


        /// <summary>
        /// Handlers are skipped by serialization, so a deserialized template raises events to
        /// nobody until listeners subscribe again.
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
            // Null means no subscribers, and the event is then not raised.
            if (_propertyChanged != null)
            {
                _propertyChanged(this, new PropertyChangedEventArgs(propertyName));
            }
        }
    }
}
