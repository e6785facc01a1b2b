/*
 * Runs the office-data linking workflow behind a waiting view. First it authorizes the user: it
 * reads an access token from shared memory, fetches user info through an API, and checks a license
 * code and the product's customer number. Then it confirms, creates or replaces the link through
 * three web APIs. The public Execute wraps the private one, which turns every failure into a
 * Failure result plus an error dialog chosen by error code. Authorization must finish before
 * linking, because it stores the token in UserInfoCheckAuth.Instance and every linking API call
 * reads it from there. All API calls retry through TryRetryableApi, and logging and dialogs go
 * through the progress manager's dispatcher invoke methods.
 */
using System;
using System.Linq;
using System.Windows;
using System.Threading;

using Obtato.Invoice.Proxy.DataDef.Classes;
using Obtato.Invoice.Proxy.DataDef.Enums;
using Obtato.Invoice.Proxy.DataDef.Structs;
using Obtato.Invoice.Proxy.Exceptions;
using Obtato.Invoice.Proxy.Interface;
using Obtato.Invoice.Proxy.Communicate;
using Obtato.Invoice.Proxy.Log;
using Obtato.Invoice.Proxy.MMF;
using Obtato.Invoice.Proxy.UI.Manager;
using Obtato.Invoice.Proxy.Util;

namespace Obtato.Invoice.Proxy.Impl
{
    /// <summary>
    /// 紐づけワークフロー
    /// </summary>
    internal class LinkingWorkflow : ILinkingWorkflow
    {
        #region フィールド

        /// <summary>
        /// リトライ間隔
        /// </summary>
        private readonly int[] _RetryWatingTimesLinking;

        /// <summary>
        /// リトライ間隔
        /// </summary>
        private readonly int[] _RetryWatingTimesGetUserInfo;

        #endregion フィールド



        #region コンストラクタ

        /// <summary>
        /// コンストラクタ
        /// </summary>
        public LinkingWorkflow()
        {
            // Both arrays hold wait times in seconds (SleepForRetry multiplies by 1000), and their
            // lengths set the attempt limit as length + 1. The linking array is shared by the
            // check, link and relink calls; the user-info call has its own schedule.
            _RetryWatingTimesLinking = ObtatoWebUtility.RetryWatingTimesLinking;
            _RetryWatingTimesGetUserInfo = ObtatoWebUtility.RetryWatingTimesGetUserInfo;
        }

        #endregion コンストラクタ



        #region メソッド

        /// <summary>
        /// 紐づけワークフローを実行します。
        /// </summary>
        /// <param name="hWnd">ウィンドウハンドル。<br />メインウィンドウのハンドルを渡してください。</param>
        /// <param name="officeName">事業所名。<br />任意の文字列。</param>
        /// <param name="dataIdentificationKey">(任意) データ識別キー。</param>
        /// <returns>紐づけワークフローの結果を返します。<br /><list type="bullet">
        ///     <listheader><description>
        ///         Result :
        ///     </description></listheader>
        ///     <item><description>
        ///         処理結果を返します。
        ///     </description></item>
        /// </list><br /><list type="bullet">
        ///     <listheader><description>
        ///         IsInavalidDataIdentificationKey :
        ///     </description></listheader>
        ///     <item><description>
        ///         データ識別キーが失効していて無効であることを返します。
        ///     </description></item>
        /// </list><br /><list type="bullet">
        ///     <listheader><description>
        ///         DataIdentificationKey :
        ///     </description></listheader>
        ///     <item><description>
        ///         データ識別キーを返します。
        ///     </description></item>
        /// </list><br />紐づけワークフローの結果は<see cref="Obtato.Invoice.Proxy.DataDef.Structs.LinkingResult" />を参照してください。
        /// </returns>
        public LinkingResult Execute(IntPtr hWnd, string officeName, string dataIdentificationKey)
        {
            // The outer catch covers failures in showing the waiting view itself. The inner
            // Execute already handles its own exceptions, so this path returns Failure with no
            // ErrorCode and shows no dialog.
            try
            {
                // The lambda receives the progress manager that the view supplies. Show returns
                // whatever the inner Execute returns.
                return new WatingViewManager<LinkingResult>(progress =>
                {
                    return Execute(progress, hWnd, officeName, dataIdentificationKey);
                }).Show(hWnd);
            }
            catch
            {
                return new LinkingResult { Result = CommonResultEnum.Failure };
            }
        }



