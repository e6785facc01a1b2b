/*
 * Footer-column variant of a table column that adds the ColumnHideIfGensenEmpty setting on top of
 * the column width and stores both in a TableFooterColumnInfo model. It follows the same Save and
 * Load chain as TableColumnViewModel, calling the base first and then handling its own fields.
 */
using System.ComponentModel;
using System.Windows;
using System.Windows.Controls;
using Obtato.Elvevio.Domain.Model;
using Obtato.Elvevio.Presentation.Helpers;
using Obtato.Elvevio.Presentation.UIComponents.UndoEx2;

namespace Obtato.Elvevio.Presentation.ViewModels.FormEdit.Common.UIComponents
{
    public class TableFooterColumnViewModel : TableColumnViewModel, ITableFooterColumnLayout, ITableColumnLayout
    {
        private static PropertyChangedEventArgs _isUseColumnHideIfGensenEmptyChangeArgs = ObservableHelper.CreateArgs<TableFooterColumnViewModel>(x => x.IsUseColumnHideIfGensenEmpty);
        private static PropertyChangedEventArgs _columnHideIfGensenEmptyChangeArgs = ObservableHelper.CreateArgs<TableFooterColumnViewModel>(x => x.ColumnHideIfGensenEmpty);

        /// <summary>
        /// Starts true and is not changed anywhere in this class.
        /// </summary>
        private bool _isUseColumnHideIfGensenEmpty = true;
        // 列毎設定非表示を使用するか
        public bool IsUseColumnHideIfGensenEmpty
        {
            get { return _isUseColumnHideIfGensenEmpty; }
            set
            {
                if (_isUseColumnHideIfGensenEmpty != value)
                {
                    _isUseColumnHideIfGensenEmpty = value;
                    NotifyPropertyChanged(_isUseColumnHideIfGensenEmptyChangeArgs);
                }
            }
        }

        private bool _columnHideIfGensenEmpty;
        [Hierarchy(StatusType = TargetType.Stop)]
        // テーブル添付行設定非表示
        public bool ColumnHideIfGensenEmpty
        {
            get { return _columnHideIfGensenEmpty; }
            set
            {
                if (_columnHideIfGensenEmpty != value)
                {
                    _columnHideIfGensenEmpty = value;
                    NotifyPropertyChanged(_columnHideIfGensenEmptyChangeArgs);
                }
            }
        }

        public override void Initialize()
        {
            base.Initialize();
            // Runs after the base has set the default width, so a new footer column starts with
            // the setting off.
            this.ColumnHideIfGensenEmpty = false;
        }

        public override void Save()
        {
            // Creating the footer model before base.Save keeps TableColumnViewModel.Save from
            // creating a plain TableColumnInfo, since that only happens when Model is null.
            if (this.Model == null) _model = new Domain.Model.TableFooterColumnInfo();

            base.Save();

            var model = this.Model as Domain.Model.TableFooterColumnInfo;
            if (model == null) return;

            // The width is written here too, so it reaches the model whether or not the base
            // class's cast to TableColumnInfo succeeds.
            model.ColumnWidth = this.ColumnWidth;
            model.ColumnHideIfGensenEmpty = this.ColumnHideIfGensenEmpty;
        }

        protected override void Load()
        {
            base.Load();

            var model = this.Model as Domain.Model.TableFooterColumnInfo;
            if (model == null) return;

            // base.Load has already read the width through ITableColumnInfo; it is read again here
            // together with the hide setting.
            this.ColumnWidth = model.ColumnWidth;
            this.ColumnHideIfGensenEmpty = model.ColumnHideIfGensenEmpty;
        }
    }
}
