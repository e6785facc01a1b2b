/*
 * Answers whether a Peppol ID exists by calling a GET web API with an access token read from
 * shared memory, and turns each outcome into a PeppolIDExistenceResult with an error code and
 * message. Execute runs fixed steps: read the token, then (unless disabled) check that the token's
 * user matches the user held in the injected IUserInfoCheckAuth, then run the PrepareRequest hook,
 * then call the API in a retry loop. InvoiceException codes raised along the way become results,
 * and any other exception becomes code 9000000. Subclasses supply the URL that is called and the
 * API name that is logged.
 */
using System;
using System.Net;
using System.Linq;
using System.Windows.Forms;
using System.Threading;
using Obtato.Invoice.Proxy.MMF;
using Obtato.Invoice.Proxy.Util;
using Obtato.Invoice.Proxy.Exceptions;
using Obtato.Invoice.Proxy.Communicate;
using Obtato.Invoice.Proxy.Interface;
using Obtato.Invoice.Proxy.Log;
using Obtato.Invoice.Proxy.DataDef.Enums;
using Obtato.Invoice.Proxy.DataDef.Structs;
using Obtato.Invoice.Proxy.DataDef.Classes;
using Obtato.Invoice.Proxy.Communicate.WebHttp;


namespace Obtato.Invoice.Proxy.Impl
{
    /// <summary>
    /// Subclasses differ only in ServiceURL, CallApiName and an optional PrepareRequest; token
    /// reading, the user check, retries and result mapping are shared here.
    /// </summary>
    internal abstract class GetPeppolIDExistenceWorkflowBase : IGetPeppolIDExistenceWorkflow
    {
        /// <summary>
        /// When a subclass sets this to true, Execute skips IsVaildUser, so no user-info call is
        /// made and the cached token in _UserInfoAuth is neither compared nor updated.
        /// </summary>
        protected bool DisableUserValidation { get; set; }

        /// <summary>
        /// Seconds to wait before each retry of the Peppol API, indexed by retry number; its length
        /// is also the retry limit (see IsOverRetryCount).
        /// </summary>
        private readonly int[] _RetryWatingTimes;

        /// <summary>
        /// Holds the user ID and the last accepted access token; IsVaildUser reads both and
        /// overwrites the token, so this state carries over between Execute calls on the same
        /// instance.
        /// </summary>
        private readonly IUserInfoCheckAuth _UserInfoAuth;

        public GetPeppolIDExistenceWorkflowBase(IUserInfoCheckAuth userInfoCheckAuth)
        {
            _UserInfoAuth = userInfoCheckAuth;
            // The Peppol API uses this wait table, while GetUserInfoAPI reads a separate table for
            // the user-info call.
            _RetryWatingTimes = ObtatoWebUtility.RetryWatingTimesGetPeppolInfo;
        }

        /// <summary>
        /// Failures inside the try are returned rather than thrown: ErrorCode is "0" on success,
        /// and any other code comes with a message from MessageManager.
        /// </summary>
        public PeppolIDExistenceResult Execute(IntPtr hWnd)
        {
            // ログ書き込み
            WriteLogInfo("問い合わせ処理を開始します");

            try
            {
                //アクセストークン取得
                WriteLogInfo("アクセストークンを取得します");
                // Throws InvoiceException 9003060, 9003010 or 9003030 when the token is missing,
                // empty or unreadable; the handler below turns these into results.
                string accessToken = GetAccessToken();

                string errorCode;

                // ユーザーチェック：DisableUserValidationがfalseかつ、ユーザーIDチェックNGの場合
                if (!DisableUserValidation && !IsVaildUser(accessToken, out errorCode))
                {
                    // This throw is caught by the InvoiceException handler below, which builds the
                    // 9003020 result.
                    if (string.IsNullOrEmpty(errorCode))
                    {
                        // スマート証憑管理に登録されていない場合、アクセストークンを取得できない
                        throw new InvoiceException("9003020");
                    }

                    // エラーコードをのせて返却
                    return GetResult(errorCode);
                }

                // Subclass hook that runs only after the user check passed or was skipped, and
                // before any API call.
                PrepareRequest();

                // 処理実行
                var ret = ExecuteCore(accessToken);
                // Only success is logged here; failures are logged inside ExecuteCore.
                if (ret.ErrorCode == "0")
                {
                    WriteLogInfo("問い合わせ処理が正常終了しました");
                }

                return ret;
            }
            catch (InvoiceException e)
            {
                return GetResult(e.ErrCode);
            }
            catch (Exception e)
            {
                WriteLogError("想定外のエラーが発生しました", e);
                // Any other exception, for example one that GetAPI lets through, is logged with
                // its details and reported under the generic code 9000000.
                return GetResult("9000000");
            }
        }

