/*
 * Holds one table column's width as change-notifying state. When the setter sees a new value it
 * raises PropertyChanged and then ValueChanged, and a TablePanel that holds the column raises the
 * latter again as its own Columns change.
 */
using System;
using System.ComponentModel;
using System.Xml.Serialization;

namespace Obtato.Elvevio.Domain.Model
{
    [Serializable]
    public class TableColumnInfo : ITableColumnInfo, ITableComponent, INotifyPropertyChanged, INotifyValueChanged
    {
        private double _columnWidth;

        public double ColumnWidth
        {
            get { return _columnWidth; }
            set
            {
                // Doubles are compared exactly, so assigning the stored width again raises
                // nothing, while any differing value, however small the difference, raises both
                // events.
                if (_columnWidth != value)
                {
                    _columnWidth = value;
                    OnPropertyChanged("ColumnWidth");
                    OnValueChanged("ColumnWidth");
                }
            }
        }

        /// <summary>
        /// Subscribers live in a field excluded from binary serialization, so a deserialized column
        /// starts with none.
        /// </summary>
        [NonSerialized]
        private PropertyChangedEventHandler _propertyChanged;

        public event PropertyChangedEventHandler PropertyChanged
        {
            add { _propertyChanged += value; }
            remove { _propertyChanged -= value; }
        }

        private void OnPropertyChanged(string propertyName)
        {
            // The local copy stops a concurrent unsubscribe from nulling the delegate between the
            // check and the call.
            var handler = _propertyChanged;
            if (handler != null)
            {
                handler(this, new PropertyChangedEventArgs(propertyName));
            }
        }

        [NonSerialized]
        private EventHandler<ValueChangedEventArgs> _valueChanged;

        public event EventHandler<ValueChangedEventArgs> ValueChanged
        {
            add { _valueChanged += value; }
            remove { _valueChanged -= value; }
        }

        private void OnValueChanged(string propertyName)
        {
            var handler = _valueChanged;
            if (handler != null)
            {
                handler(this, new ValueChangedEventArgs(propertyName));
            }
        }
    }
}
