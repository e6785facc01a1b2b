/*
 * Forwards calls to the static StartupProxy: starting the FAQ and news download, reading the
 * status of the last download, the automatic reload setting and the customer number. Holds no
 * state; when the download finishes, StartupProxy reports it through the callback it is given.
 */
using Obtato.Common.Core;
using Obtato.YmActivateProxy.Managed;

namespace Obtato.Seikyu.BizLogic.Data.ServiceAgent
{
    /// <summary>
    /// Each member is a one-line delegation, so it returns exactly what StartupProxy returns.
    /// </summary>
    [CoverageExclusive("ライセンス認証モジュールのラッパークラスのため")]
    public class DownloadFileWrapper : IDownloadFileWrapper
    {
        /// <summary>
        /// FAQ一覧と新着情報取得処理
        /// </summary>
        /// <param name="faqFilePath">FAQ画面のダウンロード予定のファイルパス、空文字の場合はDLやりません</param>
        /// <param name="newsFilePath">新着情報画面のダウンロード予定のファイルパス、空文字の場合はDLやりません</param>
        /// <param name="customerNoAlternative">お客さまNo補正値。</param>
        /// <param name="isNeedRefreshCustomerNo">お客さまNoを再度取得する場合はTrue。</param>
        /// <param name="callback">取得完了時のコールバック</param>
        public void StartCenterDownload(string faqFilePath, string newsFilePath, int customerNoAlternative, bool isNeedRefreshCustomerNo,
            System.Action<int> callback)
        {
            // The argument order differs from this method's own: the refresh flag is passed before
            // the customer number value.
            StartupProxy.StartCenterDownload(
                   string.Empty // 自動返答のファイルパスは空文字列で呼び出すことが仕様
                   , string.Empty // アップデート状況のファイルパスは空文字で呼び出すことが仕様
                   , faqFilePath
                   , newsFilePath
                   , isNeedRefreshCustomerNo
                   , customerNoAlternative
                   , callback);

        }

        /// <summary>
        /// FAQ一覧と新着情報取得処理でダウンロードした状況を返す
        /// </summary>
        /// <returns>ダウンロード状況</returns>
        public CenterDownloadStatus GetLastStatusOnCenterDownLoad()
        {
            // Reports on the most recent StartCenterDownload, so read it after the callback has
            // run.
            return StartupProxy.GetLastStatusOnCenterDownload();
        }

        /// <summary>
        /// 自動再取得設定
        /// </summary>
        public bool GetAutoReload()
        {
            return StartupProxy.GetOnlineSetting().IsReloadCenterAuto;
        }

        /// <summary>
        /// お客さま番号取得
        /// </summary>
        public string GetCustomerNumber()
        {
            // The number is turned into text with its type's default ToString.
            return StartupProxy.GetCustomerNumber().ToString();
        }
    }
}
