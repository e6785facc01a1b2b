/*
 * Holds the sender's company name, phone, postal code and two address lines, and tells bound
 * listeners of changes. Each setter compares with the stored string, assigns, then raises
 * PropertyChanged with the property's name, so setting the same value twice raises once. Fields
 * start as empty strings, so a fresh Header reads as blank rather than null.
 */
using System;
using System.ComponentModel;
using System.Xml.Serialization;

namespace Obtato.Seikyu.Model
{
    /// <summary>差出人</summary>
    [Serializable]
    public class Header : INotifyPropertyChanged
    {
        #region メンバー

        /// <summary>会社名</summary>
        private string _companyName = string.Empty;
        /// <summary>会社電話番号</summary>
        private string _companyPhone = string.Empty;
        /// <summary>会社郵便番号</summary>
        private string _companyAddressCode = string.Empty;
        /// <summary>会社住所1</summary>
        private string _companyAddress1 = string.Empty;
        /// <summary>会社住所2</summary>
        private string _companyAddress2 = string.Empty;

        #endregion

        #region 会社名プロパティ

        /// <summary>会社名/// </summary>
        public string CompanyName
        {
            get { return this._companyName; }
            set
            {
                // String != compares by value and is case-sensitive; null and empty count as
                // different, so assigning null to an empty field raises an event.
                if (this._companyName != value)
                {
                    this._companyName = value;
                    // Raised after the assignment so handlers reading CompanyName see the new
                    // value.
                    this.OnPropertyChanged("CompanyName");
                }
            }
        }

        #endregion

        #region 会社電話番号プロパティ

        /// <summary>会社電話番号/// </summary>
        public string CompanyPhone
        {
            get { return this._companyPhone; }
            set
            {
                if (this._companyPhone != value)
                {
                    this._companyPhone = value;
                    this.OnPropertyChanged("CompanyPhone");
                }
            }
        }

        #endregion

        #region 会社郵便番号プロパティ

        /// <summary>会社郵便番号/// </summary>
        [XmlElement("CompanyAdddressCode")]
        public string CompanyAddressCode
        {
            // The XML element name comes from the attribute, not the property, so renaming the
            // property still reads and writes existing files; changing the attribute string would
            // not.
            get { return this._companyAddressCode; }
            set
            {
                if (this._companyAddressCode != value)
                {
                    this._companyAddressCode = value;
                    this.OnPropertyChanged("CompanyAddressCode");
                }
            }
        }

        #endregion

        #region 会社住所1プロパティ

        /// <summary>会社住所1/// </summary>
        [XmlElement("CompanyAdddress1")]
        public string CompanyAddress1
        {
            // Serialized under its attribute-given element name, as with CompanyAddressCode.
            get { return this._companyAddress1; }
            set
            {
                if (this._companyAddress1 != value)
                {
                    this._companyAddress1 = value;
                    // The event name matches the property name, so bindings on
                    // CompanyAddress1 are refreshed by this notification.
                    this.OnPropertyChanged("CompanyAddress1");
                }
            }
        }

        #endregion

        #region 会社住所2プロパティ

        /// <summary>会社住所2/// </summary>
        [XmlElement("CompanyAdddress2")]
        public string CompanyAddress2
        {
            // Also mapped by attribute to its element name.
            get { return this._companyAddress2; }
            set
            {
                if (this._companyAddress2 != value)
                {
                    this._companyAddress2 = value;
                    // Same as CompanyAddress1, so listeners filtering on
                    // "CompanyAddress2" see this change.
                    this.OnPropertyChanged("CompanyAddress2");
                }
            }
        }

        #endregion

        /// <summary>
        /// Excluded from binary serialization so subscribers are not serialized with the data.
        /// </summary>
        [field: NonSerialized]
        private PropertyChangedEventHandler _propertyChanged;

        public event PropertyChangedEventHandler PropertyChanged
        {
            // Explicit accessors route subscriptions to the field above, which is what lets the
            // NonSerialized attribute apply to it.
            add { this._propertyChanged += value; }
            remove { this._propertyChanged -= value; }
        }

        /// <summary>
        /// プロパティ変更イベントを発行する
        /// </summary>
        /// <param name="propertyName">
        /// イベントを発行するプロパティの名称
        /// </param>
        private void OnPropertyChanged(string propertyName)
        {
            // Skips raising when no handler is attached; otherwise one event per changed property
            // is raised synchronously on the setter's thread.
            if (this._propertyChanged != null)
            {
                this._propertyChanged(this, new PropertyChangedEventArgs(propertyName));
            }
        }
    }
}
