/*
 * Uploads a local invoice file to the Peppol upload API and reports the outcome as an UploadResult
 * that holds a generic error code and a message. Execute runs the steps in order: it reads the
 * access token from shared memory, checks that the token belongs to the user in the
 * IUserInfoCheckAuth object given at construction, opens the file and passes the stream to the
 * upload retry loop. Both API loops map each response to a generic code through CodeManager and
 * retry only the codes it marks as retryable. Deeper failures travel up as InvoiceException, and
 * Execute turns them into the result.
 */
using System;
using System.IO;
using System.Linq;
using System.Threading;
using Obtato.Invoice.Proxy.DataDef.Classes;
using Obtato.Invoice.Proxy.DataDef.Structs;
using Obtato.Invoice.Proxy.Exceptions;
using Obtato.Invoice.Proxy.Interface;
using Obtato.Invoice.Proxy.Log;
using Obtato.Invoice.Proxy.MMF;
using Obtato.Invoice.Proxy.Communicate;
using Obtato.Invoice.Proxy.Util;
using Obtato.Invoice.Proxy.Communicate.WebHttp;
using Obtato.Invoice.Proxy.Const;

namespace Obtato.Invoice.Proxy.Impl
{
    /// <summary>
    /// 発行側請求書PEPPOLサービス アップロード処理
    /// </summary>
    internal class UploadPeppolInvoiceWorkflow : IUploadWorkflow
    {
        /// <summary>
        /// リトライの待機時間(アップロード時)
        /// </summary>
        private readonly int[] _RetryWatingTimesUpload;

        /// <summary>
        /// リトライの待機時間(ユーザー情報取得時)
        /// </summary>
        private readonly int[] _RetryWatingTimesGetUserInfo;

        /// <summary>
        /// アップロード時に使用するユーザー認証情報 
        /// </summary>
        private readonly IUserInfoCheckAuth _UserInfoAuth;

        /// <summary>
        /// 処理名
        /// </summary>
        private static string UploadName
        {
            get
            {
                return "Peppol送信";
            }
        }

        /// <summary>
        /// PeppolアップロードAPI URL
        /// </summary>
        private static string ServiceURL
        {
            get
            {
                // The getter reads URLManager each time it is accessed, so UploadAPI posts to
                // whatever URL is current when the call is made.
                return URLManager.PeppolInvoiceURL;
            }
        }

        /// <summary>
        /// コンストラクタ
        /// </summary>
        /// <param name="userInfoAuthUpload">アップロード時のユーザー認証情報</param>
        public UploadPeppolInvoiceWorkflow(IUserInfoCheckAuth userInfoAuthUpload)
        {
            // The object is kept by reference. IsVaildUser reads its AccessToken and UserId and
            // writes a newly verified token back into it, so the caller's object changes after a
            // successful check.
            _UserInfoAuth = userInfoAuthUpload;

            //リトライ待機時間設定取得
            _RetryWatingTimesUpload = ObtatoWebUtility.RetryWatingTimesUpload;
            // Both wait-time arrays are captured once at construction. An array's length caps how
            // many retries a loop allows, and element i is the wait in seconds before retry i + 1.
            _RetryWatingTimesGetUserInfo = ObtatoWebUtility.RetryWatingTimesGetUserInfo;
        }

