namespace Obtato.Invoice.Proxy.DataDef.Classes
{
    /// <summary>
    /// リクエスト情報クラス
    /// </summary>
    class RequestInfo
    {
        /// <summary>
        /// リクエストURL
        /// </summary>
        public string URL { get; set; }

        /// <summary>
        /// コンテンツタイプ
        /// </summary>
        public string ContentType { get; set; }

        /// <summary>
        /// リクエスト方法
        /// </summary>
        public string Method { get; set; }

        /// <summary>
        /// アクセストークン
        /// </summary>
        public string AccessToken { get; set; }

        /// <summary>
        /// Post送信データ
        /// </summary>
        public byte[] PostData { get; set; }

        /// <summary>
        /// タイムアウト時間（Second）
        /// </summary>
        public int TimeoutSec { get; set; }
    }
}
