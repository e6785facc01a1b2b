/*
 * Describes a header or footer row of a table: a section count, a row height and an observable
 * cell collection. Changes to the scalar values raise PropertyChanged then ValueChanged. Changes
 * to the cell list, or to a cell hooked through it, surface as a ValueChanged named Cells, so a
 * TablePanel listening on this row sees any of them as one HeaderRow or FooterRow change. The
 * constructor installs an empty collection through the setter, so the hook is in place from the
 * start.
 */
using System;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Xml.Serialization;

namespace Obtato.Elvevio.Domain.Model
{
    [Serializable]
    public class TableHeaderFooterRowInfo : ITableRowInfo, ITableComponent, INotifyPropertyChanged, INotifyValueChanged
    {
        private int _sectionCount;
        private double _rowHeight;
        private ObservableCollection<TableCellInfo> _cells;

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
                // The collection is compared by reference, so assigning the same instance again
                // neither re-hooks it nor raises events; assigning null leaves no cells and still
                // raises both events.
                if (_cells != value)
                {
                    _cells = value;
                    if (_cells != null)
                    {
                        // Every collection change, removals and resets included, raises Cells
                        // first. Only afterwards are the items reported as new subscribed, so a
                        // later edit inside one of those cells also raises Cells.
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
        /// Assigning through the property rather than the field is what attaches the
        /// CollectionChanged hook.
        /// </summary>
        public TableHeaderFooterRowInfo()
        {
            Cells = new ObservableCollection<TableCellInfo>();
        }
    }
}
