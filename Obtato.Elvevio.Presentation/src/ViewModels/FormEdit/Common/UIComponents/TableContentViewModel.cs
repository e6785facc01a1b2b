/*
 * Base view model for the parts of a table in the form editor: it keeps the domain model, the
 * owning TableViewModel and the selection state, and exposes the table-wide layout, line and
 * border settings by reading and writing them on that owning table. Assigning Model runs Load and
 * assigning Table runs OnTableChanged, both before the change notification, so subclasses refresh
 * their state from these hooks. Child view models that are themselves table content receive the
 * same Table when initialized, so a nested subtree shares one owning table.
 */
using System.ComponentModel;
using System.Windows.Controls.Primitives;
using Obtato.Elvevio.Domain.Model;
using Obtato.Elvevio.Presentation.Helpers;
using Obtato.Elvevio.Presentation.UIComponents.UndoEx2;
using Obtato.Elvevio.Presentation.ViewModels.FormEdit.Helpers;

namespace Obtato.Elvevio.Presentation.ViewModels.FormEdit.Common.UIComponents
{
    public class TableContentViewModel : FormChildViewModel, ISelectable, ITableLayout, ITableBorder, ILineStyle
    {
        private static PropertyChangedEventArgs _modelChangeArgs = ObservableHelper.CreateArgs<TableContentViewModel>(x => x.Model);
        private static PropertyChangedEventArgs _tableChangeArgs = ObservableHelper.CreateArgs<TableContentViewModel>(x => x.Table);
        private static PropertyChangedEventArgs _isSelectedChangeArgs = ObservableHelper.CreateArgs<TableContentViewModel>(x => x.IsSelected);
        private static PropertyChangedEventArgs _tableLayoutChangeArgs = ObservableHelper.CreateArgs<TableContentViewModel>(x => x.TableLayout);
        private static PropertyChangedEventArgs _isUseLineChangeArgs = ObservableHelper.CreateArgs<TableContentViewModel>(x => x.IsUseLine);
        private static PropertyChangedEventArgs _lineArgsChangeArgs = ObservableHelper.CreateArgs<TableViewModel>(x => x.LineArgs);
        private static PropertyChangedEventArgs _tableBorderChangeArgs = ObservableHelper.CreateArgs<TableContentViewModel>(x => x.TableBorder);
        private static PropertyChangedEventArgs _isUseTableColumnChangeArgs = ObservableHelper.CreateArgs<TableContentViewModel>(x => x.IsUseTableColumn);
        private static PropertyChangedEventArgs _isUseTableRowChangeArgs = ObservableHelper.CreateArgs<TableContentViewModel>(x => x.IsUseTableRow);
        private static PropertyChangedEventArgs _isUseTableFooterChangeArgs = ObservableHelper.CreateArgs<TableContentViewModel>(x => x.IsUseTableFooter);

        protected ITableComponent _model;
        public ITableComponent Model
        {
            get { return _model; }
            set
            {
                if (_model != value)
                {
                    _model = value;
                    this.Load();
                    NotifyPropertyChanged(_modelChangeArgs);
                }
            }
        }

        private TableViewModel _table;
        public TableViewModel Table
        {
            get { return _table; }
            set
            {
                if (_table != value)
                {
                    _table = value;
                    this.OnTableChanged();
                    NotifyPropertyChanged(_tableChangeArgs);
                }
            }
        }

        private bool _isSelected;
        public bool IsSelected
        {
            get { return _isSelected; }
            set
            {
                if (_isSelected != value)
                {
                    _isSelected = value;
                    NotifyPropertyChanged(_isSelectedChangeArgs);
                }
            }
        }

        public TableLayoutArgsViewModel TableLayout
        {
            // Nothing is stored here: get and set go straight to Table, so a set changes the value
            // on the owning table itself.
            get { return this.Table.TableLayout; }
            set
            {
                if (this.Table.TableLayout != value)
                {
                    this.Table.TableLayout = value;
                    NotifyPropertyChanged(_tableLayoutChangeArgs);
                }
            }
        }

        /// <summary>
        /// Starts true; OnTableChanged sets it again for each assigned table.
        /// </summary>
        private bool _isUseLine = true;
        public bool IsUseLine
        {
            get { return this._isUseLine; }
            set
            {
                if (this._isUseLine != value)
                {
                    this._isUseLine = value;
                    NotifyPropertyChanged(_isUseLineChangeArgs);
                }
            }
        }

        [Hierarchy(StatusType = TargetType.Advance)]
        public LineArgsViewModel LineArgs
        {
            get { return this.Table.LineArgs; }
            set
            {
                if (this.Table.LineArgs != value)
                {
                    this.Table.LineArgs = value;
                    NotifyPropertyChanged(_lineArgsChangeArgs);
                }
            }
        }

        [Hierarchy(StatusType = TargetType.Advance)]
        public TableBorderArgsViewModel TableBorder
        {
            get { return this.Table.TableBorder; }
            set
            {
                if (this.Table.TableBorder != value)
                {
                    this.Table.TableBorder = value;
                    NotifyPropertyChanged(_tableBorderChangeArgs);
                }
            }
        }

        private bool _isUseTableColumn;
        public bool IsUseTableColumn
        {
            get { return _isUseTableColumn; }
            set
            {
                if (_isUseTableColumn != value)
                {
                    _isUseTableColumn = value;
                    NotifyPropertyChanged(_isUseTableColumnChangeArgs);
                }
            }
        }

        private bool _isUseTableRow;
        public bool IsUseTableRow
        {
            get { return _isUseTableRow; }
            set
            {
                if (_isUseTableRow != value)
                {
                    _isUseTableRow = value;
                    NotifyPropertyChanged(_isUseTableRowChangeArgs);
                }
            }
        }

        private bool _isUseTableFooter;
        public bool IsUseTableFooter
        {
            get { return _isUseTableFooter; }
            set
            {
                if (_isUseTableFooter != value)
                {
                    _isUseTableFooter = value;
                    NotifyPropertyChanged(_isUseTableFooterChangeArgs);
                }
            }
        }

        public virtual void Initialize()
        {
        }
        /// <summary>
        /// Overrides of Save create the model in _model when it is null and then call base, so the
        /// most derived override picks the model type and each base level only fills in its own
        /// fields.
        /// </summary>
        public virtual void Save()
        {
        }
        /// <summary>
        /// Called from the Model setter; overrides call base first and then copy fields only if the
        /// model has the type they expect.
        /// </summary>
        protected virtual void Load()
        {
        }

        protected virtual void OnTableChanged()
        {
            this.TableLayout = this.Table.TableLayout;
            this.LineArgs = this.Table.LineArgs;
            this.TableBorder = this.Table.TableBorder;

            // Supply forms turn off the column, row, footer and line options; any other table
            // turns them all on, so switching tables always overwrites earlier values.
            if (this.Table.IsSupplyForm)
            {
                this.IsUseTableColumn = false;
                this.IsUseTableRow = false;
                this.IsUseTableFooter = false;

                this.IsUseLine = false;
            }
            else
            {
                this.IsUseTableColumn = true;
                this.IsUseTableRow = true;
                this.IsUseTableFooter = true;

                this.IsUseLine = true;
            }
        }

        protected override void InitializeChild(FormEditChildViewModel child)
        {
            base.InitializeChild(child);

            var tableChild = child as TableContentViewModel;
            if (tableChild != null)
            {
                // Passing the table down gives the child its table-wide settings and runs its
                // OnTableChanged without a separate assignment; children of other types get only
                // the base initialization.
                tableChild.Table = this.Table;
            }
        }
    }
}
