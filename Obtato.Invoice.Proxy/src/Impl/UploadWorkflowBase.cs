/*
 * Runs an invoice upload whose API call is left to a subclass. Derived classes supply UploadName
 * and UploadAPI, while the token lookup from shared memory, the user check, file opening, retries,
 * error-code mapping and logging are shared here. Execute calls these steps in order, and failures
 * below it come up as InvoiceException with a generic code that becomes the returned UploadResult.
 * The IUserInfoCheckAuth object passed in is shared state: a verified access token is written back
 * into it, so later uploads skip the user-info API.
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
    /// WebAPIの呼び出し以外が同じアップロード処理（基底クラス）
    /// </summary>
    internal abstract class UploadWorkflowBase : IUploadWorkflow
    {
        #region メンバ変数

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
        private readonly IUserInfoCheckAuth _UserInfoAuthUpload;

        #endregion

        #region プロパティ

        /// <summary>
        /// 処理名
        /// </summary>
        protected abstract string UploadName { get; }
        #endregion

        #region public, protected メソッド

        /// <summary>
        /// コンストラクタ
        /// </summary>
        /// <param name="userInfoAuthUpload">アップロード時のユーザー認証情報</param>
        public UploadWorkflowBase(IUserInfoCheckAuth userInfoAuthUpload)
        {
            // The object is kept by reference, and IsVaildUser writes a verified token into it. A
            // later upload through the same object with the same token therefore skips the
            // user-info API.
            _UserInfoAuthUpload = userInfoAuthUpload;

            //リトライ待機時間設定取得
            _RetryWatingTimesUpload = ObtatoWebUtility.RetryWatingTimesUpload;
            // Each wait array is captured once at construction. Its length sets the retry limit,
            // and each element is a wait in seconds.
            _RetryWatingTimesGetUserInfo = ObtatoWebUtility.RetryWatingTimesGetUserInfo;
        }

        /// <summary>
        /// アップロードAPI実行
        /// </summary>
        /// <param name="hWnd"></param>
        /// <param name="filePath"></param>
        /// <returns></returns>
        public UploadResult Execute(IntPtr hWnd, string filePath)
        {
            // This log call is outside the try block, so it is not converted into a result. It
            // reads the subclass's UploadName.
            WriteLogInfo("{0}のアップロード処理を開始します", UploadName);
            try
            {
                WriteLogInfo("アクセストークンを取得します");
                string accessToken = GetAccessToken();

                // アップロード時に指定されたユーザー情報認証情報から、ユーザーIDを取得
                // SAMEと照らし合わせて、ユーザーが異なるかどうかを判定する
                string errorCode = null;
                if (!IsVaildUser(accessToken, out errorCode))
                {
                    // A false result with an empty code can only come from an ID mismatch.
                    // Throwing here sends it to the InvoiceException catch below.
                    if (string.IsNullOrEmpty(errorCode))
                    {
                        // 想定されていない共通コードが返却された場合のエラーとして、「9003020」を返却する。
                        throw new InvoiceException(InvoiceConst.ErrorCode.CLIENT_UPLOAD_INVALID_USERID);
                    }
                    else
                    {
                        // A non-empty code came from the user-info API after its retries and is
                        // returned directly.
                        return GetUploadResult(errorCode);
                    }
                }

                WriteLogInfo("アップロードファイルの読込を開始します");
                UploadResult result;
                // The stream is disposed after Upload finishes all its attempts, whether it
                // returns or throws.
                using (FileStream fs = GetUploadFileStream(filePath))
                {
                    result = Upload(accessToken, fs);
                }

                // Failures were already logged inside Upload, so only success is logged here.
                if (result.ErrorCode == InvoiceConst.ErrorCode.SUCCESS)
                {
                    WriteLogInfo("{0}のアップロード処理が正常終了しました", UploadName);
                }

                return result;
            }
            catch (InvoiceException cfe)
            {
                // Each InvoiceException from the token, user-check or file steps ends here, and
                // its ErrCode becomes the result.
                UploadResult res = GetUploadResult(cfe.ErrCode);
                return res;
            }
            catch (Exception ex)
            {
                // Any other exception, including one thrown by a subclass's UploadAPI, is logged
                // and reported with a fixed generic code.
                WriteLogError("想定外のエラーが発生しました", ex);
                UploadResult res = GetUploadResult("9000000");
                return res;
            }
        }

        #endregion

        #region プライベートメソッド

        #region（共通）アクセストークンの取得

        /// <summary>
        /// 共有メモリからアクセストークンを取得する
        /// </summary>
        /// <returns>アクセストークン</returns>
        private static string GetAccessToken()
        {
            try
            {
                // 共有メモリからアクセストークンを取得する
                string accessToken = GetAccessTokenFromMMF();

                // A null value gives the missing-shared-memory-name code, and an empty string
                // gives the no-token code.
                if (accessToken == null)
                {
                    WriteLogError("共有メモリに取得対象の共有メモリ名が存在しません");
                    throw new InvoiceException(InvoiceConst.ErrorCode.CLIENT_UPLOAD_NOTEXISTMMFNAME);
                }
                else if (accessToken == string.Empty)
                {
                    WriteLogError("アクセストークンが未設定です");
                    throw new InvoiceException(InvoiceConst.ErrorCode.CLIENT_UPLOAD_NOTOKEN);
                }

                return accessToken;
            }
            catch (InvoiceException)
            {
                // Rethrown unchanged so that the next catch block does not overwrite the specific
                // codes above with the shared-memory error code.
                throw;
            }
            catch (Exception ex)
            {
                WriteLogError("アクセストークンの取得に失敗しました", ex);
                // Other shared-memory failures are logged and mapped to one code. The original
                // exception is not attached.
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

        #endregion

        #region（共通）ユーザー情報の取得

        /// <summary>
        /// アップロード時に指定されたユーザー情報認証情報から、ユーザーIDを取得して
        /// SAMEと照らし合わせて、ユーザーが異なるかどうかを判定する
        /// </summary>
        /// <param name="accessToken">アクセストークン</param>
        /// <returns>妥当なユーザーか否か</returns>
        private bool IsVaildUser(string accessToken, out string errorCode)
        {
            // The out parameter is assigned first because every path must set it. An empty value
            // on return false means the user IDs differed.
            errorCode = string.Empty;

            try
            {
                // 引数にて渡されたアクセストークンと、アクセストークンと
                // ユーザーIDの紐づけの対で保持しているアクセストークンが等しいかどうかを判定
                // 等しかった場合に「userid」が一致することとして
                // trueを返して ユーザー情報取得API実行をスキップする。
                if (_UserInfoAuthUpload.AccessToken == accessToken)
                {
                    // A token equal to the cached one is accepted without any API call.
                    return true;
                }

                // 紐づけ時に保持されているユーザーIDを取得する
                string userIdPost = _UserInfoAuthUpload.UserId;

                WriteLogInfo("ユーザー情報を取得します");
                // This call throws InvoiceException once its retries end, and the catch block
                // below turns that into errorCode.
                UInfoAR userInfo = GetUserInfoAPI(accessToken);
                string userIdGet = userInfo.UserId;

                // 照らし合わせ.
                if (userIdPost == userIdGet)
                {
                    // The token is cached only after the IDs match, so later uploads with this
                    // token skip the API.
                    _UserInfoAuthUpload.AccessToken = accessToken;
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
                // Other exception types propagate to the general catch in Execute.
                errorCode = e.ErrCode;
                return false;
            }
        }

        /// <summary>
        /// ユーザー情報取得API実行
        /// </summary>
        /// <param name="accessToken"></param>
        /// <returns></returns>
        private UInfoAR GetUserInfoAPI(string accessToken)
        {
            // Same retry rule as Upload: with waitingTimes {5, 10}, a failing call waits 5 and
            // then 10 seconds. The third failure throws, so the API is called at most three times.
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
                        // On success only the nested user info is returned, and the caller reads
                        // its UserId.
                        return res.UserInfoAR.UserInfo;
                    }
                    else
                    {
                        WriteErrorLogGetUserInfoAPI(strErrcode, res);

                        bool isOverRetryCount = IsOverRetryCount(waitingTimes, retryCount);
                        if (!IsRetry(strErrcode, isOverRetryCount))
                        {
                            // Failure is thrown here, not returned, so that IsVaildUser receives
                            // the code through its catch block.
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

        #endregion

        #region（共通）アップロード

        /// <summary>
        /// アップロードAPI実行処理
        /// </summary>
        /// <param name="accessToken"></param>
        /// <param name="fs"></param>
        /// <returns>実行結果</returns>
        private UploadResult Upload(string accessToken, Stream fs)
        {
            // At most waitingTimes.Length + 1 calls are made. An empty array means one call with
            // no retry.
            int[] waitingTimes = _RetryWatingTimesUpload; // リトライの回数・待機時間リスト
            int retryCount = 0; // リトライ回数
            while (true)
            {
                try
                {
                    WriteLogInfo("{0}APIを呼び出します", UploadName);
                    // Every attempt reuses the same stream, rewound so that a retry sends the
                    // whole file again.
                    fs.Position = 0;
                    // The subclass's UploadAPI reads from the rewound stream. An exception it
                    // throws leaves the loop without retry, while a returned failure response is
                    // mapped and may be retried.
                    InvoiceResponse res = UploadAPI(accessToken, fs);

                    // APIの実行結果を共通コードに変換して取得。
                    // 成功時の場合は共通コードで0が取得。本処理終了。
                    string strErrcode = GetErrorCode(res);
                    if (strErrcode == InvoiceConst.ErrorCode.SUCCESS)
                    {
                        return GetUploadResult(strErrcode);
                    }
                    else
                    {
                        //ログ出力
                        WriteErrorLogUploadAPI(strErrcode, res);

                        // リトライ回数の確認
                        bool isOverRetryCount = IsOverRetryCount(waitingTimes, retryCount);
                        if (!IsRetry(strErrcode, isOverRetryCount))
                        {
                            // Failures use the one-argument overload as well, so no response-body
                            // details are added to the message.
                            return GetUploadResult(strErrcode);
                        }

                        // 指定秒スリープ
                        WaitTime(waitingTimes[retryCount]);

                        //リトライログ出力
                        WriteLogInfo("リトライ（{0}回目）を行います", retryCount + 1);
                    }
                }
                catch (Exception)
                {
                    // Exceptions are rethrown unchanged, and the finally block still increments
                    // retryCount.
                    throw;
                }
                finally
                {
                    //カウントアップ(finallyで実行される)
                    retryCount++;
                }
            }
        }

        #endregion

        #region（共通）ローカルファイルの読込

        /// <summary>
        /// 指定されたファイルの読込
        /// </summary>
        /// <param name="filePath">ファイルパス</param>
        /// <returns>ファイルストリーム</returns>
        /// <exception cref="InvoiceException">エラーが発生した場合は発生</exception>
        private static FileStream GetUploadFileStream(string filePath)
        {
            // A missing file is reported with its own code before any attempt to open it.
            if (!IsExistFile(filePath))
            {
                WriteLogError("アップロードファイルが存在しません");
                throw new InvoiceException("9003040");
            }

            try
            {
                // Opened for reading only. Execute owns the stream and disposes it. Open failures
                // get the second code, with the exception message kept.
                return new FileStream(filePath, FileMode.Open, FileAccess.Read);
            }
            catch (Exception ex)
            {
                WriteLogError("アップロードファイルの読込に失敗しました", ex);
                throw new InvoiceException("9003050", ex.Message);
            }
        }

        #endregion

        #region（共通）エラーコードマッピングロジック

        /// <summary>
        /// アップロードAPIを実行する
        /// </summary>
        /// <param name="accessToken">アクセストークン</param>
        /// <param name="fs">アップロードファイル</param>
        /// <returns>APIの実行結果</returns>
        protected abstract InvoiceResponse UploadAPI(string accessToken, Stream fs);

        /// <summary>
        /// アップロードAPIの返却値から汎用エラーコードを取得する
        /// </summary>
        /// <param name="res">APIの実行結果</param>
        /// <returns>汎用エラーコード</returns>
        private static string GetErrorCode(InvoiceResponse res)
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
            // Success gets an empty ErrorMessage, and no lookup is made.
            if (errorCode != InvoiceConst.ErrorCode.SUCCESS)
            {
                var MsgParam = new MessageParam()
                {
                    ErrorCode = errorCode
                };
                // The message comes from the general lookup, not the Peppol one.
                errorMessage = new MessageManager().GetErrorMessage(errorCode, MsgParam);
            }

            return new UploadResult()
            {
                ErrorCode = errorCode,
                ErrorMessage = errorMessage
            };
        }

        #endregion

        #region（共通）リトライ判定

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
        /// <param name="isOverRetryCount">リトライ回数を超過しているか</param> 
        /// <returns></returns>
        private static bool IsRetry(string errorcode, bool isOverRetryCount)
        {
            //リトライの場合
            if (CodeManager.IsRetryCode(errorcode))
            {
                // Past the limit, a retryable code stops and the stop is logged. A non-retryable
                // code stops at once.
                if (isOverRetryCount)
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
                // With length 2, retryCount 0 and 1 return false and index the array safely. From
                // 2 onward, 1 < retryCount returns true.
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
            // Seconds are converted to the milliseconds that Thread.Sleep expects, and the calling
            // thread blocks for the whole wait.
            Thread.Sleep(second * 1000);
        }

        #endregion

        #region（共通）ログ出力

        /// <summary>
        /// ユーザー情報取得APIに関するエラーログの出力
        /// </summary>
        /// <param name="errorCode">汎用エラーコード</param>
        /// <param name="res">レスポンス情報（ステータスコード・例外情報）</param>
        private static void WriteErrorLogGetUserInfoAPI(string errorCode, UserInfoResponse res)
        {
            // The first character of the code selects the log branch. Codes starting with any
            // other character are not logged here.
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
        private static void WriteErrorLogUploadAPI(string errorCode, InvoiceResponse res)
        {
            switch (errorCode.FirstOrDefault().ToString())
            {
                case InvoiceConst.ErrorLocation.INVOICE_API:
                    // A missing body is logged as an empty string.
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
            // Formatting runs only when arguments are given, so messages without arguments are
            // logged as they are.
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
            // （共有メモリ・アクセストークン取得）
            // 共有メモリに取得対象の共有メモリ名が存在しません
            // アクセストークンが未設定です
            // （アップロードファイルの読込）
            // アップロードファイルが存在しません
            // （ユーザー情報の取得）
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
            // （共通）想定外のエラーが発生しました
            // （共有メモリ・アクセストークン取得）
            // アクセストークンの取得に失敗しました
            // （アップロードファイルの読込）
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
            // （アップロード）
            // アップロードに失敗しました
            // サーバーの通信に失敗しました
            // （ユーザー情報の取得）
            // ユーザー情報の取得に失敗しました
            LoggerModel.Instance.WriteError(message, res, resBody);
        }

        #endregion

        #endregion
    }
}