        /// <summary>
        /// 紐づけワークフローを実行します。
        /// </summary>
        /// <param name="progress">進行状況画面</param>
        /// <param name="Handle">ウィンドウハンドル。<br />メインウィンドウのハンドルを渡してください。</param>
        /// <param name="officeName">事業所名。<br />任意の文字列。</param>
        /// <param name="dataIdentificationKey">(任意) データ識別キー。</param>
        /// <returns>紐づけワークフローの結果を返します。<br /><list type="bullet">
        ///     <listheader><description>
        ///         Result :
        ///     </description></listheader>
        ///     <item><description>
        ///         処理結果を返します。
        ///     </description></item>
        /// </list><br /><list type="bullet">
        ///     <listheader><description>
        ///         IsInavalidDataIdentificationKey :
        ///     </description></listheader>
        ///     <item><description>
        ///         データ識別キーが失効していて無効であることを返します。
        ///     </description></item>
        /// </list><br /><list type="bullet">
        ///     <listheader><description>
        ///         DataIdentificationKey :
        ///     </description></listheader>
        ///     <item><description>
        ///         データ識別キーを返します。(失効済みであれば引数で渡したデータ識別キーの値で返します。)
        ///     </description></item>
        /// </list><br />紐づけワークフローの結果は<see cref="Obtato.Invoice.Proxy.DataDef.Structs.LinkingResult" />を参照してください。
        /// </returns>
        private LinkingResult Execute(ProgressManager progress, IntPtr Handle, string officeName, string dataIdentificationKey)
        {
            // Steps run in a fixed order: status text, authorization, then linking. Any exception
            // skips the remaining steps and lands in one of the two catch blocks.
            try
            {
                progress.NotifyMessage("初期化中です。");

                Authorization(progress);

                WriteLogInfo(progress, "認可処理が正常終了しました");

                var result = Linking(progress, Handle, officeName, dataIdentificationKey);

                WriteLogInfo(progress, "紐づけ処理が正常終了しました");

                return result;
            }
            catch (InvoiceException e)
            {
                // An InvoiceException carries the code that picks the dialog text. The same code
                // is also returned in ErrorCode, so the caller can tell which check failed.
                ShowErrorMessage(progress, Handle, e.ErrCode);

                return new LinkingResult
                {
                    Result = CommonResultEnum.Failure,
                    ErrorCode = e.ErrCode,
                };
            }
            catch (Exception e)
            {
                // Unexpected exceptions are logged with their details, but the caller only gets a
                // plain Failure result without an ErrorCode. The dialog uses a fixed code.
                WriteLogError(progress, "想定外のエラーが発生しました", e);

                ShowErrorMessage(progress, Handle, "9000000");

                return new LinkingResult { Result = CommonResultEnum.Failure };
            }
        }



        /// <summary>
        /// エラーメッセージを表示する
        /// </summary>
        /// <param name="progress">進行状況画面</param>
        /// <param name="Handle">ウィンドウハンドル。<br />メインウィンドウのハンドルを渡してください。</param>
        /// <param name="errorCode">エラーコード</param>
        private static void ShowErrorMessage(ProgressManager progress, IntPtr Handle, string errorCode)
        {
            // Looks up the message, link text and link URI for the code, passing the code as a
            // message parameter. It then delegates to the overload that shows the dialog.
            var msgMgr = new MessageManager();

            var msgInfo = msgMgr.GetErrorMessageWithLink(errorCode, new MessageParam
            {
                ErrorCode = errorCode
            });

            ShowErrorMessage(progress, Handle, msgInfo.Message, msgInfo.LinkMessage, msgInfo.LinkUri);
        }



        /// <summary>
        /// エラーメッセージを表示する
        /// </summary>
        /// <param name="progress">進行状況画面</param>
        /// <param name="Handle">ウィンドウハンドル。<br />メインウィンドウのハンドルを渡してください。</param>
        /// <param name="message">メッセージ</param>
        /// <param name="linkMessage">リンクメッセージ</param>
        /// <param name="linkUri">リンク</param>
        private static void ShowErrorMessage(ProgressManager progress, IntPtr Handle, string message, string linkMessage, Uri linkUri)
        {
            // The dialog is shown through the progress manager's dispatcher, with the main window
            // handle as its owner. The error path uses this because the workflow body runs inside
            // the waiting view's callback.
            progress.InvokeDispatcherAction(() =>
            {
                HyperLinkMessageManager _ = new HyperLinkMessageManager();

                HyperLinkMessageManager.Show(Handle, message, linkMessage, linkUri, MessageBoxImage.Hand);
            });
        }



        /// <summary>
        /// ログ（Info)を書く
        /// </summary>
        /// <param name="progress">進行状況画面</param>
        /// <param name="message">メッセージ</param>
        /// <param name="parameter">パラメータ</param>
        private static void WriteLogInfo(ProgressManager progress, string message, params object[] parameter)
        {
            // With no parameters the message is written verbatim, so literal braces are never
            // treated as format items. Otherwise string.Format fills placeholders. For example,
            // "リトライ（{0}回目）を行います" with 2 becomes "リトライ（2回目）を行います".
            progress.InvokeDispatcherAction(() =>
            {
                if (parameter.Length == 0)
                {
                    LoggerModel.Instance.WriteInfo(message);
                }
                else
                {
                    LoggerModel.Instance.WriteInfo(string.Format(message, parameter));
                }
            });
        }



        /// <summary>
        /// ログ（Error)を書く
        /// </summary>
        /// <param name="progress">進行状況画面</param>
        /// <param name="message">メッセージ</param>
        private static void WriteLogError(ProgressManager progress, string message)
        {
            // Error-log overloads all post the write through the dispatcher, matching
            // WriteLogInfo. This one logs only a message, used where there is no exception or
            // response to attach.
            progress.InvokeDispatcherAction(() =>
            {
                LoggerModel.Instance.WriteError(message);
            });
        }



