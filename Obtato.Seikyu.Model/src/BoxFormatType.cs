namespace Obtato.Seikyu.Model
{
    /// <summary>
    /// 箱のフォーマット種別を表す列挙型
    /// </summary>
    public enum BoxFormatType
    {
        /// <summary>
        /// 数値
        /// </summary>
        Number,

        /// <summary>
        /// 文字列
        /// </summary>
        String,
        
        /// <summary>
        /// ページ番号
        /// </summary>
        Page,

        /// <summary>
        /// 日付
        /// </summary>
        Date,
    }
}
