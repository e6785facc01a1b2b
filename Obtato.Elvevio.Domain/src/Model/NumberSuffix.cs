namespace Obtato.Elvevio.Domain.Model
{
    /// <summary>
    /// Mark placed after a number.
    /// </summary>
    public enum NumberSuffix
    {
        None,

        /// <summary>
        /// -
        /// </summary>
        Hyphen,

        /// <summary>
        /// 円
        /// </summary>
        Yen,
    }
}
