namespace Obtato.Invoice.Proxy.DataDef.Classes
{
    /// <summary>
    /// SystemParamLoader用　Message情報取得用の情報
    /// </summary>
    class MessageParam
    {
        /// <summary>
        /// エラーコード
        /// </summary>
        public string ErrorCode { get; set; }
    }
}
