using Obtato.Elvevio.Domain.Model;

namespace Obtato.Elvevio.Presentation.ViewModels.FormEdit.Common.UIComponents
{
    /// <summary>
    /// 帳表項目の設定
    /// </summary>
    public interface ITile : IForm
    {

        /// <summary>
        /// 伝票 列数
        /// </summary>
        int ColumnCount { get; set; }

        /// <summary>
        /// 伝票 行数
        /// </summary>
        int RowCount { get; set; }
        /// <summary>
        /// 上下の余白
        /// </summary>
        double TopBottomMargin { get; set; }

        /// <summary>
        /// 左右の余白
        /// </summary>
        double RightLeftMargin { get; set; }

    }
}
