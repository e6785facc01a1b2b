namespace Obtato.Elvevio.Presentation.ViewModels.FormEdit.Common.UIComponents
{
    /// <summary>
    /// テーブルカラムの設定
    /// </summary>
    public interface ITableFooterColumnLayout : ITableColumnLayout
    {
        /// <summary>
        /// 源泉徴収額がない場合は非表示にする
        /// </summary>
        bool IsUseColumnHideIfGensenEmpty { get; set; }

        /// <summary>
        /// 源泉徴収額がない場合は非表示にする
        /// </summary>
        bool ColumnHideIfGensenEmpty { get; set; }
    }
}
