
namespace Obtato.Elvevio.Domain.Model
{
    using System;
    using System.ComponentModel;

    /// <summary>
    /// The table cell info.
    /// </summary>
    [Serializable]
    public class TableCellInfo : ITableComponent, INotifyPropertyChanged, INotifyValueChanged
    {
        #region Private Fields
        /// <summary>
        /// The _ section index.
        /// </summary>
        private int _sectionIndex;

        /// <summary>
        /// The _ column index.
        /// </summary>
        private int _columnIndex;

        /// <summary>
        /// The _control.
        /// </summary>
        private ITextBox _control;
        #endregion

        #region Public Properties
        /// <summary>
        /// Gets or sets _section index.
        /// </summary>
        public int SectionIndex
        {
            get
            {
                return this._sectionIndex;
            }

            set
            {
                // Setting the same index again raises no event. Only real changes reach listeners.
                if (this._sectionIndex != value)
                {
                    this._sectionIndex = value;
                    this.OnPropertyChanged("SectionIndex");
                    this.OnValueChanged("SectionIndex");
                }
            }
        }

        /// <summary>
        /// Gets or sets _column index.
        /// </summary>
        public int ColumnIndex
        {
            get
            {
                return this._columnIndex;
            }

            set
            {
                if (this._columnIndex != value)
                {
                    this._columnIndex = value;
                    this.OnPropertyChanged("ColumnIndex");
                    this.OnValueChanged("ColumnIndex");
                }
            }
        }

        /// <summary>
        /// Gets or sets control.
        /// </summary>
        public ITextBox Control
        {
            get
            {
                return this._control;
            }

            set
            {
                if (this._control != value)
                {
                    this._control = value;
                    // Every non-null control gets a handler that reports an edit inside the text
                    // box as a change of "Control" on this cell. A control swapped out keeps the
                    // handler it was given and can still raise "Control" here.
                    if (this._control != null) {
                        // The handler is added after the field is assigned, so it is never added
                        // to a null control. Setting null only clears the field and raises both
                        // events.
                        this._control.ValueChanged +=
                            (sender, e) => this.OnValueChanged("Control");
                    }
                    this.OnPropertyChanged("Control");
                    this.OnValueChanged("Control");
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
            // With no subscriber the change is silent. The handler field is not serialized, so a
            // deserialized cell starts with none.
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
            // ValueChanged fires for the same names as PropertyChanged and also for edits inside
            // the control. It is the broader of the two signals.
            if (this._valueChanged != null)
            {
                this._valueChanged(this, new ValueChangedEventArgs(propertyName));
            }
        }
        #endregion
    }
}
