namespace Obtato.Seikyu.Model
{
    /// <summary>
    /// Sort order for autocomplete candidates. Frecency ranks by use count and recency, as
    /// described by IFrecency.
    /// </summary>
    public enum AutoCompleteOrder
    {
        /// <summary>
        /// 頻度順
        /// </summary>
        Frecency,

        /// <summary>
        /// コード順
        /// </summary>
        Code,

        /// <summary>
        /// 名称順
        /// </summary>
        Name,
    }
}
