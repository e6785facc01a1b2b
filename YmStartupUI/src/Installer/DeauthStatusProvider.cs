/*
 * Tells the installer which products may have their license authorization released. Both public
 * methods suppress normal message boxes, initialize account information, read a product's
 * ActivateStatus through ProductInfo, and pass it to CanDeactivate. One method checks a single
 * executable path and returns a bool. The other scans the installed modules listed in the registry
 * and returns their names as text. Neither method throws: errors are logged with a maintenance
 * code and turned into false or an empty string.
 */
using Obtato.YmUtil;
using System;
using System.Text;
using Obtato.YmCommon.BizLogic;
using Obtato.YmCommon.BizLogic.OnlineUpdate;
using Obtato.YmCommon.Log;
using Obtato.YmCommon.BizLogic.ProductApp;
using Obtato.YmCommon.BizLogic.Activation;
using Obtato.YmCommon.BizLogic.Client;

namespace Obtato.YmActivate.Installer
{
    /// <summary>
    /// プロダクトの活性化情報を提供します。
    /// </summary>
    public static class DeauthStatusProvider
    {
        /// <summary>
        /// 指定した実行ファイルの認証解除可能判定を行います。
        /// </summary>
        /// <param name="productExePath">対象の実行ファイルパス。</param>
        public static bool GetDeauthableStateByProduct(string productExePath)
        {
            try
            {
                Logger traceLog = new Logger();
                traceLog.Debug("GetDeauthableStateByProductが呼び出されました。");
                //通常メッセージボックスは出力しない
                SuspendableMessageBox.IsSuspending = true;

                // A null or empty path is rejected before any account or product work starts.
                if (string.IsNullOrEmpty(productExePath))
                {
                    new Logger().Error(new MaintenanceCode(19111), "対象製品パスが指定されていません。");
                    return false;
                }

                //アカウント情報を事前に生成
                ClientInfo.Instance.Initialize();

                //プロダクトのステータス
                ActivateStatus productStatus = (new ProductInfo(productExePath)).GetActivateStatus();

                //認証解除可のステータスの場合のみtrue
                bool ret = CanDeactivate(productStatus);
                traceLog.Debug(string.Format("GetDeauthableStateByProductの戻り値：{0}", ret));
                return ret;
            }
            catch (Exception ex)
            {
                new Logger().Error(new MaintenanceCode(19110), "エラーのため、認証解除可能製品リストの取得が失敗しました。", ex);
                return false;
            }
        }

        /// <summary>
        /// 認証解除可能な製品のリスト文字列を取得します。
        /// </summary>    
        public static string GetDeauthableProductList()
        {
            try
            {
                Logger traceLog = new Logger();
                traceLog.Debug("GetDeauthableProductListが呼び出されました。");
                //通常メッセージボックスは出力しない
                SuspendableMessageBox.IsSuspending = true;

                //インストール済み製品リストを取得
                InstalledModule[] mods = InstalledModule.LoadFromRegistry(m => !string.IsNullOrEmpty(m.ExePath));

                var sb = new StringBuilder();
                //アカウント情報を事前に生成
                ClientInfo.Instance.Initialize();
                foreach (InstalledModule mod in mods)
                {
                    ProductInfo productInfo = null;
                    //インストールされている製品が稼動できるか確かめる
                    try
                    {
                        productInfo = new ProductInfo(mod.ExePath);
                    }
                    catch
                    {
                        // A module whose ProductInfo cannot be created is skipped, and the scan
                        // continues.
                        continue;
                    }


                    // This call is outside the per-module try, so an exception here ends the whole
                    // scan and the outer handler returns an empty string.
                    ActivateStatus status = productInfo.GetActivateStatus();
                    //ライセンス認証済、期間終了、認証解除中の場合は認証解除可能とする
                    if (CanDeactivate(status))
                    {
                        sb.AppendLine(mod.Name);
                    }
                }
                // Each matching module name is followed by a line break. For two matches A and B
                // the result is A, newline, B, newline; with no match it is empty.
                string ret = sb.ToString();
                traceLog.Debug(string.Format("GetDeauthableProductListの戻り値：{0}", ret));
                return ret;
            }
            catch (Exception ex)
            {
                new Logger().Error(new MaintenanceCode(19100), "エラーのため、認証解除可能製品リストの取得が失敗しました。", ex);
                return string.Empty;
            }
        }

        /// <summary>
        /// 認証解除可能のステータスかどうか
        /// </summary>
        /// <param name="status">ステータス</param>
        private static bool CanDeactivate(ActivateStatus status)
        {
            // Exactly the five listed statuses return true. Every other value, including ones not
            // named here, falls to default and returns false.
            switch (status)
            {
                case ActivateStatus.ActivatedWaitForDeauth:
                case ActivateStatus.WaitForDeauth:
                case ActivateStatus.EvalEndWaitForDeauth:
                case ActivateStatus.Deauthed:
                case ActivateStatus.PartialActivated:
                    return true;
                default:
                    return false;
            }
        }
    }
}
