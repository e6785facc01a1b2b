using Obtato.Elvevio.Presentation.ViewModels.FormEdit.Common.UIComponents;

namespace Obtato.Elvevio.Presentation.ViewModels.FormEdit.Common.UIComponents
{
    /// <summary>
    /// テーブルカラムの設定
    /// </summary>
    public interface ITableColumnLayout
    {
        /// <summary>
        /// Columnを使用するか
        /// </summary>
        bool IsUseTableColumn { get; set; }

        /// <summary>
        /// Columnの幅
        /// </summary>
        double ColumnWidth { get; set; }
    }
}
