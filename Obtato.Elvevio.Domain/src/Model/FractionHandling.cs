namespace Obtato.Elvevio.Domain.Model
{
    /// <summary>
    /// How fractional amounts are rounded.
    /// </summary>
    public enum FractionHandling
    {
        /// <summary>
        /// 切捨て
        /// </summary>
        RoundDown,

        /// <summary>
        /// 切上げ
        /// </summary>
        RoundUp,

        /// <summary>
        /// 四捨五入
        /// </summary>
        RoundOff,
    }
}
