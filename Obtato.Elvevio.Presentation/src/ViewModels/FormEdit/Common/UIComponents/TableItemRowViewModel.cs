/*
 * Item row of a table whose background and stripe live in a StripeArgsViewModel taken from the
 * owning table when Table is assigned. Setting Background writes into that stripe object, then
 * OnBackgroundChanging copies the new brush to every footer row of the table so summary rows
 * follow the item rows. Save and Load move the background, stripe brush, stripe flag and theme
 * flag between the stripe object and a TableItemRowInfo model, converting brushes to and from
 * color info. Table must be assigned before Model, because Load reads BackgroundStripe.
 */
using System.ComponentModel;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;
using Obtato.Elvevio.Presentation.Helpers;
using Obtato.Elvevio.Presentation.UIComponents.UndoEx2;
using Obtato.Elvevio.Presentation.ViewModels.FormEdit.Helpers;

namespace Obtato.Elvevio.Presentation.ViewModels.FormEdit.Common.UIComponents
{
    public class TableItemRowViewModel : TableRowViewModel, IBackgroundStripe, IBackground
    {
        private static PropertyChangedEventArgs _rowIndexChangeArgs = ObservableHelper.CreateArgs<TableItemRowViewModel>(x => x.RowIndex);
        private static PropertyChangedEventArgs _backgroundChangeArgs = ObservableHelper.CreateArgs<TableItemRowViewModel>(x => x.Background);
        private static PropertyChangedEventArgs _backgroundSripeChangeArgs = ObservableHelper.CreateArgs<TableItemRowViewModel>(x => x.BackgroundStripe);
        private static PropertyChangedEventArgs _dataChangeArgs = ObservableHelper.CreateArgs<TableItemRowViewModel>(x => x.Data);

        private int _rowIndex;
        [Hierarchy(StatusType = TargetType.Stop)]
        public int RowIndex
        {
            get { return _rowIndex; }
            set
            {
                if (_rowIndex != value)
                {
                    _rowIndex = value;
                    NotifyPropertyChanged(_rowIndexChangeArgs);
                }
            }
        }

        // ビューとのバインディングで使われる
        [Hierarchy(StatusType = TargetType.Stop)]
        public override Brush Background
        {
            // Throws while BackgroundStripe is null, that is before a table has been assigned.
            get { return this.BackgroundStripe.Background; }
            set
            {
                if (this.BackgroundStripe.Background != value)
                {
                    // The old brush is kept before the stripe is overwritten so
                    // OnBackgroundChanging receives both values.
                    var oldValue = this.BackgroundStripe.Background;
                    this.BackgroundStripe.Background = value;
                    this.OnBackgroundChanging(oldValue, value);
                    NotifyPropertyChanged(_backgroundChangeArgs);
                }
            }
        }

        private StripeArgsViewModel _backgroundSripe;
        [Hierarchy(StatusType = TargetType.Advance)]
        public StripeArgsViewModel BackgroundStripe
        {
            get { return _backgroundSripe; }
            set
            {
                if (_backgroundSripe != value)
                {
                    _backgroundSripe = value;
                    NotifyPropertyChanged(_backgroundSripeChangeArgs);
                }
            }
        }

        private object _data;
        public object Data
        {
            get { return _data; }
            set
            {
                if (_data != value)
                {
                    _data = value;
                    NotifyPropertyChanged(_dataChangeArgs);
                }
            }
        }

        public override void Initialize()
        {
            base.Initialize();

            // A new item row defaults to two sections and a row height of 1.2 cm converted to
            // pixels.
            this.TableRowLayout.SectionCount = 2;
            this.TableRowLayout.RowHeight = DoubleHelper.CmToPixcel(1.2);
        }

        public override void Save()
        {
            // Created only when no model exists, so a subclass that created its own model first
            // keeps it.
            if (this.Model == null) _model = new Domain.Model.TableItemRowInfo();

            base.Save();

            var model = this.Model as Domain.Model.TableItemRowInfo;
            if (model == null) return;

            // Each brush is converted to color info for the model; the stripe flag and theme flag
            // are copied as they are.
            model.Background = this.BackgroundStripe.Background.ToColorInfo();
            model.StripeBackground = this.BackgroundStripe.Stripe.ToColorInfo();
            model.UseStripe = this.BackgroundStripe.IsStripe;
            model.UseBackgroundTheme = this.IsUseBackgroundTheme;
        }

        protected override void Load()
        {
            base.Load();

            var model = this.Model as Domain.Model.TableItemRowInfo;
            if (model == null) return;

            // Writes the stripe fields directly, so the Background setter and its push to footer
            // rows do not run during loading.
            this.BackgroundStripe.Background = model.Background.ToBrush();
            this.BackgroundStripe.Stripe = model.StripeBackground.ToBrush();
            this.BackgroundStripe.IsStripe = model.UseStripe;

            this.IsUseBackgroundTheme = model.UseBackgroundTheme;

            // 行内のセルの背景を更新
            foreach (var cell in this.TableCells)
            {
                // Background here reads the brush just loaded into the stripe, so each cell
                // matches the row.
                cell.Background = this.Background;
                cell.IsUseBackgroundTheme = this.IsUseBackgroundTheme;
            }
        }

        protected override void OnTableChanged()
        {
            base.OnTableChanged();

            // The row takes the table's stripe object after base.OnTableChanged has applied the
            // table-wide settings.
            this.BackgroundStripe = this.Table.BackgroundStripe;
        }

        protected override void OnBackgroundChanging(Brush oldValue, Brush newValue)
        {
            base.OnBackgroundChanging(oldValue, newValue);

            // 集計行でないなら、集計行の色も変更
            if (this is TableItemFooterRowViewModel) return;

            // Runs only for item rows; each footer row's Background setter then raises its own
            // notification without storing or forwarding the brush.
            foreach (var row in this.Table.TableItemFooterRows)
            {
                row.Background = newValue;
            }
        }
    }
}
