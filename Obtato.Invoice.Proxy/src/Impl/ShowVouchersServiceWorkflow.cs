/*
 * Opens the vouchers service management screen for a user who holds the checked licence, or that
 * service's introduction page for one who does not. Execute works in order: it checks the logger,
 * reads the access token from shared memory, calls the user-info API with timed retries, tests the
 * licence in the returned user info, and hands the chosen URL and hWnd to ShowWebHelpWrapper.
 * Expected failures travel as InvoiceException codes. Execute turns them into a linked error
 * dialog and a Failure result holding the code. Any other exception is logged and reported as
 * 9000000. The only instance state is the retry wait table read in the constructor.
 */
using System;
using System.Windows;
using Obtato.Invoice.Proxy.Communicate;
using Obtato.Invoice.Proxy.DataDef.Classes;
using Obtato.Invoice.Proxy.DataDef.Enums;
using Obtato.Invoice.Proxy.DataDef.Structs;
using Obtato.Invoice.Proxy.Exceptions;
using Obtato.Invoice.Proxy.Interface;
using Obtato.Invoice.Proxy.Log;
using Obtato.Invoice.Proxy.Util;
using Obtato.Invoice.Proxy.UI.Manager;
using Obtato.Invoice.Proxy.MMF;
using System.Linq;
using System.Threading;

namespace Obtato.Invoice.Proxy.Impl
{
    /// <summary>
    /// スマート証憑処理の実装クラス
    /// </summary>
    internal class ShowVouchersServiceWorkflow : IShowVouchersServiceWorkflow
    {
        /// <summary>取得可能になるまでのリトライ秒間[ユーザー情報]</summary>
        private readonly int[] _RetryWatingTimesGetUserInfo;

        /// <summary>
        /// コンストラクタ
        /// </summary>
        public ShowVouchersServiceWorkflow()
        {
            // One element per allowed retry, each giving the seconds to wait before it. With {1,
            // 1, 1}, up to four API calls are made. It is read once here and used by every
            // GetUserInfoAPI call on this instance.
            this._RetryWatingTimesGetUserInfo = ObtatoWebUtility.RetryWatingTimesGetUserInfo;
        }

        /// <summary>
        /// スマート証憑処理を実行します
        /// </summary>
        /// <param name="hWnd">最前面のウィンドウハンドル</param>
        /// <returns>スマート証憑処理の実行結果</returns>
        public CommonResult Execute(IntPtr hWnd)
        {
            try
            {
                // This must come first, since all later steps log through LoggerModel. The code is
                // displayed by the InvoiceException handler, which itself logs nothing.
                if (!LoggerModel.Instance.IsSetLogger()) throw new InvoiceException("9001020");

                WriteLogInfo("サービス起動を開始します");

                // アクセストークンを共有メモリから取得する
                WriteLogInfo("アクセストークンを取得します");
                string accessToken = GetAccessToken();

                // ユーザー情報を取得する
                WriteLogInfo("ユーザー情報を取得します");
                var userInfo = this.GetUserInfoAPI(accessToken);

                // ライセンス状態を取得する
                WriteLogInfo("ライセンス確認処理を開始します");
                var haveLicense = HaveVouchersServiceLicence(userInfo);
                
                // サービス起動処理を開始
                WriteLogInfo("サービス起動処理を開始します");
                ShowWebService(hWnd, haveLicense);

                WriteLogInfo("サービス起動が正常終了しました");
                return new CommonResult() { Result = CommonResultEnum.Success };
            }
            catch (InvoiceException ex)
            {
                // エラーコードに対応するメッセージを表示
                ShowErrorMessage(hWnd, ex.ErrCode);
                // This handler only displays and returns ex.ErrCode. Any log entry for the code is
                // written where it was thrown.
                return new CommonResult() { Result = CommonResultEnum.Failure, ErrorCode = ex.ErrCode };
            }
            catch (Exception ex)
            {
                WriteLogError("想定外のエラーが発生しました", ex);
                // Everything that is not an InvoiceException lands here as code 9000000, including
                // exceptions from the user-info call or the web display. ErrorCode stays unset in
                // the result.
                ShowErrorMessage(hWnd, "9000000");
                return new CommonResult() { Result = CommonResultEnum.Failure };
            }
        }

