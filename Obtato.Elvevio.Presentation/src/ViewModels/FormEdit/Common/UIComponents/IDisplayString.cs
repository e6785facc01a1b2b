using Obtato.Elvevio.Presentation.ViewModels.FormEdit.Arguments;

namespace Obtato.Elvevio.Presentation.ViewModels.FormEdit.Common.UIComponents
{
    /// <summary>
    /// データの表示方法
    /// </summary>
    public interface IDisplayString
    {
        /// <summary>
        /// コントロールに表示される文字列
        /// </summary>
        string DisplayString { get; set; }

        /// <summary>
        /// 表示用文字列を更新する
        /// </summary>
        void UpdateDisplayString();
    }
}
