// Stand-in for Infragistics.Windows.DataPresenter (InfragisticsWPF4.DataPresenter): the data grid
// types the layouter uses. Records wrap the items of DataSource, fields are the declared ones (an
// UnboundField reads its BindingPath) or else the items' public properties, and selection, active
// cell, sorting and edit mode are kept as plain state. It draws a header of the visible fields'
// labels and each record as a DataRecordCellArea of CellValuePresenters; a click selects the
// record (Ctrl adds or removes it, Shift selects the range from the active record).
using System;
using System.Collections;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Collections.Specialized;
using System.ComponentModel;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Data;
using System.Windows.Input;
using System.Windows.Media;
using Infragistics.Windows.DataPresenter.Events;

namespace Infragistics.Windows.DataPresenter
{
    public enum FieldLengthUnitType { Auto, Pixel }

    public struct FieldLength
    {
        public FieldLength(double value) : this(value, FieldLengthUnitType.Pixel) { }

        public FieldLength(double value, FieldLengthUnitType unitType)
        {
            Value = value;
            UnitType = unitType;
        }

        public double Value { get; }

        public FieldLengthUnitType UnitType { get; }
    }

    public class Field : INotifyPropertyChanged
    {
        private FieldLength? _width;
        private Visibility _visibility = Visibility.Visible;

        public event PropertyChangedEventHandler PropertyChanged;

        public string Name { get; set; }

        public object Label { get; set; }

        public int Index { get; internal set; }

        public bool IsPrimary { get; set; }

        public bool AllowEditResolved { get; set; } = true;

        public double LabelWidthResolved { get; set; }

        public double CellWidthResolved => _width.HasValue ? _width.Value.Value : 0;

        public FieldLength? Width
        {
            get { return _width; }
            set
            {
                _width = value;
                OnPropertyChanged(nameof(Width));
                OnPropertyChanged(nameof(CellWidthResolved));
            }
        }

        public Visibility Visibility
        {
            get { return _visibility; }
            set { _visibility = value; OnPropertyChanged(nameof(Visibility)); }
        }

        /// <summary>Property path of the field's value in a record's data item.</summary>
        internal virtual string ValuePath => Name;

        /// <summary>Sizes the field to its label.</summary>
        public void PerformAutoSize()
        {
            // This stub never sets LabelWidthResolved, so this gives a Width of 0 pixels unless a
            // caller sets that value first, whereas Infragistics measures the field's label and
            // cell contents.
            Width = new FieldLength(LabelWidthResolved, FieldLengthUnitType.Pixel);
        }

