/*
 * Models a table placed on a layout: its position and size, page-display flags, column and
 * footer-column lists, header, footer, item and item-footer rows, and the ruled and corner lines
 * around and inside it. Every setter changes state only when the value differs, then raises
 * PropertyChanged followed by ValueChanged. Child objects assigned here are subscribed, so their
 * own ValueChanged comes back out of the panel under the panel's property name. One listener on
 * the panel thereby learns of any edit in the table tree. The constructor creates only the two
 * column lists; rows and lines stay null until assigned.
 */
using System;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Xml.Serialization;

namespace Obtato.Elvevio.Domain.Model
{
    [Serializable]
    public class TablePanel : ILayoutControl, ISizeEditable, IWideEditable, INotifyPropertyChanged, INotifyValueChanged, IRoundCornerEditable, ITableRuledLine
    {
        /// <summary>
        /// Each child reference below is subscribed by its property setter; assigning these fields
        /// directly would skip that forwarding.
        /// </summary>
        private int _itemCount;
        private ObservableCollection<TableColumnInfo> _columns;
        private ObservableCollection<TableFooterColumnInfo> _footerColumns;
        private TableHeaderFooterRowInfo _headerRow;
        private TableHeaderFooterRowInfo _footerRow;
        private ObservableCollection<TableItemFooterRowInfo> _itemFooterRows;
        private TableItemRowInfo _itemRow;
        private bool _hasFooter;
        private double _x;
        private double _y;
        private int _z;
        private bool _isSupplyForm;
        private bool _showOnlyLastPage;
        private bool _showOnlyFirstPage;
        private double _height;
        private double _width;
        private Line _leftTopArcLine;
        private Line _rightTopArcLine;
        private Line _leftBottomArcLine;
        private Line _rightBottomArcLine;
        private Line _headerTopLine;
        private Line _headerBottomLine;
        private Line _itemHorizontalLine;
        private Line _footerTopLine;
        private Line _footerBottomLine;
        private Line _leftLine;
        private Line _verticalLine;
        private Line _rightLine;

        public int ItemCount
        {
            get { return _itemCount; }
            set
            {
                // Stored as given; no check ties it to the item rows or to Height, and negative
                // values are accepted.
                if (_itemCount != value)
                {
                    _itemCount = value;
                    OnPropertyChanged("ItemCount");
                    OnValueChanged("ItemCount");
                }
            }
        }

        public ObservableCollection<TableColumnInfo> Columns
        {
            get { return _columns; }
            set
            {
                // Reference check, so handing back the same collection instance does not add a
                // second set of handlers.
                if (_columns != value)
                {
                    _columns = value;
                    if (_columns != null)
                    {
                        // Items already in the assigned collection are hooked here; later items
                        // are hooked as they are added.
                        foreach (var item in _columns)
                        {
                            item.ValueChanged += (ss, ee) => { OnValueChanged("Columns"); };
                        }
                        // Any change to the list, removals and clearing included, raises Columns
                        // once before new items are hooked. Example: Columns.Add(c) raises
                        // Columns; when c.ColumnWidth later changes from 20 to 30, c raises
                        // ColumnWidth, which this handler turns into Columns.
                        _columns.CollectionChanged += (sender, e) =>
                        {
                            OnValueChanged("Columns");
                            ModelHelper.ForEachNewItems<TableColumnInfo>(e, o =>
                            {
                                o.ValueChanged += (ss, ee) => { OnValueChanged("Columns"); };
                            });
                        };
                    }
                    // PropertyChanged fires only when the list is replaced, never for edits within
                    // it; bindings that must follow item edits need the collection's own events or
                    // ValueChanged.
                    OnPropertyChanged("Columns");
                    OnValueChanged("Columns");
                }
            }
        }