        private protected virtual void PrepareRequest() { } // 継承クラスでPrepareRequestをオーバーライドできるようにしておく

        private protected abstract string ServiceURL { get; }

        private protected abstract string CallApiName { get; }

        /// <summary>
        /// Builds a result without response data; code "0" gives an empty ErrorMessage, and
        /// DocumentTypes and IsExist keep their defaults.
        /// </summary>
        private protected static PeppolIDExistenceResult GetResult(string errorCode)
        {
            string message = string.Empty;
            if (errorCode != "0")
            {
                var param = new MessageParam() { ErrorCode = errorCode };
                message = new MessageManager().GetErrorMessage_Peppol(errorCode, param);
            }

            var result = new PeppolIDExistenceResult
            {
                ErrorCode = errorCode,
                ErrorMessage = message
            };

            return result;
        }

        /// <summary>
        /// Used after an API response: only code 1040010 passes the response's joined error details
        /// into the message, and a null body adds an empty string.
        /// </summary>
        private protected static PeppolIDExistenceResult GetResult(string errorCode, PeppolInvoiceResponseBody responseBody)
        {
            string message = string.Empty;

            if (errorCode != "0")
            {
                MessageParam param;

                if (errorCode == "1040010")
                {
                    param = new PeppolMessageParam
                    {
                        ErrorCode = errorCode,
                        ErrorDetails = responseBody?.GetJoinedErrorDetails() ?? string.Empty
                    };
                }
                else
                {
                    param = new MessageParam() { ErrorCode = errorCode };
                }
                message = new MessageManager().GetErrorMessage_Peppol(errorCode, param);
            }

            var result = new PeppolIDExistenceResult
            {
                ErrorCode = errorCode,
                ErrorMessage = message
            };

            return result;
        }

        private protected static string GetErrorCode(PeppolInvoiceResponse res)
        {
            return CodeManager.GetErrorCode(res);
        }

        private static string GetErrorCode(UserInfoResponse res)
        {
            return CodeManager.GetErrorCode(res);
        }

        private protected static string GetErrorCode(InvoiceResponse res)
        {
            return CodeManager.GetErrorCode(res);
        }

        /// <summary>
        /// A code that is not retryable returns false before the count check, so the over-count log
        /// appears only when a retryable error has used up the wait table.
        /// </summary>
        private protected static bool IsRetry(string errorcode, bool IsOverRetryCount)
        {
            if (!CodeManager.IsRetryCode(errorcode))
            {
                return false;
            }

            if (IsOverRetryCount)
            {
                WriteLogInfo("リトライ回数を超過しました");
                return false;
            }

            return true;
        }

        /// <summary>
        /// With a three-entry table, retry counts 0, 1 and 2 are in range and 3 is over, so the API
        /// is called at most four times and waits use indices 0 to 2.
        /// </summary>
        private protected static bool IsOverRetryCount(int[] watingTimes, int retryCount)
        {
            // watingTimes.Length - 1 で取得する値はwatingTimesの最大index
            return (watingTimes.Length - 1) < retryCount;
        }

        /// <summary>
        /// Blocks the calling thread; seconds are turned into milliseconds, so 5 sleeps 5000 ms.
        /// </summary>
        private protected static void WaitTime(int second)
        {
            Thread.Sleep(second * 1000);
        }

        private static void WriteErrorLogGetUserInfoAPI(string errorCode, UserInfoResponse res)
        {
            // Picks the log by the code's first character; an empty code gives '\0', which matches
            // no case, and other leading digits write nothing.
            switch (errorCode.FirstOrDefault().ToString())
            {
                case "2":
                    WriteLogError("サーバーの通信に失敗しました", res, null);
                    return;
                case "3":                
                    WriteLogError("ユーザー情報の取得に失敗しました", res.Exception);
                    return;
            }
        }

        private static void WriteErrorLogGetAPI(string errorCode, PeppolInvoiceResponse res)
        {
            switch (errorCode.FirstOrDefault().ToString())
            {
                case "1":
                    // Prefix 1 adds the body's own log message when a body was parsed.
                    string logMessage = res.ResponseBody != null ? res.ResponseBody.GetLogMessage() : string.Empty;
                    WriteLogError("問い合わせ処理に失敗しました", res, logMessage);
                    return;
                case "2":
                    WriteLogError("サーバーの通信に失敗しました", res, null);
                    return;
                case "9":
                    // Under prefix 9 only these two codes are logged; other codes starting with 9
                    // are silent.
                    if (errorCode == "9005020")
                    {
                        WriteLogError("スマート証憑管理にPeppol IDが登録されていません");
                    }

                    if (errorCode == "9005030")
                    {
                        WriteLogError("Peppol IDが見つかりませんでした");
                    }
                    break;
            }
        }

