using Obtato.Elvevio.Domain.Model;

namespace Obtato.Elvevio.Presentation.ViewModels.FormEdit.Common.UIComponents
{
    /// <summary>
    /// テーブルRowの設定
    /// </summary>
    public interface ITableRowLayout
    {
        /// <summary>
        /// テーブル行配置を使用するか
        /// </summary>
        bool IsUseTableRowPanel { get; set; }


        /// <summary>
        /// Rowを使用するか
        /// </summary>
        bool IsUseTableRow { get; set; }

        /// <summary>
        /// テーブル行配置
        /// </summary>
        TableRowLayoutArgsViewModel TableRowLayout { get; set; }
    }
}
