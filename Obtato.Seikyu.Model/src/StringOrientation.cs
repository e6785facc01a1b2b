namespace Obtato.Seikyu.Model
{
    /// <summary>
    /// 文字列の方向を表す列挙型
    /// </summary>
    public enum StringOrientation
    {
        /// <summary>
        /// 横書き
        /// </summary>
        Horizontal,

        /// <summary>
        /// 縦書き
        /// </summary>
        Vertical,
    }
}
