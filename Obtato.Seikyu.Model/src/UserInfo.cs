/*
 * Holds the user's business profile: business name, zip, two address lines, tel, fax, business
 * number, GyoshuDaiBunrui and GyoshuChuBunrui. Each is a string that starts empty and raises
 * PropertyChanged only when its value changes. HasInput tells whether any of these fields has
 * content.
 */
namespace Obtato.Seikyu.Model
{
    using System.Runtime.Serialization;
    using System;
    using System.ComponentModel;

    [Serializable]
    public class UserInfo : INotifyPropertyChanged
    {
        private string _BusinessName = string.Empty;
        private string _Zip = string.Empty;
        private string _Address1 = string.Empty;
        private string _Address2 = string.Empty;
        private string _Tel = string.Empty;
        private string _Fax = string.Empty;
        private string _BusinessNumber = string.Empty;
        /// <summary>
        /// OptionalField lets a serialized stream that lacks this field still deserialize. Field
        /// initializers do not run during formatter deserialization, so the field is then left
        /// null, not empty; HasInput's IsNullOrEmpty treats that null the same as empty.
        /// </summary>
        [OptionalField]
        private string _GyoshuDaiBunrui = string.Empty;
        /// <summary>
        /// Same optional handling as the field above, with the same null-instead-of-empty result
        /// when it is absent from the stream.
        /// </summary>
        [OptionalField]
        private string _GyoshuChuBunrui = string.Empty;





        /// <summary>
        /// True as soon as any one of the nine fields is non-empty; for example, only Zip set gives
        /// true. A string of spaces counts as input, since only null and "" are treated as empty.
        /// Computed on each read and never announced through PropertyChanged, so bindings to it do
        /// not refresh by themselves.
        /// </summary>
        public bool HasInput
        {
            get
            {
                return !String.IsNullOrEmpty(this.Address1) ||
                    !String.IsNullOrEmpty(this.Address2) ||
                    !String.IsNullOrEmpty(this.BusinessName) ||
                    !String.IsNullOrEmpty(this.Fax) ||
                    !String.IsNullOrEmpty(this.Tel) ||
                    !String.IsNullOrEmpty(this.Zip) ||
                    !String.IsNullOrEmpty(this.BusinessNumber) ||
                    !String.IsNullOrEmpty(this.GyoshuDaiBunrui) ||
                    !String.IsNullOrEmpty(this.GyoshuChuBunrui);
            }
        }

        public string BusinessName
        {
            get
            {
                return this._BusinessName;
            }
            set
            {
                // String != compares content, so re-entering the same text is silent; null and ""
                // count as different, so assigning null to a fresh instance raises the event.
                if (this._BusinessName != value)
                {
                    this._BusinessName = value;
                    this.OnPropertyChanged("BusinessName");
                }
            }
        }
        public string Zip
        {
            get
            {
                return this._Zip;
            }
            set
            {
                if (this._Zip != value)
                {
                    this._Zip = value;
                    this.OnPropertyChanged("Zip");
                }
            }
        }
        public string Address1
        {
            get
            {
                return this._Address1;
            }
            set
            {
                if (this._Address1 != value)
                {
                    this._Address1 = value;
                    this.OnPropertyChanged("Address1");
                }
            }
        }
        public string Address2
        {
            get
            {
                return this._Address2;
            }
            set
            {
                if (this._Address2 != value)
                {
                    this._Address2 = value;
                    this.OnPropertyChanged("Address2");
                }
            }
        }
        public string Tel
        {
            get
            {
                return this._Tel;
            }
            set
            {
                if (this._Tel != value)
                {
                    this._Tel = value;
                    this.OnPropertyChanged("Tel");
                }
            }
        }
        public string Fax
        {
            get
            {
                return this._Fax;
            }
            set
            {
                if (this._Fax != value)
                {
                    this._Fax = value;
                    this.OnPropertyChanged("Fax");
                }
            }
        }
        public string BusinessNumber
        {
            get
            {
                return this._BusinessNumber;
            }
            set
            {
                // Assigning null is accepted, so this getter can return null even though the field
                // starts empty.
                if (this._BusinessNumber != value)
                {
                    this._BusinessNumber = value;
                    this.OnPropertyChanged("BusinessNumber");
                }
            }
        }
        public string GyoshuDaiBunrui
        {
            get
            {
                return this._GyoshuDaiBunrui;
            }
            set
            {
                if (this._GyoshuDaiBunrui != value)
                {
                    this._GyoshuDaiBunrui = value;
                    this.OnPropertyChanged("GyoshuDaiBunrui");
                }
            }
        }
        public string GyoshuChuBunrui
        {
            get
            {
                return this._GyoshuChuBunrui;
            }
            set
            {
                if (this._GyoshuChuBunrui != value)
                {
                    this._GyoshuChuBunrui = value;
                    this.OnPropertyChanged("GyoshuChuBunrui");
                }
            }
        }




        /// <summary>
        /// Handlers are not serialized; a deserialized UserInfo starts with none attached.
        /// </summary>
        [field: NonSerialized]
        public event PropertyChangedEventHandler PropertyChanged;
        protected void OnPropertyChanged(string propertyName)
        {
            if (this.PropertyChanged != null)
                this.PropertyChanged(this, new PropertyChangedEventArgs(propertyName));
        }
    }
}
