namespace Obtato.Seikyu.Model
{
    /// <summary>
    /// 印刷プレビューのページ数
    /// </summary>
    public enum PrintPreviewPageCount
    {
        /// <summary>
        /// 10ページ
        /// </summary>
        LowSize,

        /// <summary>
        /// 30ページ
        /// </summary>
        HighSize,
    }
}
