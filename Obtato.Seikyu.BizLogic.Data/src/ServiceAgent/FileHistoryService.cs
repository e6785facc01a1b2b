/*
 * Keeps a list of recently used data files (folder, file name, timestamp) in an encrypted XML file
 * in the work directory, named with the product major version. Each change method reads the whole
 * list through GetFileHistoryList, edits it in memory, and writes it all back through
 * OutputFileHistory, which serializes, encrypts and overwrites the file. Entries are matched on
 * folder and file name, ignoring case. The update, delete and rename methods skip paths in the
 * work directory or a drive cache folder. Read and write errors are logged, not thrown, except in
 * GetFileHistoryListWithVersion.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text;
using System.Xml.Serialization;
using Unity;
using Obtato.Seikyu.Model;
using Slf;

namespace Obtato.Seikyu.BizLogic.Data.ServiceAgent
{
    /// <summary>
    /// ファイルレジストリ部分にファイル操作を行うクラスです。
    /// </summary>
    public class FileHistoryService : IFileHistoryService
	{
        /// <summary>
        /// ファイル使用履歴の保存先パス
        /// </summary>
        private static readonly string HISTORY_FILE_PATH = Path.Combine(ElvevioEnvironment.SeikyuWorkDirectory,
            String.Format(Properties.Resources.HISTORY_FILE_NAME, Obtato.Seikyu.Model.Properties.Resources.Product_MajorVersion));

        /// <summary>
        /// One serializer for List&lt;FileHistory&gt; is reused for every read and write, so the
        /// file's root element is always that list type.
        /// </summary>
        private XmlSerializer _xmlSerializer = new XmlSerializer(typeof(List<FileHistory>));

        /// <summary>
        /// Unity sets these four properties when it resolves the class; the methods that use them
        /// fail if they are left unset.
        /// </summary>
        [Dependency]
        public IRegistoryService RegistryService { get; set; }

        [Dependency]
        public IFileSystemService FileSystemService { get; set; }

        [Dependency]
        public IDBSService DBSService { get; set; }

        [Dependency]
        public ILogger Logger { get; set; }

        /// <summary>
        /// システムに保存しているファイル履歴一覧を取得する処理
        /// </summary>
        /// <returns>ファイル情報履歴一覧</returns>
        public IList<FileHistory> GetFileHistoryList(string extension)
        {
			// A missing file is the normal first-run case and gives an empty list, not an error.
			if (FileSystemService.FileExists(HISTORY_FILE_PATH))
			{
                // Starts empty so that a decrypt or deserialize failure below returns an empty
                // list after logging.
                var list = new List<FileHistory>();
				try
				{
					// The stored text is decrypted first, then turned back into UTF-8 bytes for
					// the serializer, mirroring OutputFileHistory.
					var decripter = new EncryptionManager();
					var encripted = FileSystemService.ReadToEnd(HISTORY_FILE_PATH);
					using (var ms = new MemoryStream(Encoding.UTF8.GetBytes(decripter.Decrypt(encripted))))
					{
						// ファイル履歴記録ファイル読み込み
						var all = _xmlSerializer.Deserialize(ms) as List<FileHistory>;

						// With no extension, every entry is returned; otherwise the extension
						// needs its leading dot, e.g. '.xxx', because IsExtension compares against
						// Path.GetExtension.
						if (string.IsNullOrEmpty(extension))
						{
							list = all;
						}
						else
						{
							// The filter uses only the combined path string; whether the file
							// still exists is never checked.
							list = all.Where(
										 x => FileSystemService.IsExtension(
													FileSystemService.GetFileFullPath(x.Folder, x.FileName),
													extension))
									  .ToList();
						}
					}
				}
				catch (Exception ex)
				{
					// The error is logged rather than thrown, so callers cannot tell a read
					// failure from an empty history.
					Logger.Error(ex, "ファイル使用履歴の読み込みができませんでした。");
				}
				return list;
            }
			else
			{
				return new List<FileHistory>();
			}
        }

        /// <summary>
        /// システムに保存している指定された年度ファイル履歴一覧を取得する処理
        /// </summary>
        /// <param name="version">年度</param>
        /// <returns>ファイル情報履歴一覧</returns>
        public IList<FileHistory> GetFileHistoryListWithVersion(int version)
        {
            IList<FileHistory> ret = new List<FileHistory>();
            // Same naming as HISTORY_FILE_PATH, with the caller's version in place of the current
            // major version, so another version's history can be read.
            string filePath = Path.Combine(ElvevioEnvironment.SeikyuWorkDirectory,
                String.Format(Properties.Resources.HISTORY_FILE_NAME, version));
            if (!FileSystemService.FileExists(filePath))
            {
                return ret;
            }

            try
            {
                var decripter = new EncryptionManager();
                var encripted = FileSystemService.ReadToEnd(filePath);
                using (var ms = new MemoryStream(Encoding.UTF8.GetBytes(decripter.Decrypt(encripted))))
                {
                    // ファイル履歴記録ファイル読み込み
                    ret = _xmlSerializer.Deserialize(ms) as List<FileHistory>;
                }
            }
            catch
            {
                // Unlike GetFileHistoryList, a failure here is thrown as DataServiceException, and
                // the original exception is not attached.
                throw new DataServiceException("ファイル使用履歴の読み込みができませんでした。");
            }

            return ret;
        }

		/// <summary>
		/// システムが記録している最終ファイル使用履歴の該当ファイルを前回使用種別に更新する処理
		/// </summary>
		public void UpdateCloseCurrentFileHistory()
		{
            string dataFolder = null;
            string dataSource = null;

            // The registry holds the data file that is currently open, as a folder and a data
            // source read separately.
            bool dataFolderRead = RegistryService.TryReadString(
                RegistoryKey.DataFolder,
                out dataFolder);

            bool dataSourceRead = RegistryService.TryReadString(
                RegistoryKey.DataDataSource,
                out dataSource);

            // Both values must be read; if either is missing, nothing is written.
            if (dataFolderRead && dataSourceRead)
            {
                // Passing false records a close: the entry is added, or its timestamp is moved to
                // now.
                UpdateFileHistory(dataFolder, dataSource, false);
            }
		}

		/// <summary>
		/// 指定されたファイルをファイル使用履歴に更新する処理
		/// </summary>
		/// <param name="dataFolder">更新するフォルダ名</param>
		/// <param name="dataSource">更新するデータ名</param>
		/// <param name="IsOpenFile">事業所開始ならTrue。事業所終了ならfalse。
		/// True指定の場合:履歴に登録がない場合は追加し、Timestampの更新はしない
		/// False指定の場合:履歴に登録がない場合は追加し、Timestampの更新をする。
		/// 履歴に登録がある場合はTimestampの更新のみする
		/// </param>
		public void UpdateFileHistory(string dataFolder, string dataSource ,bool IsOpenFile = false)
		{
			//dataFolder,dataSourceが空の場合は処理しない
			if (string.IsNullOrEmpty(dataFolder) || string.IsNullOrEmpty(dataSource))
			{
				return;
			}

			// 作業フォルダの場合は処理対象外
			if (dataFolder == ElvevioEnvironment.SeikyuWorkDirectory)
			{
				return;
			}

            // やよいドライブのキャッシュフォルダの場合は対象外
            if (DBSService.IsCacheFolder(FileSystemService.GetFileFullPath(dataFolder, dataSource)))
            {
                // These three guards run before the history is read, so excluded paths never cause
                // a read or a write.
                return;
            }

            // システムに登録されているファイル使用履歴を取得
            IList<FileHistory> historyList = GetFileHistoryList(string.Empty);

            // システムファイル使用履歴に新しいファイル使用履歴を登録
            FileHistory newFileHistory = SelectFileHistoryFromList(historyList, dataFolder, dataSource);
			// On open, an entry that already exists keeps its old timestamp, and only a new entry
			// is added with now. On close, the entry is added or its timestamp is set to now.
			if (IsOpenFile)
			{
				//履歴がある場合は、更新処理なし
				if (newFileHistory != null)
				{
					// 事業所開始時の履歴更新処理ではTimestampを更新しない。
					return;
				}
				historyList.Add(new FileHistory { Folder = dataFolder, FileName = dataSource, Timestamp = DateTime.Now });
			}
			else
			{
				if (newFileHistory == null)
				{
					historyList.Add(new FileHistory { Folder = dataFolder, FileName = dataSource, Timestamp = DateTime.Now });
				}
				else
				{
					newFileHistory.Timestamp = DateTime.Now;
				}
			}
            // システムに記録してあるファイル使用履歴を更新
            OutputFileHistory(historyList);
        }

        /// <summary>
        /// 指定されたファイルをファイル使用履歴にタイムスタンプを書き換える。
		/// 無ければ何もしない
        /// </summary>
        /// <param name="history">更新するデータ名</param>
        public void UpdateTimestamp(FileHistory history)
        {
            // Unlike the other update methods, this one does not check the work directory or cache
            // folders.
            if (history == null)
            {
                return;
            }
            if (string.IsNullOrEmpty(history.Folder) || string.IsNullOrEmpty(history.FileName))
            {
                return;
            }

            // システムに登録されているファイル使用履歴を取得
            IList<FileHistory> historyList = GetFileHistoryList(string.Empty);

            // ファイル使用履歴を取得
            FileHistory newFileHistry = SelectFileHistoryFromList(historyList, history.Folder, history.FileName);
            // The caller's timestamp is copied onto the stored entry; when there is no match,
            // nothing is written.
            if (newFileHistry != null)
            {
				newFileHistry.Timestamp = history.Timestamp;
				// システムに記録してあるファイル使用履歴を更新
				OutputFileHistory(historyList);
			}
        }

        /// <summary>
        /// 指定されたファイルを使用履歴から削除する処理
        /// </summary>
        /// <param name="dataFolder">削除するフォルダ名</param>
        /// <param name="dataSource">削除するデータ名</param>
        public void DeleteFileHistory(string dataFolder, string dataSource)
		{
			if (string.IsNullOrEmpty(dataFolder) || string.IsNullOrEmpty(dataSource))
			{
				return;
			}

			// 作業フォルダの場合は処理対象外
			if (dataFolder == ElvevioEnvironment.SeikyuWorkDirectory)
			{
				return;
			}

            // やよいドライブのキャッシュフォルダの場合は対象外
            if (DBSService.IsCacheFolder(FileSystemService.GetFileFullPath(dataFolder, dataSource)))
            {
                return;
            }

            // システムに登録されているファイル使用履歴を取得
            IList<FileHistory> historyList = GetFileHistoryList(string.Empty);

			// 削除対象のファイル使用履歴を取得
			FileHistory deleteFileHistroy = SelectFileHistoryFromList(historyList, dataFolder, dataSource);
			// The list is written back even when nothing matched, which rewrites the same content.
			if (deleteFileHistroy != null)
			{
				// 削除対象のファイル使用履歴を削除
				historyList.Remove(deleteFileHistroy);
			}

			// システムファイル使用履歴から削除対象のファイル登録を削除
			OutputFileHistory(historyList);
		}

		/// <summary>
		/// 指定されたファイルをファイル使用履歴からファイル名を変更する処理
		/// </summary>
		/// <param name="dataFolder">対象のフォルダ名</param>
		/// <param name="olddataSource">変更前のデータ名</param>
		/// <param name="newdataSource">変更後のデータ名</param>
		public void RenameFileHistory(string dataFolder, string olddataSource, string newdataSource)
		{
			if (string.IsNullOrEmpty(dataFolder) || string.IsNullOrEmpty(olddataSource) || string.IsNullOrEmpty(newdataSource))
			{
				return;
			}

			// 作業フォルダの場合は処理対象外
			if (dataFolder == ElvevioEnvironment.SeikyuWorkDirectory)
			{
				return;
			}

            // やよいドライブのキャッシュフォルダの場合は対象外
            if (DBSService.IsCacheFolder(FileSystemService.GetFileFullPath(dataFolder, olddataSource)))
            {
                return;
            }

            // システムに登録されているファイル使用履歴を取得
            IList<FileHistory> historyList = GetFileHistoryList(string.Empty);

			// 削除対象のファイル使用履歴を取得
			FileHistory deleteFileHistroy = SelectFileHistoryFromList(historyList, dataFolder, olddataSource);
			// The entry for the old name is removed first, so renaming a to b leaves at most one
			// entry for that file.
			if (deleteFileHistroy != null)
			{
				// 削除対象のファイル使用履歴を削除
				historyList.Remove(deleteFileHistroy);
			}

			// If b already has an entry, only its timestamp is set to now; otherwise a new entry
			// is added.
			FileHistory newFileHistry = SelectFileHistoryFromList(historyList, dataFolder, newdataSource);
			if (newFileHistry == null)
			{
				//履歴がない場合は、新規追加
				historyList.Add(new FileHistory { Folder = dataFolder, FileName = newdataSource, Timestamp = DateTime.Now });
			}
			else
			{
				//履歴がある場合
				newFileHistry.Timestamp = DateTime.Now;
			}
			// システムに記録してあるファイル使用履歴を更新
			OutputFileHistory(historyList);
		}

		/// <summary>
		/// 指定されたファイル使用履歴をシステムに出力する処理
		/// </summary>
		/// <param name="fileHistroyList">システム出力するファイル情報履歴</param>
		private void OutputFileHistory(IList<FileHistory> fileHistroyList)
		{
			// Failures are logged and ignored, so an update that fails to save returns normally
			// and the change is lost.
			try
			{
				using (MemoryStream ms = new MemoryStream())
				{
					// XMLシリアライズ
					_xmlSerializer.Serialize(ms, fileHistroyList);

					//暗号
					var encriptor = new EncryptionManager();
					// The serializer's bytes are read back as UTF-8 text, because
					// EncryptionManager works on strings.
					var raw = Encoding.UTF8.GetString(ms.ToArray());
					var encripted = encriptor.Encrypt(raw);

					//暗号化した内容を書き込み
					FileSystemService.Write(HISTORY_FILE_PATH, encripted);
				}
			}
			catch (Exception ex)
			{
				Logger.Error(ex, "ファイル使用履歴の書き込みができませんでした。");
			}
		}

		/// <summary>
		/// ファイル履歴一覧から引数に一致する最初のファイルを取得します。
		/// </summary>
		/// <param name="historyList">検索するファイル</param>
		/// <param name="folderName">検索するフォルダ名</param>
		/// <param name="fileName">検索するファイル名</param>
		/// <returns>見つかったデータ。見つからなかった場合はnull</returns>
		private static FileHistory SelectFileHistoryFromList(IList<FileHistory> historyList, string folderName, string fileName)
		{
			// At most one entry may match; SingleOrDefault throws InvalidOperationException if two
			// entries share the same folder and file name, ignoring case.
			return historyList.SingleOrDefault(h => 
													h.Folder.Equals(folderName, StringComparison.InvariantCultureIgnoreCase) 
													&& h.FileName.Equals(fileName, StringComparison.InvariantCultureIgnoreCase));
		}
	}
}
