
namespace Obtato.Elvevio.Domain.Model
{
    using System;
    using System.ComponentModel;

    /// <summary>
    /// The statics.
    /// </summary>
    [Serializable]
    public class Statics : INotifyPropertyChanged, INotifyValueChanged
    {
        #region Private Fields

        /// <summary>
        /// The _ last form date.
        /// </summary>
        private DateTime? _lastFormDate;

        /// <summary>
        /// The _ last quote layout.
        /// </summary>
        private Guid? _lastQuoteLayout;

        /// <summary>
        /// The _ last delivery layout.
        /// </summary>
        private Guid? _lastDeliveryLayout;

        /// <summary>
        /// The _ last invoice layout.
        /// </summary>
        private Guid? _lastInvoiceLayout;

        /// <summary>
        /// The _ last detailed layout.
        /// </summary>
        private Guid? _lastDetailedLayout;

        /// <summary>
        /// The _ last total layout.
        /// </summary>
        private Guid? _lastTotalLayout;

        /// <summary>
        /// The _ last recipt layout.
        /// </summary>
        private Guid? _lastReciptLayout;

        /// <summary>
        /// The _ last address label layout.
        /// </summary>
        private Guid? _lastAddressLabelLayout;
        #endregion

        #region Public Properties

        /// <summary>
        /// Gets or sets _last form date.
        /// </summary>
        public DateTime? LastFormDate
        {
            get
            {
                return this._lastFormDate;
            }

            set
            {
                // Nullable compare: null means no form date is recorded yet, and clearing it to
                // null raises a change.
                if (this._lastFormDate != value)
                {
                    this._lastFormDate = value;
                    this.OnPropertyChanged("LastFormDate");
                    this.OnValueChanged("LastFormDate");
                }
            }
        }

        /// <summary>
        /// Gets or sets _last quote layout.
        /// </summary>
        public Guid? LastQuoteLayout
        {
            get
            {
                return this._lastQuoteLayout;
            }

            set
            {
                // Each layout slot holds the Guid of the layout last used for that form kind, or
                // null when none has been used. Assigning the same Guid again raises nothing.
                if (this._lastQuoteLayout != value)
                {
                    this._lastQuoteLayout = value;
                    this.OnPropertyChanged("LastQuoteLayout");
                    this.OnValueChanged("LastQuoteLayout");
                }
            }
        }

        /// <summary>
        /// Gets or sets _last delivery layout.
        /// </summary>
        public Guid? LastDeliveryLayout
        {
            get
            {
                return this._lastDeliveryLayout;
            }

            set
            {
                // Same rule as the quote slot: a null value means no layout has been remembered
                // for delivery notes.
                if (this._lastDeliveryLayout != value)
                {
                    this._lastDeliveryLayout = value;
                    this.OnPropertyChanged("LastDeliveryLayout");
                    this.OnValueChanged("LastDeliveryLayout");
                }
            }
        }

        /// <summary>
        /// Gets or sets _last invoice layout.
        /// </summary>
        public Guid? LastInvoiceLayout
        {
            get
            {
                return this._lastInvoiceLayout;
            }

            set
            {
                // Same rule as the other slots, for invoices.
                if (this._lastInvoiceLayout != value)
                {
                    this._lastInvoiceLayout = value;
                    this.OnPropertyChanged("LastInvoiceLayout");
                    this.OnValueChanged("LastInvoiceLayout");
                }
            }
        }

        /// <summary>
        /// Gets or sets _last detailed layout.
        /// </summary>
        public Guid? LastDetailedLayout
        {
            get
            {
                return this._lastDetailedLayout;
            }

            set
            {
                // Same rule as the other slots, for the detailed layout.
                if (this._lastDetailedLayout != value)
                {
                    this._lastDetailedLayout = value;
                    this.OnPropertyChanged("LastDetailedLayout");
                    this.OnValueChanged("LastDetailedLayout");
                }
            }
        }

        /// <summary>
        /// Gets or sets _last total layout.
        /// </summary>
        public Guid? LastTotalLayout
        {
            get
            {
                return this._lastTotalLayout;
            }

            set
            {
                // Same rule as the other slots, for the total layout.
                if (this._lastTotalLayout != value)
                {
                    this._lastTotalLayout = value;
                    this.OnPropertyChanged("LastTotalLayout");
                    this.OnValueChanged("LastTotalLayout");
                }
            }
        }

        /// <summary>
        /// Gets or sets _last recipt layout.
        /// </summary>
        public Guid? LastReciptLayout
        {
            get
            {
                return this._lastReciptLayout;
            }

            set
            {
                // The property name is spelt "Recipt" and is raised under exactly that name.
                // Listeners and stored XML must match it as written.
                if (this._lastReciptLayout != value)
                {
                    this._lastReciptLayout = value;
                    this.OnPropertyChanged("LastReciptLayout");
                    this.OnValueChanged("LastReciptLayout");
                }
            }
        }

        /// <summary>
        /// Gets or sets _last address label layout.
        /// </summary>
        public Guid? LastAddressLabelLayout
        {
            get
            {
                return this._lastAddressLabelLayout;
            }

            set
            {
                // Same rule as the other slots, for address labels.
                if (this._lastAddressLabelLayout != value)
                {
                    this._lastAddressLabelLayout = value;
                    this.OnPropertyChanged("LastAddressLabelLayout");
                    this.OnValueChanged("LastAddressLabelLayout");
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
            // Every setter here raises PropertyChanged first and ValueChanged second. A listener
            // on either can read every other slot at its current state.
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
            // No subscriber means no work. The handler is marked NonSerialized, so listeners must
            // be attached again after loading.
            if (this._valueChanged != null)
            {
                this._valueChanged(this, new ValueChangedEventArgs(propertyName));
            }
        }
        #endregion
    }
}
