using System.ComponentModel;

namespace Obtato.Seikyu.Model
{
    /// <summary>
    /// 重なっているセルの罫線を編集可能なコントロールのインターフェイス。
    /// </summary>
    public interface IStackCellRuledLineEditable : IRuledLineEditable, INotifyPropertyChanged
    {
        /// <summary>
        /// 内側縦に引く線。
        /// </summary>
        Line VerticalLine { get; set; }
    }
}