        private void OnPropertyChanged(string name)
        {
            PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(name));
        }
    }

    /// <summary>Field whose value is read from the data item at BindingPath.</summary>
    public class UnboundField : Field
    {
        public PropertyPath BindingPath { get; set; }

        internal override string ValuePath => BindingPath?.Path ?? Name;
    }

    public class FieldCollection : ObservableCollection<Field>
    {
        public Field this[string name] => this.FirstOrDefault(f => f.Name == name);
    }

    public class FieldSortDescription
    {
        public Field Field { get; set; }

        public string FieldName { get; set; }

        public ListSortDirection Direction { get; set; }
    }

    public class FieldSortDescriptionCollection : ObservableCollection<FieldSortDescription>
    {
    }

    public class FieldLayout
    {
        public FieldCollection Fields { get; } = new FieldCollection();

        public FieldSortDescriptionCollection SortedFields { get; } = new FieldSortDescriptionCollection();
    }

    public class FieldLayoutCollection : ObservableCollection<FieldLayout>
    {
    }

    public class Record
    {
        internal DataPresenterBase Owner { get; set; }

        /// <summary>
        /// Read-only in this stub and taken from the owner's SelectedItems.Records; in
        /// Infragistics, IsSelected can also be set to select or deselect the record.
        /// </summary>
        public bool IsSelected => Owner != null && Owner.SelectedItems.Records.Contains(this);

        public bool IsActive
        {
            get { return Owner != null && Owner.ActiveRecord == this; }
            set
            {
                if (Owner == null) { return; }
                if (value) { Owner.ActiveRecord = this; }
                else if (Owner.ActiveRecord == this) { Owner.ActiveRecord = null; }
            }
        }
    }

    public class Cell
    {
        internal Cell(DataRecord record, Field field)
        {
            Record = record;
            Field = field;
        }

        public DataRecord Record { get; }

        public Field Field { get; }
    }

    public class CellCollection
    {
        private readonly DataRecord _record;
        private readonly Dictionary<Field, Cell> _cells = new Dictionary<Field, Cell>();

        internal CellCollection(DataRecord record)
        {
            _record = record;
        }

        public Cell this[Field field]
        {
            get
            {
                Cell cell;
                if (!_cells.TryGetValue(field, out cell))
                {
                    cell = new Cell(_record, field);
                    _cells.Add(field, cell);
                }
                return cell;
            }
        }
    }

    public class DataRecord : Record
    {
        public DataRecord(object dataItem)
        {
            DataItem = dataItem;
            Cells = new CellCollection(this);
        }

        public object DataItem { get; }

        public CellCollection Cells { get; }
    }

    public class RecordCollection : ObservableCollection<Record>
    {
    }

    public class RecordManager
    {
        internal RecordManager(RecordCollection current)
        {
            Current = current;
        }

        public RecordCollection Current { get; }
    }

    public class SelectedRecordCollection : ObservableCollection<Record>
    {
        public void AddRange(Record[] records)
        {
            foreach (var record in records)
            {
                if (!Contains(record)) { Add(record); }
            }
        }
    }

    public class SelectedItemHolder
    {
        /// <summary>
        /// Only records can be selected in this stub, so ClearAllSelected clears just this
        /// collection; Infragistics' SelectedItems also keeps selected cells and fields.
        /// </summary>
        public SelectedRecordCollection Records { get; } = new SelectedRecordCollection();
    }

    /// <summary>Presenter of one cell value; Record and Field are set by the grid that shows it.</summary>
    public class CellValuePresenter : ContentControl
    {
        public DataRecord Record { get; set; }

        public Field Field { get; set; }
    }

    /// <summary>Presenter of a field header.</summary>
    public class LabelPresenter : ContentControl
    {
        public Field Field { get; set; }
    }

    /// <summary>Area holding the cells of one record.</summary>
    public class DataRecordCellArea : ContentControl
    {
        public DataRecord Record { get; set; }
    }

    public static class DataPresenterCommands
    {
        public static readonly RoutedCommand ClearAllSelected = new RoutedCommand("ClearAllSelected", typeof(DataPresenterCommands));
        public static readonly RoutedCommand StartEditMode = new RoutedCommand("StartEditMode", typeof(DataPresenterCommands));
        public static readonly RoutedCommand EndEditModeAndCommitRecord = new RoutedCommand("EndEditModeAndCommitRecord", typeof(DataPresenterCommands));
        public static readonly RoutedCommand CellAbove = new RoutedCommand("CellAbove", typeof(DataPresenterCommands));
        public static readonly RoutedCommand CellBelow = new RoutedCommand("CellBelow", typeof(DataPresenterCommands));
    }

    public class DataPresenterBase : Control
    {
        public static readonly DependencyProperty DataSourceProperty =
            DependencyProperty.Register("DataSource", typeof(IEnumerable), typeof(DataPresenterBase), new PropertyMetadata(null, (d, e) => ((DataPresenterBase)d).OnDataSourceReplaced(e)));

        private readonly RecordCollection _records = new RecordCollection();
        private Cell _activeCell;
        private Record _activeRecord;
        private Panel _rows;

        public DataPresenterBase()
        {
            RecordManager = new RecordManager(_records);
            SelectedItems.Records.CollectionChanged += (s, e) => { OnSelectedItemsChanged(new SelectedItemsChangedEventArgs()); ShowSelection(); };
            var rows = new FrameworkElementFactory(typeof(StackPanel), "PART_Rows");
            rows.SetValue(Grid.IsSharedSizeScopeProperty, true);
            var view = new FrameworkElementFactory(typeof(ScrollViewer));
            view.SetValue(ScrollViewer.HorizontalScrollBarVisibilityProperty, ScrollBarVisibility.Auto);
            view.AppendChild(rows);
            Template = new ControlTemplate(typeof(DataPresenterBase)) { VisualTree = view };
            CommandBindings.Add(new CommandBinding(DataPresenterCommands.ClearAllSelected, (s, e) => SelectedItems.Records.Clear()));
            CommandBindings.Add(new CommandBinding(DataPresenterCommands.StartEditMode, (s, e) => BeginEdit()));
            CommandBindings.Add(new CommandBinding(DataPresenterCommands.EndEditModeAndCommitRecord, (s, e) => EndEdit()));
            CommandBindings.Add(new CommandBinding(DataPresenterCommands.CellAbove, (s, e) => MoveActiveCell(-1)));
            CommandBindings.Add(new CommandBinding(DataPresenterCommands.CellBelow, (s, e) => MoveActiveCell(1)));
        }

        public event EventHandler<FieldLayoutInitializedEventArgs> FieldLayoutInitialized;

        public IEnumerable DataSource
        {
            get { return (IEnumerable)GetValue(DataSourceProperty); }
            set { SetValue(DataSourceProperty, value); }
        }

        public RecordManager RecordManager { get; }

        public RecordCollection Records => _records;

        public FieldLayoutCollection FieldLayouts { get; } = new FieldLayoutCollection();

        public FieldLayout DefaultFieldLayout => FieldLayouts.FirstOrDefault();

        public SelectedItemHolder SelectedItems { get; } = new SelectedItemHolder();

        private bool IsInEditMode { get; set; }

        public Record ActiveRecord
        {
            get { return _activeRecord; }
            set
            {
                _activeRecord = value;
                if (_activeCell != null && _activeCell.Record != value) { _activeCell = null; }
            }
        }

        public Cell ActiveCell
        {
            get { return _activeCell; }
            set
            {
                _activeCell = value;
                if (value != null) { _activeRecord = value.Record; }
            }
        }

        public override void OnApplyTemplate()
        {
            base.OnApplyTemplate();
            _rows = GetTemplateChild("PART_Rows") as Panel;
            ShowRecords();
        }

        /// <summary>A click on a record selects it; Ctrl adds or removes it, Shift selects the range from the active record.</summary>
        protected override void OnPreviewMouseLeftButtonDown(MouseButtonEventArgs e)
        {
            base.OnPreviewMouseLeftButtonDown(e);
            var area = Ancestor<DataRecordCellArea>(e.OriginalSource as DependencyObject);
            if (area == null) { return; }
            var selected = SelectedItems.Records;
            var control = (Keyboard.Modifiers & ModifierKeys.Control) != 0;
            if ((Keyboard.Modifiers & ModifierKeys.Shift) != 0 && _records.Contains(ActiveRecord))
            {
                var from = Math.Min(_records.IndexOf(ActiveRecord), _records.IndexOf(area.Record));
                var to = Math.Max(_records.IndexOf(ActiveRecord), _records.IndexOf(area.Record));
                if (!control) { selected.Clear(); }
                selected.AddRange(_records.Skip(from).Take(to - from + 1).ToArray());
                return;
            }
            if (!control) { selected.Clear(); }
            if (!selected.Remove(area.Record)) { selected.Add(area.Record); }
            var cell = Ancestor<CellValuePresenter>(e.OriginalSource as DependencyObject);
            if (cell != null) { ActiveCell = area.Record.Cells[cell.Field]; }
            else { ActiveRecord = area.Record; }
        }

        /// <summary>
        /// Empty in this stub, so nothing scrolls; Infragistics scrolls the grid until the record
        /// is in view.
        /// </summary>
        public void BringRecordIntoView(Record record)
        {
        }

        /// <summary>
        /// Empty in this stub; Infragistics scrolls until the cell is in view.
        /// </summary>
        public void BringCellIntoView(Cell cell)
        {
        }

        /// <summary>
        /// Empty in this stub, and no SelectedItemsChanged event exists here, so only an override
        /// sees selection changes; in Infragistics this method raises that event.
        /// </summary>
        protected virtual void OnSelectedItemsChanged(SelectedItemsChangedEventArgs args)
        {
        }

        /// <summary>
        /// Never called in this stub, and neither is OnSorted, because a label click does not sort
        /// here; in Infragistics a label click sorts by that field by default and raises the
        /// Sorting and Sorted events.
        /// </summary>
        protected virtual void OnSorting(SortingEventArgs args)
        {
        }

        protected virtual void OnSorted(SortedEventArgs args)
        {
        }

        protected virtual void OnEditModeStarting(EditModeStartingEventArgs args)
        {
        }

        protected virtual void OnEditModeEnding(EditModeEndingEventArgs args)
        {
        }

        protected virtual void OnEditModeEnded(EditModeEndedEventArgs args)
        {
        }

        private static T Ancestor<T>(DependencyObject element) where T : DependencyObject
        {
            while (element != null && !(element is T)) { element = element is Visual ? VisualTreeHelper.GetParent(element) : null; }
            return (T)element;
        }

        private void OnDataSourceReplaced(DependencyPropertyChangedEventArgs e)
        {
            if (e.OldValue is INotifyCollectionChanged old) { old.CollectionChanged -= OnItemsChanged; }
            if (e.NewValue is INotifyCollectionChanged items) { items.CollectionChanged += OnItemsChanged; }
            OnDataSourceChanged();
        }

        private void OnItemsChanged(object sender, NotifyCollectionChangedEventArgs e) => OnDataSourceChanged();

        private void OnFieldChanged(object sender, PropertyChangedEventArgs e)
        {
            if (e.PropertyName == nameof(Field.Visibility)) { ShowRecords(); }
        }

        /// <summary>Draws the header of the visible fields' labels and a DataRecordCellArea of their cells per record.</summary>
        private void ShowRecords()
        {
            if (_rows == null) { return; }
            var fields = DefaultFieldLayout?.Fields.ToList() ?? new List<Field>();
            fields.ForEach(f => { f.PropertyChanged -= OnFieldChanged; f.PropertyChanged += OnFieldChanged; });
            fields.RemoveAll(f => f.Visibility != Visibility.Visible);
            _rows.Children.Clear();
            _rows.Children.Add(Row(fields, f => new LabelPresenter { Field = f, Content = f.Label, FontWeight = FontWeights.Bold }));
            foreach (var record in _records.OfType<DataRecord>())
            {
                _rows.Children.Add(new DataRecordCellArea { Record = record, Content = Row(fields, f =>
                {
                    var cell = new CellValuePresenter { Record = record, Field = f };
                    cell.SetBinding(ContentControl.ContentProperty, new Binding(f.ValuePath) { Source = record.DataItem });
                    return cell;
                }) });
            }
            ShowSelection();
        }

        private static Grid Row(List<Field> fields, Func<Field, FrameworkElement> presenter)
        {
            var row = new Grid { Background = Brushes.Transparent };
            for (var i = 0; i < fields.Count; i++)
            {
                // Every column is Auto-sized and matched across rows by position through
                // SharedSizeGroup, so Field.Width changes nothing on screen here, whereas in
                // Infragistics it sets the field's width.
                row.ColumnDefinitions.Add(new ColumnDefinition { Width = GridLength.Auto, SharedSizeGroup = "F" + i });
                var element = presenter(fields[i]);
                element.Margin = new Thickness(4, 1, 4, 1);
                Grid.SetColumn(element, i);
                row.Children.Add(element);
            }
            return row;
        }

        private void ShowSelection()
        {
            if (_rows == null) { return; }
            foreach (var area in _rows.Children.OfType<DataRecordCellArea>())
            {
                ((Grid)area.Content).Background = area.Record.IsSelected ? SystemColors.HighlightBrush : Brushes.Transparent;
                area.Foreground = area.Record.IsSelected ? SystemColors.HighlightTextBrush : SystemColors.ControlTextBrush;
            }
        }

        private void OnDataSourceChanged()
        {
            SelectedItems.Records.Clear();
            _activeCell = null;
            _activeRecord = null;
            _records.Clear();
            var items = DataSource?.Cast<object>().ToList() ?? new List<object>();
            if (FieldLayouts.Count == 0 && items.Count > 0)
            {
                var layout = new FieldLayout();
                var index = 0;
                foreach (var property in items[0].GetType().GetProperties().Where(p => p.GetIndexParameters().Length == 0))
                {
                    layout.Fields.Add(new Field { Name = property.Name, Label = property.Name, Index = index++, AllowEditResolved = property.CanWrite });
                }
                FieldLayouts.Add(layout);
                FieldLayoutInitialized?.Invoke(this, new FieldLayoutInitializedEventArgs(layout));
            }
            foreach (var item in items)
            {
                _records.Add(new DataRecord(item) { Owner = this });
            }
            ApplySort();
            ShowRecords();
        }

        /// <summary>
        /// Sorting runs only from OnDataSourceChanged, so changing SortedFields later does not
        /// reorder the records in this stub; Infragistics re-sorts when SortedFields changes.
        /// </summary>
        private void ApplySort()
        {
            var layout = DefaultFieldLayout;
            if (layout == null || layout.SortedFields.Count == 0) { return; }
            IEnumerable<DataRecord> sorted = _records.OfType<DataRecord>().ToList();
            IOrderedEnumerable<DataRecord> ordered = null;
            foreach (var description in layout.SortedFields)
            {
                var path = (description.Field ?? layout.Fields[description.FieldName])?.ValuePath ?? description.FieldName;
                Func<DataRecord, object> key = r => path.Split('.').Aggregate(r.DataItem, (o, name) => o?.GetType().GetProperty(name)?.GetValue(o));
                var comparer = Comparer<object>.Default;
                if (ordered == null)
                {
                    ordered = description.Direction == ListSortDirection.Ascending ? sorted.OrderBy(key, comparer) : sorted.OrderByDescending(key, comparer);
                }
                else
                {
                    ordered = description.Direction == ListSortDirection.Ascending ? ordered.ThenBy(key, comparer) : ordered.ThenByDescending(key, comparer);
                }
            }
            var result = ordered.ToList();
            for (var i = 0; i < result.Count; i++)
            {
                var oldIndex = _records.IndexOf(result[i]);
                if (oldIndex != i) { _records.Move(oldIndex, i); }
            }
        }

        /// <summary>
        /// Edit mode in this stub is only the IsInEditMode flag plus the Starting, Ending and Ended
        /// callbacks: no editor appears and no cell value changes, whereas Infragistics opens an
        /// editor in the active cell.
        /// </summary>
        private void BeginEdit()
        {
            if (IsInEditMode || ActiveCell == null) { return; }
            var starting = new EditModeStartingEventArgs(ActiveCell);
            OnEditModeStarting(starting);
            if (starting.Cancel) { return; }
            IsInEditMode = true;
        }

        private void EndEdit()
        {
            if (!IsInEditMode || ActiveCell == null) { return; }
            var ending = new EditModeEndingEventArgs(ActiveCell);
            OnEditModeEnding(ending);
            if (ending.Cancel) { return; }
            IsInEditMode = false;
            OnEditModeEnded(new EditModeEndedEventArgs(ActiveCell));
        }

        private void MoveActiveCell(int offset)
        {
            if (ActiveCell == null) { return; }
            var index = _records.IndexOf(ActiveCell.Record) + offset;
            if (index < 0 || index >= _records.Count) { return; }
            var record = _records[index] as DataRecord;
            if (record != null) { ActiveCell = record.Cells[ActiveCell.Field]; }
        }
    }

    public class XamDataGrid : DataPresenterBase
    {
    }
}

