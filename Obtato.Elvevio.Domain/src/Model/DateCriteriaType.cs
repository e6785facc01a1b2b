namespace Obtato.Elvevio.Domain.Model
{
    /// <summary>
    /// None means no date criterion is applied.
    /// </summary>
    public enum DateCriteriaType
    {
        None,

        /// <summary>
        /// 起点日
        /// </summary>
        Relative,

        /// <summary>
        /// 基準日
        /// </summary>
        Absolute,
    }
}
