/*
 * Holds the settings for a table layout: whether a footer is shown, the column, footer column and
 * row counts, and the footer row count used when an item footer is shown. Every property follows
 * one pattern: the setter compares with the stored value and, only on a change, stores it and
 * raises PropertyChanged with event args built once per type from the property expression. No
 * range or consistency checks are made, so zero or negative counts, or footer counts set while
 * IsShowFooter is false, are kept as given. Each property carries a Hierarchy attribute with
 * StatusType set to TargetType.Stop.
 */
using Obtato.Elvevio.Domain.Helpers;
using Obtato.Elvevio.Domain.Model;
using Obtato.Elvevio.Presentation.Helpers;
using Obtato.Elvevio.Presentation.UIComponents.UndoEx2;
using Obtato.Elvevio.Presentation.ViewModels.FormEdit.Arguments;
using Obtato.Elvevio.Presentation.ViewModels.FormEdit.Helpers;
using System.ComponentModel;

namespace Obtato.Elvevio.Presentation.ViewModels.FormEdit.Common.UIComponents
{
    /// <summary>
    /// テーブルレイアウト引数のViewModelクラス
    /// </summary>
    public class TableLayoutArgsViewModel : ViewModelBase
    {
        /// <summary>
        /// フッターの有無
        /// </summary>
        [Hierarchy(StatusType = TargetType.Stop)]
        public bool IsShowFooter
        {
            get { return _isShowFooter; }
            set
            {
                // Setting the current value again raises no notification.
                if (_isShowFooter != value)
                {
                    _isShowFooter = value;
                    // The event args come from a static field, so every instance raises this
                    // property's change with the same args object.
                    NotifyPropertyChanged(_isShowFooterChangeArgs);
                }
            }
        }

        /// <summary>
        /// 列数
        /// </summary>
        [Hierarchy(StatusType = TargetType.Stop)]
        public int ColumnCount
        {
            get { return _columnCount; }
            set
            {
                // Any int is accepted, including zero or negative values.
                if (_columnCount != value)
                {
                    _columnCount = value;
                    NotifyPropertyChanged(_columnCountChangeArgs);
                }
            }
        }

        /// <summary>
        /// フッター列数
        /// </summary>
        [Hierarchy(StatusType = TargetType.Stop)]
        public int FooterColumnCount
        {
            get { return _footerColumnCount; }
            set
            {
                // FooterColumnCount is stored independently of ColumnCount; nothing here keeps it
                // at or below the column count.
                if (_footerColumnCount != value)
                {
                    _footerColumnCount = value;
                    NotifyPropertyChanged(_footerColumnCountChangeArgs);
                }
            }
        }

        /// <summary>
        /// 行数
        /// </summary>
        [Hierarchy(StatusType = TargetType.Stop)]
        public int RowCount
        {
            get { return _rowCount; }
            set
            {
                // Any int is accepted; RowCount is not tied to ItemFooterRowCount.
                if (_rowCount != value)
                {
                    _rowCount = value;
                    NotifyPropertyChanged(_rowCountChangeArgs);
                }
            }
        }

        /// <summary>
        /// 項目フッターを表示する場合のフッター行数
        /// </summary>
        [Hierarchy(StatusType = TargetType.Stop)]
        public int ItemFooterRowCount
        {
            get { return _itemFooterRowCount; }
            set
            {
                // Stored even when IsShowFooter is false, since this class does not link the two
                // properties.
                if (_itemFooterRowCount != value)
                {
                    _itemFooterRowCount = value;
                    NotifyPropertyChanged(_itemFooterRowCountChangeArgs);
                }
            }
        }

        /// <summary>
        /// フッターの有無を表示ステータスに関連付ける
        /// </summary>
        private static PropertyChangedEventArgs _isShowFooterChangeArgs = ObservableHelper.CreateArgs<TableLayoutArgsViewModel>(x => x.IsShowFooter);
        /// <summary>
        /// フッターの有無
        /// </summary>
        private bool _isShowFooter;
        /// <summary>
        /// 列数を表示ステータスに関連付ける
        /// </summary>
        private static PropertyChangedEventArgs _columnCountChangeArgs = ObservableHelper.CreateArgs<TableLayoutArgsViewModel>(x => x.ColumnCount);
        /// <summary>
        /// 列数
        /// </summary>
        private int _columnCount;
        /// <summary>
        /// フッター列数を表示ステータスに関連付ける
        /// </summary>
        private static PropertyChangedEventArgs _footerColumnCountChangeArgs = ObservableHelper.CreateArgs<TableLayoutArgsViewModel>(x => x.FooterColumnCount);
        /// <summary>
        /// フッター列数
        /// </summary>
        private int _footerColumnCount;
        /// <summary>
        /// 行数を表示ステータスに関連付ける
        /// </summary>
        private static PropertyChangedEventArgs _rowCountChangeArgs = ObservableHelper.CreateArgs<TableLayoutArgsViewModel>(x => x.RowCount);
        /// <summary>
        /// 行数
        /// </summary>
        private int _rowCount;
        /// <summary>
        /// 項目フッターを表示する場合のフッター行数を表示ステータスに関連付ける
        /// </summary>
        private static PropertyChangedEventArgs _itemFooterRowCountChangeArgs = ObservableHelper.CreateArgs<TableLayoutArgsViewModel>(x => x.ItemFooterRowCount);
        /// <summary>
        /// 項目フッターを表示する場合のフッター行数
        /// </summary>
        private int _itemFooterRowCount;
        #region "生成・破棄"
        /// <summary>
        /// フォームテーブルレイアウトの引数ViewModelクラスを生成する。
        /// </summary>
        public TableLayoutArgsViewModel() { }
        #endregion
    }
}
