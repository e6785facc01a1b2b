using System.ComponentModel;

namespace Obtato.Seikyu.Model
{
    /// <summary>
    /// 背景を編集可能なコントロールのインターフェイス。
    /// </summary>
    public interface IBackgroundEditable : INotifyPropertyChanged
    {
        /// <summary>
        /// 背景。
        /// </summary>
        ColorInfo Background { get; set; }

        /// <summary>
        /// テーマ色を使用するか可否。
        /// </summary>
        bool UseBackgroundTheme { get; set; }
    }
}
