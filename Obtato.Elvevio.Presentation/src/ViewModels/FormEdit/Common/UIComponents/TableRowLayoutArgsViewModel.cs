/*
 * Holds the arguments for a table layout's detail rows: the section count and the height of each
 * detail row. Both setters store the value and raise PropertyChanged only when it differs from the
 * stored one, using event args created once per type from the property expressions, and neither
 * checks its range.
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
    /// テーブルレイアウトの明細行引数のViewModelクラス
    /// </summary>
    public class TableRowLayoutArgsViewModel : ViewModelBase
    {
        /// <summary>
        /// セクション数
        /// </summary>
        [Hierarchy(StatusType = TargetType.Stop)]
        public int SectionCount
        {
            get { return _sectionCount; }
            set
            {
                // Any int is accepted, including zero or negative values.
                if (_sectionCount != value)
                {
                    _sectionCount = value;
                    NotifyPropertyChanged(_sectionCountChangeArgs);
                }
            }
        }

        /// <summary>
        /// 明細行の行の高さ
        /// </summary>
        [Hierarchy(StatusType = TargetType.Stop)]
        public double RowHeight
        {
            get { return _rowHeight; }
            set
            {
                // The height is compared with exact double equality, so any tiny difference counts
                // as a change; NaN never equals itself, so assigning NaN raises a notification
                // each time.
                if (_rowHeight != value)
                {
                    _rowHeight = value;
                    // _rowHeightCountChangeArgs is the cached args object for RowHeight, shared by
                    // all instances.
                    NotifyPropertyChanged(_rowHeightCountChangeArgs);
                }
            }
        }

        /// <summary>
        /// セクション数を表示ステータスに関連付ける
        /// </summary>
        private static PropertyChangedEventArgs _sectionCountChangeArgs = ObservableHelper.CreateArgs<TableRowLayoutArgsViewModel>(x => x.SectionCount);
        /// <summary>
        /// セクション数
        /// </summary>
        private int _sectionCount;
        /// <summary>
        /// 明細行の行の高さを表示ステータスに関連付ける
        /// </summary>
        private static PropertyChangedEventArgs _rowHeightCountChangeArgs = ObservableHelper.CreateArgs<TableRowLayoutArgsViewModel>(x => x.RowHeight);
        /// <summary>
        /// 明細行の行の高さ
        /// </summary>
        private double _rowHeight;

        #region "生成・破棄"
        /// <summary>
        /// テーブルレイアウト明細行の引数ViewModelクラスを生成する。
        /// </summary>
        public TableRowLayoutArgsViewModel() { }
        #endregion
    }
}
