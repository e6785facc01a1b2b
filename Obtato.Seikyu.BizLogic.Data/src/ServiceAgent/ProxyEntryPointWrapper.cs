/*
 * Adapts the static StartupProxy license and update API to the IProxyEntryPointWrapper interface,
 * with one method per call. Calls that return an ActivateInfo are converted to LicenceAuthReturn
 * by ToLicenceAuthReturn. Everything else is forwarded unchanged, and no exception is caught in
 * this class.
 */
using System;
using System.Diagnostics.CodeAnalysis;
using Obtato.YmActivateProxy.Managed;

namespace Obtato.Seikyu.BizLogic.Data.ServiceAgent
{
    /// <summary>
    /// UnitTest対象外
    /// </summary>
    /// <remarks>
    /// プロキシクラスでは、テストコード作成が困難なため。
    /// </remarks>
    [Obtato.Common.Core.CoverageExclusive("ライセンス認証モジュールのラッパークラスのため")]
    public class ProxyEntryPointWrapper : IProxyEntryPointWrapper
    {
        /// <summary>
        /// コンストラクタ
        /// </summary>
        public ProxyEntryPointWrapper()
        {
        }

        /// <summary>
        /// Updaterの初期化
        /// </summary>
        /// <param name="exePath">exeファイルのフルパス</param>
        public void InitializeStartupProxy(string exePath)
        {
            // This is called through OnlineService.InitializeStartupProxy, which wraps any failure
            // as InvalidLicenseAuthException.
            StartupProxy.InitializeStartupProxy(exePath);
        }

        /// <summary>
        /// ActivateInfoをLicenceAuthReturnへ変換する
        /// </summary>
        /// <param name="activateInfo">認証情報</param>
        /// <returns>認証モジュールの戻り値</returns>
        /// <exception cref="NotSupportedException">未確認の戻り値</exception>
        private static LicenceAuthReturn ToLicenceAuthReturn(ActivateInfo activateInfo)
        {
            // The conversion goes through int, so it relies on Status and LicenceAuthReturn
            // sharing the same numeric values for these four states.
            var licenceAuthReturn = (int)activateInfo.Status;
            // Only the four known states pass. Any other number, say 7, throws
            // NotSupportedException with the message "Not Supported ReturnValue:7", which
            // OnlineService logs and wraps as InvalidLicenseAuthException.
            switch (licenceAuthReturn)
            {
                case (int)LicenceAuthReturn.Auth:
                case (int)LicenceAuthReturn.NonAuth:
                case (int)LicenceAuthReturn.Failed:
                case (int)LicenceAuthReturn.Grace:
                    return (LicenceAuthReturn)licenceAuthReturn;
            }
            throw new NotSupportedException(string.Format("Not Supported ReturnValue:{0}", licenceAuthReturn.ToString()));
        }

        /// <summary>
        /// 認証起動
        /// </summary>
        /// <param name="args">起動引数</param>
        /// <returns>認証モジュールの戻り値</returns>
        public LicenceAuthReturn DoLicenseAuth(string args)
        {
            // Any exception from the StartupProxy call propagates to OnlineService, which wraps
            // it.
            var activateInfo = StartupProxy.DoLicenseAuth(args);

            return ToLicenceAuthReturn(activateInfo);
        }

        /// <summary>
        /// 認証状態を取得する
        /// </summary>
        /// <returns>認証モジュールの戻り値</returns>
        public LicenceAuthReturn GetActivateInfo()
        {
            var activateInfo = StartupProxy.GetActivateInfo();

            return ToLicenceAuthReturn(activateInfo);
        }

        /// <summary>
        /// バージョン情報起動
        /// </summary>
        /// <param name="semmicolonConnectedPath">セミコロンで連結された製品実行ファイルパス</param>
        public void ViewVersionInfo(string[] semmicolonConnectedPath)
        {
            // The argument is passed straight through, and OnlineService.LaunchVersionInfo calls
            // this method with null.
            StartupProxy.ShowVersionInfoWindow(semmicolonConnectedPath);
        }

        /// <summary>
        /// 手動アップデート起動
        /// </summary>
        public void UserUpdateProcess()
        {
            // This is the menu-triggered update, unlike AutoUpdateProcess, which runs the on-quit
            // update.
            StartupProxy.ExecuteOnlineUpdateFromMenu();
        }

        /// <summary>
        /// 自動アップデート起動
        /// </summary>
        public void AutoUpdateProcess()
        {
            StartupProxy.ExecuteOnlineUpdateOnProductQuit();
        }

        /// <summary>
        /// ユーザー情報登録
        /// </summary>
        public void UserRegistrationAndChange()
        {
            StartupProxy.ShowRegistUserDialog();
        }
    }
}