        /// <summary>
        /// 共有メモリよりアクセストークンを取得する
        /// </summary>
        private static string GetAccessToken()
        {
            // The token read has three failure codes: 9004010 for null, 9004030 for an empty
            // string, and 9004020 when reading shared memory throws.
            try
            {
                // 共有メモリからアクセストークンの取得
                var accessToken = GetAccessTokenFromMMF();

                // 共有メモリからアクセストークンの取得に失敗
                if(accessToken == null)
                {
                    WriteLogError("共有メモリに取得対象の共有メモリ名が存在しません");
                    throw new InvoiceException("9004010");
                }

                // 共有メモリよりアクセストークン取得結果が空文字
                if (accessToken == string.Empty)
                {
                    WriteLogError("アクセストークンが未設定です");
                    throw new InvoiceException("9004030");
                }
                return accessToken;
            }
            catch (InvoiceException)
            {
                // 既にInvoiceExceptionの場合は、そのまま再スローする
                throw;
            }
            catch (Exception ex)
            {
                // The InvoiceException catch above rethrows first, so only unexpected exceptions
                // are converted to 9004020 and the null and empty-string codes survive.
                WriteLogError("アクセストークンの取得に失敗しました", ex);
                throw new InvoiceException("9004020");
            }
        }

        /// <summary>
        /// MMFよりアクセストークンを取得します
        /// </summary>
        /// <returns>アクセストークン</returns>
        private static string GetAccessTokenFromMMF()
        {
            return MMFDataGetter.GetAccessTokenFromMMF();
        }
        
        /// <summary>
        /// ユーザー情報API呼び出し処理
        /// ※リトライ処理を含む
        /// </summary>
        /// <param name="accessToken">アクセストークン</param>
        /// <returns>ユーザー情報</returns>
        private UInfoAR GetUserInfoAPI(string accessToken)
        {
            // retryCount is the count of retries made and the index of the next wait. Trace with
            // {1, 2}: a retryable failure waits 1 s, a second one waits 2 s, and a third finds
            // retryCount 2 past Length−1 and throws the code.
            int[] watingTimes = this._RetryWatingTimesGetUserInfo;
            int retryCount = 0;

            // 配列数分リトライを実行する
            while (true)
            {
                try
                {
                    // ユーザー情報取得処理を実行
                    WriteLogInfo("ユーザー情報取得APIを呼び出します");
                    // A new invoker is used per attempt. Exceptions from it are not retried and
                    // are rethrown unchanged to Execute.
                    var res = new GetUserInfo().Execute(accessToken);

                    // 処理結果から、エラーコードを取得する
                    var errorCode = GetErrorCode(res);

                    // エラーコードが０の場合、正常
                    if (errorCode == "0")
                    {
                        // Only "0" is success; any other code is logged and judged for retry
                        // below.
                        return res.UserInfoAR.UserInfo;
                    }

                    // 詳細の処理結果
                    WriteErrorLogGetUserInfoAPI(errorCode, res);

                    // リトライカウント数を超過しているかチェック
                    var IsOver = IsOverRetryCount(watingTimes, retryCount);

                    // リトライ可能かどうか？
                    // 　true：リトライ
                    // 　false：異常終了
                    if (!IsRetry(errorCode, IsOver))
                    {
                        // This is thrown straight away for a code that is not retryable, or after
                        // the last wait for a retryable one. The API's code is what the user's
                        // error message is based on.
                        throw new InvoiceException(errorCode);
                    }

                    // リトライの場合、指定の秒間待つ
                    WaitTime(watingTimes[retryCount]);
                    // The sleep has already happened when this is logged, and retryCount is
                    // incremented after the try block, so the logged number is the retry about to
                    // run.
                    WriteLogInfo("リトライ（{0}回目）を行います", retryCount + 1);
                }
                catch (Exception)
                {
                    // 呼び出し元に例外エラーを返す
                    throw;
                }

                // リトライ回数を１進める
                retryCount++;
            }
        }

