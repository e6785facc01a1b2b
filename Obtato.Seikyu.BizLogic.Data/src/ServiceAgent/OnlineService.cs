/*
 * Forwards license authentication, online update, version display and user registration requests
 * to IProxyEntryPointWrapper, and translates failures into this layer's exception types. License
 * calls fail with InvalidLicenseAuthException, and update, version and registration calls fail
 * with DataServiceException. Deactivation is reported through LicenseDeactivatedException, which
 * passes through unwrapped. Most failures are logged before being rethrown, but
 * InitializeStartupProxy and UserRegistrationAndChange wrap without logging. OpenUrl uses the
 * injected ProcessProxy, which ignores empty targets and discards start failures.
 */
using Obtato.Seikyu.Model.Helpers;
using System;
using Slf;

namespace Obtato.Seikyu.BizLogic.Data.ServiceAgent
{
    /// <summary>
    /// リアルタイムアップデート連携のサービス
    /// </summary>
    internal class OnlineService : IOnlineService
    {
        /// <summary>
        /// ロガー
        /// </summary>
        [Unity.Dependency]
        public ILogger Logger { get; set; }

        /// <summary>
        /// プロキシエントリーポイントのラッパー
        /// </summary>
        [Unity.Dependency]
        public IProxyEntryPointWrapper IProxyEntryPointWrapper { get; set; }

        /// <summary>
        /// プロセスプロキシ
        /// </summary>
        [Unity.Dependency]
        public IProcessProxy ProcessProxy { get; set; }

        /// <summary>
        /// YmStartupProxyの初期化
        /// </summary>
        /// <param name="exePath">製品実行ファイル</param>
        public void InitializeStartupProxy(string exePath)
        {
            try
            {
                IProxyEntryPointWrapper.InitializeStartupProxy(exePath);
            }
            catch (Exception ex)
            {
                throw new InvalidLicenseAuthException(ex.Message, ex);
            }
        }

        /// <summary>
        /// 認証起動
        /// </summary>
        /// <param name="args">起動引数</param>
        public void StartAuthProcess(string args)
        {
            try
            {
                // 認証プロセス起動
                var code = this.IProxyEntryPointWrapper.DoLicenseAuth(args);
                // NonAuth and Failed are treated as errors, while Auth and Grace return normally.
                // For example, a Grace result leaves StartAuthProcess without throwing.
                if (code == LicenceAuthReturn.NonAuth)
                {
                    // A NonAuth reply to a request whose args contain /DEAUTH is reported as
                    // LicenseDeactivatedException. If args is null and the reply is NonAuth,
                    // Contains throws here inside the try, and that ends as
                    // InvalidLicenseAuthException.
                    if (args.Contains("/DEAUTH"))
                    {
                        throw new LicenseDeactivatedException();
                    }
                    throw new Exception("Returned NoActivate");
                }
                else if (code == LicenceAuthReturn.Failed)
                {
                    throw new Exception("Returned InValid");
                }
            }
            catch (LicenseDeactivatedException)
            {
                // This handler is caught first so that the generic handler below neither logs nor
                // wraps the exception.
                throw;
            }
            catch (Exception ex)
            {
                Logger.Error(ex, "認証に失敗しました。{0}", ex.Message);
                // The generic exceptions thrown above exist only to reach this handler. It logs
                // them with their message and wraps them with the inner exception kept.
                throw new InvalidLicenseAuthException(ex.Message, ex);
            }
        }

        /// <summary>
        /// 認証状態を取得する
        /// </summary>
        /// <returns>認証状態</returns>
        public bool IsLicenceAuth()
        {
            try
            {
                // Any exception from the wrapper is logged and wrapped by the catch below,
                // including its NotSupportedException for an unknown status.
                var code = this.IProxyEntryPointWrapper.GetActivateInfo();
                // Grace (trial) counts as not authenticated rather than an error; Failed and any
                // other value are logged and rethrown as InvalidLicenseAuthException.
                switch (code)
                {
                    case LicenceAuthReturn.Auth:
                        return true;

                    case LicenceAuthReturn.NonAuth:
                    case LicenceAuthReturn.Grace:
                        return false;

                    case LicenceAuthReturn.Failed:
                    default:
                        throw new Exception("Returned InValid");
                }
            }
            catch (Exception ex)
            {
                Logger.Error(ex, "認証情報の取得に失敗しました。{0}", ex.Message);
                throw new InvalidLicenseAuthException(ex.Message, ex);
            }
        }

        /// <summary>
        /// 手動アップデート起動
        /// </summary>
        public void StartUserUpdateProcess()
        {
            try
            {
                // Unlike the automatic update below, the failure log uses a resource string
                // without the exception message as a format argument.
                this.IProxyEntryPointWrapper.UserUpdateProcess();
            }
            catch (Exception ex)
            {
                Logger.Error(ex, Properties.Resources.Log_OnlineUpdateExecFailire);
                throw new DataServiceException(ex.Message, ex);
            }
        }

        /// <summary>
        /// 自動アップデート起動
        /// </summary>
        public void StartAutoUpdateProcess()
        {
            try
            {
                this.IProxyEntryPointWrapper.AutoUpdateProcess();
            }
            catch (Exception ex)
            {
                Logger.Error(ex, "自動アップデートに失敗しました。{0}", ex.Message);
                throw new DataServiceException(ex.Message, ex);
            }
        }

        /// <summary>
        /// バージョン情報起動
        /// </summary>
        public void LaunchVersionInfo()
        {
            try
            {
                this.IProxyEntryPointWrapper.ViewVersionInfo(null);
            }
            catch (Exception ex)
            {
                Logger.Error(ex, Properties.Resources.Log_LaunchVersionInfoFailure);
                throw new DataServiceException(ex.Message, ex);
            }
        }

        /// <summary>
        /// 指定したURLを起動する
        /// </summary>
        public void OpenUrl(string url)
        {
            // ブラウザの起動
            ProcessProxy.Start(url);
        }

        /// <summary>
        /// ユーザー情報登録
        /// </summary>
        public void UserRegistrationAndChange()
        {
            try
            {
                this.IProxyEntryPointWrapper.UserRegistrationAndChange();
            }
            catch (Exception ex)
            {
                throw new DataServiceException(ex.Message, ex);
            }
        }
    }
}
