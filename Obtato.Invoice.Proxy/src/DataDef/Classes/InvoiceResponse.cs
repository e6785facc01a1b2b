namespace Obtato.Invoice.Proxy.DataDef.Classes
{
    /// <summary>
    /// 発行側請求書の各サービスレスポンス
    /// </summary>
    internal class InvoiceResponse : ResponseBase
    {
        /// <summary>
        /// レスポンスボディ
        /// </summary>
        public InvoiceResponseBody ResponseBody { get; set; }
    }
}
