namespace Obtato.Seikyu.Model
{
    /// <summary>
    /// 数値の接尾辞を表す列挙型
    /// </summary>
    public enum NumberSuffix
    {
        /// <summary>
        /// なし
        /// </summary>
        None,

        /// <summary>
        /// ハイフン
        /// </summary>
        Hyphen,

        /// <summary>
        /// 円
        /// </summary>
        Yen,
    }
}
