/*
 * Runs a Peppol status query against a GET web API using an access token from shared memory, and
 * returns a StatusResult that holds only an error code and its message. Execute reads the token,
 * then (unless disabled) checks that the token belongs to the user stored in IUserInfoCheckAuth,
 * then calls the PrepareRequest hook, then calls the API with retries. InvoiceException codes
 * raised along the way become results, and any other exception becomes code 9000000. Subclasses
 * provide the URL and the API name used in logs.
 */
using System;
using System.Net;
using System.Linq;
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
    /// Peppolステータス取得API連携基本クラス
    /// </summary>
    internal abstract class GetPeppolStatusWorkflowBase : IGetPeppolStatusWorkflowBase
    {
        /// <summary>
        /// Subclasses set this to true to skip the user check, which avoids the user-info API and
        /// leaves the cached token untouched.
        /// </summary>
        protected bool DisableUserValidation { get; set; }

        /// <summary>
        /// Seconds to wait before each retry of the status API; the number of entries is the retry
        /// limit.
        /// </summary>
        private readonly int[] _RetryWatingTimes;

        /// <summary>
        /// Shared, mutable check state: IsVaildUser compares against its token and replaces the
        /// token after a user-ID match.
        /// </summary>
        private readonly IUserInfoCheckAuth _UserInfoAuth;

        public GetPeppolStatusWorkflowBase(IUserInfoCheckAuth userInfoCheckAuth)
        {
            _UserInfoAuth = userInfoCheckAuth;
            _RetryWatingTimes = ObtatoWebUtility.RetryWatingTimesGetPeppolInfo;
        }

        /// <summary>
        /// Failures inside the try come back as a StatusResult rather than an exception; code "0"
        /// means success with an empty message.
        /// </summary>
        public StatusResult Execute(IntPtr hWnd)
        {
            // ログ書き込み
            WriteLogInfo("問い合わせ処理を開始します");

            try
            {
                //アクセストークン取得
                WriteLogInfo("アクセストークンを取得します");
                // May throw InvoiceException 9003060, 9003010 or 9003030, which the handler below
                // turns into results.
                string accessToken = GetAccessToken();

                string errorCode;

                // ユーザーチェック：DisableUserValidationがfalseかつ、ユーザーIDチェックNGの場合
                if (!DisableUserValidation && !IsVaildUser(accessToken, out errorCode))
                {
                    // An empty code means the user ID differed; a non-empty one is the user-info
                    // API's failure code and is returned as is.
                    if (string.IsNullOrEmpty(errorCode))
                    {
                        // スマート証憑管理に登録されていない場合、アクセストークンを取得できない
                        throw new InvoiceException("9003020");
                    }

                    // エラーコードをのせて返却
                    return GetStatusResult(errorCode);
                }

                // Subclass hook, reached only after the user check passed or was skipped.
                PrepareRequest();

                // 処理実行
                var ret = ExecuteCore(accessToken);
                if (ret.ErrorCode == "0")
                {
                    WriteLogInfo("問い合わせ処理が正常終了しました");
                }

                return ret;
            }
            catch (InvoiceException e)
            {
                // Covers the 9003020 thrown above as well as the codes from token reading.
                return GetStatusResult(e.ErrCode);
            }
            catch (Exception e)
            {
                WriteLogError("想定外のエラーが発生しました", e);
                // Unexpected exceptions, such as ones GetAPI lets through, are logged with their
                // details and mapped to 9000000.
                return GetStatusResult("9000000");
            }
        }

        private protected virtual void PrepareRequest() { } // 継承クラスでPrepareRequestをオーバーライドできるようにしておく

        private protected abstract string ServiceURL { get; }

        private protected abstract string CallApiName { get; }

        /// <summary>
        /// Non-zero codes get their text from MessageManager; "0" keeps ErrorMessage empty.
        /// </summary>
        private protected static StatusResult GetStatusResult(string errorCode)
        {
            string message = string.Empty;
            if (errorCode != "0")
            {
                var param = new MessageParam() { ErrorCode = errorCode };
                message = new MessageManager().GetErrorMessage_Peppol(errorCode, param);
            }

            var result = new StatusResult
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
        /// A non-retryable code returns false before the count check, so the over-count log appears
        /// only for retryable codes.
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
        /// With a two-entry table, counts 0 and 1 may retry and 2 is over, giving at most three API
        /// calls.
        /// </summary>
        private protected static bool IsOverRetryCount(int[] watingTimes, int retryCount)
        {
            // watingTimes.Length - 1 で取得する値はwatingTimesの最大index
            return (watingTimes.Length - 1) < retryCount;
        }

        private protected static void WaitTime(int second)
        {
            // Blocks the thread for the given seconds, e.g. 3 means 3000 ms.
            Thread.Sleep(second * 1000);
        }

        private static void WriteErrorLogGetUserInfoAPI(string errorCode, UserInfoResponse res)
        {
            // Chooses the log by the code's first character; an empty code gives '\0' and logs
            // nothing.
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
            // Prefix 1 logs the body's log message if a body exists, prefix 2 logs only the
            // response, and prefix 9 logs only the two listed codes.
            switch (errorCode.FirstOrDefault().ToString())
            {
                case "1":
                    string logMessage = res.ResponseBody != null ? res.ResponseBody.GetLogMessage() : string.Empty;
                    WriteLogError("問い合わせ処理に失敗しました", res, logMessage);
                    return;
                case "2":
                    WriteLogError("サーバーの通信に失敗しました", res, null);
                    return;
                case "9":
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
            // string.Format is skipped when there are no arguments, so braces in a plain message
            // cannot make it throw.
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
        /// Success is decided by CodeManager's code being "0", not by checking status and body
        /// here; the result then carries nothing beyond the code.
        /// </summary>
        private StatusResult ExecuteCore(string accessToken)
        {
            int retryCnt = 0;
            StatusResult result;

            while (true)
            {
                try
                {
                    // 処理実行
                    WriteLogInfo(@"{0}APIを呼び出します", CallApiName);
                    var res = GetAPI(accessToken);

                    var errorCode = GetErrorCode(res);
                    if (errorCode == "0")
                    {
                        // エラーコードを返却
                        result = GetStatusResult(errorCode);
                        break;
                    }
                    // Failures are logged on every attempt, including attempts that will be
                    // retried.
                    WriteErrorLogGetAPI(errorCode, res);

                    // The check uses the count before this pass's increment in the finally block.
                    if (!IsRetry(errorCode, IsOverRetryCount(_RetryWatingTimes, retryCnt)))
                    {
                        // エラーコードを返却
                        result = GetStatusResult(errorCode);
                        break;
                    }

                    // The index is within the table because IsOverRetryCount was false for this
                    // count.
                    WaitTime(_RetryWatingTimes[retryCnt]);
                    WriteLogInfo(@"リトライ（{0}回目）を行います", retryCnt + 1);
                }
                catch (Exception)
                {
                    throw;
                }
                finally
                {
                    // Also runs when the loop breaks or throws, so it counts every API call.
                    retryCnt++;
                }
            }
            return result;
        }

        /// <summary>
        /// An InvoiceWebException becomes a response with its status and body, so the caller maps
        /// it to an error code and may retry; other exceptions go up to Execute.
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

                // The connection object is disposed on leaving the block, even if its Execute
                // throws.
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
                // No user-info call is made when the token equals the last accepted one.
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
                    // A match stores the new token for later calls; a mismatch logs and returns
                    // false with errorCode still empty.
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
                // Only InvoiceException yields a code; other exceptions propagate to Execute.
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
            // Retries with its own wait table, separate from the status API's; it ends by
            // returning the user info or by throwing InvoiceException with the last code.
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
            try
            {
                // null means the shared memory entry is absent (9003060); an empty string means no
                // token has been set (9003010).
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
                // Keeps the specific codes from being replaced by 9003030 in the handler below.
                throw;
            }
            catch (Exception exception)
            {
                // アクセストークンの取得に失敗
                WriteLogError("アクセストークンの取得に失敗しました", exception);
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
