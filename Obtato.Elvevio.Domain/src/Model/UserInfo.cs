
namespace Obtato.Elvevio.Domain.Model
{
    using System;
    using System.ComponentModel;

    /// <summary>
    /// The user info.
    /// </summary>
    [Serializable]
    public class UserInfo : INotifyPropertyChanged, INotifyValueChanged
    {
        #region Public Properties

        /// <summary>
        /// Gets or sets Business Name.
        /// </summary>
        public string BusinessName
        {
            get
            {
                return this._businessName;
            }

            set
            {
                // Ordinal compare: assigning the same text raises nothing, while a change only in
                // case does raise events.
                if (this._businessName != value)
                {
                    this._businessName = value;
                    this.OnPropertyChanged("BusinessName");
                    this.OnValueChanged("BusinessName");
                }
            }
        }

        /// <summary>
        /// Gets or sets Zip.
        /// </summary>
        public string Zip
        {
            get
            {
                return this._zip;
            }

            set
            {
                // Stored as free text with no format check. An empty value is the default and
                // means not entered.
                if (this._zip != value)
                {
                    this._zip = value;
                    this.OnPropertyChanged("Zip");
                    this.OnValueChanged("Zip");
                }
            }
        }

        /// <summary>
        /// Gets or sets Address1.
        /// </summary>
        public string Address1
        {
            get
            {
                return this._address1;
            }

            set
            {
                // Address1 and Address2 are independent lines; either may be empty on its own.
                if (this._address1 != value)
                {
                    this._address1 = value;
                    this.OnPropertyChanged("Address1");
                    this.OnValueChanged("Address1");
                }
            }
        }

        /// <summary>
        /// Gets or sets Address2.
        /// </summary>
        public string Address2
        {
            get
            {
                return this._address2;
            }

            set
            {
                if (this._address2 != value)
                {
                    this._address2 = value;
                    this.OnPropertyChanged("Address2");
                    this.OnValueChanged("Address2");
                }
            }
        }

        /// <summary>
        /// Gets or sets Tel.
        /// </summary>
        public string Tel
        {
            get
            {
                return this._tel;
            }

            set
            {
                if (this._tel != value)
                {
                    // Plain text, not validated, so it may hold separators in any form.
                    this._tel = value;
                    this.OnPropertyChanged("Tel");
                    this.OnValueChanged("Tel");
                }
            }
        }

        /// <summary>
        /// Gets or sets _fax.
        /// </summary>
        public string Fax
        {
            get
            {
                return this._fax;
            }

            set
            {
                if (this._fax != value)
                {
                    // Empty when the business has no fax; HasInput still counts Fax like the other
                    // fields.
                    this._fax = value;
                    this.OnPropertyChanged("Fax");
                    this.OnValueChanged("Fax");
                }
            }
        }

        /// <summary>
        /// Gets a value indicating whether has input or not.
        /// </summary>
        public bool HasInput
        {
            get
            {
                // True as soon as any single field is non-empty. Whitespace counts as input, and
                // null counts as empty, the same as an empty string.
                return !string.IsNullOrEmpty(this.Address1) || !string.IsNullOrEmpty(this.Address2) || !string.IsNullOrEmpty(this.BusinessName) 
                    || !string.IsNullOrEmpty(this.Fax) || !string.IsNullOrEmpty(this.Tel) || !string.IsNullOrEmpty(this.Zip);
            }
        }
        #endregion

        #region PropertyChanged
        /// <summary>
        /// The _property changed.
        /// </summary>
        [NonSerialized]
        private PropertyChangedEventHandler _propertyChanged;

        /// <summary>
        /// Property changed event.
        /// </summary>
        public event PropertyChangedEventHandler PropertyChanged
        {
            add
            {
                this._propertyChanged += value;
            }
            remove
            {
                this._propertyChanged -= value;
            }
        }

        /// <summary>
        /// On property changed.
        /// </summary>
        /// <param name="propertyName">
        /// The property name.
        /// </param>
        private void OnPropertyChanged(string propertyName)
        {
            // HasInput raises no change of its own. A binding to it must refresh on changes to the
            // six fields it reads.
            if (this._propertyChanged != null)
            {
                this._propertyChanged(this, new PropertyChangedEventArgs(propertyName));
            }
        }
        #endregion

        #region ValueChanged
        /// <summary>
        /// The _value changed.
        /// </summary>
        [NonSerialized]
        private EventHandler<ValueChangedEventArgs> _valueChanged;

        /// <summary>
        /// Value changed event.
        /// </summary>
        public event EventHandler<ValueChangedEventArgs> ValueChanged
        {
            add
            {
                this._valueChanged += value;
            }
            remove
            {
                this._valueChanged -= value;
            }
        }

        /// <summary>
        /// On value changed.
        /// </summary>
        /// <param name="propertyName">
        /// The property name.
        /// </param>
        private void OnValueChanged(string propertyName)
        {
            // Setting subscribes here, so every change to these fields also reaches Setting as a
            // "UserInfo" value change.
            if (this._valueChanged != null)
            {
                this._valueChanged(this, new ValueChangedEventArgs(propertyName));
            }
        }
        #endregion

        #region Private Fields

        /// <summary>
        /// The _business name.
        /// </summary>
        private string _businessName = string.Empty;

        /// <summary>
        /// The _bus zip.
        /// </summary>
        private string _zip = string.Empty;

        /// <summary>
        /// The _address 1.
        /// </summary>
        private string _address1 = string.Empty;

        /// <summary>
        /// The _address 2.
        /// </summary>
        private string _address2 = string.Empty;

        /// <summary>
        /// The _tel.
        /// </summary>
        private string _tel = string.Empty;

        /// <summary>
        /// The _fax.
        /// </summary>
        private string _fax = string.Empty;
        #endregion
    }
}
