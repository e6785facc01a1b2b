using System.ComponentModel;

namespace Obtato.Seikyu.Model
{
    /// <summary>
    /// 幅を編集可能なコントロールのインターフェイス。
    /// </summary>
    public interface IWideEditable : INotifyPropertyChanged
    {
        /// <summary>
        /// 幅。
        /// </summary>
        double Width { get; set; }
    }
}
