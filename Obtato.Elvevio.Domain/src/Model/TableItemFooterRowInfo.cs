/*
 * Describes a row shown after the items in a table: a text, a footer kind of type ItemFooterType,
 * a section count, a row height and its cells. Setters raise PropertyChanged then ValueChanged
 * only on a real change, and edits to the cell list or to hooked cells are reported as
 * ValueChanged named Cells. For XML, the enum property is hidden from the serializer. It is
 * written instead through a string property under the same element name, which converts with
 * ToString and Enum.Parse and passes the result back through the enum setter.
 */
using System;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Xml.Serialization;

namespace Obtato.Elvevio.Domain.Model
{
    [Serializable]
    public class TableItemFooterRowInfo : ITableRowInfo, ITableComponent, INotifyPropertyChanged, INotifyValueChanged
    {
        /// <summary>
        /// Starts as an empty string rather than null, so a new row's Text can be read without a
        /// null check until someone assigns null.
        /// </summary>
        private string _text = string.Empty;
        private ItemFooterType _itemFooterType;
        private int _sectionCount;
        private double _rowHeight;
        private ObservableCollection<TableCellInfo> _cells;

        public string Text
        {
            get { return _text; }
            set
            {
                // Strings are compared by value, so assigning an equal string built elsewhere
                // raises nothing.
                if (_text != value)
                {
                    _text = value;
                    OnPropertyChanged("Text");
                    OnValueChanged("Text");
                }
            }
        }

        [XmlIgnore]
        public ItemFooterType ItemFooterType
        {
            get { return _itemFooterType; }
            set
            {
                if (_itemFooterType != value)
                {
                    _itemFooterType = value;
                    OnPropertyChanged("ItemFooterType");
                    OnValueChanged("ItemFooterType");
                }
            }
        }

        // XmlSerializerが例外を起こすので、文字列によるシリアライズ/デシリアライズが可能なものに変換したプロパティを定義
        [EditorBrowsable(EditorBrowsableState.Never)]
        [XmlElement(nameof(ItemFooterType))]
        public string ItemFooterTypeForStore
        {
            // Writes the enum member's name, so renaming a member stops earlier stored rows from
            // reading back.
            get { return this.ItemFooterType.ToString(); }
            // Enum.Parse is case-sensitive here and throws for null or for a name the enum lacks.
            // A valid name goes through the ItemFooterType setter, so reading it raises both
            // events whenever it differs from the current value.
            set { this.ItemFooterType = (ItemFooterType)Enum.Parse(typeof(ItemFooterType), value); }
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
                        // Any list change raises Cells, and cells reported as new then get a
                        // handler that raises Cells again on their own edits.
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
        /// Only the cell list is created here; Text starts empty and the enum starts at its zero
        /// value.
        /// </summary>
        public TableItemFooterRowInfo()
        {
            Cells = new ObservableCollection<TableCellInfo>();
        }
    }
}
