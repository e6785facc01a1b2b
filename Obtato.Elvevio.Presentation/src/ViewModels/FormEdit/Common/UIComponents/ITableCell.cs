using Obtato.Elvevio.Domain.Model;

namespace Obtato.Elvevio.Presentation.ViewModels.FormEdit.Common.UIComponents
{
    /// <summary>
    /// テーブルセルの設定
    /// </summary>
    public interface ITableCell
    {
        /// <summary>
        /// Footerのセルか
        /// </summary>
        bool IsInFooter { get; set; }

        /// <summary>
        /// テーブルの列
        /// </summary>
        TableColumnViewModel Column { get; set; }

        /// <summary>
        /// レイアウト上の整理番号（順序は描画結果に影響しない）
        /// </summary>
        int SectionIndex { get; set; }
    }
}
