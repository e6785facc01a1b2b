/*
 * Summary row below a table's item rows: it keeps which total to show (ItemFooterType) and a text,
 * and stores them in a TableItemFooterRowInfo model on top of the background data saved by
 * TableItemRowViewModel. Its background follows the item rows, whose background changes are pushed
 * to every footer row of the same table, while its own background and text style options stay
 * switched off.
 */
using System.ComponentModel;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;
using Obtato.Elvevio.Domain.Model;
using Obtato.Elvevio.Presentation.Helpers;
using Obtato.Elvevio.Presentation.UIComponents.UndoEx2;

namespace Obtato.Elvevio.Presentation.ViewModels.FormEdit.Common.UIComponents
{
    public class TableItemFooterRowViewModel : TableItemRowViewModel, ITableItemFooterRowLayout, ITableRowLayout
    {
        private static PropertyChangedEventArgs _itemFooterTypeChangeArgs = ObservableHelper.CreateArgs<TableItemFooterRowViewModel>(x => x.ItemFooterType);
        private static PropertyChangedEventArgs _textChangeArgs = ObservableHelper.CreateArgs<TableItemFooterRowViewModel>(x => x.Text);
        private static PropertyChangedEventArgs _backgroundChangeArgs = ObservableHelper.CreateArgs<TableItemFooterRowViewModel>(x => x.Background);

        private ItemFooterType _itemFooterType;
        [Hierarchy(StatusType = TargetType.Stop)]
        // 表示する集計値
        public ItemFooterType ItemFooterType
        {
            get { return _itemFooterType; }
            set
            {
                if (_itemFooterType != value)
                {
                    _itemFooterType = value;
                    NotifyPropertyChanged(_itemFooterTypeChangeArgs);
                }
            }
        }

        private string _text;
        [Hierarchy(StatusType = TargetType.Stop)]
        // 表示する文字列
        public string Text
        {
            get { return _text; }
            set
            {
                if (_text != value)
                {
                    _text = value;
                    NotifyPropertyChanged(_textChangeArgs);
                }
            }
        }

        [Hierarchy(StatusType = TargetType.Stop)]
        public override Brush Background
        {
            // Stores nothing: the value goes to OnBackgroundChanging, which for a footer row stops
            // after the base handling without updating other rows, and the inherited getter still
            // reads BackgroundStripe.Background; the notification is raised on every set so
            // bindings read that brush again.
            set
            {
                this.OnBackgroundChanging(this.Background, value);
                NotifyPropertyChanged(_backgroundChangeArgs);
            }
        }

        public override void Initialize()
        {
            base.Initialize();

            this.ItemFooterType = ItemFooterType.Empty;
            this.Text = string.Empty;
            this.IsUseBackground = false;
            this.IsUseTextStyle = false;
        }

        public override void Save()
        {
            // Created before base.Save so TableItemRowViewModel.Save, which only creates a model
            // when none exists, keeps this footer type.
            if (this.Model == null) _model = new Domain.Model.TableItemFooterRowInfo();

            base.Save();

            var model = this.Model as Domain.Model.TableItemFooterRowInfo;
            if (model == null) return;

            model.ItemFooterType = this.ItemFooterType;
            model.Text = this.Text;
        }

        protected override void Load()
        {
            base.Load();

            var model = this.Model as Domain.Model.TableItemFooterRowInfo;
            if (model == null) return;

            this.ItemFooterType = model.ItemFooterType;
            this.Text = model.Text;

            // Turned off again after loading, so a loaded footer row never uses its own background
            // or text style.
            this.IsUseBackground = false;
            this.IsUseTextStyle = false;
        }

        protected override void OnTableChanged()
        {
            base.OnTableChanged();

            // Set after the base chain has run, so this value wins over anything the base classes
            // set for the new table.
            this.IsUseTableRowPanel = true;
        }
    }
}