        /// <summary>
        /// ログ（Error)を書く
        /// </summary>
        /// <param name="progress">進行状況画面</param>
        /// <param name="message">メッセージ</param>
        /// <param name="exception">例外情報</param>
        private static void WriteLogError(ProgressManager progress, string message, Exception exception)
        {
            // Passes the exception along so the logger can record its details next to the message.
            progress.InvokeDispatcherAction(() =>
            {
                LoggerModel.Instance.WriteError(message, exception);
            });
        }



        /// <summary>
        /// ログ（Error)を書く
        /// </summary>
        /// <param name="progress">進行状況画面</param>
        /// <param name="message">メッセージ</param>
        /// <param name="res">結果情報</param>
        /// <param name="resBody">結果ボディ情報</param>
        private static void WriteLogError(ProgressManager progress, string message, ResponseBase res, string resBody = null)
        {
            // Logs an API response object and an optional body text. The invoice-API paths pass
            // the body's GetLogMessage output; it stays null when omitted.
            progress.InvokeDispatcherAction(() =>
            {
                LoggerModel.Instance.WriteError(message, res, resBody);
            });
        }



        /// <summary>
        /// 認可処理を行います。
        /// </summary>
        /// <param name="progress">進行状況画面</param>
        private void Authorization(ProgressManager progress)
        {
            // The logger check comes before anything is logged. Without a logger none of the later
            // log calls would record anything, so the workflow stops with its own code.
            if (LoggerModel.Instance.IsSetLogger() == false)
            {
                throw new InvoiceException("9001020");
            }

            WriteLogInfo(progress, "認可処理を開始します");

            //ユーザー情報を取得
            progress.NotifyMessage("ユーザー情報を取得中です。");

            WriteLogInfo(progress, "アクセストークンを取得します");
            // Each step below throws an InvoiceException on failure, so reaching the next line
            // means the previous step succeeded.
            var token = GetAccessToken(progress);

            WriteLogInfo(progress, "ユーザー情報を取得します");
            var userInfo = GetUserInfo(progress, token);

            WriteLogInfo(progress, "スマート証憑管理の利用権限を確認します");

            // Only users whose service licence list contains the required licence code pass. A
            // missing licence is reported with its own code, separate from API failures.
            if (!Authorization(userInfo))
            {
                WriteLogError(progress, "スマート証憑管理の利用権限がありません");
                throw new InvoiceException("9002030");
            }

            // Stores the token and user ID in the shared singleton before the customer-number
            // check and before linking. CallCheckLinkingApi, CallLinkingApi and CallRelinkingApi
            // read the token from there instead of taking it as a parameter.
            SaveUserInfo(token, userInfo.UserId);

            WriteLogInfo(progress, "お客様番号確認処理を開始します");

            // A false return means the product's customer number did not pass CustomNoChecker.
            // Missing activation or an unset customer number throw their own codes inside
            // CheckCustomerNo before this point.
            if (!CheckCustomerNo(progress, userInfo))
            {
                WriteLogError(progress, "お客様番号が業務データに登録されていないもしくは登録済みだがサポート外です");
                throw new InvoiceException("9002050");
            }
        }



        /// <summary>
        /// アクセストークンを取得する
        /// </summary>
        /// <param name="progress">進行状況画面</param>
        /// <returns>アクセストークン</returns>
        private static string GetAccessToken(ProgressManager progress)
        {
            // Null and empty are told apart: null yields one code and empty yields another. Any
            // other exception from reading shared memory becomes a third, generic token code.
            try
            {
                var token = GetAccessTokenFromMMF();

                if (token == null)
                {
                    WriteLogError(progress, "共有メモリに取得対象の共有メモリ名が存在しません");
                    throw new InvoiceException("9002070");
                }

                if (token == string.Empty)
                {
                    WriteLogError(progress, "アクセストークンが未設定です");
                    throw new InvoiceException("9002020");
                }

                return token;
            }
            catch (InvoiceException)
            {
                // InvoiceExceptions thrown above are rethrown unchanged. Without this catch the
                // general catch below would replace their specific codes with the generic
                // token-failure code.
                throw;
            }
            catch (Exception e)
            {
                WriteLogError(progress, "アクセストークンの取得に失敗しました", e);
                throw new InvoiceException("9002010");
            }
        }



        /// <summary>
        /// 共有メモリからアクセストークンを取得する
        /// </summary>
        /// <returns>アクセストークン</returns>
        private static string GetAccessTokenFromMMF()
        {
            // Thin wrapper over the shared-memory reader. GetAccessToken relies on its return
            // being null, empty or a token.
            return MMFDataGetter.GetAccessTokenFromMMF();
        }



        /// <summary>
        /// ユーザー情報を取得する
        /// </summary>
        /// <param name="progress">進行状況画面</param>
        /// <param name="accessToken">アクセストークン</param>
        /// <returns>ユーザー情報</returns>
        private UInfoAR GetUserInfo(ProgressManager progress, string accessToken)
        {
            // Uses the user-info wait schedule. GetUserInfoApi either returns the user info, asks
            // for a retry, or throws an InvoiceException that ends authorization.
            return TryRetryableApi(
                progress,
                (tryCount, tryMaxCount) => GetUserInfoApi(progress, accessToken, tryCount, tryMaxCount),
                _RetryWatingTimesGetUserInfo
            );
        }



