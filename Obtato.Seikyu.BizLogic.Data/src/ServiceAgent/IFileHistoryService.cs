using System.Collections.Generic;
using Obtato.Seikyu.Model;

namespace Obtato.Seikyu.BizLogic.Data.ServiceAgent
{
    /// <summary>
    /// Reads and maintains the recent-files history; each entry is identified by a data folder and
    /// a data source name.
    /// </summary>
    public interface IFileHistoryService
    {
        /// <summary>
        /// ファイル履歴一覧を取得する。
        /// </summary>
        /// <returns>ファイル履歴一覧</returns>
        IList<FileHistory> GetFileHistoryList(string extension);

        /// <summary>
        /// 支払調書データに対するファイル履歴一覧を取得する。
        /// </summary>
        /// <returns></returns>
        IList<FileHistory> GetFileHistoryListWithVersion(int version);

        /// <summary>
        /// CloseFile判別用変数を更新する。
        /// </summary>
        void UpdateCloseCurrentFileHistory();

        /// <summary>
        /// ファイル履歴を更新する。
        /// （同じDataフォルダを開いている他ソフトがあれば、ファイル履歴の表示を更新する）
        /// </summary>
        void UpdateFileHistory(string dataFolder, string dataSource, bool IsOpenFile = false);

        /// <summary>
        /// ファイル履歴の日時情報リストを更新する。
        /// </summary>
        void UpdateTimestamp(FileHistory history);

        /// <summary>
        /// ファイル履歴情報を削除する。
        /// </summary>
        void DeleteFileHistory(string dataFolder, string dataSource);

        /// <summary>
        /// ファイル履歴のファイル名を変更する。
        /// </summary>
        /// <param name="dataFolder"></param>
        /// <param name="olddataSource"></param>
        /// <param name="newdataSource"></param>
        void RenameFileHistory(string dataFolder, string olddataSource, string newdataSource);
    }
}