        /// <summary>
        /// Same hooking rules as Columns: earlier collections stay hooked, items present at
        /// assignment are hooked, and re-added items are hooked again.
        /// </summary>
        public ObservableCollection<TableFooterColumnInfo> FooterColumns
        {
            get { return _footerColumns; }
            set
            {
                if (_footerColumns != value)
                {
                    _footerColumns = value;
                    if (_footerColumns != null)
                    {
                        // A ColumnHideIfGensenEmpty toggle on a hooked footer column surfaces here
                        // as FooterColumns.
                        foreach (var item in _footerColumns)
                        {
                            item.ValueChanged += (ss, ee) => { OnValueChanged("FooterColumns"); };
                        }
                        // Moves within the list also fire this handler, so reordering footer
                        // columns raises FooterColumns even though no column's value changed.
                        _footerColumns.CollectionChanged += (sender, e) =>
                        {
                            OnValueChanged("FooterColumns");
                            ModelHelper.ForEachNewItems<TableFooterColumnInfo>(e, o =>
                            {
                                o.ValueChanged += (ss, ee) => { OnValueChanged("FooterColumns"); };
                            });
                        };
                    }
                    // Raised even when the new value is null, so listeners must accept a null
                    // FooterColumns.
                    OnPropertyChanged("FooterColumns");
                    OnValueChanged("FooterColumns");
                }
            }
        }

        public TableHeaderFooterRowInfo HeaderRow
        {
            get { return _headerRow; }
            set
            {
                // Reference comparison, so assigning the same row object again changes nothing and
                // adds no handler.
                if (_headerRow != value)
                {
                    _headerRow = value;
                    if (_headerRow != null)
                    {
                        // A row's ValueChanged already folds its cell edits into Cells, so an edit
                        // to a header cell arrives here in two steps: from the cell to the row's
                        // Cells, then from the row to HeaderRow.
                        _headerRow.ValueChanged += (sender, e) => { OnValueChanged("HeaderRow"); };
                    }
                    OnPropertyChanged("HeaderRow");
                    OnValueChanged("HeaderRow");
                }
            }
        }

        public TableHeaderFooterRowInfo FooterRow
        {
            get { return _footerRow; }
            set
            {
                if (_footerRow != value)
                {
                    _footerRow = value;
                    if (_footerRow != null)
                    {
                        // Header and footer rows share a type, so the reported name HeaderRow or
                        // FooterRow is how a listener tells which one changed; the inner property
                        // name is not passed on.
                        _footerRow.ValueChanged += (sender, e) => { OnValueChanged("FooterRow"); };
                    }
                    OnPropertyChanged("FooterRow");
                    OnValueChanged("FooterRow");
                }
            }
        }

        /// <summary>
        /// Same hooking rules as FooterColumns. The constructor leaves this null, so callers must assign
        /// it before adding rows.
        /// </summary>
        public ObservableCollection<TableItemFooterRowInfo> ItemFooterRows
        {
            get { return _itemFooterRows; }
            set
            {
                if (_itemFooterRows != value)
                {
                    _itemFooterRows = value;
                    if (_itemFooterRows != null)
                    {
                        // Rows that come with the assigned collection are hooked here, and any of
                        // their edits is reported as ItemFooterRows, not under the row's own
                        // property name.
                        foreach (var item in _itemFooterRows)
                        {
                            item.ValueChanged += (ss, ee) => { OnValueChanged("ItemFooterRows"); };
                        }
                        _itemFooterRows.CollectionChanged += (sender, e) =>
                        {
                            OnValueChanged("ItemFooterRows");
                            // Adding a row raises ItemFooterRows for the add. Once the helper has
                            // passed that row to this callback, changing its Text from empty to
                            // Subtotal raises ItemFooterRows again.
                            ModelHelper.ForEachNewItems<TableItemFooterRowInfo>(e, o =>
                            {
                                o.ValueChanged += (ss, ee) => { OnValueChanged("ItemFooterRows"); };
                            });
                        };
                    }
                    // The first collection assigned raises ItemFooterRows even when it is empty,
                    // so a listener sees one change per assignment.
                    OnPropertyChanged("ItemFooterRows");
                    OnValueChanged("ItemFooterRows");
                }
            }
        }

