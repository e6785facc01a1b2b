namespace Obtato.Seikyu.Model
{
    /// <summary>
    /// 日付指定のタイプ。
    /// </summary>
    public enum DateCriteriaType
    {
        /// <summary>
        /// 指定なし。
        /// </summary>
        None,

        /// <summary>
        /// 相対指定。
        /// </summary>
        Relative,

        /// <summary>
        /// 絶対指定。
        /// </summary>
        Absolute,
    }
}
