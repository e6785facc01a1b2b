/*
 * Describes the repeated item row of a table: striping and background settings, a section count, a
 * row height and its cells. Each setter acts only on a differing value, raising PropertyChanged
 * and then ValueChanged with the property's name. Edits to the cell list, or to cells hooked
 * through it, are reported as ValueChanged named Cells. A TablePanel holding this row as ItemRow
 * passes any of these on as an ItemRow change.
 */
using System;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Xml.Serialization;

namespace Obtato.Elvevio.Domain.Model
{
    [Serializable]
    public class TableItemRowInfo : ITableRowInfo, ITableComponent, INotifyPropertyChanged, INotifyValueChanged, IBackgroundEditable
    {
        /// <summary>
        /// UseStripe and StripeBackground are stored independently; no setter here clears one when
        /// the other changes, and UseBackgroundTheme likewise leaves Background untouched.
        /// </summary>
        private bool _useStripe;
        private ColorInfo _stripeBackground;
        private ColorInfo _background;
        private bool _useBackgroundTheme;
        private int _sectionCount;
        private double _rowHeight;
        private ObservableCollection<TableCellInfo> _cells;

        public bool UseStripe
        {
            get { return _useStripe; }
            set
            {
                if (_useStripe != value)
                {
                    _useStripe = value;
                    OnPropertyChanged("UseStripe");
                    OnValueChanged("UseStripe");
                }
            }
        }

        public ColorInfo StripeBackground
        {
            get { return _stripeBackground; }
            set
            {
                // ColorInfo is compared with its != operator, and the setter subscribes to nothing
                // on the assigned object. Only assigning a different color raises events; this row
                // does not report edits made inside the ColorInfo it holds.
                if (_stripeBackground != value)
                {
                    _stripeBackground = value;
                    OnPropertyChanged("StripeBackground");
                    OnValueChanged("StripeBackground");
                }
            }
        }

        public ColorInfo Background
        {
            get { return _background; }
            set
            {
                if (_background != value)
                {
                    _background = value;
                    OnPropertyChanged("Background");
                    OnValueChanged("Background");
                }
            }
        }

        /// <summary>
        /// A plain flag; each toggle raises one PropertyChanged and one ValueChanged, both named
        /// UseBackgroundTheme.
        /// </summary>
        public bool UseBackgroundTheme
        {
            get { return _useBackgroundTheme; }
            set
            {
                if (_useBackgroundTheme != value)
                {
                    _useBackgroundTheme = value;
                    OnPropertyChanged("UseBackgroundTheme");
                    OnValueChanged("UseBackgroundTheme");
                }
            }
        }

        public int SectionCount
        {
            get { return _sectionCount; }
            set
            {
                if (_sectionCount != value)
                {
                    _sectionCount = value;
                    OnPropertyChanged("SectionCount");
                    OnValueChanged("SectionCount");
                }
            }
        }

        public double RowHeight
        {
            get { return _rowHeight; }
            set
            {
                if (_rowHeight != value)
                {
                    _rowHeight = value;
                    OnPropertyChanged("RowHeight");
                    OnValueChanged("RowHeight");
                }
            }
        }

        public ObservableCollection<TableCellInfo> Cells
        {
            get { return _cells; }
            set
            {
                if (_cells != value)
                {
                    _cells = value;
                    if (_cells != null)
                    {
                        // Both lambdas capture this row, so each change is reported under the
                        // single name Cells, whichever cell or list operation caused it.
                        _cells.CollectionChanged += (sender, e) =>
                        {
                            OnValueChanged("Cells");
                            ModelHelper.ForEachNewItems<TableCellInfo>(e, o =>
                            {
                                o.ValueChanged += (ss, ee) => { OnValueChanged("Cells"); };
                            });
                        };
                    }
                    OnPropertyChanged("Cells");
                    OnValueChanged("Cells");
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

        /// <summary>
        /// A new row leaves both color properties and both flags at their defaults, with an empty
        /// cell list that is already hooked.
        /// </summary>
        public TableItemRowInfo()
        {
            Cells = new ObservableCollection<TableCellInfo>();
        }
    }
}
