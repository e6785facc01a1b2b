namespace Obtato.Elvevio.Domain.Model
{
    /// <summary>
    /// None is first, so an unset line is not drawn.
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
