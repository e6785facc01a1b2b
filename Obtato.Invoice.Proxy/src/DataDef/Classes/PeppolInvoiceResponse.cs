namespace Obtato.Invoice.Proxy.DataDef.Classes
{
    /// <summary>
    /// Peppol接続戻り値クラス
    /// </summary>
    class PeppolInvoiceResponse : ResponseBase
    {
        /// <summary>
        /// Bodyのプロパティ
        /// </summary>
        public PeppolInvoiceResponseBody ResponseBody { get; set; }
    }
}
