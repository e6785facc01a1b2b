namespace Obtato.Elvevio.Domain.Model
{
    /// <summary>
    /// Kind of a form line; values follow declaration order, so Empty is zero and the default.
    /// </summary>
    public enum ItemType
    {
        /// <summary>
        /// Empty is the default for a new line.
        /// </summary>
        Empty,

        /// <summary>
        /// 商品
        /// </summary>
        Normal,

        /// <summary>
        /// 小計
        /// </summary>
        Sum,

        /// <summary>
        /// 消費税
        /// </summary>
        Tax,

        /// <summary>
        /// 摘要
        /// </summary>
        Note,

        /// <summary>
        /// 入金
        /// </summary>
        Paid,

        /// <summary>
        /// 源泉
        /// </summary>
        Gensen,
        /// <summary>
        /// 値引
        /// </summary>
        Discount,
        /// <summary>
        /// 返品
        /// </summary>
        Return,
    }
}
