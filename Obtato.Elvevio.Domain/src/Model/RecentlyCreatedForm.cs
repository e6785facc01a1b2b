
namespace Obtato.Elvevio.Domain.Model
{
    using System;
    using System.ComponentModel;
    using System.Xml.Serialization;

    /// <summary>
    /// The recently created form.
    /// </summary>
    [Serializable]
    public class RecentlyCreatedForm : INotifyPropertyChanged, INotifyValueChanged
    {
        #region Private Fields

        /// <summary>
        /// The _ form id.
        /// </summary>
        private Guid _formID;

        /// <summary>
        /// The _ form type.
        /// </summary>
        private FormType _formType;

        /// <summary>
        /// The _ form no.
        /// </summary>
        private int? _formNo;

        /// <summary>
        /// The _ date created.
        /// </summary>
        private DateTime _dateCreated;

        /// <summary>
        /// Starts empty rather than null, so a form with no customer compares and displays as an
        /// empty string.
        /// </summary>
        private string _customerName = string.Empty;
        #endregion

        /// <summary>
        /// Initializes a new instance of the <see cref="RecentlyCreatedForm"/> class.
        /// </summary>
        public RecentlyCreatedForm()
        {
            // Stamps creation time in local time. A deserializer that sets DateCreated afterwards
            // replaces this value and raises change events for it.
            this.DateCreated = DateTime.Now;
        }

        #region Public Properties

        /// <summary>
        /// Gets or sets _form id.
        /// </summary>
        public Guid FormID
        {
            get
            {
                return this._formID;
            }

            set
            {
                // An unchanged Guid raises no events.
                if (this._formID != value)
                {
                    this._formID = value;
                    this.OnPropertyChanged("FormID");
                    this.OnValueChanged("FormID");
                }
            }
        }

        /// <summary>
        /// Gets or sets _form type.
        /// </summary>
        [XmlIgnore]
        public FormType FormType
        {
            get
            {
                return this._formType;
            }

            set
            {
                if (this._formType != value)
                {
                    this._formType = value;
                    this.OnPropertyChanged("FormType");
                    this.OnValueChanged("FormType");
                }
            }
        }

        /// <summary>
        /// XML stores the enum by name through this string property, while FormType itself is
        /// ignored by XmlSerializer. Renaming an enum member breaks loading of files written with
        /// the old name.
        /// </summary>
        [XmlElement("FormType")]
        [EditorBrowsable(EditorBrowsableState.Never)]
        public string FormTypeForStore
        {
            get { return this.FormType.ToString(); }
            // Enum.Parse throws on null or an unknown name, and it is case sensitive. A stored
            // "Invoice" only loads while that member exists.
            set { this.FormType = (FormType)Enum.Parse(typeof(FormType), value); }
        }

        /// <summary>
        /// Gets or sets _form no.
        /// </summary>
        public int? FormNo
        {
            get
            {
                return this._formNo;
            }

            set
            {
                // Lifted comparison on int?: null to null raises nothing, and null to 0 counts as
                // a change.
                if (this._formNo != value)
                {
                    this._formNo = value;
                    this.OnPropertyChanged("FormNo");
                    this.OnValueChanged("FormNo");
                }
            }
        }

        /// <summary>
        /// Gets or sets _customer name.
        /// </summary>
        public string CustomerName
        {
            get
            {
                return this._customerName;
            }

            set
            {
                if (this._customerName != value)
                {
                    this._customerName = value;
                    this.OnPropertyChanged("CustomerName");
                    this.OnValueChanged("CustomerName");
                }
            }
        }

        /// <summary>
        /// Gets or sets _date created.
        /// </summary>
        public DateTime DateCreated
        {
            get
            {
                return this._dateCreated;
            }

            set
            {
                if (this._dateCreated != value)
                {
                    this._dateCreated = value;
                    this.OnPropertyChanged("DateCreated");
                    this.OnValueChanged("DateCreated");
                }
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
            // Raised after PropertyChanged for the same name, so listeners reacting to either see
            // the new value already stored.
            if (this._valueChanged != null)
            {
                this._valueChanged(this, new ValueChangedEventArgs(propertyName));
            }
        }
        #endregion
    }
}
