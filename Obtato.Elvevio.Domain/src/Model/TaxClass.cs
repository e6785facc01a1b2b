namespace Obtato.Elvevio.Domain.Model
{
    /// <summary>
    /// Whether a line is taxable or not.
    /// </summary>
    public enum TaxClass
    {
        /// <summary>
        /// 課税品
        /// </summary>
        Five,

        /// <summary>
        /// 非課税品
        /// </summary>
        Off,
    }
}