        /// <summary>
        /// 認可判定を行う
        /// </summary>
        /// <param name="userInfo">ユーザー情報</param>
        /// <returns>認可が許可されていればtrueを返し、それ以外はfalseを返す</returns>
        private static bool Authorization(UInfoAR userInfo)
        {
            // Any matching licence entry is enough. An empty list yields false, which
            // Authorization turns into an InvoiceException.
            return userInfo.ServiceLicenceList.Any(x => x.LicenceCode == 1000000093);
        }



        /// <summary>
        /// ユーザー情報を保存する
        /// </summary>
        /// <param name="accessToken">アクセストークン</param>
        /// <param name="userId">ユーザーID</param>
        private static void SaveUserInfo(string accessToken, string userId)
        {
            // Overwrites any token and user ID already stored in the singleton. Later API calls in
            // this run use these values.
            var accessUserInfo = UserInfoCheckAuth.Instance;
            accessUserInfo.AccessToken = accessToken;
            accessUserInfo.UserId = userId;
        }



        /// <summary>
        /// お客様番号確認を行う
        /// </summary>
        /// <param name="progress">進行状況画面</param>
        /// <param name="userInfo">ユーザー情報</param>
        /// <returns>お客様番号確認が一致していればtrueを返し、それ以外はfalseを返す</returns>
        private static bool CheckCustomerNo(ProgressManager progress, UInfoAR userInfo)
        {
            // GetProductActivateInfo wraps any failure to read activation data into an
            // InvoiceException, so this call either returns data or aborts the workflow.
            var activateInfo = GetProductActivateInfo(progress);
            // Activation is checked before the registration flag. A product that is neither
            // activated nor registered reports the activation code.
            if (activateInfo.IsActivated == false)
            {
                WriteLogError(progress, "販売管理ソフトのライセンス認証が認証済みではありません");
                throw new InvoiceException("9002060");
            }
            if (activateInfo.IsUserRegistered == false)
            {
                WriteLogError(progress, "販売管理ソフトのお客様番号が未設定です");
                throw new InvoiceException("9002040");
            }

            // The checker is built from the user info fetched from the API. It compares that user
            // info with the customer number stored by the product.
            var customNoChecker = new CustomNoChecker(userInfo);
            return customNoChecker.IsValid(activateInfo.CustomerNumber);
        }



        /// <summary>
        /// 販売管理ソフトのライセンス認証情報を取得する
        /// </summary>
        /// <param name="progress">進行状況画面</param>
        /// <returns>アクティベート情報</returns>
        private static ActivateInfo GetProductActivateInfo(ProgressManager progress)
        {
            // Every exception from building the manager or reading activation info is logged with
            // details. It is then rethrown as an InvoiceException with a fixed code, so the caller
            // sees only that code.
            try
            {
                var productMgr = new ProductActivateInfoManager(GetProductPath());
                return productMgr.GetActivateInfo();
            }
            catch (Exception e)
            {
                WriteLogError(progress, "販売管理ソフトのお客様番号の取得に失敗しました", e);
                throw new InvoiceException("9000000");
            }
        }



        /// <summary>
        /// 会計ソフト販売の実行ファイルパスを取得
        /// </summary>
        /// <returns>実行ファイルパス</returns>
        private static string GetProductPath()
        {
            // The executable path tells ProductActivateInfoManager where to read activation data.
            return PathManager.ExecutableProductPath;
        }



