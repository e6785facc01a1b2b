using Obtato.Elvevio.Presentation.ViewModels.FormEdit.Arguments;

namespace Obtato.Elvevio.Presentation.ViewModels.FormEdit.Common.UIComponents
{
    /// <summary>
    /// ページフォーマット
    /// </summary>
    public interface IPageFormat : IData
    {
        /// <summary>
        /// 現在ページ番号
        /// </summary>
        int CurrentPageNo { get; set; }

        /// <summary>
        /// ページサイズ
        /// </summary>
        int PageSize { get; set; }

        /// <summary>
        /// ページ番号順序
        /// </summary>
        NumberOfPagesFormat NumberOfPagesFormat { get; set; }
    }
}
