using System.ComponentModel;

namespace Obtato.Seikyu.Model
{
    /// <summary>
    /// TableControlの列情報を表すインターフェイス。
    /// </summary>
    public interface ITableColumnInfo : ITableComponent, INotifyPropertyChanged
    {
        /// <summary>
        /// 列の幅。
        /// </summary>
        double ColumnWidth { get; set; }
    }
}
