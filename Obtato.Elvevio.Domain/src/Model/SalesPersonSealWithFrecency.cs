/*
 * Holds a seal that is either an image reference or a text string, with an IsImage flag, plus
 * frecency data: a score, a use count and a list of use dates. Each property setter stores a new
 * value only when it differs from the old one, then raises PropertyChanged and after it
 * ValueChanged with the property name. Changes inside the UsedDates collection raise ValueChanged
 * only. Each UsedCount assignment is passed through IFrecencyHelper.TameUsedCount before its
 * notifications go out.
 */
using System;
using System.Collections.ObjectModel;
using System.ComponentModel;
using Obtato.Elvevio.Domain.Helpers;

namespace Obtato.Elvevio.Domain.Model
{
    /// <summary>
    /// The sales man seal with frequency
    /// </summary>
    [Serializable]
    public class SalesPersonSealWithFrecency : ISalesPersonSeal, INotifyPropertyChanged, INotifyValueChanged, IFrecency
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
        private int _frecencyScore;

        /// <summary>
        /// Backing field for UsedCount; its setter runs each new value through TameUsedCount, so
        /// the number stored may differ from the one assigned.
        /// </summary>
        private int _usedCount;

        /// <summary>
        /// Replacing this through UsedDates attaches a CollectionChanged handler to the new
        /// collection.
        /// </summary>
        private ObservableCollection<DateTime> _usedDates;
        #endregion

        public SalesPersonSealWithFrecency()
        {
            // Goes through the setter rather than the field, so the new empty collection gets its
            // CollectionChanged handler and a new instance starts with a non-null list.
            UsedDates = new ObservableCollection<DateTime>();
        }
        /// <summary>
        /// Gets or sets _FrecencyScore.
        /// </summary>
        public int FrecencyScore
        {
            get { return this._frecencyScore; }
            set 
            {
                // The guard keeps a repeated assignment of the same score from raising any events.
                if (this._frecencyScore != value)
                {
                    this._frecencyScore = value;
                    this.OnPropertyChanged("FrecencyScore");
                    this.OnValueChanged("FrecencyScore");
                }
            }
        }

        /// <summary>
        /// Gets or sets _UsedCount.
        /// </summary>
        public int UsedCount
        {
            get { return this._usedCount; }
            set
            {
                if (this._usedCount != value)
                {
                    this._usedCount = value;
                    // PostUsedCountSet assigns UsedCount again, so this setter re-enters. If 7 was
                    // stored and TameUsedCount returns, say, 5, the inner call stores 5 and raises
                    // its events first, then this outer call raises its own. The chain stops once
                    // TameUsedCount returns the value already in the field.
                    this.PostUsedCountSet();
                    this.OnPropertyChanged("UsedCount");
                    this.OnValueChanged("UsedCount");
                }
            }
        }

        public ObservableCollection<DateTime> UsedDates
        {
            get { return this._usedDates; }
            set
            {
                if (this._usedDates != value)
                {
                    this._usedDates = value;
                    // A null collection is accepted but gets no handler, so code reading UsedDates
                    // must allow for null.
                    if (_usedDates != null) {
                        _usedDates.CollectionChanged +=
                            (sender, e) => this.OnValueChanged("UsedDates");
                    }
                    // PropertyChanged fires only when the collection object is replaced; adding or
                    // removing dates raises ValueChanged alone, through the handler above.
                    this.OnPropertyChanged("UsedDates");
                    this.OnValueChanged("UsedDates");
                }
            }
        }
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
                // Nullable comparison: null against null counts as equal, so clearing an ImageID
                // that is already null raises nothing.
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
                if (this._isImage != value)
                {
                    this._isImage = value;
                    this.OnPropertyChanged("IsImage");
                    this.OnValueChanged("IsImage");
                }
            }
        }

        #endregion

        /// <summary>
        /// Adjusts the used count after it has been set.
        /// </summary>
        private void PostUsedCountSet()
        {
            // Passes this whole instance to the helper after _usedCount already holds the new
            // value, and writes the result back through the UsedCount setter, not the field.
            UsedCount = IFrecencyHelper.TameUsedCount(this);
        }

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
            // Explicit accessors wrap the NonSerialized delegate field, so the subscriber list is
            // left out when the object is serialized.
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
            // With no subscribers nothing happens, and no PropertyChangedEventArgs is created.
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
            // Every setter calls this after OnPropertyChanged, so within one setter call
            // PropertyChanged listeners run before ValueChanged listeners.
            if (this._valueChanged != null)
            {
                this._valueChanged(this, new ValueChangedEventArgs(propertyName));
            }
        }
        #endregion
    }
}
