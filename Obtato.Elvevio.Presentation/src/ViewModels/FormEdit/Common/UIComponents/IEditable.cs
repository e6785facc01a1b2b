using Obtato.Elvevio.Presentation.ViewModels.FormEdit.Arguments;

namespace Obtato.Elvevio.Presentation.ViewModels.FormEdit.Common.UIComponents
{
    /// <summary>
    /// 編集可否
    /// </summary>
    public interface IEditable
    {
        /// <summary>
        /// 編集可否
        /// </summary>
        bool IsEditable { get; set; }

        /// <summary>
        /// 編集中か
        /// </summary>
        bool IsEditing { get; set; }
    }
}