        public TableItemRowInfo ItemRow
        {
            get { return _itemRow; }
            set
            {
                if (_itemRow != value)
                {
                    _itemRow = value;
                    if (_itemRow != null)
                    {
                        // Stripe, background, height and cell edits in the item row all reach a
                        // panel listener under the single name ItemRow.
                        _itemRow.ValueChanged += (sender, e) => { OnValueChanged("ItemRow"); };
                    }
                    OnPropertyChanged("ItemRow");
                    OnValueChanged("ItemRow");
                }
            }
        }

        public bool HasFooter
        {
            get { return _hasFooter; }
            set
            {
                // Only a flag; it does not create, clear or null FooterRow or FooterColumns, so
                // those keep their contents whichever way it is set.
                if (_hasFooter != value)
                {
                    _hasFooter = value;
                    OnPropertyChanged("HasFooter");
                    OnValueChanged("HasFooter");
                }
            }
        }

        public override double X
        {
            get { return _x; }
            set
            {
                // X, Y, Z and the page flags override base-class members. The coordinates are
                // doubles compared exactly, so moving by any nonzero amount raises X or Y once per
                // assignment.
                if (_x != value)
                {
                    _x = value;
                    OnPropertyChanged("X");
                    OnValueChanged("X");
                }
            }
        }

        public override double Y
        {
            get { return _y; }
            set
            {
                if (_y != value)
                {
                    _y = value;
                    OnPropertyChanged("Y");
                    OnValueChanged("Y");
                }
            }
        }

        public override int Z
        {
            get { return _z; }
            set
            {
                // Z is an int compared exactly; any value, negatives included, is stored.
                if (_z != value)
                {
                    _z = value;
                    OnPropertyChanged("Z");
                    OnValueChanged("Z");
                }
            }
        }

        public override bool IsSupplyForm
        {
            get { return _isSupplyForm; }
            set
            {
                // Stored and reported like the other flags, with no effect on any other member of
                // this class.
                if (_isSupplyForm != value)
                {
                    _isSupplyForm = value;
                    OnPropertyChanged("IsSupplyForm");
                    OnValueChanged("IsSupplyForm");
                }
            }
        }

        public override bool ShowOnlyLastPage
        {
            get { return _showOnlyLastPage; }
            set
            {
                // Independent of ShowOnlyFirstPage: both may be true at once, since neither setter
                // changes the other.
                if (_showOnlyLastPage != value)
                {
                    _showOnlyLastPage = value;
                    OnPropertyChanged("ShowOnlyLastPage");
                    OnValueChanged("ShowOnlyLastPage");
                }
            }
        }

        public override bool ShowOnlyFirstPage
        {
            get { return _showOnlyFirstPage; }
            set
            {
                if (_showOnlyFirstPage != value)
                {
                    _showOnlyFirstPage = value;
                    OnPropertyChanged("ShowOnlyFirstPage");
                    OnValueChanged("ShowOnlyFirstPage");
                }
            }
        }

        public double Height
        {
            get { return _height; }
            set
            {
                // Height and Width are not tied to row heights or column widths; resizing the
                // panel leaves its children untouched, and no check rejects negative sizes.
                if (_height != value)
                {
                    _height = value;
                    OnPropertyChanged("Height");
                    OnValueChanged("Height");
                }
            }
        }

        public double Width
        {
            get { return _width; }
            set
            {
                // Example: setting Width from 100 to 100 raises nothing, while 100 to 120 raises
                // PropertyChanged then ValueChanged, both named Width, with the panel itself as
                // sender.
                if (_width != value)
                {
                    _width = value;
                    OnPropertyChanged("Width");
                    OnValueChanged("Width");
                }
            }
        }