        private protected static void WriteLogInfo(string message, params object[] parameter)
        {
            string writeMessage = message;
            // Formatting happens only when arguments are passed, so a plain message with literal
            // braces is logged as is instead of making string.Format throw.
            if (parameter.Length > 0)
            {
                writeMessage = string.Format(message, parameter);
            }
            LoggerModel.Instance.WriteInfo(writeMessage);
        }

        private protected static void WriteLogError(string message)
        {
            LoggerModel.Instance.WriteError(message);
        }

        private protected static void WriteLogError(string message, Exception exception)
        {
            LoggerModel.Instance.WriteError(message, exception);
        }

        private protected static void WriteLogError(string message, ResponseBase res, string resBody = null)
        {
            LoggerModel.Instance.WriteError(message, res, resBody);
        }

        /// <summary>
        /// Loops until a result is set: a 200 reply with a body ends it with an existence answer;
        /// otherwise the mapped error code either ends it or, if retryable and within the wait
        /// table, leads to a sleep and another call.
        /// </summary>
        private PeppolIDExistenceResult ExecuteCore(string accessToken)
        {
            int retryCnt = 0;
            PeppolIDExistenceResult result;

            while (true)
            {
                try
                {
                    // 処理実行
                    WriteLogInfo(@"{0}APIを呼び出します", CallApiName);
                    var res = GetAPI(accessToken);

                    var status = res.StatusCode;
                    // A 200 with no parsed body is not taken as success; it falls through to the
                    // error-code mapping and a possible retry.
                    if (status == HttpStatusCode.OK && res.ResponseBody != null)
                    {
                        if (res.ResponseBody.IsExist)
                        {
                            // DocumentTypes becomes one comma-separated string of the elements'
                            // ToString values, e.g. elements printing as 1 and 3 give "1,3" with
                            // no spaces.
                            result = new PeppolIDExistenceResult()
                            {
                                ErrorCode = "0",
                                ErrorMessage = string.Empty,
                                DocumentTypes = String.Join(",", Array.ConvertAll(res.ResponseBody.DocumentTypes, i => i.ToString()))
                            };
                        }
                        else
                        {
                            // "9005030"：Peppol IDが見つかりませんでした
                            result = GetResult("9005030");
                            // A missing ID is an answer, not a retry case: it returns 9005030 at
                            // once with an empty DocumentTypes.
                            result.DocumentTypes = string.Empty;
                            WriteErrorLogGetAPI("9005030", res);
                        }
                        // Set after either branch, so IsExist reflects the response on both the
                        // found and the not-found path.
                        result.IsExist = res.ResponseBody.IsExist;
                        break;
                    }

                    var errorCode = GetErrorCode(res);
                    WriteErrorLogGetAPI(errorCode, res);

                    // The count checked is the one before this pass's increment, since the finally
                    // below runs after this check.
                    if (!IsRetry(errorCode, IsOverRetryCount(_RetryWatingTimes, retryCnt)))
                    {
                        result = GetResult(errorCode, res.ResponseBody);
                        break;
                    }

                    // Reaching this line means IsOverRetryCount was false, so retryCnt is at most
                    // the table's last index.
                    WaitTime(_RetryWatingTimes[retryCnt]);
                    WriteLogInfo(@"リトライ（{0}回目）を行います", retryCnt + 1);
                }
                catch (Exception)
                {
                    throw;
                }
                finally
                {
                    // Runs on every pass, including the ones that break or throw, so the counter
                    // matches the number of API calls.
                    retryCnt++;
                }
            }
            return result;
        }

        /// <summary>
        /// An InvoiceWebException becomes a response carrying its status and body, so ExecuteCore
        /// maps it through the same error-code path as a reply; other exceptions go up to Execute.
        /// </summary>
        private protected PeppolInvoiceResponse GetAPI(string accessToken)
        {
            try
            {
                var param = new RequestInfo
                {
                    URL = ServiceURL,
                    ContentType = "application/JSON",
                    Method = "GET",
                    AccessToken = accessToken,
                    TimeoutSec = ObtatoWebUtility.TimeoutGet
                };

                // The CallJBoss object is disposed when the block exits, including when its
                // Execute throws.
                using (var userInfo = new CallJBoss())
                {
                    string info = userInfo.Execute(param);

                    return ObtatoWebUtility.GetPeppolInvoiceResponse(HttpStatusCode.OK, info, null);
                }
            }
            catch (InvoiceWebException e)
            {
                return ObtatoWebUtility.GetPeppolInvoiceResponse(e.StatusCode, e.ResponseBody, e);
            }
            catch (Exception)
            {
                throw;
            }
        }