        /// <summary>
        /// PeppolアップロードAPI実行
        /// </summary>
        /// <param name="hWnd"></param>
        /// <param name="filePath"></param>
        /// <returns></returns>
        public UploadResult Execute(IntPtr hWnd, string filePath)
        {
            // This call runs before the try block, so only failures after it are converted into an
            // UploadResult. The order matters: the user check needs the token, and the file is
            // opened only after the user check passes.
            WriteLogInfo("{0}のアップロード処理を開始します", UploadName);
            try
            {
                WriteLogInfo("アクセストークンを取得します");
                string accessToken = GetAccessToken();

                // アップロード時に指定されたユーザー情報認証情報から、ユーザーIDを取得
                // SAMEと照らし合わせて、ユーザーが異なるかどうかを判定する
                if (!IsVaildUser(accessToken, out string strErrcode))
                {
                    // A false result with an empty code means the user IDs differed. Throwing here
                    // lets the InvoiceException catch below build the result for the invalid-user
                    // code. A non-empty code came from the user-info API and is returned as it is.
                    if (string.IsNullOrEmpty(strErrcode))
                    {
                        throw new InvoiceException(InvoiceConst.ErrorCode.CLIENT_UPLOAD_INVALID_USERID);
                    }

                    return GetUploadResult(strErrcode);
                }

                WriteLogInfo("アップロードファイルの読込を開始します");
                UploadResult result;
                // The stream is disposed as soon as Upload returns or throws, which is after all
                // retries have finished.
                using (FileStream fs = GetUploadFileStream(filePath))
                {
                    result = Upload(accessToken, fs);
                }

                // Only success is logged here, because Upload already logged each failed attempt.
                if (result.ErrorCode == InvoiceConst.ErrorCode.SUCCESS)
                {
                    WriteLogInfo("{0}のアップロード処理が正常終了しました", UploadName);
                }

                return result;
            }
            catch (InvoiceException cfe)
            {
                // Each InvoiceException thrown while reading the token, calling the user-info API
                // or opening the file ends here. Its ErrCode becomes the result code, and a
                // message is looked up for it.
                UploadResult res = GetUploadResult(cfe.ErrCode);
                return res;
            }
            catch (Exception ex)
            {
                // Any other exception, such as one escaping the HTTP call in UploadAPI, is logged
                // together with the exception and reported with a fixed generic code.
                WriteLogError("想定外のエラーが発生しました", ex);
                UploadResult res = GetUploadResult("9000000");
                return res;
            }
        }

        /// <summary>
        /// 共有メモリからアクセストークンを取得する
        /// </summary>
        /// <returns>アクセストークン</returns>
        private static string GetAccessToken()
        {
            // Null and empty are told apart. Null gives the missing-shared-memory-name code, and
            // an empty string gives the no-token code.
            try
            {
                // 共有メモリからアクセストークンを取得する
                string accessToken = GetAccessTokenFromMMF();

                if (accessToken == null)
                {
                    WriteLogError("共有メモリに取得対象の共有メモリ名が存在しません");
                    throw new InvoiceException(InvoiceConst.ErrorCode.CLIENT_UPLOAD_NOTEXISTMMFNAME);
                }

                if (accessToken == string.Empty)
                {
                    WriteLogError("アクセストークンが未設定です");
                    throw new InvoiceException(InvoiceConst.ErrorCode.CLIENT_UPLOAD_NOTOKEN);
                }

                return accessToken;
            }
            catch (InvoiceException)
            {
                // Rethrown unchanged so that the specific codes thrown above are not replaced by
                // the generic shared-memory error in the next catch block.
                throw;
            }
            catch (Exception ex)
            {
                WriteLogError("アクセストークンの取得に失敗しました", ex);
                // Any other failure while reading shared memory is logged and reported with the
                // shared-memory error code. The new InvoiceException does not attach the original
                // exception.
                throw new InvoiceException(InvoiceConst.ErrorCode.CLIENT_UPLOAD_MMFERROR);
            }
        }

        /// <summary>
        /// アクセストークンをMMFから取得する
        /// </summary>
        /// <returns>取得したデータ</returns>
        private static string GetAccessTokenFromMMF()
        {
            return MMFDataGetter.GetAccessTokenFromMMF();
        }

        /// <summary>
        /// アップロード時に指定されたユーザー情報認証情報から、ユーザーIDを取得して
        /// SAMEと照らし合わせて、ユーザーが異なるかどうかを判定する
        /// </summary>
        /// <param name="accessToken">アクセストークン</param>
        /// <returns>妥当なユーザーか否か</returns>
        private bool IsVaildUser(string accessToken, out string errorCode)
        {
            // The out parameter is assigned first because every path must set it. It stays empty
            // on the ID-mismatch path, and Execute reads an empty code there as an invalid user.
            errorCode = string.Empty;

            try
            {
                // 引数にて渡されたアクセストークンと、アクセストークンと
                // ユーザーIDの紐づけの対で保持しているアクセストークンが等しいかどうかを判定
                // 等しかった場合に「userid」が一致することとして
                // trueを返して ユーザー情報取得API実行をスキップする。
                if (_UserInfoAuth.AccessToken == accessToken)
                {
                    // A token equal to the one cached at the last successful check is accepted
                    // without calling the API. A token that is not yet cached goes to the
                    // user-info API.
                    return true;
                }

                // 紐づけ時に保持されているユーザーIDを取得する
                string userIdPost = _UserInfoAuth.UserId;

                WriteLogInfo("ユーザー情報を取得します");
                // GetUserInfoAPI either returns user info or throws InvoiceException once its
                // retries end. The catch block below turns that exception into errorCode.
                UInfoAR userInfo = GetUserInfoAPI(accessToken);
                string userIdGet = userInfo.UserId;

                // 照らし合わせ.
                if (userIdPost == userIdGet)
                {
                    // Caching the verified token lets later uploads with the same token skip the
                    // user-info call.
                    _UserInfoAuth.AccessToken = accessToken;
                    return true;
                }
                else
                {
                    WriteLogError("ユーザーIDが紐づけ時と異なります");
                    return false;
                }
            }
            catch (InvoiceException e)
            {
                // Only InvoiceException is handled here. Any other exception propagates to the
                // general catch in Execute.
                errorCode = e.ErrCode;
                return false;
            }
        }