        public Line LeftTopArcLine
        {
            get { return _leftTopArcLine; }
            set
            {
                // Each line setter follows one pattern. The assigned Line's own ValueChanged is
                // passed on under this property's name, so a listener can tell that LeftTopArcLine
                // changed but not which of the line's fields did.
                if (_leftTopArcLine != value)
                {
                    _leftTopArcLine = value;
                    // Assigning null raises both events but subscribes nothing.
                    if (_leftTopArcLine != null)
                    {
                        _leftTopArcLine.ValueChanged += (sender, e) => { OnValueChanged("LeftTopArcLine"); };
                    }
                    OnPropertyChanged("LeftTopArcLine");
                    OnValueChanged("LeftTopArcLine");
                }
            }
        }

        public Line RightTopArcLine
        {
            get { return _rightTopArcLine; }
            set
            {
                if (_rightTopArcLine != value)
                {
                    _rightTopArcLine = value;
                    if (_rightTopArcLine != null)
                    {
                        _rightTopArcLine.ValueChanged += (sender, e) => { OnValueChanged("RightTopArcLine"); };
                    }
                    OnPropertyChanged("RightTopArcLine");
                    OnValueChanged("RightTopArcLine");
                }
            }
        }

        public Line LeftBottomArcLine
        {
            get { return _leftBottomArcLine; }
            set
            {
                if (_leftBottomArcLine != value)
                {
                    _leftBottomArcLine = value;
                    if (_leftBottomArcLine != null)
                    {
                        _leftBottomArcLine.ValueChanged += (sender, e) => { OnValueChanged("LeftBottomArcLine"); };
                    }
                    OnPropertyChanged("LeftBottomArcLine");
                    OnValueChanged("LeftBottomArcLine");
                }
            }
        }

        public Line RightBottomArcLine
        {
            get { return _rightBottomArcLine; }
            set
            {
                if (_rightBottomArcLine != value)
                {
                    _rightBottomArcLine = value;
                    if (_rightBottomArcLine != null)
                    {
                        _rightBottomArcLine.ValueChanged += (sender, e) => { OnValueChanged("RightBottomArcLine"); };
                    }
                    OnPropertyChanged("RightBottomArcLine");
                    OnValueChanged("RightBottomArcLine");
                }
            }
        }

        public Line HeaderTopLine
        {
            get { return _headerTopLine; }
            set
            {
                if (_headerTopLine != value)
                {
                    _headerTopLine = value;
                    if (_headerTopLine != null)
                    {
                        // Each line property hooks its own Line, so putting one Line object into
                        // two properties makes a single edit to it raise both names.
                        _headerTopLine.ValueChanged += (sender, e) => { OnValueChanged("HeaderTopLine"); };
                    }
                    OnPropertyChanged("HeaderTopLine");
                    OnValueChanged("HeaderTopLine");
                }
            }
        }

        public Line HeaderBottomLine
        {
            get { return _headerBottomLine; }
            set
            {
                if (_headerBottomLine != value)
                {
                    _headerBottomLine = value;
                    if (_headerBottomLine != null)
                    {
                        _headerBottomLine.ValueChanged += (sender, e) => { OnValueChanged("HeaderBottomLine"); };
                    }
                    OnPropertyChanged("HeaderBottomLine");
                    OnValueChanged("HeaderBottomLine");
                }
            }
        }

        public Line ItemHorizontalLine
        {
            get { return _itemHorizontalLine; }
            set
            {
                if (_itemHorizontalLine != value)
                {
                    _itemHorizontalLine = value;
                    if (_itemHorizontalLine != null)
                    {
                        _itemHorizontalLine.ValueChanged += (sender, e) => { OnValueChanged("ItemHorizontalLine"); };
                    }
                    OnPropertyChanged("ItemHorizontalLine");
                    OnValueChanged("ItemHorizontalLine");
                }
            }
        }

        public Line FooterTopLine
        {
            get { return _footerTopLine; }
            set
            {
                if (_footerTopLine != value)
                {
                    _footerTopLine = value;
                    if (_footerTopLine != null)
                    {
                        // Footer lines are hooked and reported whether or not HasFooter is true.
                        _footerTopLine.ValueChanged += (sender, e) => { OnValueChanged("FooterTopLine"); };
                    }
                    OnPropertyChanged("FooterTopLine");
                    OnValueChanged("FooterTopLine");
                }
            }
        }

