namespace Obtato.Elvevio.Presentation.ViewModels.FormEdit.Arguments
{
    /// <summary>
    /// 項目のレイアウトの種類
    /// </summary>
    public enum LayoutType
    {
        /// <summary>
        /// 左上原点のレイアウト
        /// </summary>
        Section = 0,

        /// <summary>
        /// タイル型原点のレイアウト
        /// </summary>
        Tile = 1,
    }
}
