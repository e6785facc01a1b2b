namespace Obtato.Elvevio.Presentation.ViewModels.FormEdit.Arguments
{
    /// <summary>
    /// ページの表示書式
    /// </summary>
    public enum NumberOfPagesFormat
    {
        /// <summary>
        /// 現在ページ/総ページ数
        /// </summary>
        CurrentSlashTotal = 0,

        /// <summary>
        /// （現在ページ/総ページ数）
        /// </summary>
        CurrentSlashTotalWithHyphen = 1,

        /// <summary>
        /// 現在ページ
        /// </summary>
        Current = 2,

        /// <summary>
        /// （現在ページ）
        /// </summary>
        CurrentWithHyphen = 3,
    }
}