        public Line FooterBottomLine
        {
            get { return _footerBottomLine; }
            set
            {
                if (_footerBottomLine != value)
                {
                    _footerBottomLine = value;
                    if (_footerBottomLine != null)
                    {
                        _footerBottomLine.ValueChanged += (sender, e) => { OnValueChanged("FooterBottomLine"); };
                    }
                    OnPropertyChanged("FooterBottomLine");
                    OnValueChanged("FooterBottomLine");
                }
            }
        }

        public Line LeftLine
        {
            get { return _leftLine; }
            set
            {
                if (_leftLine != value)
                {
                    _leftLine = value;
                    if (_leftLine != null)
                    {
                        _leftLine.ValueChanged += (sender, e) => { OnValueChanged("LeftLine"); };
                    }
                    OnPropertyChanged("LeftLine");
                    OnValueChanged("LeftLine");
                }
            }
        }

        public Line VerticalLine
        {
            get { return _verticalLine; }
            set
            {
                if (_verticalLine != value)
                {
                    _verticalLine = value;
                    if (_verticalLine != null)
                    {
                        _verticalLine.ValueChanged += (sender, e) => { OnValueChanged("VerticalLine"); };
                    }
                    OnPropertyChanged("VerticalLine");
                    OnValueChanged("VerticalLine");
                }
            }
        }

        public Line RightLine
        {
            get { return _rightLine; }
            set
            {
                // This class does not enumerate its lines, so a new line property needs its own
                // field, setter hook and event names.
                if (_rightLine != value)
                {
                    _rightLine = value;
                    if (_rightLine != null)
                    {
                        _rightLine.ValueChanged += (sender, e) => { OnValueChanged("RightLine"); };
                    }
                    OnPropertyChanged("RightLine");
                    OnValueChanged("RightLine");
                }
            }
        }

        /// <summary>
        /// Subscriber lists are kept out of binary serialization, so a deserialized panel has no
        /// listeners. The hooks to the column and row info children are gone too, because their
        /// handler fields are marked the same way.
        /// </summary>
        [NonSerialized]
        private PropertyChangedEventHandler _propertyChanged;

        /// <summary>
        /// Declared as an override, so subscribers attached through a base-class reference land in
        /// this field as well.
        /// </summary>
        public override event PropertyChangedEventHandler PropertyChanged
        {
            add { _propertyChanged += value; }
            remove { _propertyChanged -= value; }
        }

        private void OnPropertyChanged(string propertyName)
        {
            // The local copy guards against a concurrent last unsubscribe between the null check
            // and the call.
            var handler = _propertyChanged;
            if (handler != null)
            {
                handler(this, new PropertyChangedEventArgs(propertyName));
            }
        }

        [NonSerialized]
        private EventHandler<ValueChangedEventArgs> _valueChanged;

        /// <summary>
        /// Overrides the base event; the sender and name in each raise come from OnValueChanged
        /// below.
        /// </summary>
        public override event EventHandler<ValueChangedEventArgs> ValueChanged
        {
            add { _valueChanged += value; }
            remove { _valueChanged -= value; }
        }

        private void OnValueChanged(string propertyName)
        {
            // All forwarding from children ends here, and the sender passed on is always this
            // panel, never the child that changed.
            var handler = _valueChanged;
            if (handler != null)
            {
                handler(this, new ValueChangedEventArgs(propertyName));
            }
        }

        /// <summary>
        /// Only the two column lists are created, through their setters so their hooks are
        /// attached. HeaderRow, FooterRow, ItemRow and every Line stay null, so code that reads
        /// them must check or assign first.
        /// </summary>
        public TablePanel()
        {
            Columns = new ObservableCollection<TableColumnInfo>();
            FooterColumns = new ObservableCollection<TableFooterColumnInfo>();
        }
    }
}