        /// <summary>
        /// PeppolアップロードAPI実行処理
        /// </summary>
        /// <param name="accessToken"></param>
        /// <param name="fs"></param>
        /// <returns>実行結果</returns>
        private UploadResult Upload(string accessToken, Stream fs)
        {
            // Worked example with waitingTimes {1, 2, 3}: failed calls at retryCount 0, 1 and 2
            // wait 1, 2 and 3 seconds. On the fourth failure retryCount is 3, IsOverRetryCount
            // returns true, and the error result is returned. The API is therefore called at most
            // length + 1 times, and an empty array allows no retry.
            int[] waitingTimes = _RetryWatingTimesUpload; // リトライの回数・待機時間リスト
            int retryCount = 0; // リトライ回数
            while (true)
            {
                try
                {
                    WriteLogInfo("{0}APIを呼び出します", UploadName);
                    // The same stream is passed on every attempt. UploadAPI reads from the current
                    // position, so it is rewound first and a retry sends the whole file again.
                    fs.Position = 0;
                    // UploadAPI returns a response object for HTTP errors instead of throwing, so
                    // a failed upload still reaches the code mapping below. Only other exceptions
                    // leave the loop.
                    PeppolInvoiceResponse res = UploadAPI(accessToken, fs);

                    // APIの実行結果を共通コードに変換して取得。
                    // 成功時の場合は共通コードで0が取得。本処理終了。
                    string strErrcode = GetErrorCode(res);
                    if (strErrcode == InvoiceConst.ErrorCode.SUCCESS)
                    {
                        // The one-argument overload is enough here because no message is built for
                        // the success code.
                        return GetUploadResult(strErrcode);
                    }
                    else
                    {
                        //ログ出力
                        WriteErrorLogUploadAPI(strErrcode, res);

                        // リトライ回数の確認。待機時間配列の要素数が現リトライ回数の場合は、リトライ回数を超過しているのでリトライは行わない
                        bool isOverRetryCount = IsOverRetryCount(waitingTimes, retryCount);

                        // The loop stops on a code that CodeManager does not mark as retryable, or
                        // on a retryable code once the wait array is used up. The response body is
                        // passed so that the result for API_PEPPOL_40010 can carry the body's
                        // error details.
                        if (!IsRetry(strErrcode, isOverRetryCount))
                        {
                            // レスポンスボディのエラー詳細を用いて返却結果情報を取得する
                            return GetUploadResult(strErrcode, res.ResponseBody);
                        }

                        // 指定秒スリープ
                        WaitTime(waitingTimes[retryCount]);

                        //リトライログ出力
                        WriteLogInfo("リトライ（{0}回目）を行います", retryCount + 1);
                    }
                }
                catch (Exception)
                {
                    // An exception leaves the loop without any retry. Because UploadAPI already
                    // converts InvoiceWebException into a response, what arrives here comes from
                    // other causes.
                    throw;
                }
                finally
                {
                    //カウントアップ(finallyで実行される)
                    retryCount++;
                }
            }
        }