        /// <summary>
        /// ユーザー情報API、アプリ処理結果
        /// 　−＞エラーコードセット
        /// </summary>
        /// <param name="res">ユーザー情報API、アプリ処理結果</param>
        /// <returns>エラーコードセット</returns>
        private static string GetErrorCode(UserInfoResponse res)
        {
            return CodeManager.GetErrorCode(res);
        }

        /// <summary>
        /// ユーザー情報API呼び出し時のエラーログ出力処理
        /// </summary>
        /// <param name="errorCode">エラーコード</param>
        /// <param name="res">ユーザー情報取得結果</param>
        private static void WriteErrorLogGetUserInfoAPI(string errorCode, UserInfoResponse res)
        {
            // Only the first character matters: 2 logs the response, 3 logs res.Exception, and
            // other or empty codes ('\0' from FirstOrDefault) log nothing.
            switch (errorCode.FirstOrDefault().ToString())
            {
                case "2":
                    {
                        // サーバーの通信に失敗しました
                        WriteLogError("サーバーの通信に失敗しました", res);
                        break;
                    }
                case "3":
                    {
                        // ユーザー情報の取得に失敗しました
                        WriteLogError("ユーザー情報の取得に失敗しました", res.Exception);
                        break;
                    }
                default:
                    {
                        // 上記以外はログを出力しない
                        break;
                    }
            }
        }

        /// <summary>
        /// ライセンスを持っているかどうかを確認する
        /// （スマート証憑サービスのライセンスを保持しているか確認する）
        /// </summary>
        /// <param name="userInfo">ユーザー情報</param>
        /// <returns>true：ライセンスあり、false：ライセンスなし</returns>
        private static bool HaveVouchersServiceLicence(UInfoAR userInfo)
        {
            // The "vouchers" name and numeric id go to LicenceChecker unchanged. The flag it
            // returns is logged and then only chooses the URL.
            bool isHaveLicense = LicenceChecker.HaveLicenceUserBnsData(userInfo, "vouchers", 1000000092);
            WriteLogInfo("ライセンス確認処理が終了しました（{0}）", (isHaveLicense ? "ライセンスあり" : "ライセンスなし"));

            return isHaveLicense;
        }

        /// <summary>
        /// スマート証憑管理画面を表示させる
        /// </summary>
        /// <param name="hWnd">最前面ハンドラ</param>
        /// <param name="haveLicense">ライセンス保有状況</param>
        private static void ShowWebService(IntPtr hWnd, bool haveLicense)
        {
            // ライセンスによって表示する画面を切り替える

            var executeURL = GetExecuteUrl(haveLicense);

            var helpWrapper = new ShowWebHelpWrapper();
            helpWrapper.ShowWebHelpByUrl(hWnd, executeURL);
        }

        /// <summary>
        /// ライセンス保有状況より実行URLセット
        /// </summary>
        /// <param name="haveLicense">ライセンス保有状況</param>
        private static string GetExecuteUrl(bool haveLicense)
        {
            // Licence holders get the vouchers management URL, and others get its introduction
            // page, both from URLManager.
            if (haveLicense)
            {
                WriteLogInfo("スマート証憑管理を起動します");
                return URLManager.VouchersMNGURL;
            }
            else
            {
                WriteLogInfo("スマート証憑管理紹介ページを起動します");
                return URLManager.VouchersMNGIntroductPageURL;
            }
        }
        #region 制御系処理

