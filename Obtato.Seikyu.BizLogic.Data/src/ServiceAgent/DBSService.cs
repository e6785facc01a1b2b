/*
 * A thin pass-through to YDProxy for the drive service. It starts the service, checks the login
 * setting, sends manual and automatic backups tagged as ProductKind.Seikyu, asks whether a path is
 * a cache folder, and shows a read-only warning owned by a WPF window. A new YDProxy is created
 * for every call, so nothing is kept between calls and the methods can be called in any order.
 */
using System.Windows;
using System.Windows.Interop;
using Obtato.CommonApp.YDProxy;
using Obtato.Common.Core;

namespace Obtato.Seikyu.BizLogic.Data.ServiceAgent
{
    /// <summary>
    /// The class holds no fields; every member builds its own proxy and returns the proxy's result
    /// unchanged.
    /// </summary>
    [CoverageExclusive("DBSのラッパークラスのため")]
    public class DBSService : IDBSService
    {
        /// <summary>
        /// やよいドライブ起動処理
        /// </summary>
        public void StartObtatoDrive()
        {
            // A fresh proxy per call means any setup the proxy needs happens inside this one call.
            new YDProxy().StartObtatoDrive();
        }

        /// <summary>
        /// ログイン接続設定チェック
        /// </summary>
        /// <returns>True：ログイン接続設定・False：ログイン接続設定外</returns>
        public bool CheckLoginSetting()
        {
            return new YDProxy().CheckLoginSetting();
        }

        /// <summary>
        /// やよいドライブへバックアップ送信処理を行います。
        /// </summary>
        /// <param name="fileName">送信するファイル名(フルパス)</param>
        public void SendBackupFile(string fileName)
        {
            // Backups are sent under this invoicing product's kind, whatever the file.
            new YDProxy().SendBackupFile(ProductKind.Seikyu, fileName);
        }

        /// <summary>
        /// やよいドライブへ自動バックアップ送信処理を行います。
        /// </summary>
        /// <param name="fileName">送信するファイル名(フルパス)</param>
        public void SendAutoBackupFile(string fileName)
        {
            new YDProxy().SendAutoBackupFile(ProductKind.Seikyu, fileName);
        }

        /// <summary>
        /// 読み取り専用の警告画面を表示します
        /// </summary>
        public void ShowReadOnlyWarning(string dialogTitle)
        {
            //WPFからやよいドライブへ呼び出す場合は、オーナーの指定が必要
            this.ShowReadOnlyWarning(Application.Current.MainWindow, dialogTitle);
        }

        /// <summary>
        /// 読み取り専用の警告画面を表示します
        /// </summary>
        public void ShowReadOnlyWarning(Window window, string dialogTitle)
        {
            //やよいドライブで管理されておらず、読取専用だった場合に呼び出す
            var yd = new YDProxy();
            // The window must already have a presentation source, meaning it has been shown;
            // otherwise FromVisual returns null and reading Handle throws NullReferenceException.
            var handle = (PresentationSource.FromVisual(window) as HwndSource).Handle;

            // The raw Win32 handle, not the WPF Window, is what the proxy takes as the dialog
            // owner.
            yd.ShowReadOnlyWarning(handle, dialogTitle);
        }

        /// <summary>
        /// やよいドライブが管理するキャッシュフォルダか否か確認します
        /// </summary>
        /// <param name="path">フルパス</param>
        public bool IsCacheFolder(string path)
        {
            // FileHistoryService calls this to skip cache paths when it records, deletes or
            // renames history entries.
            return new YDProxy().IsCacheFolder(path);
        }
    }
}