        /// <summary>
        /// PeppolアップロードAPI用メソッド
        /// </summary>
        /// <param name="accessToken"></param>
        /// <param name="fs"></param>
        private static PeppolInvoiceResponse UploadAPI(string accessToken, Stream fs)
        {
            // InvoiceWebException is turned into a response instead of being propagated, so HTTP
            // error statuses go through the same error-code mapping as successful calls. Any other
            // exception propagates through Upload to Execute.
            try
            {
                // The whole file is loaded into memory, from the stream's current position to its
                // end.
                byte[] postData;
                using (MemoryStream ms = new MemoryStream())
                {
                    fs.CopyTo(ms);
                    // ToArray copies the buffered bytes, so postData stays valid after the
                    // MemoryStream is disposed.
                    postData = ms.ToArray();
                }

                // 通信設定
                RequestInfo reqInfo = new RequestInfo()
                {
                    URL = ServiceURL,
                    ContentType = "application/JSON",
                    Method = "POST",
                    AccessToken = accessToken,
                    PostData = postData,
                    TimeoutSec = ObtatoWebUtility.TimeoutUpload
                };

                // 通信実行
                using (CallJBoss call = new CallJBoss())
                {
                    // The using block is inside this method, so each attempt creates its own
                    // CallJBoss and disposes it afterwards.
                    string responsebody = call.Execute(reqInfo);
                    // A body that returns normally is treated as HTTP 200, with no exception
                    // attached.
                    return ObtatoWebUtility.GetPeppolInvoiceResponse(System.Net.HttpStatusCode.OK, responsebody, null);
                }
            }
            catch (InvoiceWebException ex)
            {
                // StatusCode is null when the failure had no HTTP response, and that null is
                // passed on as it is together with the body and the exception.
                return ObtatoWebUtility.GetPeppolInvoiceResponse(ex.StatusCode, ex.ResponseBody, ex);
            }
            catch (Exception)
            {
                throw;
            }
        }

        /// <summary>
        /// ユーザー情報取得API実行
        /// </summary>
        /// <param name="accessToken"></param>
        /// <returns></returns>
        private UInfoAR GetUserInfoAPI(string accessToken)
        {
            // Follows the same retry scheme as Upload but uses the user-info wait array. A new
            // GetUserInfo instance is created for each attempt.
            int[] waitingTimes = _RetryWatingTimesGetUserInfo; // リトライの回数・待機時間リスト
            int retryCount = 0; // リトライ回数
            while (true)
            {
                try
                {
                    WriteLogInfo("ユーザー情報取得APIを呼び出します");
                    UserInfoResponse res = new GetUserInfo().Execute(accessToken);

                    string strErrcode = GetErrorCode(res);
                    if (strErrcode == InvoiceConst.ErrorCode.SUCCESS)
                    {
                        // Returns the nested user info on success. IsVaildUser reads only its
                        // UserId.
                        return res.UserInfoAR.UserInfo;
                    }
                    else
                    {
                        WriteErrorLogGetUserInfoAPI(strErrcode, res);

                        bool isOverRetryCount = IsOverRetryCount(waitingTimes, retryCount);
                        if (!IsRetry(strErrcode, isOverRetryCount))
                        {
                            // This method signals failure by throwing, unlike Upload, which
                            // returns a result. IsVaildUser catches the exception and hands its
                            // code to Execute.
                            throw new InvoiceException(strErrcode);
                        }

                        // 指定秒スリープ
                        WaitTime(waitingTimes[retryCount]);

                        //リトライログ出力
                        WriteLogInfo("リトライ（{0}回目）を行います", retryCount + 1);
                    }
                }
                catch (Exception)
                {
                    throw;
                }
                finally
                {
                    //カウントアップ(finallyで実行される)
                    retryCount++;
                }
            }
        }

        /// <summary>
        /// 指定されたファイルの読込
        /// </summary>
        /// <param name="filePath">ファイルパス</param>
        /// <returns>ファイルストリーム</returns>
        private static FileStream GetUploadFileStream(string filePath)
        {
            // Existence is checked first so that a missing file gets its own code. Any failure
            // while opening the file gets the second code, and the exception's message becomes the
            // InvoiceException message.
            if (!IsExistFile(filePath))
            {
                WriteLogError("アップロードファイルが存在しません");
                throw new InvoiceException("9003040");
            }

            try
            {
                // The file is opened for reading only. The caller owns the returned stream and
                // disposes it.
                return new FileStream(filePath, FileMode.Open, FileAccess.Read);
            }
            catch (Exception ex)
            {
                WriteLogError("アップロードファイルの読込に失敗しました", ex);
                throw new InvoiceException("9003050", ex.Message);
            }
        }

        /// <summary>
        /// PeppolアップロードAPIの返却値から汎用エラーコードを取得する
        /// </summary>
        /// <param name="res">APIの実行結果</param>
        /// <returns>汎用エラーコード</returns>
        private static string GetErrorCode(PeppolInvoiceResponse res)
        {
            return CodeManager.GetErrorCode(res);
        }