        // 情報ログ出力
        private static void WriteLogInfo(string message, params object[] parameter)
        {

            // Only calls with arguments go through string.Format, so messages with braces but no
            // arguments are logged literally.
            if (0 < parameter.Length)
            {
                LoggerModel.Instance.WriteInfo(string.Format(message, parameter));
            }
            else
            {
                LoggerModel.Instance.WriteInfo(message);
            }

        }

        // エラーログ出力（exceptionが存在しない）
        private static void WriteLogError(string message)
        {
            LoggerModel.Instance.WriteError(message);
        }

        // エラーログ出力（exceptionが存在する場合）
        private static void WriteLogError(string message, Exception exception)
        {
            LoggerModel.Instance.WriteError(message, exception);
        }

        // エラーログ出力（レスポンスが存在する場合）
        private static void WriteLogError(string message, ResponseBase res, string resBody = null)
        {
            // This overload is for API failures. It hands the response and an optional body to the
            // logger.
            LoggerModel.Instance.WriteError(message, res, resBody);
        }

        // エラーメッセージを画面に表示
        private static void ShowErrorMessage(IntPtr hWnd, string errorCode)
        {
            var manager = new MessageManager();
            // The code is both the lookup key and a MessageParam field. The returned message, link
            // text and URI are shown by the overload below as an error dialog tied to hWnd.
            var message = manager.GetErrorMessageWithLink(errorCode, new MessageParam(){ ErrorCode = errorCode });
            ShowErrorMessage(hWnd, message.Message, message.LinkMessage, message.LinkUri);
        }

        // エラーメッセージを画面に表示（メッセージのリンク表示が必要な場合）
        private static void ShowErrorMessage(IntPtr hWnd, string message, string linkMessage, Uri linkUri)
        {
            // 親ウィンドウのハンドルを付して「リンク付き」メッセージ表示処理を呼ぶ
            HyperLinkMessageManager.Show(hWnd, message, linkMessage, linkUri, MessageBoxImage.Error);
        }

        /// <summary>
        /// リトライ処理を行うかどうか。
        /// </summary>
        /// <param name="errorcode">エラーコード</param>
        /// <param name="IsOverRetryCount">リトライ回数を超過しているか</param>
        /// <returns>true：リトライする、false：リトライしない</returns>
        /// <history>
        /// 判定条件
        ///   1.リトライ対象のエラーコードが設定されている
        ///   2.超過判定でfalse
        /// </history>
        private static bool IsRetry(string errorcode, bool IsOverRetryCount)
        {
            // リトライ対象のエラーコードが設定されている場合は、リトライする
            if (!CodeManager.IsRetryCode(errorcode)) return false;

            // 超過している場合は、リトライしない
            if (IsOverRetryCount)
            {
                // This is logged only when a retryable code has used up the wait table.
                // Non-retryable codes leave earlier without it.
                WriteLogInfo("リトライ回数を超過しました");
                return false;
            }

            return true;
        }

        /// <summary>
        /// リトライ回数を超過しているかチェックする
        /// </summary>
        /// <param name="watingTimes">リトライの際に待つ秒間</param>
        /// <param name="retryCount">現在のリトライ回数</param>
        /// <returns>リトライ回数を超過しているか</returns>
        /// <history>
        ///   取得するインデックスが配列の数以上の場合は超過
        /// </history>
        private static bool IsOverRetryCount(int[] watingTimes, int retryCount)
        {
            // 超過の場合
            if (watingTimes.Length - 1 < retryCount) return true;
            // This returns false exactly while watingTimes[retryCount] is a valid index. An empty
            // table means the first failure already exceeds the limit.
            return false;
        }

        /// <summary>
        /// 指定秒間待つ処理
        /// </summary>
        /// <param name="second">待つ秒間</param>
        private static void WaitTime(int second)
        {
            // １秒＝１０００ミリ秒で変換する
            Thread.Sleep(second * 1000);
        }
        #endregion
    }
}
