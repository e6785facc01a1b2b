using System.ComponentModel;
using System.Xml.Serialization;

namespace Obtato.Elvevio.Domain.Model
{
    /// <summary>
    /// 列情報を表します。
    /// </summary>
    public interface ITableColumnInfo : ITableComponent, INotifyPropertyChanged, INotifyValueChanged
    {
        /// <summary>
        /// 列幅
        /// </summary>
        double ColumnWidth { get; set; }
    }
}
