// Stand-in for Infragistics.Windows.DataPresenter (InfragisticsWPF4.DataPresenter): the data grid
// types the layouter uses. Records wrap the items of DataSource, fields are the items' public
// properties, and selection, active cell, sorting and edit mode are kept as plain state.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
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

        /// <summary>Sizes the field to its label.</summary>
        public void PerformAutoSize()
        {
            Width = new FieldLength(LabelWidthResolved, FieldLengthUnitType.Pixel);
        }

        private void OnPropertyChanged(string name)
        {
            PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(name));
        }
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
            DependencyProperty.Register("DataSource", typeof(IEnumerable), typeof(DataPresenterBase), new PropertyMetadata(null, (d, e) => ((DataPresenterBase)d).OnDataSourceChanged()));

        private readonly RecordCollection _records = new RecordCollection();
        private Cell _activeCell;
        private Record _activeRecord;

        public DataPresenterBase()
        {
            RecordManager = new RecordManager(_records);
            SelectedItems.Records.CollectionChanged += (s, e) => OnSelectedItemsChanged(new SelectedItemsChangedEventArgs());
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

        public void BringRecordIntoView(Record record)
        {
        }

        public void BringCellIntoView(Cell cell)
        {
        }

        protected virtual void OnSelectedItemsChanged(SelectedItemsChangedEventArgs args)
        {
        }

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
        }

        private void ApplySort()
        {
            var layout = DefaultFieldLayout;
            if (layout == null || layout.SortedFields.Count == 0) { return; }
            IEnumerable<DataRecord> sorted = _records.OfType<DataRecord>().ToList();
            IOrderedEnumerable<DataRecord> ordered = null;
            foreach (var description in layout.SortedFields)
            {
                var name = description.Field?.Name ?? description.FieldName;
                Func<DataRecord, object> key = r => r.DataItem?.GetType().GetProperty(name)?.GetValue(r.DataItem);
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
