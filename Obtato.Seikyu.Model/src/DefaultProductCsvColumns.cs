namespace Obtato.Seikyu.Model
{
    /// <summary>
    /// Default product CSV columns. Members have implicit values, so inserting one shifts the
    /// numeric value of every member after it.
    /// </summary>
    public enum DefaultProductCsvColumns
    {
        /// <summary>
        /// 商品ID
        /// </summary>
        ProductID,

        /// <summary>
        /// 商品コード
        /// </summary>
        ProductCode,

        /// <summary>
        /// 商品名
        /// </summary>
        ProductName,

        /// <summary>
        /// 商品名（カナ）
        /// </summary>
        ProductNameKana,

        /// <summary>
        /// 単位
        /// </summary>
        ProductUnit,

        /// <summary>
        /// 単価
        /// </summary>
        ProductEach,

        /// <summary>
        /// 税込単価
        /// </summary>
        ProductEachWith,

        /// <summary>
        /// 税区分
        /// </summary>
        ProductTaxClass,
        /// <summary>
        /// メモ
        /// </summary>
        ProductMemo,

    }
}
