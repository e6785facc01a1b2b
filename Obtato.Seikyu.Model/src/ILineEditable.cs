using System.ComponentModel;

namespace Obtato.Seikyu.Model
{
    /// <summary>
    /// 線を編集可能な図コントロールのインターフェイス。
    /// </summary>
    public interface ILineEditable : INotifyPropertyChanged
    {
        /// <summary>
        /// 外周線。
        /// </summary>
        Line Line { get; set; }
    }
}
