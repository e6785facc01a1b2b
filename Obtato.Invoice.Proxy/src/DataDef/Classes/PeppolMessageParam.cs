namespace Obtato.Invoice.Proxy.DataDef.Classes
{
    /// <summary>
    /// SystemParamLoader用　Message情報取得用の情報
    /// </summary>
    class PeppolMessageParam : MessageParam
    {
        /// <summary>
        /// エラー詳細情報
        /// </summary>
        public string ErrorDetails { get; set; }
    }
}
