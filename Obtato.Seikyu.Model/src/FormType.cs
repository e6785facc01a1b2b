namespace Obtato.Seikyu.Model
{
    /// <summary>
    /// 帳票の種類
    /// </summary>
    public enum FormType
    {
        /// <summary>
        /// 見積書
        /// </summary>
        Quote = 1,

        /// <summary>
        /// 納品書・請求書
        /// </summary>
        DeliveryInvoice = 2,

        /// <summary>
        /// 請求明細書
        /// </summary>
        Detailed = 3,

        /// <summary>
        /// 請求合計書
        /// </summary>
        Total = 4,

        /// <summary>
        /// 領収証
        /// </summary>
        Reciept = 5,

        /// <summary>
        /// 宛名ラベル
        /// </summary>
        AddressLabel = 6,
    }
}
