/*
 * Holds the width of one footer column and a flag named ColumnHideIfGensenEmpty, both as
 * change-notifying state. Each setter stores only a differing value, then raises PropertyChanged
 * followed by ValueChanged with the property's name. TablePanel subscribes to ValueChanged on
 * footer columns in its FooterColumns collection and passes each one on as a FooterColumns change.
 */
using System;
using System.ComponentModel;
using System.Xml.Serialization;

namespace Obtato.Elvevio.Domain.Model
{
    [Serializable]
    public class TableFooterColumnInfo : ITableColumnInfo, ITableComponent, INotifyPropertyChanged, INotifyValueChanged
    {
        private bool _columnHideIfGensenEmpty;
        private double _columnWidth;

        public bool ColumnHideIfGensenEmpty
        {
            get { return _columnHideIfGensenEmpty; }
            set
            {
                // A bool only changes when flipped, so each true/false toggle raises exactly one
                // pair of events.
                if (_columnHideIfGensenEmpty != value)
                {
                    _columnHideIfGensenEmpty = value;
                    OnPropertyChanged("ColumnHideIfGensenEmpty");
                    OnValueChanged("ColumnHideIfGensenEmpty");
                }
            }
        }

        public double ColumnWidth
        {
            get { return _columnWidth; }
            set
            {
                // Setting 12.5 when 12.5 is stored does nothing; setting 12.5 over 12.0 stores it
                // and raises both events with the name ColumnWidth.
                if (_columnWidth != value)
                {
                    _columnWidth = value;
                    OnPropertyChanged("ColumnWidth");
                    OnValueChanged("ColumnWidth");
                }
            }
        }

        [NonSerialized]
        private PropertyChangedEventHandler _propertyChanged;

        public event PropertyChangedEventHandler PropertyChanged
        {
            add { _propertyChanged += value; }
            remove { _propertyChanged -= value; }
        }

        private void OnPropertyChanged(string propertyName)
        {
            var handler = _propertyChanged;
            if (handler != null)
            {
                handler(this, new PropertyChangedEventArgs(propertyName));
            }
        }

        /// <summary>
        /// This field is not carried through binary serialization, so handlers must be subscribed
        /// again on a deserialized copy.
        /// </summary>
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
