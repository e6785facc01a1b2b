namespace Obtato.Elvevio.Presentation.Utility
{
    /// <summary>
    /// ガイド動画の種類
    /// </summary>
    public enum GuideVideoType
    {
        /// <summary>
        /// データ入力ガイド
        /// </summary>
        GuideData,
        
        /// <summary>
        /// レイアウト編集ガイド
        /// </summary>
        GuideLayout,

        /// <summary>
        /// レイアウト、項目の編集ガイド
        /// </summary>
        GuideLayoutItem,

        /// <summary>
        /// レイアウト、行の編集ガイド
        /// </summary>
        GuideLayoutRow,

        /// <summary>
        /// レイアウト、列の編集ガイド
        /// </summary>
        GuideLayoutColumn,

        /// <summary>
        /// レイアウト、罫線の編集ガイド
        /// </summary>
        GuideLayoutTable,
    }

    /// <summary>
    /// GuideVideoType members take implicit values 0 to 5, so inserting one shifts every later
    /// value.
    /// </summary>
    public interface IGuideVideoUtility
    {
        void ShowGuide(GuideVideoType type);
    }
}