        /// <summary>
        /// 紐づけを行う
        /// </summary>
        /// <param name="progress">進行状況画面</param>
        /// <param name="Handle">ウィンドウハンドル。<br />メインウィンドウのハンドルを渡してください。</param>
        /// <param name="officeName">事業所名。<br />任意の文字列。</param>
        /// <param name="dataIdentificationKey">(任意) データ識別キー。</param>
        /// <returns>紐づけワークフローの結果を返します。<br /><list type="bullet">
        ///     <listheader><description>
        ///         Result :
        ///     </description></listheader>
        ///     <item><description>
        ///         処理結果を返します。
        ///     </description></item>
        /// </list><br /><list type="bullet">
        ///     <listheader><description>
        ///         IsInavalidDataIdentificationKey :
        ///     </description></listheader>
        ///     <item><description>
        ///         データ識別キーが失効していて無効であることを返します。
        ///     </description></item>
        /// </list><br /><list type="bullet">
        ///     <listheader><description>
        ///         DataIdentificationKey :
        ///     </description></listheader>
        ///     <item><description>
        ///         データ識別キーを返します。(失効済みであれば引数で渡したデータ識別キーの値で返します。)
        ///     </description></item>
        /// </list><br />戻り値については<see cref="Obtato.Invoice.Proxy.DataDef.Structs.LinkingResult" />を参照してください。
        /// </returns>
        private LinkingResult Linking(ProgressManager progress, IntPtr Handle, string officeName, string dataIdentificationKey)
        {
            // Every path either returns early or assigns result before it is tested at the
            // NeedLinking check.
            LinkingApiResult result;

            WriteLogInfo(progress, "紐づけ処理を開始します");

            // With a key given, the link is confirmed first. Null or empty skips the check and is
            // treated like a first-time link.
            if (!string.IsNullOrEmpty(dataIdentificationKey))
            {
                progress.NotifyMessage("事業所データの登録情報を確認中です。");

                //紐づけ確認
                result = CheckLinking(progress, officeName, dataIdentificationKey);

                // A confirmed link returns the caller's own key, because the check API's success
                // result carries no key. NeedRelinking falls through past the NeedLinking block to
                // the relinking section, and NeedLinking goes on to a first link.
                if (result.Result == LinkingResultEnum.Success)
                {
                    return new LinkingResult
                    {
                        Result = CommonResultEnum.Success,
                        DataIdentificationKey = dataIdentificationKey
                    };
                }
            }
            else
            {
                // A synthetic NeedLinking result sends a caller with no key straight to the
                // first-link API.
                result = new LinkingApiResult
                {
                    Result = LinkingResultEnum.NeedLinking
                };
            }

            if (result.Result == LinkingResultEnum.NeedLinking)
            {
                progress.NotifyMessage("事業所データの登録中です。");

                //初回紐づけ
                result = Linking(progress, officeName);

                // Success returns the key issued by the API. A NeedRelinking answer falls through
                // to relinking, carrying the registered office name from the response.
                if (result.Result == LinkingResultEnum.Success)
                {
                    return new LinkingResult
                    {
                        Result = CommonResultEnum.Success,
                        DataIdentificationKey = result.RegisteredDataIdentificationKey
                    };
                }
            }

            #region 再紐づけ

            // This section is reached only when the check or link API reported NeedRelinking.
            // Other outcomes have already returned or thrown.
            progress.NotifyMessage("登録済みの事業所データを確認中です。");

            //再紐づけ確認
            var userConfirmed = ShowConfirmRelinking(progress, Handle, officeName, result.RegisteredOfficeName);

            // Any answer other than Continue is treated as a cancel. It returns Failure without an
            // error code and shows no error dialog.
            if (userConfirmed != ConfirmRelinkingResultEnum.Continue)
            {
                WriteLogInfo(progress, "お客様が再紐づけのキャンセルを選択しました");

                return new LinkingResult { Result = CommonResultEnum.Failure };
            }

            // Relinking returns only after a successful API call, since failures throw out of
            // TryRetryableApi. That is why Success is set without checking result.Result.
            progress.NotifyMessage("事業所データの登録情報を更新中です。");

            //再紐づけ
            result = Relinking(progress, officeName);

            // The returned key is the one issued by the relinking API, not the key the caller
            // passed in.
            return new LinkingResult
            {
                Result = CommonResultEnum.Success,
                DataIdentificationKey = result.RegisteredDataIdentificationKey
            };

            #endregion 再紐づけ
        }



        /// <summary>
        /// ユーザー情報取得APIを呼び出す
        /// </summary>
        /// <param name="progress">進行状況画面</param>
        /// <param name="accessToken">アクセストークン</param>
        /// <param name="tryCount">実行回数</param>
        /// <param name="tryMaxCount">最大実行回数</param>
        /// <returns>処理結果</returns>
        private static RetryableApiResult<UInfoAR> GetUserInfoApi(ProgressManager progress, string accessToken, int tryCount, int tryMaxCount)
        {
            // Each attempt creates a new API client. Error codes come from CodeManager, where "0"
            // marks success.
            WriteLogInfo(progress, "ユーザー情報取得APIを呼び出します");

            var res = new GetUserInfo().Execute(accessToken);
            var errcode = CodeManager.GetErrorCode(res);

            // On success the nested user info is unwrapped and returned as the final result.
            // IsSuccess = true stops TryRetryableApi from retrying.
            if (errcode == "0")
            {
                return new RetryableApiResult<UInfoAR>
                {
                    ApiResult = res.UserInfoAR.UserInfo,
                    IsSuccess = true
                };
            }

            // Failures are classified by the first character of the code: "2" logs the response,
            // "3" logs the exception. An empty code gives '\0', which falls to the default branch.
            switch (errcode.FirstOrDefault().ToString())
            {
                case "2":
                    WriteLogError(progress, "サーバーの通信に失敗しました", res);
                    break;
                case "3":
                    WriteLogError(progress, "ユーザー情報の取得に失敗しました", res.Exception);
                    break;
                default:
                    WriteLogError(progress, "想定外のエラーが発生しました", res.Exception);
                    break;
            }

            // Retries only for codes CodeManager accepts and only while attempts remain. Otherwise
            // the code is thrown as an InvoiceException and shown to the user.
            if (IsRetryable(progress, errcode, tryCount, tryMaxCount))
            {
                return new RetryableApiResult<UInfoAR>
                {
                    IsSuccess = false
                };
            }

            throw new InvoiceException(errcode);
        }



