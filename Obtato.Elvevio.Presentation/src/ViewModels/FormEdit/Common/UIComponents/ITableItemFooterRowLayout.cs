using Obtato.Elvevio.Domain.Model;

namespace Obtato.Elvevio.Presentation.ViewModels.FormEdit.Common.UIComponents
{
    /// <summary>
    /// テーブルFooterRowの設定
    /// </summary>
    public interface ITableItemFooterRowLayout : ITableRowLayout
    {
        /// <summary>
        /// テーブルフッター行アイテム区分
        /// </summary>
        ItemFooterType ItemFooterType { get; set; }

        /// <summary>
        /// テーブル行テキスト
        /// </summary>
        string Text { get; set; }
    }
}
