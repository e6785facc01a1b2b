/*
 * Wraps DotNetZip to pack a directory into a zip and to unpack one, with entry names encoded as
 * code page 932 both ways. Archive first moves any existing archive into the temp folder and then
 * writes the new one. On failure it deletes the partial file and moves the old one back, and the
 * temp copy is deleted only after a successful save. Extract checks every entry path against the
 * target directory before writing anything. GetExtractedRoot takes the shortest entry name as the
 * archive's top folder.
 */
using System;
using System.IO;
using System.Linq;
using System.Text;
using Ionic.Zip;

namespace Obtato.Elvevio.Data.ServiceAgent
{
    public class DotNetZipService : IDotNetZipService
    {
        #region Field

        // 分割する記号
        private static readonly char[] splitChars = new char[] { '\\', '/' };

        // 切り取るパス
        private static readonly char[] trimChars = new char[] { '/' };

        #endregion

        #region Method

        /// <summary>
        /// 指定ファイル、ディレクトリをzip圧縮する
        /// </summary>
        /// <param name="archiveFileName">出力ファイル名</param>
        /// <param name="targetDir">圧縮対象フォルダパス</param>
        public void Archive(string archiveFileName, string targetDir)
        {
            // Only the archive's file name is used, so same-named archives in different folders
            // share one temp slot; if that temp file already exists, File.Move throws before the
            // try.
            var active = Path.Combine(Path.GetTempPath(), Path.GetFileName(archiveFileName) + ".tmp");

            if (File.Exists(archiveFileName))
            {
                File.Move(archiveFileName, active);
            }

            var saved = false;

            try
            {

                // /藩売_授受/アーカイブ/パブリック/残業申請（理由記載有り) → 残業申請（理由記載有り)
                var dirs    = targetDir.Split(splitChars, StringSplitOptions.RemoveEmptyEntries);
                // Only the last segment of targetDir names the root folder inside the archive.
                var rootDir = dirs[dirs.Length - 1];

                // Example: targetDir C:\data\reports\ splits to C:, data, reports, so entries are
                // stored under reports. Since any old file was moved away, this starts an empty
                // archive instead of adding to the old one.
                using (var zip = new ZipFile(archiveFileName,Encoding.GetEncoding(932)))
                {
                    
                    zip.TempFileFolder = System.IO.Path.GetTempPath();
                    zip.AddDirectory(targetDir, rootDir );
                    zip.ParallelDeflateThreshold = -1; // parallel deflate disabled
                    zip.Save(); // 失敗するとExceptionが送出される
                    // Set only after Save returns, so finally knows whether the old archive may be
                    // discarded.
                    saved = true;

                }

            }
            catch
            {
                // 失敗した場合、ダミーファイルを作った場合は削除、
                // active　にファイルがある場合はactiveの拡張子をもとにもどす
                try
                {
                    // Removes a partly written archive; File.Delete does not throw when the file
                    // is absent.
                    System.IO.File.Delete(archiveFileName);
                    if (System.IO.File.Exists(active))
                    {
                        // Puts the previous archive back under its original name.
                        System.IO.File.Move(active, archiveFileName );
                    }
                }
                catch
                {
                    // そのままスルー
                }

                // The original exception propagates, and errors during the restore are swallowed
                // so they cannot replace it.
                throw;
            }
            finally
            {

                // スワップファイル、および圧縮し終わったactiveを削除します
                try
                {   
                    // On success this removes the old archive kept in temp; on failure it is
                    // left alone so an original that could not be moved back is not lost.
                    if (saved)
                    {
                        System.IO.File.Delete(active);
                    }
                }
                catch
                {
                    // 削除できなくても続いて処理継続させます
                }

            }
        }


        /// <summary>
        /// 指定したディレクトリに対し引数filename に対し解凍を行う
        /// </summary>
        /// <param name="archiveFileName">解凍対象ファイル</param>
        /// <param name="targetDir">解凍先ディレクトリ</param> 

        public void Extract(string archiveFileName, string targetDir)
        {
            // .NET zipライブラリで日本語が判別する際の指定
            var ro = new ReadOptions
            {
                Encoding = Encoding.GetEncoding(932)
            };

            // Decodes names with the same code page as Archive, so names it wrote come back
            // unchanged.
            using (var zip = ZipFile.Read(archiveFileName, ro))
            {
                zip.TempFileFolder = System.IO.Path.GetTempPath();
                // Files already in targetDir are replaced without prompting.
                zip.ExtractExistingFile = ExtractExistingFileAction.OverwriteSilently; // donot ask

                // 解凍先ディレクトリの外を指すエントリがあれば解凍しない
                var baseDir = Path.GetFullPath(string.IsNullOrEmpty(targetDir) ? "." : targetDir)
                                  .TrimEnd(Path.DirectorySeparatorChar, Path.AltDirectorySeparatorChar);
                // Every entry is checked before ExtractAll, so one bad entry means nothing is
                // extracted. Example: with base C:\out, the entry ../x.txt resolves to C:\x.txt
                // and is rejected.
                foreach (var entry in zip.Entries)
                {
                    if (!IsInsideDirectory(baseDir, entry.FileName))
                    {
                        throw new IOException("Archive entry is outside of the extraction directory: " + entry.FileName);
                    }
                }

                zip.ExtractAll(targetDir);
            }

        }

        /// <summary>
        /// Resolves the entry against baseDir and accepts it only if it equals baseDir or lies
        /// below it, ignoring case. A rooted entry name replaces baseDir in Path.Combine and so
        /// fails. Appending the separator keeps C:\out2\f from passing for base C:\out.
        /// </summary>
        private static bool IsInsideDirectory(string baseDir, string entryName)
        {
            var fullPath = Path.GetFullPath(Path.Combine(baseDir, entryName))
                               .TrimEnd(Path.DirectorySeparatorChar, Path.AltDirectorySeparatorChar);
            return string.Equals(fullPath, baseDir, StringComparison.OrdinalIgnoreCase)
                || fullPath.StartsWith(baseDir + Path.DirectorySeparatorChar, StringComparison.OrdinalIgnoreCase);
        }

        /// <summary>
        /// Returns the shortest entry name, with trailing slashes removed. Example: entries
        /// reports/ (8 chars) and reports/a.txt (13) give reports. A tie keeps the earlier entry
        /// because the comparison is strict, and an archive with no entries makes the final index
        /// read throw.
        /// </summary>
        public string GetExtractedRoot(string archiveFileName)
        {
            // .NET zipライブラリで日本語が判別する際の指定
            var ro = new ReadOptions
            {
                Encoding = Encoding.GetEncoding(932)
            };

            string res = string.Empty;
            using (var zip = ZipFile.Read(archiveFileName, ro))
            {
                zip.TempFileFolder = System.IO.Path.GetTempPath();
                // minLength starts at 0 but is overwritten at i == 0, so it never excludes the
                // first entry.
                int minIndex = 0;
                int minLength = 0;

                Action<int, int> setMin = (aIndex, aLength) =>
               {
                   minIndex = aIndex;
                   minLength = aLength;
               };

                for (int i = 0; i < zip.Entries.ToList().Count; i++)
                {
                    if (i == 0 || minLength > zip.Entries.ToList()[i].FileName.Length)
                    {
                        setMin(i, (zip.Entries.ToList()[i].FileName.Length));
                    }
                }
                res = zip.Entries.ToList()[minIndex].FileName.TrimEnd(trimChars);
            }

            return res;
        }
        #endregion

    }
}