        /// <summary>
        /// 請求書ＡＰＩのエラーログを書き込む
        /// </summary>
        /// <param name="progress">進行状況画面</param>
        /// <param name="errorcode">エラーコード</param>
        /// <param name="res">請求書API結果情報</param>
        /// <param name="apiErrorLog">API向けログ</param>
        private static void WriteInvoiceApiErrorLog(ProgressManager progress, string errorcode, InvoiceResponse res, string apiErrorLog)
        {
            // Logging is chosen by the code's first character: "2" logs the response, "1" logs the
            // caller's API message with the response body, and anything else logs the exception as
            // unexpected.
            switch (errorcode.FirstOrDefault().ToString())
            {
                case "2":
                    WriteLogError(progress, "サーバーの通信に失敗しました", res);
                    break;
                case "1":
                    // A missing response body is logged as an empty string instead of being
                    // dereferenced.
                    var body = res.ResponseBody == null ? string.Empty : res.ResponseBody.GetLogMessage();
                    WriteLogError(progress, apiErrorLog, res, body);
                    break;
                default:
                    WriteLogError(progress, "想定外のエラーが発生しました", res.Exception);
                    break;
            }
        }



        /// <summary>
        /// 紐づけ確認APIを呼び出す
        /// </summary>
        /// <param name="progress">進行状況画面</param>
        /// <param name="request">リクエスト</param>
        /// <param name="tryCount">実行回数</param>
        /// <param name="tryMaxCount">最大実行回数</param>
        /// <returns>処理結果</returns>
        private static RetryableApiResult<LinkingApiResult> CallCheckLinkingApi(ProgressManager progress, CheckLinkingRequest request, int tryCount, int tryMaxCount)
        {
            // The request JSON is built once in CheckLinking and reused on every retry. The token
            // comes from the singleton filled by SaveUserInfo.
            WriteLogInfo(progress, "紐づけ確認APIを呼び出します");

            var res = new CheckLinking().Execute(UserInfoCheckAuth.Instance.AccessToken, request.Json);
            var errcode = CodeManager.GetErrorCode(res);
            // The body's log text is prepared before the switch because two error branches log it.
            var resBody = res.ResponseBody != null ? res.ResponseBody.GetLogMessage() : string.Empty;

            // IsSuccess = true here means "stop retrying and use this result", not that the link
            // exists. Two specific error codes are mapped to workflow decisions, not to failures.
            switch (errcode)
            {
                case "0":
                    WriteLogInfo(progress, "紐づけ確認に成功しました（{0}）", request.DataIdentificationKey);

                    // The success result carries no key, so Linking returns the caller's original
                    // key in this case.
                    return new RetryableApiResult<LinkingApiResult>
                    {
                        IsSuccess = true,
                        ApiResult = new LinkingApiResult
                        {
                            Result = LinkingResultEnum.Success,
                        }
                    };

                // This code means the key is linked to another office. The registered office name
                // from the response is passed on for the relinking confirmation dialog.
                case "1040210":
                    WriteLogError(progress, "紐づけ確認に失敗しました", res, resBody);

                    return new RetryableApiResult<LinkingApiResult>
                    {
                        IsSuccess = true,
                        ApiResult = new LinkingApiResult
                        {
                            Result = LinkingResultEnum.NeedRelinking,
                            RegisteredOfficeName = res.ResponseBody.RegisteredOfficeName,
                        }
                    };

                // This code sends the workflow to a first-time link through the linking API, as if
                // no key had been given.
                case "1040220":
                    WriteLogError(progress, "紐づけ確認に失敗しました", res, resBody);
                    WriteLogInfo(progress, "紐づけ先が存在しないため、初回紐づけと同様に紐づけAPIを実行します");

                    return new RetryableApiResult<LinkingApiResult>
                    {
                        IsSuccess = true,
                        ApiResult = new LinkingApiResult
                        {
                            Result = LinkingResultEnum.NeedLinking,
                        }
                    };

                // All other codes are logged by category, then either retried or thrown through
                // the break below.
                default:
                    WriteInvoiceApiErrorLog(progress, errcode, res, "紐づけ確認に失敗しました");

                    if (IsRetryable(progress, errcode, tryCount, tryMaxCount))
                    {
                        return new RetryableApiResult<LinkingApiResult>
                        {
                            IsSuccess = false
                        };
                    }

                    break;
            }

            throw new InvoiceException(errcode);
        }



