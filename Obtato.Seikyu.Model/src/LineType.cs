namespace Obtato.Seikyu.Model
{
    /// <summary>
    /// 線の種類を表す列挙型
    /// </summary>
    public enum LineType
    {
        /// <summary>
        /// なし
        /// </summary>
        None,

        /// <summary>
        /// 細線
        /// </summary>
        Thin,

        /// <summary>
        /// 点線
        /// </summary>
        Dot,

        /// <summary>
        /// 太線
        /// </summary>
        Thick,

        /// <summary>
        /// 破線
        /// </summary>
        Dash,
    }
}
