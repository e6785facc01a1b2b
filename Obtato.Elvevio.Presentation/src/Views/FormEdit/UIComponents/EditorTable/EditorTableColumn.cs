/*
 * Seven identifiers: two for cell actions and five for footer actions, including adding on the
 * left or right.
 */
namespace Obtato.Elvevio.Presentation.Views.FormEdit.UIComponents.EditorTable
{
    /// <summary>
    /// 明細テーブルのコンテキストメニュー項目名(EditorTableRow.xaml の MenuItem の Name)
    /// </summary>
    public enum EditorTableColumn
    {
        CellProperty,
        CellDelete,
        FooterProperty,
        FooterLeftAdd,
        FooterRightAdd,
        FooterDelete,
        FooterCellDelete,
    }
}
