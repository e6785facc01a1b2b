/*
 * Performs one synchronous HTTP call described by a RequestInfo and returns the response body
 * decoded as UTF-8 text. Execute gets its response from GetWebResponse, which builds the request
 * in CreateHttpWebRequest and turns a WebException into an InvoiceWebException. The response, its
 * stream and the reader are disposed in nested using blocks after ReadToEnd. Dispose releases
 * nothing, and the class keeps no state between calls.
 */
using System;
using System.Net;
using System.Text;
using Obtato.Invoice.Proxy.Communicate.Interface;
using Obtato.Invoice.Proxy.DataDef.Classes;
using Obtato.Invoice.Proxy.Exceptions;
using Obtato.Invoice.Proxy.Util;

namespace Obtato.Invoice.Proxy.Communicate.WebHttp
{
    /// <summary>
    /// JBossコール
    /// </summary>
    class CallJBoss : ICallJBoss, IDisposable
    {
        /// <summary>
        /// コンストラクタ
        /// </summary>
        public CallJBoss()
        {
        }

        /// <summary>
        /// リソースを解放する
        /// </summary>
        public void Dispose()
        {

        }

        /// <summary>
        /// コールを実行する
        /// </summary>
        /// <param name="reqInfo">リクエスト情報クラス</param>
        /// <returns>文字列</returns>
        public string Execute(RequestInfo reqInfo)
        {
            // An HTTP error status does not arrive here as a response. GetResponse throws
            // WebException for it, and that exception leaves this method as InvoiceWebException.
            using (WebResponse response = GetWebResponse(reqInfo))
            {
                using (System.IO.Stream streamResponse = response.GetResponseStream())
                {
                    using (System.IO.StreamReader reader = new System.IO.StreamReader(streamResponse, Encoding.UTF8))
                    {
                        return reader.ReadToEnd();
                    }
                }
            }
        }

        /// <summary>
        /// WebResponseを取得する
        /// </summary>
        /// <param name="reqInfo">リクエスト情報クラス</param>
        /// <returns>WebResponseクラス</returns>
        private static WebResponse GetWebResponse(RequestInfo reqInfo)
        {
            try
            {
                WebRequest request = CreateHttpWebRequest(reqInfo);

                return request.GetResponse();
            }
            catch (WebException ex)
            {
                // The callers shown catch InvoiceWebException and read its StatusCode and
                // ResponseBody. Exceptions of other types pass through unchanged.
                throw new InvoiceWebException(ex);
            }
            catch (Exception)
            {
                throw;
            }
        }

        /// <summary>
        /// Webリクエストをタイムアウトを使って作成する
        /// </summary>
        /// <param name="reqInfo">リクエスト情報クラス</param>
        /// <returns>Webリクエスト</returns>
        private static WebRequest CreateHttpWebRequest(RequestInfo reqInfo)
        {
            WebRequest req = WebRequest.Create(reqInfo.URL);

            req.Method = reqInfo.Method;
            req.ContentType = reqInfo.ContentType;
            // WebRequest.Timeout is in milliseconds, so a TimeoutSec of 30 becomes 30000.
            req.Timeout = reqInfo.TimeoutSec * 1000;

            // With no proxy from WebProxyManager, the request keeps its default proxy setting.
            var proxy = WebProxyManager.GetWebProxy();
            if (proxy != null)
            {
                req.Proxy = proxy;
            }

            string accessToken = reqInfo.AccessToken;
            if (!string.IsNullOrEmpty(accessToken))
            {
                // The header value is "Bearer <token>". A null or empty token sends no
                // Authorization header at all.
                req.Headers.Add("Authorization", string.Format("{0} {1}", "Bearer", accessToken));
            }

            ObtatoWebUtility.SetTLS12();

            byte[] postData = reqInfo.PostData;
            if (CollectionExtension.IsNullOrEmpty(postData) == false)
            {
                // Content-Length must be set before GetRequestStream is opened. The body is
                // written here, inside request creation, before GetWebResponse calls GetResponse.
                req.ContentLength = postData.Length;
                using (System.IO.Stream stream = req.GetRequestStream())
                {
                    stream.Write(postData, 0, postData.Length);
                }
            }

            return req;
        }
    }
}