namespace Infragistics.Windows.DataPresenter.Events
{
    public class FieldLayoutInitializedEventArgs : EventArgs
    {
        public FieldLayoutInitializedEventArgs(FieldLayout fieldLayout)
        {
            FieldLayout = fieldLayout;
        }

        public FieldLayout FieldLayout { get; }
    }

    public class SelectedItemsChangedEventArgs : EventArgs
    {
    }

    public class SortingEventArgs : EventArgs
    {
        public SortingEventArgs(Field field, FieldSortDescription sortDescription)
        {
            Field = field;
            SortDescription = sortDescription;
        }

        public Field Field { get; }

        public FieldSortDescription SortDescription { get; }

        public bool Cancel { get; set; }
    }

    public class SortedEventArgs : EventArgs
    {
        public SortedEventArgs(Field field)
        {
            Field = field;
        }

        public Field Field { get; }
    }

    public class EditModeStartingEventArgs : EventArgs
    {
        public EditModeStartingEventArgs(Cell cell)
        {
            Cell = cell;
        }

        public Cell Cell { get; }

        public bool Cancel { get; set; }
    }

    public class EditModeEndingEventArgs : EventArgs
    {
        public EditModeEndingEventArgs(Cell cell)
        {
            Cell = cell;
        }

        public Cell Cell { get; }

        public bool Cancel { get; set; }
    }

    public class EditModeEndedEventArgs : EventArgs
    {
        public EditModeEndedEventArgs(Cell cell)
        {
            Cell = cell;
        }

        public Cell Cell { get; }
    }
}
