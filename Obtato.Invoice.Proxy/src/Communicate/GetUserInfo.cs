/*
 * Sends a bearer-token GET to URLManager.UinfoAccessRightURL with the login-API timeout and maps
 * the reply through ObtatoWebUtility.GetUserInfoResponse. A reply that CallJBoss reads is mapped
 * with status OK and no exception. An InvoiceWebException is mapped with its status code and
 * response body, so HTTP failures come back as a UserInfoResponse instead of a throw. Any other
 * exception propagates.
 */
using Obtato.Invoice.Proxy.Communicate.WebHttp;
using Obtato.Invoice.Proxy.DataDef.Classes;
using System;
using Obtato.Invoice.Proxy.Exceptions;
using Obtato.Invoice.Proxy.Util;

namespace Obtato.Invoice.Proxy.Communicate
{
    /// <summary>
    /// ユーザー・アクセス権取得
    /// </summary>
    class GetUserInfo : WebHttpComBase
    {
        /// <summary>
        /// ユーザー・アクセス権取得処理を実行する
        /// </summary>
        /// <param name="accessToken">アクセストークン</param>
        /// <returns>ユーザー・アクセス権取得処理の戻り値クラス</returns>
        public UserInfoResponse Execute(string accessToken)
        {
            try
            {
                // PostData stays null, so CallJBoss writes no request body for this GET.
                RequestInfo reqInfo = new RequestInfo()
                {
                    URL = this.ServiceURL,
                    ContentType = "application/x-www-form-urlencoded",
                    Method = "GET",
                    AccessToken = accessToken,
                    TimeoutSec = ObtatoWebUtility.TimeoutLoginAPI
                };

                using (CallJBoss cj = new CallJBoss())
                {
                    string response = cj.Execute(reqInfo);

                    return ObtatoWebUtility.GetUserInfoResponse(System.Net.HttpStatusCode.OK , response, null);
                }
            }
            catch (InvoiceWebException ex)
            {
                // The caught exception is passed as the third argument, where the success path
                // passes null.
                return ObtatoWebUtility.GetUserInfoResponse(ex.StatusCode, ex.ResponseBody, ex);
            }
            catch (Exception)
            {
                throw;
            }
        }


        /// <summary>
        /// ServiceURLを取得する
        /// </summary>
        protected override string ServiceURL
        {
            get
            {
                return URLManager.UinfoAccessRightURL;
            }
        }

    }

}
