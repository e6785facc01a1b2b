/*
 * Wraps a failed web request in an exception that keeps the connection status, the HTTP status
 * code and the response body as text. Callers can therefore inspect these after the original
 * response has been closed. The WebException constructor extracts the three values at once.
 * GetObjectData stores them under the keys Status, StatusCode and ResponseBody, and the
 * serialization constructor reads the same keys back.
 */
using System;
using System.Runtime.Serialization;
using System.Net;
using System.IO;
using System.Text;

namespace Obtato.Invoice.Proxy.Exceptions
{
    /// <summary>
    /// WebException の拡張クラス
    /// </summary>
    internal class InvoiceWebException : Exception
    {
        /// <summary>
        /// 通信ステータス
        /// </summary>
        public WebExceptionStatus Status { get; private set; }

        /// <summary>
        /// HTTPステータスコード
        /// </summary>
        public HttpStatusCode? StatusCode { get; private set; }

        /// <summary>
        /// レスポンスボディ
        /// (レスポンスストリームから切り出した文字列)
        /// </summary>
        public string ResponseBody { get; private set; }

        /// <summary>
        /// コンストラクタ
        /// </summary>
        public InvoiceWebException()
        {
        }

        /// <summary>
        /// コンストラクタ
        /// </summary>
        public InvoiceWebException(string message)
            : base(message)
        {
        }

        /// <summary>
        /// コンストラクタ
        /// </summary>
        public InvoiceWebException(string message, Exception inner)
            : base(message, inner)
        {
        }

        /// <summary>
        /// コンストラクタ
        /// </summary>
        public InvoiceWebException(WebException we)
            : base(we.Message, we)
        {
            //ステータス格納
            this.Status = we.Status;

            // レスポンスが無い場合は何もしない
            this.StatusCode = null;
            this.ResponseBody = null;
            // When no response exists, as when no connection was made, only Status is kept and the
            // other two values stay null. Otherwise the response is treated as an HttpWebResponse
            // to get its status code.
            if (we.Response == null)
            {
                return;
            }

            // ステータスコードを取得
            this.StatusCode = ((HttpWebResponse)we.Response).StatusCode;

            // レスポンスボディを取得
            // ※ UTF-8 として取得
            using (var resStream = we.Response.GetResponseStream())
            using (var sr = new StreamReader(resStream, Encoding.UTF8))
            {
                // The whole body is read as UTF-8 before the using blocks dispose the stream and
                // the reader. After that point the text is available only through ResponseBody.
                this.ResponseBody = sr.ReadToEnd();
            }
        }

        /// <summary>
        /// コンストラクタ シリアライズのため
        /// </summary>
        /// <param name="info">シリアライズ情報</param>
        /// <param name="context"></param>
        protected InvoiceWebException(SerializationInfo info, StreamingContext context)
            : base(info, context)
        {
            // Each entry is read in its own try block. A missing or unreadable entry therefore
            // falls back on its own (UnknownError for Status, null for the others) and does not
            // stop the remaining entries from being restored.
            try
            {
                this.Status = (WebExceptionStatus)info.GetInt32("Status");
            }
            catch
            {
                this.Status = WebExceptionStatus.UnknownError;
            }

            try
            {
                this.StatusCode = (HttpStatusCode?)info.GetInt32("StatusCode");
            }
            catch
            {
                this.StatusCode = null;
            }

            try
            {
                this.ResponseBody = info.GetString("ResponseBody");
            }
            catch
            {
                this.ResponseBody = null;
            }
        }

        /// <summary>
        /// シリアライズ用メソッド
        /// </summary>
        /// <param name="info"></param>
        /// <param name="context"></param>
        public override void GetObjectData(SerializationInfo info, StreamingContext context)
        {
            // 例外の基底クラスにもデータを渡す
            base.GetObjectData(info, context);

            // 最低限という感じだが必要な情報は持っておく
            info.AddValue("Status", this.Status);
            // These keys must match the names the serialization constructor reads. The base data
            // is written first so that the standard Exception fields round-trip as well.
            info.AddValue("StatusCode", this.StatusCode);
            info.AddValue("ResponseBody", this.ResponseBody);
        }
    }
}
