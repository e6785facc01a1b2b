using System.Collections.ObjectModel;
using System.ComponentModel;

namespace Obtato.Seikyu.Model
{
    /// <summary>
    /// TableControlの行を表すインターフェイス。
    /// </summary>
    public interface ITableRowInfo : ITableComponent, INotifyPropertyChanged
    {
        /// <summary>
        /// セクションの数。
        /// </summary>
        int SectionCount { get; set; }

        /// <summary>
        /// 行の高さ。
        /// </summary>
        double RowHeight { get; set; }

        /// <summary>
        /// セル。
        /// </summary>
        ObservableCollection<TableCellInfo> Cells { get; set; }
    }
}
