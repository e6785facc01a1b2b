namespace Obtato.Invoice.Proxy.DataDef.Classes
{
    /// <summary>
    /// リトライ可能な API 結果。
    /// </summary>
    /// <typeparam name="T"><see cref="ApiResult"/>の型。</typeparam>
    public class RetryableApiResult<T>
    {
        /// <summary>
        /// API の結果を取得または設定します。
        /// </summary>
        public T ApiResult { get; set; }

        /// <summary>
        /// 成功したかどうかを取得または設定します。
        /// </summary>
        public bool IsSuccess { get; set; }
    }
}
