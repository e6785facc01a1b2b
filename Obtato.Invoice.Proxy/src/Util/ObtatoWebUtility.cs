/*
 * Holds the HTTP constants, retry waits, timeouts and helpers used for the web API calls. The
 * Get*Response builders deserialize a raw body into the matching DataDef class and keep the HTTP
 * status plus any InvoiceWebException and its status. They leave the body null when
 * deserialization throws. CodeManager.GetErrorCode later reads these fields to build an error
 * code. SetTLS12 changes a process-wide setting.
 */
using System;
using System.Net;

namespace Obtato.Invoice.Proxy.Util
{
    //PCLのUITILフォルダから持ってきた
    internal class ObtatoWebUtility
    {
        /// <summary>
        /// 部分的にローカルから持ってきた感全開
        /// </summary>
        public const string AuthorizationHeaderName = "Authorization";

        /// <summary> HTTPのMethod </summary>
        public class MethodType
        {
            public const string GET = "GET";
            public const string POST = "POST";
            public const string PUT = "PUT";
        }
        
        /// <summary> HTTPのContentType </summary>
        public class ContentType
        {
            /// <summary>
            /// Body type for URL-encoded key=value pairs such as a=1&amp;b=2.
            /// </summary>
            public const string FormUrlEncoded = "application/x-www-form-urlencoded";
            public const string Json = "application/JSON";
        }



        /// <summary> HTTPのAuthorizationの認証スキーム </summary>
        public class AuthorizationType
        {
            /// <summary>
            /// Scheme word placed before the token in the Authorization header value, e.g. "Bearer
            /// &lt;token&gt;".
            /// </summary>
            public const string Bearer = "Bearer";
        }

        /// <summary>
        /// 再送時のリトライ間隔カウントリスト（秒）
        /// </summary>
        public static int[] RetryWatingTimesLinking
        {
            // Each get returns a new array, so a caller may change it without affecting later
            // reads. Values are waits in seconds: 10, then 20.
            get { return new int[] { 10, 20 }; }
        }

        /// <summary>
        /// 再送時のリトライ間隔カウントリスト（秒）
        /// </summary>
        public static int[] RetryWatingTimesUpload
        {
            // Same 10 and 20 second waits as RetryWatingTimesLinking, also as a new array on each
            // get.
            get { return new int[] { 10, 20 }; }
        }

        /// <summary>
        /// 再送時のリトライ間隔カウントリスト（秒）
        /// </summary>
        public static int[] RetryWatingTimesGetUserInfo
        {
            get { return new int[] { 10, 20 }; }
        }

        /// <summary>
        /// 再送時のリトライ間隔カウントリスト（秒）
        /// </summary>
        public static int[] RetryWatingTimesGetPeppolInfo
        {
            get { return new int[] {10, 20}; }
        }

        /// <summary>
        /// API待ち時間[秒]（MarryProcessが使用:ログイン関連）
        /// </summary>
        public static int TimeoutLoginAPI
        {
            // Twice the 30 seconds used by the other timeouts.
            get { return 60; }
        }
        
        /// <summary>
        /// API待ち時間[秒]
        /// </summary>
        public static int TimeoutLinking
        {
            get { return 30; }
        }

        /// <summary>
        /// API待ち時間[秒]
        /// </summary>
        public static int TimeoutUpload
        {
            get { return 30; }
        }

        /// <summary>
        /// API待ち時間[秒]（MarryProcessが使用:その他）
        /// </summary>
        public static int TimeoutGet
        {
            get { return 30; }
        }

        /// <summary>
        /// TLS1.2を使用します
        /// </summary>
        public static void SetTLS12()
        {
            try
            {
                // The assignment replaces the whole protocol set for the process through
                // ServicePointManager, so connections using it offer only TLS 1.2 afterwards.
                ServicePointManager.SecurityProtocol = SecurityProtocolType.Tls12;
            }
            catch
            {
                // 設定できない場合はプラットフォーム既定のプロトコル設定のまま
            }
        }


