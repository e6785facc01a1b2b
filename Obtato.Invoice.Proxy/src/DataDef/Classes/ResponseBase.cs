using System;
using System.Net;

namespace Obtato.Invoice.Proxy.DataDef.Classes
{
    /// <summary>
    /// 戻り値用ベースクラス
    /// </summary>
    public class ResponseBase
    {
        /// <summary>
        /// Http Statusコード
        /// </summary>
        public HttpStatusCode? StatusCode { get; set; }

        /// <summary>
        /// 例外Status
        /// </summary>
        public WebExceptionStatus? ExceptionStatus { get; set; }

        /// <summary>
        /// 例外
        /// </summary>
        public Exception Exception { get; set; }
    }
}
