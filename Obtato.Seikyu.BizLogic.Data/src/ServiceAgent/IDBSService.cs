using System.Windows;

namespace Obtato.Seikyu.BizLogic.Data.ServiceAgent
{
    /// <summary>
    /// データバックアップサービスのインターフェース
    /// </summary>
    public interface IDBSService
    {
        /// <summary>
        /// YDを起動する
        /// </summary>
        void StartObtatoDrive();

        /// <summary>
        ///  ログイン情報が登録されているか確認する
        /// </summary>
        /// <returns>true:登録済み</returns>
        bool CheckLoginSetting();
       
        /// <summary>
        /// Yドライブへのファイルバックアップを依頼する
        /// </summary>
        void SendBackupFile(string fileName);

        /// <summary>
        /// YドライブへのファイルAutoバックアップを依頼する
        /// </summary>
        void SendAutoBackupFile(string fileName);

        /// <summary>
        /// YDのファイルバックアップにデータフォルダと一致するファイルが存在し、読み取り専用になる場合にダイアログを表示する
        /// </summary>
        /// <param name="dialogTitle">バックアップ指示画面のタイトルバー</param>
        void ShowReadOnlyWarning(string dialogTitle);

        /// <summary>
        /// 指定したWindowの上にYDのファイルバックアップにデータフォルダと一致するファイルが存在し、読み取り専用になる場合にダイアログを表示する
        /// </summary>
        /// <param name="window">対象の画面</param>
        /// <param name="dialogTitle">バックアップ指示画面のタイトルバー</param>
        void ShowReadOnlyWarning(Window window, string dialogTitle);

        /// <summary>
        /// YD のログインフォルダが作成されているかどうか
        /// ローカルフォルダ（キャッシュフォルダ）が作成されているとき、ファイルバックアップが使用できる状態にあると判断する。
        /// </summary>
        /// <param name="path"></param>
        /// <returns>キャッシュフォルダが作られている場合は true、それ以外は false</returns>
        bool IsCacheFolder(string path);
    }
}
