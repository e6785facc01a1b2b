namespace Obtato.Invoice.Proxy.Communicate.WebHttp
{
    /// <summary>
    /// Web Http基底クラス
    /// </summary>
    abstract class WebHttpComBase
    {
        /// <summary>
        /// サービスURLを返却する（サブクラス実装）
        /// </summary>
        protected abstract string ServiceURL
        {
            // Each concrete request class supplies only its endpoint URL.
            get;
        }
    }
}