        /// <summary>
        /// 紐づけＡＰＩを呼び出す
        /// </summary>
        /// <param name="progress">進行状況画面</param>
        /// <param name="request">リクエスト</param>
        /// <param name="tryCount">実行回数</param>
        /// <param name="tryMaxCount">最大実行回数</param>
        /// <returns>処理結果</returns>
        private static RetryableApiResult<LinkingApiResult> CallLinkingApi(ProgressManager progress, LinkingRequest request, int tryCount, int tryMaxCount)
        {
            WriteLogInfo(progress, "紐づけAPIを呼び出します");

            // A new request object is built in Linking from the office name only. The same
            // instance is reused on each retry.
            var res = new Linking().Execute(UserInfoCheckAuth.Instance.AccessToken, request.Json);
            var errcode = CodeManager.GetErrorCode(res);
            var resBody = res.ResponseBody != null ? res.ResponseBody.GetLogMessage() : string.Empty;

            switch (errcode)
            {
                // Only "0" and one specific code avoid the retry/throw path; unlike the check API,
                // this one has no NeedLinking outcome.
                case "0":
                    // On success the issued key is both logged and returned, and Linking passes it
                    // to the caller.
                    WriteLogInfo(progress, "紐づけに成功しました（{0}）", res.ResponseBody.DataIdentificationKey);

                    return new RetryableApiResult<LinkingApiResult>
                    {
                        IsSuccess = true,
                        ApiResult = new LinkingApiResult
                        {
                            Result = LinkingResultEnum.Success,
                            RegisteredDataIdentificationKey = res.ResponseBody.DataIdentificationKey,
                        }
                    };

                // The same code as in the check API sends the workflow to the relinking
                // confirmation. The registered office name comes from the response body.
                case "1040210":
                    WriteLogError(progress, "紐づけに失敗しました", res, resBody);

                    return new RetryableApiResult<LinkingApiResult>
                    {
                        IsSuccess = true,
                        ApiResult = new LinkingApiResult
                        {
                            Result = LinkingResultEnum.NeedRelinking,
                            RegisteredOfficeName = res.ResponseBody.RegisteredOfficeName,
                        }
                    };

                // Remaining codes are retried while IsRetryable allows. After that the break leads
                // to the InvoiceException below.
                default:
                    WriteInvoiceApiErrorLog(progress, errcode, res, "紐づけに失敗しました");

                    if (IsRetryable(progress, errcode, tryCount, tryMaxCount))
                    {
                        return new RetryableApiResult<LinkingApiResult>
                        {
                            IsSuccess = false
                        };
                    }

                    break;
            }

            throw new InvoiceException(errcode);
        }



        /// <summary>
        /// 再紐づけＡＰＩを呼び出す
        /// </summary>
        /// <param name="progress">進行状況画面</param>
        /// <param name="request">リクエスト</param>
        /// <param name="tryCount">実行回数</param>
        /// <param name="tryMaxCount">最大実行回数</param>
        /// <returns>処理結果</returns>
        private static RetryableApiResult<LinkingApiResult> CallRelinkingApi(ProgressManager progress, RelinkingRequest request, int tryCount, int tryMaxCount)
        {
            WriteLogInfo(progress, "再紐づけAPIを呼び出します");

            // The relink call has no special codes: it either succeeds with a new key, asks for a
            // retry, or throws.
            var res = new Relinking().Execute(UserInfoCheckAuth.Instance.AccessToken, request.Json);
            var errcode = CodeManager.GetErrorCode(res);

            // Success returns the new key, which becomes the workflow's DataIdentificationKey.
            if (errcode == "0")
            {
                WriteLogInfo(progress, "再紐づけに成功しました（{0}）", res.ResponseBody.DataIdentificationKey);

                return new RetryableApiResult<LinkingApiResult>
                {
                    IsSuccess = true,
                    ApiResult = new LinkingApiResult
                    {
                        Result = LinkingResultEnum.Success,
                        RegisteredDataIdentificationKey = res.ResponseBody.DataIdentificationKey,
                    }
                };
            }

            // The response body for the "1" category is read inside WriteInvoiceApiErrorLog, so no
            // body is prepared here.
            WriteInvoiceApiErrorLog(progress, errcode, res, "再紐づけに失敗しました");

            if (IsRetryable(progress, errcode, tryCount, tryMaxCount))
            {
                return new RetryableApiResult<LinkingApiResult>
                {
                    IsSuccess = false
                };
            }

            throw new InvoiceException(errcode);
        }



        /// <summary>
        /// 再紐づけワークフローの結果を返します。
        /// </summary>
        /// <param name="progress">進行状況画面</param>
        /// <param name="Handle">ウィンドウハンドル。<br />メインウィンドウのハンドルを渡してください。</param>
        /// <param name="officenameUse">紐づけ依頼があった事業所名</param>
        /// <param name="officenameRegist">既に紐づけられている事業所名</param>
        /// <returns>再紐づけフローの結果</returns>
        private static ConfirmRelinkingResultEnum ShowConfirmRelinking(ProgressManager progress, IntPtr Handle, string officenameUse, string officenameRegist)
        {
            // Only the log text depends on whether the two names match. Both cases show the same
            // dialog with both names.
            if (!officenameUse.Equals(officenameRegist))
            {
                WriteLogInfo(progress, "異なる名前の事業所と紐づけ済であるため、再紐づけするかをお客様に確認します");
            }
            else
            {
                WriteLogInfo(progress, "同名の別事業所と紐づけ済であるため、再紐づけするかをお客様に確認します");
            }

            // The dialog runs through the dispatcher and its answer is returned to the workflow.
            // Linking compares it with Continue.
            return progress.InvokeDispatcherFunction(() =>
            {
                ConfirmRelinkingViewManager _ = new ConfirmRelinkingViewManager();

                return ConfirmRelinkingViewManager.Show(Handle, officenameUse, officenameRegist);
            });
        }