        /// <summary>
        /// Invoice.Proxy.DataDef.Classes.InvoiceResponseを返却する
        /// </summary>
        /// <param name="statusCode"></param>
        /// <param name="webResBody"></param>
        /// <param name="exception"></param>
        /// <returns></returns>
        public static Proxy.DataDef.Classes.InvoiceResponse GetInvoiceResponse(
            HttpStatusCode? statusCode
            , string webResBody
            , Exceptions.InvoiceWebException exception = null)
        {
            Proxy.DataDef.Classes.InvoiceResponseBody responseBody = null;
            try
            {
                // A null body here sends CodeManager.GetErrorCode to its connection-error path.
                // For example, an unreadable 502 body yields "2150210".
                responseBody = Util.JsonSerializer.Deserialize<Proxy.DataDef.Classes.InvoiceResponseBody>(webResBody);
            }
            catch (Exception )
            {
            }

            // ExceptionStatus is null when no exception was passed. If StatusCode is also null,
            // CodeManager maps that to "2100010".
            return new Proxy.DataDef.Classes.InvoiceResponse
            {
                StatusCode = statusCode,
                ResponseBody = responseBody,
                ExceptionStatus = exception == null ? (WebExceptionStatus?)null : exception.Status,
                Exception = exception,
            };
        }

        /// <summary>
        /// Invoice.Proxy.DataDef.Classes.PeppolInvoiceResponseを返却する
        /// </summary>
        /// <param name="statusCode"></param>
        /// <param name="webResBody"></param>
        /// <param name="exception"></param>
        /// <returns></returns>
        public static Proxy.DataDef.Classes.PeppolInvoiceResponse GetPeppolInvoiceResponse(
            HttpStatusCode? statusCode
            , string webResBody
            , Exceptions.InvoiceWebException exception = null)
        {
            Proxy.DataDef.Classes.PeppolInvoiceResponseBody responseBody = null;
            try
            {
                responseBody = Util.JsonSerializer.Deserialize<Proxy.DataDef.Classes.PeppolInvoiceResponseBody>(webResBody);
            }
            catch (Exception )
            {
            }

            return new Proxy.DataDef.Classes.PeppolInvoiceResponse
            {
                StatusCode = statusCode,
                ResponseBody = responseBody,
                ExceptionStatus = exception == null ? (WebExceptionStatus?)null : exception.Status,
                Exception = exception,
            };
        }

        /// <summary>
        /// Invoice.Proxy.DataDef.Classes.UserInfoResponseを返却する
        /// </summary>
        /// <param name="statusCode"></param>
        /// <param name="webResBody"></param>
        /// <param name="exception"></param>
        /// <returns></returns>
        public static Proxy.DataDef.Classes.UserInfoResponse GetUserInfoResponse(
            HttpStatusCode? statusCode
            , string webResBody
            , Exceptions.InvoiceWebException exception = null)
        {
            Proxy.DataDef.Classes.UserInfoAccessRight userinfoAR = null;
            try
            {
                // Deserializes straight into UserInfoAccessRight, so a null UserInfoAR covers both
                // a missing body and unreadable JSON.
                userinfoAR = Util.JsonSerializer.Deserialize<Proxy.DataDef.Classes.UserInfoAccessRight>(webResBody);
            }
            catch (Exception )
            {
            }

            return new Proxy.DataDef.Classes.UserInfoResponse
            {
                StatusCode = statusCode,
                UserInfoAR = userinfoAR,
                ExceptionStatus = exception == null ? (WebExceptionStatus?)null : exception.Status,
                Exception = exception,
            };
        }

        /// <summary>
        /// HttpStatusCodeの名称を取得
        /// </summary>
        /// <param name="statusCode"></param>
        /// <returns></returns>
        public static string GetHTTPStatusCodeName(HttpStatusCode statusCode)
        {
            // HttpStatusCode.TooManyRequests は .Net Framework 4.5 (WPF版) では存在しません。
            // 取得した数値が想定外だと array out of index で例外になってしまうので、
            // 個別に処理をします。
            if (statusCode == (HttpStatusCode)429)
            {
                return "TooManyRequest";
            }

            // NOTE: パフォーマンスが気になるが現状問題なさそう
            //       パフォーマンスの良い宣言 + 多言語化は良く分からなかった
            //        http://visualstudiomagazine.com/articles/2010/09/01/resource-classes.aspx
            //        http://www.atmarkit.co.jp/fdotnet/chushin/tnakamura_01/tnakamura_01_02.html
            return statusCode.ToString();
        }
    }
}
