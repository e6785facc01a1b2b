namespace Obtato.Seikyu.Model
{
    /// <summary>
    /// Sets whether the form list shows one row per form or one row per detail line.
    /// </summary>
    public enum FormListType
    {
        /// <summary>
        /// 内容ごとに表示
        /// </summary>
        Contents,

        /// <summary>
        /// 明細行ごとに表示
        /// </summary>
        Detail,
    }
}
