using Obtato.Elvevio.Presentation.ViewModels.FormEdit.Arguments;

namespace Obtato.Elvevio.Presentation.ViewModels.FormEdit.Common.UIComponents
{
    /// <summary>
    /// テーブルレイアウトの設定
    /// </summary>
    public interface ITableLayout
    {
        /// <summary>
        /// カラムレイアウトを使用するか
        /// </summary>
        bool IsUseTableColumn { get; set; }

        /// <summary>
        /// 行レイアウトを使用するか
        /// </summary>
        bool IsUseTableRow { get; set; }

        /// <summary>
        /// Footerレイアウトを使用するか
        /// </summary>
        bool IsUseTableFooter { get; set; }

        /// <summary>
        /// テーブルレイアウトの設定
        /// </summary>
        TableLayoutArgsViewModel TableLayout { get; set; }

    }
}