        /// <summary>
        /// ユーザー情報取得APIの返却値から汎用エラーコードを取得する
        /// </summary>
        /// <param name="res">APIの実行結果</param>
        /// <returns>汎用エラーコード</returns>
        private static string GetErrorCode(UserInfoResponse res)
        {
            return CodeManager.GetErrorCode(res);
        }

        /// <summary>
        /// 返却結果情報（汎用エラーコード・エラーメッセージ）を取得する
        /// </summary>
        /// <param name="errorCode">汎用エラーコード</param>
        /// <returns>返却結果情報</returns>
        private static UploadResult GetUploadResult(string errorCode)
        {
            // エラーコードからエラーメッセージを取得
            string errorMessage = string.Empty;
            // No message is looked up for success, so a successful result carries an empty
            // ErrorMessage.
            if (errorCode != InvoiceConst.ErrorCode.SUCCESS)
            {
                MessageParam MsgParam = new MessageParam()
                {
                    ErrorCode = errorCode
                };
                // The message comes from the Peppol-specific lookup, with a parameter object that
                // carries only the code.
                errorMessage = new MessageManager().GetErrorMessage_Peppol(errorCode, MsgParam);
            }

            return new UploadResult()
            {
                ErrorCode = errorCode,
                ErrorMessage = errorMessage
            };
        }

        /// <summary>
        /// パラメータのエラーコードからエラーメッセージを取得する場合の返却結果情報（汎用エラーコード・エラーメッセージ）を取得する
        /// </summary>
        /// <param name="errorCode">汎用エラーコード</param>
        /// <returns>返却結果情報</returns>
        private static UploadResult GetUploadResult(string errorCode, PeppolInvoiceResponseBody responseBody)
        {
            // エラーコードからエラーメッセージを取得
            string errorMessage = string.Empty;
            if (errorCode != InvoiceConst.ErrorCode.SUCCESS)
            {
                MessageParam MsgParam;
                // Only API_PEPPOL_40010 gets a PeppolMessageParam filled with the body's joined
                // error details. A null body gives empty details and causes no failure.
                if (errorCode == InvoiceConst.ErrorCode.API_PEPPOL_40010)
                {
                    MsgParam = new PeppolMessageParam()
                    {
                        ErrorCode = errorCode,
                        ErrorDetails = responseBody?.GetJoinedErrorDetails() ?? string.Empty
                    };
                }
                else
                {
                    MsgParam = new MessageParam()
                    {
                        ErrorCode = errorCode
                    };
                }

                errorMessage = new MessageManager().GetErrorMessage_Peppol(errorCode, MsgParam);
            }

            return new UploadResult()
            {
                ErrorCode = errorCode,
                ErrorMessage = errorMessage
            };
        }


        /// <summary>
        /// アップロードファイルの存在チェック
        /// </summary>
        /// <param name="filepath"></param>
        /// <returns></returns>
        private static bool IsExistFile(string filepath)
        {
            return File.Exists(filepath);
        }

        /// <summary>
        /// リトライが必要な場合はtrue, 必要ない場合はfalse
        /// </summary>
        /// <param name="errorcode"></param>
        /// <param name="IsOverRetryCount">リトライ回数を超過しているか</param> 
        /// <returns></returns>
        private static bool IsRetry(string errorcode, bool IsOverRetryCount)
        {
            //リトライの場合
            if (CodeManager.IsRetryCode(errorcode))
            {
                // A retryable code still stops once the wait array is exhausted, and that case is
                // logged. A non-retryable code stops without a log entry from this method.
                if (IsOverRetryCount)
                {
                    WriteLogInfo("リトライ回数を超過しました");
                    return false;
                }
            }
            else
            {
                return false;
            }

            return true;
        }

        /// <summary>
        /// リトライ回数を超過しているか
        /// </summary>
        /// <param name="watingTimes"></param>
        /// <param name="retryCount"></param>
        /// <returns></returns>
        private static bool IsOverRetryCount(int[] watingTimes, int retryCount)
        {
            // 配列の数-1 < カウント値 の場合、想定回数リトライしているためリトライを行わない
            if (watingTimes.Length - 1 < retryCount)
            {
                // With an array of length 3, retryCount 0 to 2 returns false, so WaitTime can
                // index the array. From 3 onward, 2 < retryCount holds and true is returned, which
                // keeps waitingTimes[retryCount] in range.
                return true;
            }

            return false;
        }

