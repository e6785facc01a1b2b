namespace Obtato.Seikyu.Model
{
    /// <summary>
    /// 文字列の横方向の配置を表す列挙型
    /// </summary>
    public enum HorizontalAlignment
    {
        /// <summary>
        /// 左揃え
        /// </summary>
        Left,

        /// <summary>
        /// 中央揃え
        /// </summary>
        Center,

        /// <summary>
        /// 右揃え
        /// </summary>
        Right,

        /// <summary>
        /// 均等割り付け
        /// </summary>
        Justify,
    }
}
