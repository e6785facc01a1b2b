/*
 * Turns invoice, Peppol and user-info API responses into string error codes and classifies those
 * codes. Each GetErrorCode overload has three outcomes. It returns "0" on success. It returns an
 * API code built from the response body when the body carries an error. Otherwise it returns a
 * connection code from GetConnectionErrorCode, built from the HTTP status or the web exception
 * status. IsRetryCode and IsClientErrorCode read single characters of such codes, and
 * MessageManager maps the codes to message ids.
 */
using System.Linq;
using System.Net;

namespace Obtato.Invoice.Proxy.Util
{
    internal class CodeManager
    {
        /// <summary>
        /// リトライ対象か
        /// </summary>
        /// <param name="errorCode"></param>
        /// <returns>true:対象, false:対象外</returns>
        public static bool IsRetryCode(string errorCode)
        {
            // success
            if (errorCode == "0") return false;

            // server error
            // １桁目：エラー種別（1：API サーバー側エラー、2：内部／通信エラー、3：BCC 側エラー）
            if (errorCode.Substring(1, 1) == "0") return false;

            // Only the second character decides. "2100030" (timeout) has "1" there and is retried,
            // while "2040110" (HTTP 401 with no usable body) has "0" and is not. The code must be
            // non-null and at least two characters long, or Substring throws.
            return true;
        }

        /// <summary>
        /// クライアント側のエラーコードか
        /// </summary>
        public static bool IsClientErrorCode(string errorCode)
        {
            // True only when the first character is '9', as in the Peppol codes "9005020" and
            // "9005030". An empty string gives the default char '\0' and so false, while null
            // throws at ToCharArray.
            return errorCode.ToCharArray().FirstOrDefault().ToString() == "9";
        }
       
        /// <summary>
        /// エラーコードの生成
        /// </summary>
        /// <param name="response"></param>
        /// <returns></returns>
        public static string GetErrorCode(DataDef.Classes.InvoiceResponse response)
        {
            // API のエラー
            if (response.ResponseBody != null)
            {
                // 成功
                if (response.ResponseBody.Status == "ok")
                {
                    // StatusCode is not looked at here, so a body with Status "ok" counts as
                    // success whatever the HTTP status was.
                    return "0";
                }

                // API の共通のステータスコードの処理
                if (response.ResponseBody.ErrorCode != null)
                {
                    // GetAPIErrorCode reads StatusCode.Value, so this branch needs StatusCode to
                    // have a value.
                    return GetAPIErrorCode(response);
                }
            }

            // Reached when the body failed to deserialize (null) or carries neither "ok" nor an
            // ErrorCode. For example, a 200 response with an unreadable body becomes "2020010".
            return GetConnectionErrorCode(response);
        }

        public static string GetErrorCode(DataDef.Classes.UserInfoResponse response)
        {
            // API のエラー
            if (response.UserInfoAR != null)
            {
                // 成功
                if (response.UserInfoAR.StatusCode == ((int)HttpStatusCode.OK).ToString())
                {
                    return "0";
                }

                // API の共通のステータスコードの処理
                if (response.UserInfoAR.StatusCode != null)
                {
                    return GetAPIErrorCode(response);
                }
            }

            return GetConnectionErrorCode(response);
        }

        public static string GetErrorCode(DataDef.Classes.PeppolInvoiceResponse response)
        {
            // API のエラー
            if (response.ResponseBody != null)
            {
                // 成功
                if (response.ResponseBody.Status == "ok")
                {
                    if (response.ResponseBody.Message == "not_registered")
                    {
                        // "ok" with one of these two messages is not success: the code starts with
                        // '9', so IsClientErrorCode routes it to the client message table.
                        return "9005020";
                    }
                    else if (response.ResponseBody.Message == "not_exists")
                    {
                        return "9005030";
                    }
                    else
                    {
                        return "0";
                    }
                }

                // API の共通のステータスコードの処理
                if (response.ResponseBody.ErrorCode != null)
                {
                    return GetAPIErrorCode(response);
                }
            }

            return GetConnectionErrorCode(response);
        }

        /// <summary>
        /// 通信エラーのエラーコード取得
        /// </summary>
        /// <returns></returns>
        static string GetConnectionErrorCode(DataDef.Classes.ResponseBase response)
        {
            // No HTTP status means no response arrived. The WebExceptionStatus then picks the
            // code, and "2100010" covers any other or missing exception status.
            if (response.StatusCode == null)
            {
                if (response.ExceptionStatus != null)
                {
                    switch (response.ExceptionStatus)
                    {
                        case WebExceptionStatus.TrustFailure:
                        case WebExceptionStatus.SecureChannelFailure:
                            return "2100020";

                        case WebExceptionStatus.Timeout:
                            return "2100030";

                        default:
                            break;
                    }
                }
                return "2100010";
            }

            // Numeric status text, e.g. "404" for NotFound, spliced between a two-character prefix
            // and "10".
            var statusCodeStr = ((int)response.StatusCode).ToString();

            switch (response.StatusCode)
            {
                case HttpStatusCode.BadRequest:
                case HttpStatusCode.NotFound:
                case HttpStatusCode.RequestTimeout:
                case HttpStatusCode.InternalServerError:
                case HttpStatusCode.BadGateway:
                case HttpStatusCode.ServiceUnavailable:
                case HttpStatusCode.GatewayTimeout:
                    // The statuses listed here get prefix "21", which IsRetryCode treats as
                    // retryable: 408 gives "2140810" and 504 gives "2150410".
                    return "21" + statusCodeStr + "10";

                default:
                    // Any other status gets "20" and is not retried, e.g. 401 gives "2040110".
                    return "20" + statusCodeStr + "10";
            }
        }

        /// <summary>
        /// APIのエラーコード取得
        /// </summary>
        /// <param name="response"></param>
        /// <returns></returns>
        static string GetAPIErrorCode(DataDef.Classes.InvoiceResponse response)
        {
            // StatusCode.Value throws InvalidOperationException when StatusCode is null. HTTP 500
            // gives prefix "11" (retried), and any other status gives "10" (not retried). For
            // example, ErrorCode "40110" on a 401 becomes "1040110".
            if (response.StatusCode.Value == HttpStatusCode.InternalServerError)
            {
                return "11" + response.ResponseBody.ErrorCode;
            }

            return "10" + response.ResponseBody.ErrorCode;
        }

        static string GetAPIErrorCode(DataDef.Classes.UserInfoResponse response)
        {
            if (response.UserInfoAR.StatusCode == ((int)HttpStatusCode.InternalServerError).ToString())
            {
                // UserInfoAR.StatusCode is a string and is embedded directly: "500" gives
                // "3150010", and "401" in the line below gives "3040110".
                return "31" + response.UserInfoAR.StatusCode + "10";
            }

            return "30" + response.UserInfoAR.StatusCode + "10";
        }

        static string GetAPIErrorCode(DataDef.Classes.PeppolInvoiceResponse response)
        {
            if (response.StatusCode.Value == HttpStatusCode.InternalServerError)
            {
                return "11" + response.ResponseBody.ErrorCode;
            }

            return "10" + response.ResponseBody.ErrorCode;
        }
    }
}
