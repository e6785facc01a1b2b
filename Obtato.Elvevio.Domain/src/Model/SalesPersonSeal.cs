
namespace Obtato.Elvevio.Domain.Model
{
    using System;
    using System.ComponentModel;

    /// <summary>
    /// The sales man seal.
    /// </summary>
    [Serializable]
    public class SalesPersonSeal: ISalesPersonSeal, INotifyPropertyChanged, INotifyValueChanged
    {
        #region Private Fields

        /// <summary>
        /// The _image id.
        /// </summary>
        private Guid? _imageID;

        /// <summary>
        /// The _seal string.
        /// </summary>
        private string _sealString = string.Empty;

        /// <summary>
        /// The _is image.
        /// </summary>
        private bool _isImage;
        #endregion

        #region Public Properties

        /// <summary>
        /// Gets or sets image id.
        /// </summary>
        public Guid? ImageID
        {
            get
            {
                return this._imageID;
            }

            set
            {
                // A null ImageID means no image is linked. IsImage is a separate flag that this
                // class does not keep in line with ImageID.
                if (this._imageID != value)
                {
                    this._imageID = value;
                    this.OnPropertyChanged("ImageID");
                    this.OnValueChanged("ImageID");
                }
            }
        }

        /// <summary>
        /// Gets or sets seal text.
        /// </summary>
        public string SealString
        {
            get
            {
                return this._sealString;
            }

            set
            {
                // Starts empty, not null. Assigning null is a change that raises events.
                if (this._sealString != value)
                {
                    this._sealString = value;
                    this.OnPropertyChanged("SealString");
                    this.OnValueChanged("SealString");
                }
            }
        }

        /// <summary>
        /// Gets or sets flag of is image or not.
        /// </summary>
        public bool IsImage
        {
            get
            {
                return this._isImage;
            }

            set
            {
                // Chooses whether the seal is rendered from the image or from SealString. Both
                // values are kept regardless of the flag.
                if (this._isImage != value)
                {
                    this._isImage = value;
                    this.OnPropertyChanged("IsImage");
                    this.OnValueChanged("IsImage");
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
            // Raised before ValueChanged for every property. Handlers are not serialized, so a
            // seal loaded from storage has no listeners until they are added again.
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
            if (this._valueChanged != null)
            {
                this._valueChanged(this, new ValueChangedEventArgs(propertyName));
            }
        }
        #endregion
    }
}
