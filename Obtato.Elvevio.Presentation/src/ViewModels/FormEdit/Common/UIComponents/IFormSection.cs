using Obtato.Elvevio.Presentation.ViewModels.FormEdit.Arguments;

namespace Obtato.Elvevio.Presentation.ViewModels.FormEdit.Common.UIComponents
{
    /// <summary>
    /// レイアウトのセクション コントロール
    /// </summary>
    public interface IFormSection : IForm
    {
        /// <summary>
        /// 伝票行
        /// </summary>
        int SectionCount { get; set; }
    }
}
