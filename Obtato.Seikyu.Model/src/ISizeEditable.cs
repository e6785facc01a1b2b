using System.ComponentModel;

namespace Obtato.Seikyu.Model
{
    /// <summary>
    /// サイズを編集可能なコントロールのインターフェイス。
    /// </summary>
    public interface ISizeEditable : IWideEditable, INotifyPropertyChanged
    {
        /// <summary>
        /// 高さ。
        /// </summary>
        double Height { get; set; }
    }
}
