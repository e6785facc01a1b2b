/*
 * Holds one customer's ID, code, name, memo and display order as a serializable, bindable record.
 * Each setter stores a value only when it differs from the current one, then raises
 * PropertyChanged with the property's name, so bound clients refresh once per real change.
 */
using System;
using System.ComponentModel;

namespace Obtato.Seikyu.Model
{
    /// <summary>
    /// 顧客情報クラス
    /// </summary>
    [Serializable]
    public class CustomerInfo : INotifyPropertyChanged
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
                // Guid compares by value, so assigning Guid.Empty to a new instance matches the
                // default and raises nothing.
                if (_ID != value)
                {
                    _ID = value;
                    OnPropertyChanged("ID");
                }
            }
        }

        /// <summary>
        /// 顧客コード
        /// </summary>
        private string _CustomerCode = string.Empty;
        /// <summary>
        /// 顧客コード
        /// </summary>
        public string CustomerCode
        {
            get { return _CustomerCode; }
            set
            {
                // String != compares contents ordinally, so assigning null over the initial empty
                // string counts as a change, stores null and notifies.
                if (_CustomerCode != value)
                {
                    _CustomerCode = value;
                    OnPropertyChanged("CustomerCode");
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
        /// 表示順
        /// </summary>
        private int _OrderNo;
        /// <summary>
        /// 表示順
        /// </summary>
        public int OrderNo
        {
            get { return _OrderNo; }
            set
            {
                // No range is enforced: zero, negative or duplicate order numbers across customers
                // are all accepted.
                if (_OrderNo != value)
                {
                    _OrderNo = value;
                    OnPropertyChanged("OrderNo");
                }
            }
        }

        /// <summary>
        /// Listeners are kept out of serialization, so a copy restored from a serialized stream
        /// starts with no subscribers, and bound clients must subscribe again.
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
            // The field stays null until the first subscriber is added, and removing every
            // subscriber sets it back to null, so this check skips raising when nobody listens.
            if (_propertyChanged != null)
            {
                _propertyChanged(this, new PropertyChangedEventArgs(propertyName));
            }
        }
    }
}
