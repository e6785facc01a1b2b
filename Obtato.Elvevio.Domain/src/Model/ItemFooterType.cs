namespace Obtato.Elvevio.Domain.Model
{
    /// <summary>
    /// Kinds of footer rows under item lines; Empty shows nothing.
    /// </summary>
    public enum ItemFooterType
    {
        Empty,

        /// <summary>
        /// 小計
        /// </summary>
        TotalWithoutTax,

        /// <summary>
        /// 消費税合計
        /// </summary>
        ConsumptionTax,

        /// <summary>
        /// 源泉税合計
        /// </summary>
        Gensenzei,
    }
}