        /// <summary>
        /// アクセストークンのユーザーＩＤが認証済みユーザーＩＤかチェックする。
        /// </summary>
        /// <param name="accessToken">アクセストークン</param>
        /// <param name="errorCode">エラーコード</param>
        /// <returns>ユーザーＩＤが認証済みユーザーＩＤであるか</returns>
        private bool IsVaildUser(string accessToken, out string errorCode)
        {
            errorCode = string.Empty;
            try
            {
                // Fast path: a token equal to the last accepted one needs no user-info call.
                if (_UserInfoAuth.AccessToken == accessToken)
                {
                    // 同一ユーザのため認証済みユーザーIDと判定
                    return true;
                }
                else
                {
                    // 2回目以降はユーザー情報取得APIを呼び出しチェックする
                    var authUserId = _UserInfoAuth.UserId;
                    WriteLogInfo("ユーザー情報を取得します");
                    var userInfoAR = GetUserInfoAPI(accessToken);
                    // On a match the new token is cached, so the next Execute with it takes the
                    // fast path; on a mismatch nothing is cached and errorCode stays empty.
                    if (authUserId == userInfoAR.UserId)
                    {
                        // 認証済みユーザーIDの場合、アクセストークンを更新
                        _UserInfoAuth.AccessToken = accessToken;
                        return true;
                    }
                    else
                    {
                        WriteLogError("ユーザーIDが紐づけ時と異なります");
                    }
                }
            }
            catch (InvoiceException e)
            {
                // Only InvoiceException is turned into a code; other exceptions from the user-info
                // call reach Execute's generic handler.
                errorCode = e.ErrCode;
            }
            return false;
        }

        /// <summary>
        /// JBossのユーザ情報取得を呼び出す
        /// </summary>
        /// <returns>ユーザ情報</returns>
        private static UInfoAR GetUserInfoAPI(string accessToken)
        {
            // Same retry pattern as ExecuteCore but with the user-info wait table; a non-retryable
            // or over-count error leaves as an InvoiceException carrying the code.
            int retryCnt = 0;
            var retryWatingTimes = ObtatoWebUtility.RetryWatingTimesGetUserInfo;

            while (true)
            {
                try
                {
                    // JBossのユーザ情報取得APIを呼び出す
                    WriteLogInfo("ユーザー情報取得APIを呼び出します");
                    var getUserInfo = new GetUserInfo();
                    var responseUser = getUserInfo.Execute(accessToken);

                    string errorcode = GetErrorCode(responseUser);
                    if (errorcode == "0")
                    {
                        return responseUser.UserInfoAR.UserInfo;
                    }
                    else
                    {
                        WriteErrorLogGetUserInfoAPI(errorcode, responseUser);

                        var isOverRetryCount = IsOverRetryCount(retryWatingTimes, retryCnt);
                        if (!IsRetry(errorcode, isOverRetryCount))
                        {
                            throw new InvoiceException(errorcode);
                        }
                    }
                    // リトライ時間待ち
                    WaitTime(retryWatingTimes[retryCnt]);
                    WriteLogInfo(@"リトライ（{0}回目）を行います", retryCnt + 1);
                }
                catch (Exception)
                {
                    throw;
                }
                finally
                {
                    retryCnt++;
                }
            }
        }

        /// <summary>
        /// アクセストークン取得
        /// </summary>
        /// <returns>アクセストークン</returns>
        private static string GetAccessToken()
        {
            // null and empty mean different things: null means the shared memory entry does not
            // exist (9003060), and empty means it exists with no token (9003010).
            try
            {
                string accessToken = GetAccessTokenFromMMF();

                if (accessToken == null)
                {
                    // 共有メモリが存在しない
                    WriteLogError("共有メモリに取得対象の共有メモリ名が存在しません");
                    throw new InvoiceException("9003060");
                }
                else if (accessToken == string.Empty)
                {
                    // アクセストークンが未設定
                    WriteLogError("アクセストークンが未設定です");
                    throw new InvoiceException("9003010");
                }
                return accessToken;
            }
            catch (InvoiceException)
            {
                // Rethrown unchanged so the specific codes above are not replaced by 9003030 in
                // the next handler.
                throw;
            }
            catch (Exception exception)
            {
                // アクセストークンの取得に失敗
                WriteLogError("アクセストークンの取得に失敗しました", exception);
                // Any other failure while reading shared memory is logged and reported as 9003030.
                throw new InvoiceException("9003030");
            }
        }

        /// <summary>
        /// 共有メモリからアクセストークンを取得する
        /// </summary>
        /// <returns>アクセストークン(取得対象の共有メモリが存在しない場合は、null)</returns>
        private static string GetAccessTokenFromMMF()
        {
            return MMFDataGetter.GetAccessTokenFromMMF();
        }
    }
}
