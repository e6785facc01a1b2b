/*
 * Wraps System.IO file and directory calls behind IFileSystemService. Most members delegate
 * directly. Copy and WriteAllText carry over creation and last-write times, and Move can overwrite
 * by deleting the destination first. FileIsOpened probes for a lock by trying an exclusive open,
 * and WriteLine writes lines in Shift_JIS. Paths are used exactly as given, so relative paths
 * resolve against the process's current directory.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text;
using Obtato.Common.Core;

namespace Obtato.Seikyu.BizLogic.Data.ServiceAgent
{
    /// <summary>
    /// ファイル入出力を行うクラスです。
    /// </summary>
    [CoverageExclusive("IO処理のラッパークラスだから")]
    public class FileSystemService : IFileSystemService
    {
        /// <summary>
        /// 既存ファイルの内容を新しいファイルにコピーします。
        /// </summary>
        /// <param name="sourceFileName">コピー元のファイル</param>
        /// <param name="destFileName">コピー先のファイル</param>
        public void Copy(string sourceFileName, string destFileName)
        {
            // Without overwrite, File.Copy throws IOException when the destination exists.
            this.Copy(sourceFileName, destFileName, false);
        }

        /// <summary>
        /// 既存ファイルの内容を新しいファイルにコピーします。
        /// </summary>
        /// <param name="sourceFileName">コピー元のファイル</param>
        /// <param name="destFileName">コピー先のファイル</param>
        /// <param name="overwrite">trueの場合上書コピーを行います/falseの場合宛先にファイルが存在すると、IOExceptionがスローされる</param>
        public void Copy(string sourceFileName, string destFileName, bool overwrite)
        {
            // やよいドライブ転送時に創成日が残らないため、ファイル日付等を保持する
            DateTime creationTime = File.GetCreationTime(sourceFileName);
            // Both times are read before copying and applied afterwards, so the copy shows the
            // source's dates instead of the time of the copy.
            DateTime lastWriteTime = File.GetLastWriteTime(sourceFileName);

            // ファイルコピー
            File.Copy(sourceFileName, destFileName, overwrite);

            // 作成日を設定する
            File.SetCreationTime(destFileName, creationTime);
            File.SetLastWriteTime(destFileName, lastWriteTime);
        }

        /// <summary>
        /// ファイルを別の場所に移動させます。
        /// </summary>
        /// <param name="sourceFileName">移動元のファイル</param>
        /// <param name="destFileName">移動先のファイル</param>
        public void Move(string sourceFileName, string destFileName)
        {
            // No overwrite, so File.Move throws IOException when the destination exists.
            this.Move(sourceFileName, destFileName, false);
        }

        /// <summary>
        /// ファイルを別の場所に移動させます。
        /// </summary>
        /// <param name="sourceFileName">移動元のファイル</param>
        /// <param name="destFileName">移動先のファイル</param>
        /// <param name="overwrite">trueの場合上書きを行います/FALSEの場合宛先にファイルが存在するとIOExceptionをスローされる</param>
        public void Move(string sourceFileName, string destFileName, bool overwrite)
        {
            // The existing destination is deleted first, because the File.Move overload used here
            // cannot overwrite.
            if (overwrite && this.FileExists(destFileName))
            {
                this.FileDelete(destFileName);
            }
            File.Move(sourceFileName, destFileName);
        }

        /// <summary>
        /// 指定されたファイルに対して、指定された文字列を書き込みます。ファイルが存在する場合は、上書きします。
        /// </summary>
        /// <param name="path">書き込むファイル</param>
        /// <param name="contents">書き込む文字列</param>
        public void WriteAllText(string path, string contents)
        {
            // やよいドライブ転送時に創成日が残らないため、ファイル日付等を保持する
            bool fileExisted = File.Exists(path);
            // For a missing file these calls return a placeholder time rather than throwing; the
            // times are only put back when the file already existed.
            DateTime creationTime = File.GetCreationTime(path);
            DateTime lastWriteTime = File.GetLastWriteTime(path);

            // Creates or replaces the file, writing UTF-8 without a byte order mark.
            File.WriteAllText(path, contents);

            // 作成日を設定する
            if (fileExisted)
            {
                // Putting the last-write time back means the file's write time does not change
                // even though its contents do.
                File.SetCreationTime(path, creationTime);
                File.SetLastWriteTime(path, lastWriteTime);
            }
        }

        /// <summary>
        /// Overwrites the file as UTF-8 with no timestamp handling; FileHistoryService writes its
        /// encrypted history through this.
        /// </summary>
        public void Write(string path, string contents)
        {
            using (var sw = new StreamWriter(path, false))
            {
                sw.Write(contents);
            }
        }

        /// <summary>
        /// 指定されたディレクトリが存在しているかを判定します。
        /// </summary>
        /// <param name="path">ディレクトリのパス</param>
        /// <returns>ディレクトリが存在している場合はtrue</returns>
        public bool DirectoryExists(string path)
        {
            return Directory.Exists(path);
        }

        /// <summary>
        /// 指定のパスにディレクトリを作成します。
        /// 指定のパスのディレクトリ階層が存在しない場合は、すべてのディレクトリ階層を作成します。
        /// </summary>
        /// <param name="path">作成先のパス</param>
        public void DirectoryCreateDirectory(string path)
        {
            // Does nothing if the directory already exists.
            Directory.CreateDirectory(path);
        }

        /// <summary>
        /// 指定のパスのディレクトリを削除します。
        /// </summary>
        /// <param name="path">削除するディレクトリのパス</param>
        /// <param name="recursive">再帰的に削除する場合はtrue</param>
        public void DirectoryDelete(string path, bool recursive)
        {
            // Without recursive, Directory.Delete throws IOException if the directory is not
            // empty.
            Directory.Delete(path, recursive);
        }

        /// <summary>
        /// 指定されたディレクトリの親ディレクトリを取得します。
        /// </summary>
        /// <param name="path">ディレクトリのパス</param>
        /// <returns>親ディレクトリ</returns>
        public DirectoryInfo DirectoryGetParent(string path)
        {
            // Returns null when the path is a root such as C:\.
            return Directory.GetParent(path);
        }

        /// <summary>
        /// 指定ファイルにバイナリを作成し、バイナリを書き込みます。
        /// </summary>
        /// <param name="path">作成先のファイルパス(ファイル名を+拡張子必須)</param>
        /// <param name="bytes">書き込むバイナリ</param>
        public void FileWriteAllBytes(string path, byte[] bytes)
        {
            // An existing file is replaced.
            File.WriteAllBytes(path, bytes);
        }

        /// <summary>
        /// 指定のファイルを削除します。
        /// </summary>
        /// <param name="path">削除するファイルのパス</param>
        public void FileDelete(string path)
        {
            // A missing file is not an error, but a missing parent directory is.
            File.Delete(path);
        }

        /// <summary>
        /// 指定したファイルが存在するか判定します。
        /// </summary>
        /// <param name="path">ファイルのパス</param>
        /// <returns>ファイルが存在する場合はtrue</returns>
        public bool FileExists(string path)
        {
            return File.Exists(path);
        }

        /// <summary>
        /// 指定したファイルが読取専用か判定します。
        /// </summary>
        /// <param name="path">ファイルのパス</param>
        /// <returns>読取専用の場合はtrue</returns>
        public bool FileIsReadOnly(string path)
        {
            FileInfo fileInfo = new FileInfo(path);

            return fileInfo.IsReadOnly;
        }

        /// <summary>
        /// 指定したファイルにロックがかかっているか判定します
        /// </summary>
        /// <param name="path">ファイルのパス</param>
        /// <returns>ロックがかかっている場合はtrue</returns>
        public bool FileIsOpened(string path)
        {
            // A file that does not exist counts as not opened.
            if (this.FileExists(path))
            {
                // Any failure to open exclusively, including a sharing violation or lack of
                // permission, is reported as opened.
                try
                {
                    //ファイルを排他的にオープン
                    using (FileStream fs = File.Open(path, FileMode.Open, FileAccess.ReadWrite, FileShare.None))
                    {
                    }
                }
                catch
                {
                    return true;
                }
            }

            return false;
        }

        /// <summary>
        /// 指定したディレクトリ内のファイル一覧を取得します。
        /// </summary>
        /// <param name="path">ディレクトリのパス</param>
        /// <returns>ファイルリスト</returns>
        public IList<string> GetDirectoryFileList(string path)
        {
            // Only the top level is listed, and each entry is a path combined with the given path.
            return Directory.GetFiles(path).ToList();
        }

        /// <summary>
        /// 指定したディレクトリ内のディレクトリ一覧を取得します。
        /// </summary>
        /// <param name="path">ディレクトリのパス</param>
        /// <returns>ディレクトリリスト</returns>
        public IList<string> GetDirectoriesList(string path)
        {
            // Top-level subdirectories only, not recursive.
            return Directory.GetDirectories(path).ToList();
        }

        /// <summary>
        /// フォルダのパスとファイル名から、拡張子つきのフルパスを取得しまう
        /// </summary>
        /// <param name="folder">ファイルのフォルダパス</param>
        /// <param name="fileName">ファイル名</param>
        /// <param name="ext">ファイルの拡張子</param>
        /// <returns>フルパス</returns>
		public string GetFileFullPath(string folder, string fileName, string ext)
        {
            // ext is appended as it is, so it must include the dot: ("C:\d", "a", ".xml") gives
            // C:\d\a.xml.
            return Path.Combine(folder, fileName + ext);
        }

        /// <summary>
        /// フォルダのパスとファイル名から、フルパスを取得しまう
        /// </summary>
        /// <param name="folder">ファイルのフォルダパス</param>
        /// <param name="fileName">ファイル名</param>
        /// <returns>フルパス</returns>
		public string GetFileFullPath(string folder, string fileName)
        {
            // If fileName is already rooted, Path.Combine returns it and ignores folder.
            return Path.Combine(folder, fileName);
        }

        /// <summary>
        /// フルパスからディレクトリパスを取得します。
        /// </summary>
        /// <param name="path">対象ファイルのパス</param>
        /// <returns>ディレクトリパス</returns>
        public string GetDirectoryName(string path)
        {
            // FileInfo only parses the path; the file does not have to exist.
            FileInfo fileInfo = new FileInfo(path);

            return fileInfo.DirectoryName;
        }

        /// <summary>
        /// 拡張子付きのファイル名を取得します。
        /// </summary>
        /// <param name="path">対象ファイルのパス</param>
        /// <returns>拡張子付きのファイル名</returns>
        public string GetFileName(string path)
        {
            FileInfo fileInfo = new FileInfo(path);

            return fileInfo.Name;
        }

        /// <summary>
        /// 拡張子を除いたファイル名を取得します。
        /// </summary>
        /// <param name="path">対象ファイルのパス</param>
        /// <returns>拡張子を除いたファイル名</returns>
        public string GetFileNameWithoutExtension(string path)
        {
            return Path.GetFileNameWithoutExtension(path);
        }

		/// <summary>
		/// 指定されたファイルの拡張子が指定したものか判定します。
        /// 大文字小文字は無視します。
		/// </summary>
		/// <param name="path">対象ファイルのパス</param>
		/// <param name="ext">指定する拡張子</param>
		/// <returns>指定された拡張子なら true。指定されないなら false</returns>
		public bool IsExtension(string path, string ext)
        {
			// GetExtension includes the dot, so "a.TXT" matches ".txt" but not "txt"; a file with
			// no extension matches only "".
			return GetExtension(path).Equals(ext, StringComparison.CurrentCultureIgnoreCase);
        }

        /// <summary>
        /// 指定されたファイルの拡張子を取得します。
        /// </summary>
        /// <param name="path">対象ファイルのパス</param>
        /// <returns>拡張子</returns>
        public string GetExtension(string path)
        {
            return Path.GetExtension(path);
        }

		/// <summary>
		/// 指定されたファイルパスを読み込みます。
		/// </summary>
		/// <param name="path">対象ファイルのパス</param>
		/// <returns>処理結果</returns>
		public string ReadToEnd(string path)
		{
			// StreamReader reads UTF-8 by default but switches to another encoding if the file
			// starts with a byte order mark.
			using (var sr = new StreamReader(path))
			{
				return sr.ReadToEnd();
			}
		}

        /// <summary>
        /// 対象ファイルの読取専用状態を設定する
        /// </summary>
        /// <param name="path">対象ファイルのパス</param>
        /// <param name="isReadOnly">読取専用のときはTrue、書き込み可能のときはFalse</param>
        public void SetReadOnly(string path, bool isReadOnly)
        {
            // A missing file is skipped silently instead of throwing.
            if (!File.Exists(path))
            {
                return;
            }

            //読み取り専用属性をセットする
            FileInfo fileInfo = new FileInfo(path);

            fileInfo.IsReadOnly = isReadOnly;
        }

        /// <summary>
        /// ファイルの書き込みを行う。改行あり
        /// </summary>
        /// <param name="path">書き込むファイルのパス</param>
        /// <param name="contentlist">1行ごとの指定文字列</param>
        public void WriteLine(string path, IList<string> contentlist)
        {
            // An empty path or a parent folder that does not exist is reported as
            // ArgumentNullException for path.
            if (string.IsNullOrEmpty(path) || !Directory.Exists(Directory.GetParent(path).FullName))
            {
                throw new ArgumentNullException("path");
            }
            // A null or empty list is rejected, so this never creates an empty file.
            if (contentlist == null || contentlist.Count == 0)
            {
                throw new ArgumentNullException("contentlist");
            }
            else if (!Directory.Exists(Directory.GetParent(path).FullName))
            {
                throw new ArgumentException("指定されたファイルパスが存在しません");
            }

            // Existing content is replaced, and the text is encoded as Shift_JIS rather than
            // UTF-8.
            using (StreamWriter sw = new StreamWriter(path, false, Encoding.GetEncoding("shift_jis")))
            {
                foreach (string contentline in contentlist)
                {
                    // Every line, including the last, ends with a newline.
                    sw.WriteLine(contentline);
                }
            }
        }
    }
}
