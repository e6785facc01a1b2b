namespace Obtato.Seikyu.Model
{
    /// <summary>
    /// 文字列の縦方向の配置を表す列挙型
    /// </summary>
    public enum VerticalAlignment
    {
        /// <summary>
        /// 上寄せ
        /// </summary>
        Top,

        /// <summary>
        /// 中央揃え
        /// </summary>
        Center,

        /// <summary>
        /// 下寄せ
        /// </summary>
        Bottom,

        /// <summary>
        /// 均等割り付け
        /// </summary>
        Justify,
    }
}
