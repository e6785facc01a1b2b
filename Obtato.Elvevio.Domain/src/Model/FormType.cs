namespace Obtato.Elvevio.Domain.Model
{
    /// <summary>
    /// Form kinds carry explicit numbers that are not in declaration order; stored values depend on
    /// them, so never renumber.
    /// </summary>
    public enum FormType
    {
        /// <summary>
        /// Zero is the default, so an unset FormType reads as None.
        /// </summary>
        None = 0,

        /// <summary>
        /// 納品書
        /// </summary>
        Reciept = 10,

        /// <summary>
        /// 92サイズ
        /// </summary>
        Delivery = 11,

        /// <summary>
        /// 請求書
        /// </summary>
        Invoice = 12,

        /// <summary>
        /// 宛名ラベル
        /// </summary>
        AddressLabel = 13,

        /// <summary>
        /// 領収書
        /// </summary>
        Payment = 14,
        /// <summary>
        /// 見積書
        /// </summary>
        Quote = 1,

        /// <summary>
        /// 見積書まとめ印刷
        /// </summary>
        TotalQuote = 2,

        /// <summary>
        /// 内訳書
        /// </summary>
        Detailed = 8,

        /// <summary>
        /// Numbers 7 and above 14 are unused; a new member needs a number not already taken.
        /// </summary>
        Total = 9,

        /// <summary>
        /// 注文請書
        /// </summary>
        OrderAcknowledgment = 3,

        /// <summary>
        /// 発注書
        /// </summary>
        Order = 4,

        /// <summary>
        /// 伝票
        /// </summary>
        SalesTicket = 6,

        /// <summary>
        /// 100サイズ
        /// </summary>
        Waybill = 5,

        /// <summary>
        /// Every form kind; used as a filter value, not stored on a form.
        /// </summary>
        All = -1,

        /// <summary>
        /// 統合伝票
        /// </summary>
        IntegratedSlip = 7,

        /// <summary>
        /// 納品書B6横一面
        /// </summary>
        DeliveryB6Landscape = 15,

        /// <summary>
        /// 納品書B540R欠品WEB標準
        /// </summary>
        DeliveryB5WebShortage = 16,

    }
}