        /// <summary>
        /// 指定秒数待機
        /// </summary>
        /// <param name="second">待機時間（秒）</param>
        private static void WaitTime(int second)
        {
            // The argument is in seconds and Thread.Sleep takes milliseconds, hence the factor of
            // 1000. The calling thread is blocked for the whole wait.
            Thread.Sleep(second * 1000);
        }

        /// <summary>
        /// ユーザー情報取得APIに関するエラーログの出力
        /// </summary>
        /// <param name="errorCode">汎用エラーコード</param>
        /// <param name="res">レスポンス情報（ステータスコード・例外情報）</param>
        private static void WriteErrorLogGetUserInfoAPI(string errorCode, UserInfoResponse res)
        {
            // The first character of the generic code selects what gets logged, and codes starting
            // with any other character are not logged here. For user-info failures only the
            // response's exception is logged, not the response itself.
            switch (errorCode.FirstOrDefault().ToString())
            {
                // ユーザー情報取得APIの通信に失敗した場合
                case InvoiceConst.ErrorLocation.COMMUNICATE:
                    WriteLogError("サーバーの通信に失敗しました", res);
                    break;
                case InvoiceConst.ErrorLocation.USERINFO_API:
                    // ユーザー情報取得APIの正常実行できない場合の例外情報をログ書き込む
                    WriteLogError("ユーザー情報の取得に失敗しました", res.Exception);
                    break;
            }
        }

        /// <summary>
        /// アップロードAPIに関するエラーログの出力
        /// </summary>
        /// <param name="errorCode">汎用エラーコード</param>
        /// <param name="res">レスポンス情報（ステータスコード・例外情報）</param>
        private static void WriteErrorLogUploadAPI(string errorCode, PeppolInvoiceResponse res)
        {
            switch (errorCode.FirstOrDefault().ToString())
            {
                case InvoiceConst.ErrorLocation.INVOICE_API:
                    // The body can be missing on API errors, so an empty string is logged in its
                    // place.
                    var resBody = res.ResponseBody == null ? string.Empty : res.ResponseBody.GetLogMessage();
                    WriteLogError("アップロードに失敗しました", res, resBody);
                    break;
                case InvoiceConst.ErrorLocation.COMMUNICATE:
                    WriteLogError("サーバーの通信に失敗しました", res);
                    break;
            }
        }

        /// <summary>
        /// ログ出力
        /// </summary>
        /// <param name="message"></param>
        /// <param name="parameter"></param>
        private static void WriteLogInfo(string message, params object[] parameter)
        {
            // ${0}のアップロード処理が正常終了しました
            // ${0}のアップロード処理を開始します
            // ${0}APIを呼び出します
            // アクセストークンを取得します
            // ユーザー情報を取得します
            // アップロードファイルの読込
            // リトライ（${0}回目）を行います

            string infoMessage = message;
            // string.Format is applied only when arguments are given, so a message without
            // arguments is logged as it is, even if it contains braces.
            if (parameter.Length != 0)
                infoMessage = string.Format(message, parameter);
            LoggerModel.Instance.WriteInfo(infoMessage);
        }

        /// <summary>
        /// エラーログ出力（汎用エラーコードのみで判断できるデータのみ）
        /// </summary>
        /// <param name="message">出力文言</param>
        private static void WriteLogError(string message)
        {
            // 共有メモリに取得対象の共有メモリ名が存在しません
            // アクセストークンが未設定です
            // アップロードファイルが存在しません
            // ユーザーIDが紐づけ時と異なります
            LoggerModel.Instance.WriteError(message);
        }

        /// <summary>
        /// エラーログ出力（例外情報付き）
        /// </summary>
        /// <param name="message">出力文言</param>
        /// <param name="exception">例外情報</param>
        private static void WriteLogError(string message, Exception exception)
        {
            // 想定外のエラーが発生しました
            // アクセストークンの取得に失敗しました
            // アップロードファイルの読込に失敗しました
            LoggerModel.Instance.WriteError(message, exception);
        }

        /// <summary>
        /// エラーログ出力（WebAPIの返却値から出力できるデータのみ）
        /// </summary>
        /// <param name="message">出力文言</param>
        /// <param name="res">レスポンス情報（ステータスコード・例外情報）</param>
        private static void WriteLogError(string message, ResponseBase res, string resBody = null)
        {
            // アップロードに失敗しました
            // サーバーの通信に失敗しました
            // ユーザー情報の取得に失敗しました
            LoggerModel.Instance.WriteError(message, res, resBody);
        }
    }
}
