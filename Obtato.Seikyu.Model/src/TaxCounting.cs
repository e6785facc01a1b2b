namespace Obtato.Seikyu.Model
{
    /// <summary>
    /// 課税形態を表す列挙型
    /// </summary>
    public enum TaxCounting
    {
        /// <summary>
        /// 内税
        /// </summary>
        Included,

        /// <summary>
        /// 外税
        /// </summary>
        Excluded,

        /// <summary>
        /// 外税内訳
        /// </summary>
        ExcludedDetailed,

        /// <summary>
        /// 内税内訳
        /// </summary>
        IncludedDetailed,

        /// <summary>
        /// 未設定
        /// </summary>
        Undefined = 999,
    }
}
