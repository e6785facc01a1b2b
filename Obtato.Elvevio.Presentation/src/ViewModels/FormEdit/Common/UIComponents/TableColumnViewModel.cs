/*
 * Holds a table column's position and width, and moves the width between this view model and a
 * TableColumnInfo model through the Save and Load hooks inherited from TableContentViewModel. Both
 * properties raise a change notification only when the new value differs from the stored one.
 */
using System.ComponentModel;
using Obtato.Elvevio.Presentation.Helpers;
using Obtato.Elvevio.Presentation.UIComponents.UndoEx2;

namespace Obtato.Elvevio.Presentation.ViewModels.FormEdit.Common.UIComponents
{
    public class TableColumnViewModel : TableContentViewModel, ITableColumnLayout
    {
        private static PropertyChangedEventArgs _columnIndexChangeArgs = ObservableHelper.CreateArgs<TableColumnViewModel>(x => x.ColumnIndex);
        private static PropertyChangedEventArgs _columnWidthChangeArgs = ObservableHelper.CreateArgs<TableColumnViewModel>(x => x.ColumnWidth);

        private int _columnIndex;
        [Hierarchy(StatusType = TargetType.Stop)]
        // DataGridの列序数
        public int ColumnIndex
        {
            get { return _columnIndex; }
            set
            {
                if (_columnIndex != value)
                {
                    _columnIndex = value;
                    NotifyPropertyChanged(_columnIndexChangeArgs);
                }
            }
        }
        private double _columnWidth;
        [Hierarchy(StatusType = TargetType.Stop)]
        // 列幅
        public double ColumnWidth
        {
            get { return _columnWidth; }
            set
            {
                if (_columnWidth != value)
                {
                    _columnWidth = value;
                    NotifyPropertyChanged(_columnWidthChangeArgs);
                }
            }
        }

        public override void Initialize()
        {
            // A new column starts 3 cm wide, converted to pixels by DoubleHelper.
            this.ColumnWidth = DoubleHelper.CmToPixcel(3.0);
        }

        public override void Save()
        {
            // The model is created in the field rather than through Model, so Load does not run
            // and no Model change is raised; subclasses create their own model before calling
            // here, so this branch only runs when no override created one.
            if (this.Model == null) _model = new Domain.Model.TableColumnInfo();

            base.Save();

            var model = this.Model as Domain.Model.TableColumnInfo;
            if (model == null) return;

            // Only the width is copied to the model here.
            model.ColumnWidth = this.ColumnWidth;
        }

        protected override void Load()
        {
            base.Load();

            // Reads through the ITableColumnInfo interface, so any model implementing it supplies
            // a width, not only TableColumnInfo.
            var model = this.Model as Domain.Model.ITableColumnInfo;
            if (model == null) return;

            this.ColumnWidth = model.ColumnWidth;
        }
    }
}
