/*
 * An XML-serializable address book pairing one sender Header with an array of recipient Person
 * records, written under the element name Jyusyoroku. Its two property setters assign fields
 * directly and raise no change notification.
 */
using System;
using System.ComponentModel;
using System.Xml.Serialization;

namespace Obtato.Seikyu.Model
{
    /// <summary>住所録</summary>
    [Serializable]
    [XmlType("Jyusyoroku")]
    public class AddressBook : INotifyPropertyChanged
    {
        /// <summary>差出人</summary>
        private Header _company = new Header();
        /// <summary>受取人</summary>
        private Person[] _data;


        #region 差出人プロパティ

        /// <summary>差出人を取得する</summary>
        [XmlElement("Header")]
        public Header Company
        {
            get { return _company; }
            set { _company = value; }
        }

        #endregion

        #region 受取人プロパティ

        /// <summary>受取人を取得する</summary>
        public Person[] Data
        {
            // Unlike Company, which starts as an empty Header, Data stays null until it is
            // assigned or filled by deserialization.
            get { return _data; }
            set { _data = value; }
        }

        #endregion

        /// <summary>
        /// Keeps subscribed handlers out of binary serialization, so saving the book does not try
        /// to serialize its listeners.
        /// </summary>
        [field: NonSerialized]
        private PropertyChangedEventHandler _propertyChanged;

        public event PropertyChangedEventHandler PropertyChanged
        {
            add { this._propertyChanged += value; }
            remove { this._propertyChanged -= value; }
        }

        /// <summary>プロパティ変更イベントを発行する</summary>
        /// <param name="propertyName">イベントを発行するプロパティの名称</param>
        private void OnPropertyChanged(string propertyName)
        {
            if (this._propertyChanged != null)
            {
                this._propertyChanged(this, new PropertyChangedEventArgs(propertyName));
            }
        }
    }
}
