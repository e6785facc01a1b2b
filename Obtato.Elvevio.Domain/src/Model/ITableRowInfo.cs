using System.Collections.ObjectModel;
using System.ComponentModel;

namespace Obtato.Elvevio.Domain.Model {
    /// <summary>
    /// 行情報を表します。
    /// </summary>
    public interface ITableRowInfo : ITableComponent, INotifyPropertyChanged, INotifyValueChanged  {
        /// <summary>
        /// セクション数
        /// </summary>
        int SectionCount { get; set; }
        /// <summary>
        /// 行の高さ
        /// </summary>
        double RowHeight { get; set; }
        /// <summary>
        /// 子セルのモデルの一覧
        /// </summary>
        ObservableCollection<TableCellInfo> Cells { get; set; }
    }
}