        /// <summary>
        /// 再紐づけＡＰＩを呼び出す
        /// </summary>
        /// <param name="progress">進行状況画面</param>
        /// <param name="officeName">事業所名</param>
        /// <returns>処理結果</returns>
        private LinkingApiResult Relinking(ProgressManager progress, string officeName)
        {
            // The request is built once from the office name and reused on every attempt made by
            // TryRetryableApi.
            var request = new RelinkingRequest(officeName);

            return TryRetryableApi(
                progress,
                (tryCount, tryMaxCount) => CallRelinkingApi(progress, request, tryCount, tryMaxCount),
                _RetryWatingTimesLinking
            );
        }



        /// <summary>
        /// 紐づけ確認ＡＰＩを呼び出す
        /// </summary>
        /// <param name="progress">進行状況画面</param>
        /// <param name="officeName">事業所名</param>
        /// <param name="dataIdentificationKey">データ識別キー</param>
        /// <returns>処理結果</returns>
        private LinkingApiResult CheckLinking(ProgressManager progress, string officeName, string dataIdentificationKey)
        {
            // The request carries both the office name and the caller's key. CallCheckLinkingApi
            // logs the key on success.
            var request = new CheckLinkingRequest(officeName, dataIdentificationKey);

            return TryRetryableApi(
                progress,
                (tryCount, tryMaxCount) => CallCheckLinkingApi(progress, request, tryCount, tryMaxCount),
                _RetryWatingTimesLinking
            );
        }



        /// <summary>
        /// 紐づけＡＰＩを呼び出す
        /// </summary>
        /// <param name="progress">進行状況画面</param>
        /// <param name="officeName">事業所名</param>
        /// <returns>処理結果</returns>
        private LinkingApiResult Linking(ProgressManager progress, string officeName)
        {
            // The request carries only the office name; the API issues a new key on success.
            var request = new LinkingRequest(officeName);

            return TryRetryableApi(
                progress,
                (tryCount, tryMaxCount) => CallLinkingApi(progress, request, tryCount, tryMaxCount),
                _RetryWatingTimesLinking
            );
        }



        /// <summary>
        /// リトライ可能APIを呼ぶ
        /// </summary>
        /// <param name="progress">進行状況画面</param>
        /// <param name="func">可否判定用処理と実施処理を行う関数</param>
        /// <param name="watingTimes">リトライ間隔</param>
        /// <returns>処理結果</returns>
        private static T TryRetryableApi<T>(ProgressManager progress, Func<int, int, RetryableApiResult<T>> func, int[] watingTimes)
        {
            // Attempts are numbered from 1. The attempt limit is recomputed from the wait array on
            // each pass, giving the same value each time.
            var tryCount = 1;

            while (true)
            {
                try
                {
                    // The callback decides per attempt: IsSuccess true ends the loop with
                    // ApiResult, false asks for a retry, and an exception (usually
                    // InvoiceException) leaves the loop and propagates.
                    var result = func(tryCount, GetTryMaxCount(watingTimes));

                    if (result.IsSuccess)
                    {
                        return result.ApiResult;
                    }

                    // Attempt n waits watingTimes[n - 1]. With two entries: attempt 1 waits [0],
                    // attempt 2 waits [1], and attempt 3 reaches the limit of 3. IsRetryable then
                    // refuses, so the index never passes the array end.
                    SleepForRetry(watingTimes[tryCount - 1]);

                    // Logs the number of the failed attempt, so the first retry is logged as 1.
                    WriteLogInfo(progress, "リトライ（{0}回目）を行います", tryCount);
                }
                finally
                {
                    // The increment is in finally, so it also runs when the callback throws. By
                    // then the loop is already exiting.
                    tryCount++;
                }
            }
        }



        /// <summary>
        /// リトライすべきか判定
        /// </summary>
        /// <param name="progress">進行状況画面</param>
        /// <param name="errorcode">エラーコード</param>
        /// <param name="tryCount">実行回数</param>
        /// <param name="tryMaxCount">最大実行回数</param>
        /// <returns>リトライすべきならTrue</returns>
        private static bool IsRetryable(ProgressManager progress, string errorcode, int tryCount, int tryMaxCount)
        {
            //リトライ対象のコードじゃない
            if (!CodeManager.IsRetryCode(errorcode))
            {
                // Codes outside CodeManager's retry list fail on the first attempt, whatever the
                // remaining count.
                return false;
            }

            //リトライ回数超過
            if (tryCount >= tryMaxCount)
            {
                // With a limit of 3, attempts 1 and 2 may retry and attempt 3 may not. An empty
                // wait array gives a limit of 1, so no retry happens.
                WriteLogInfo(progress, "リトライ回数を超過しました");

                return false;
            }

            return true;
        }



        /// <summary>
        /// リトライ用スリープ
        /// </summary>
        /// <param name="second">時間(秒)</param>
        private static void SleepForRetry(int second)
        {
            // Blocks the current thread for the given seconds. Zero gives no delay.
            Thread.Sleep(second * 1000);
        }



        /// <summary>
        /// 最大試行回数取得
        /// </summary>
        /// <param name="watingTimes">リトライ間隔</param>
        /// <returns>最大試行回数</returns>
        private static int GetTryMaxCount(int[] watingTimes)
        {
            // One attempt more than there are waits, because a wait comes only between attempts.
            // An empty array allows a single attempt.
            return watingTimes.Length + 1;
        }

        #endregion メソッド
    }
}
