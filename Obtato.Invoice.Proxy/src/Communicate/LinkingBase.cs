/*
 * Sends a JSON document by PUT with a bearer token and the linking timeout to the URL that a
 * subclass returns from ServiceURL. The reply is mapped through
 * ObtatoWebUtility.GetInvoiceResponse. Text read by CallJBoss maps with status OK. An
 * InvoiceWebException maps with its status code and body, and any other exception is rethrown.
 */
using System;
using System.Text;
using Obtato.Invoice.Proxy.Communicate.WebHttp;
using Obtato.Invoice.Proxy.DataDef.Classes;
using Obtato.Invoice.Proxy.Exceptions;
using Obtato.Invoice.Proxy.Util;

namespace Obtato.Invoice.Proxy.Communicate
{
    /// <summary>
    /// 連携ベースクラス
    /// </summary>
    abstract class LinkingBase : WebHttpComBase
    {
        /// <summary>
        /// 処理を実行する
        /// </summary>
        /// <param name="accessToken">アクセストークン</param>
        /// <param name="json">連携先仕様に変換されたJSON</param>
        /// <returns>InvoiceResponseクラス</returns>
        public InvoiceResponse Execute(string accessToken, string json)
        {
            try
            {
                // The JSON is encoded as UTF-8 bytes. A null json makes Encoding.UTF8.GetBytes
                // throw ArgumentNullException, which reaches the caller instead of becoming a
                // response.
                RequestInfo reqInfo = new RequestInfo()
                {
                    URL = this.ServiceURL,
                    ContentType = "application/JSON",
                    Method = "PUT",
                    AccessToken = accessToken,
                    TimeoutSec = ObtatoWebUtility.TimeoutLinking,
                    PostData = Encoding.UTF8.GetBytes(json)
                };

                using (CallJBoss cj = new CallJBoss())
                {
                    string response = cj.Execute(reqInfo);
                    return ObtatoWebUtility.GetInvoiceResponse(System.Net.HttpStatusCode.OK, response, null);
                }
            }
            catch (InvoiceWebException ex)
            {
                return ObtatoWebUtility.GetInvoiceResponse(ex.StatusCode, ex.ResponseBody, ex);
            }
            catch (Exception)
            {
                throw;
            }
        }
    }
}
