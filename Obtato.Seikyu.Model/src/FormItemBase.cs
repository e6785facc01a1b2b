/*
 * Holds the fields shared by every form line: product code and name, unit, unit price, quantity,
 * subtotal, note, tax-rate-type ID and line kind. Each setter stores the value and raises
 * PropertyChanged with the property name written as a literal string, so renaming a property means
 * changing that string too, or bound views stop updating. The event is backed by a field kept out
 * of serialization, so a serialized line carries no subscribers. Subclasses raise notifications
 * for their own properties through the protected OnPropertyChanged.
 */
using System;
using System.ComponentModel;

namespace Obtato.Seikyu.Model
{
    /// <summary>
    /// Common part of one line on a form; setters notify only when the value changes.
    /// </summary>
    [Serializable]
    public abstract class FormItemBase : INotifyPropertyChanged
    {
        /// <summary>
        /// String fields start as empty strings rather than null, so a new line reads as blank
        /// text.
        /// </summary>
        private string _ProductCode = string.Empty;
        /// <summary> 商品コード </summary>
        public string ProductCode
        {
            get { return _ProductCode; }
            set
            {
                if (_ProductCode != value)
                {
                    _ProductCode = value;
                    OnPropertyChanged("ProductCode");
                }
            }
        }

        private string _ProductName = string.Empty;
        /// <summary> 商品名 </summary>
        public string ProductName
        {
            get { return _ProductName; }
            set
            {
                if (_ProductName != value)
                {
                    _ProductName = value;
                    OnPropertyChanged("ProductName");
                }
            }
        }

        private string _Unit = string.Empty;
        /// <summary> 単位 </summary>
        public string Unit
        {
            get { return _Unit; }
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
        /// Null means no value entered; the lifted != treats null and 0 as different, so switching
        /// between them raises a notification.
        /// </summary>
        private decimal? _Each;
        /// <summary> 1個あたりの単価 </summary>
        public decimal? Each
        {
            get { return _Each; }
            set
            {
                if (_Each != value)
                {
                    _Each = value;
                    OnPropertyChanged("Each");
                }
            }
        }

        private decimal? _Quantity;
        /// <summary> 数量 </summary>
        public decimal? Quantity
        {
            get { return _Quantity; }
            set
            {
                if (_Quantity != value)
                {
                    _Quantity = value;
                    OnPropertyChanged("Quantity");
                }
            }
        }

        /// <summary>
        /// Price is stored exactly as set; nothing in this class derives it from Each and Quantity.
        /// </summary>
        private decimal? _Price;
        /// <summary> 小計 </summary>
        public decimal? Price
        {
            get { return _Price; }
            set
            {
                if (_Price != value)
                {
                    _Price = value;
                    OnPropertyChanged("Price");
                }
            }
        }

        private string _Note = string.Empty;
        /// <summary> 備考 </summary>
        public string Note
        {
            get { return _Note; }
            set
            {
                if (_Note != value)
                {
                    _Note = value;
                    OnPropertyChanged("Note");
                }
            }
        }

        /// <summary>
        /// Starts as Guid.Empty until a tax rate type is assigned.
        /// </summary>
        private Guid _TaxRateTypeID;
        /// <summary> 消費税率区分ID </summary>
        public Guid TaxRateTypeID
        {
            get { return _TaxRateTypeID; }
            set
            {
                if (_TaxRateTypeID != value)
                {
                    _TaxRateTypeID = value;
                    OnPropertyChanged("TaxRateTypeID");
                }
            }
        }

        private ItemType _ItemType;
        /// <summary> 明細種別 </summary>
        public ItemType ItemType
        {
            get { return _ItemType; }
            set
            {
                if (_ItemType != value)
                {
                    _ItemType = value;
                    OnPropertyChanged("ItemType");
                }
            }
        }

        /// <summary>
        /// Keeping the delegate out of serialization stops subscribers from being written with the
        /// item; after deserialization the field is null until something subscribes again.
        /// </summary>
        [NonSerialized]
        private PropertyChangedEventHandler _propertyChanged;
        /// <summary>
        /// The accessors route subscriptions to the non-serialized field above.
        /// </summary>
        public event PropertyChangedEventHandler PropertyChanged
        {
            add { _propertyChanged += value; }
            remove { _propertyChanged -= value; }
        }

        protected void OnPropertyChanged(string propertyName)
        {
            // The null-conditional call skips raising when nobody has subscribed, including right
            // after deserialization.
            _propertyChanged?.Invoke(this, new PropertyChangedEventArgs(propertyName));
        }
    }
}
