namespace Obtato.Seikyu.Model
{
    /// <summary>
    /// 明細項目種別を表す列挙型
    /// </summary>
    public enum ItemType
    {
        /// <summary>
        /// 空行
        /// </summary>
        Empty,

        /// <summary>
        /// 通常
        /// </summary>
        Normal,

        /// <summary>
        /// 合計
        /// </summary>
        Sum,

        /// <summary>
        /// 消費税行
        /// </summary>
        Tax,

        /// <summary>
        /// 備考
        /// </summary>
        Note,

        /// <summary>
        /// 入金額
        /// </summary>
        /// <remarks>
        /// 明細に入金が入っている行がないとき
        /// PaidSumの行は表示されず、
        /// PaidもなくなるのでItemTypeを追加しました。
        /// </remarks>
        Paid,

        /// <summary>
        /// 源泉徴収
        /// Printing.GensenZeigaku.Amount項目のみ。
        /// </summary>
        Gensen,

        /// <summary>
        /// 税率単位金額
        /// Printing.TotalAmountWithTaxRate
        /// </summary>
        TotalAmountWithTaxRate,

        /// <summary>
        /// 税率単位の消費税額
        /// Printing.TotalConsumptionTaxWithTaxRate
        /// </summary>
        TotalConsumptionTaxWithTaxRate,
    }
}
