namespace Obtato.Seikyu.Model
{
    /// <summary>
    /// 数値の接頭辞を表す列挙型
    /// </summary>
    public enum NumberPrefix
    {
        /// <summary>
        /// なし
        /// </summary>
        None,

        /// <summary>
        /// 円記号
        /// </summary>
        YenSign,
    }
}
