/*
 * Zips a single file or a whole folder with DotNetZip, and extracts archives only after checking
 * that every entry stays inside the target folder. Archive protects an existing archive by moving
 * it to the temp folder, calls the overridable ArchiveCore, and moves the old copy back if that
 * throws. The temp copy is deleted only after success. DotNetZipService puts one file at the
 * archive root, while DotNetZipDirectoryService overrides ArchiveCore to add a folder under its
 * own name. Extract decodes entry names as UTF-8, or as code page 932 when asked.
 */
using Ionic.Zip;
using System;
using System.IO;
using System.Linq;
using System.Text;

namespace Obtato.Seikyu.BizLogic.Data.ServiceAgent
{
    /// <summary>
    /// DotNetZip を利用した圧縮解凍処理サービスです。
    /// </summary>
    public class DotNetZipService : IDotNetZipService
    {
        /// <summary>
        /// 指定パスのファイルを圧縮します。
        /// </summary>
        /// <param name="archiveFileName">出力ファイル名</param>
        /// <param name="targetFile">圧縮するファイル名（フルパス）</param>
        public void Archive(string archiveFileName, string targetFile)
        {
            // The temp name comes from the archive's file name alone, e.g. C:\data\b.zip gives
            // %TEMP%\b.zip.tmp.
            var temp = Path.Combine(Path.GetTempPath(), Path.GetFileName(archiveFileName) + ".tmp");
            if (File.Exists(archiveFileName))
            {
                // Moving the old archive away leaves no file at the output path for ArchiveCore,
                // and keeps a copy that can be restored if it fails.
                File.Move(archiveFileName, temp);
            }

            // Set only after ArchiveCore returns, so the finally block can tell success from
            // failure.
            var saved = false;
            try
            {
                ArchiveCore(archiveFileName, targetFile);
                saved = true;
            }
            catch
            {
                // 例外発生時は temp から書き戻す。
                try
                {
                    // Any partial output is removed first, because File.Move will not move onto an
                    // existing file.
                    File.Delete(archiveFileName);
                    if (File.Exists(temp))
                        File.Move(temp, archiveFileName);
                }
                catch
                {
                    // 再度の例外は握りつぶす。
                }

                // The original exception is rethrown with its stack trace after the restore
                // attempt; errors raised during the restore are dropped.
                throw;
            }
            finally
            {
                // temp は削除する。
                try
                {
                    // Only after a successful archive is the previous copy discarded; on failure
                    // it is left, so an original that could not be moved back is not lost.
                    if (saved)
                        File.Delete(temp);
                }
                catch
                {
                    // 削除失敗の例外は握りつぶす。
                }
            }
        }

        /// <summary>
        /// ファイルを圧縮します。
        /// </summary>
        /// <param name="archiveFileName">出力ファイル名</param>
        /// <param name="target">圧縮するファイル（もしくはフォルダ）名（フルパス）</param>
        protected virtual void ArchiveCore(string archiveFileName, string target)
        {
            // Entry names are written as UTF-8, which matches Extract's default reading.
            using (var zip = new ZipFile(archiveFileName, Encoding.UTF8))
            {
                // DotNetZip writes its working file for Save in the system temp folder.
                zip.TempFileFolder = Path.GetTempPath();
                // An empty archive directory puts the file at the root, e.g. C:\x\a.db becomes
                // entry a.db.
                zip.AddFile(target, "");
                // A value of -1 turns off parallel deflate, so compression runs on one thread.
                zip.ParallelDeflateThreshold = -1;
                zip.Save();
            }
        }

        /// <summary>
        /// 出力したファイルの解凍を行います。
        /// </summary>
        /// <param name="archiveFileName">圧縮ファイル名</param>
        /// <param name="targetDir">解凍先のフォルダパス</param>
        virtual public string[] Extract(string archiveFileName, string targetDir, bool isSjis = false)
        {
            // Code page 932 is Shift_JIS, for archives whose names were stored that way; otherwise
            // UTF-8 is used.
            var readOption = new ReadOptions() { Encoding = isSjis? Encoding.GetEncoding(932): Encoding.UTF8 };
            using (var zip = ZipFile.Read(archiveFileName, readOption))
            {
                zip.TempFileFolder = Path.GetTempPath();
                // Existing files in the target folder are replaced without prompting or throwing.
                zip.ExtractExistingFile = ExtractExistingFileAction.OverwriteSilently;

                //解凍先フォルダの外へ出力されるエントリが無いことを確認する
                var baseDir = Path.GetFullPath(string.IsNullOrEmpty(targetDir) ? "." : targetDir);
                // Every entry is checked before anything is written, so one bad name stops the
                // whole extraction and nothing is extracted.
                foreach (var entry in zip.Entries)
                {
                    if (!IsInsideDirectory(baseDir, entry.FileName))
                    {
                        throw new InvalidDataException("圧縮ファイル内のエントリ名が不正です。: " + entry.FileName);
                    }
                }

                zip.ExtractAll(targetDir);

                //圧縮されたファイル名一覧を返す
                return zip.Entries.Select(x => x.FileName).ToArray();
            }
        }

        /// <summary>
        /// エントリの出力先が指定フォルダ内に収まるか判定します。
        /// </summary>
        private static bool IsInsideDirectory(string baseDir, string entryName)
        {
            // Leading slashes are stripped, so '/a/b.txt' is checked as 'a/b.txt'; a name that is
            // still rooted, such as 'C:\x', is rejected.
            var relative = (entryName ?? string.Empty).TrimStart('/', '\\');
            if (Path.IsPathRooted(relative))
            {
                return false;
            }
            // The trailing separator is trimmed so the base compares the same whether or not the
            // caller ended it with one.
            var root = baseDir.TrimEnd(Path.DirectorySeparatorChar, Path.AltDirectorySeparatorChar);
            // GetFullPath collapses '..' segments, e.g. base C:\out and entry 'sub/../a.txt'
            // resolve to C:\out\a.txt, while '../a.txt' resolves to C:\a.txt.
            var full = Path.GetFullPath(Path.Combine(root + Path.DirectorySeparatorChar, relative))
                .TrimEnd(Path.DirectorySeparatorChar, Path.AltDirectorySeparatorChar);
            // The separator appended in StartsWith stops C:\output from counting as inside C:\out;
            // case is ignored to match Windows paths.
            return full.Equals(root, StringComparison.OrdinalIgnoreCase)
                || full.StartsWith(root + Path.DirectorySeparatorChar, StringComparison.OrdinalIgnoreCase);
        }
    }

    /// <summary>
    /// DotNetZip を利用した圧縮解凍処理サービスです。
    /// 圧縮時にフォルダごと圧縮します。
    /// </summary>
    public class DotNetZipDirectoryService : DotNetZipService
    {

        /// <summary>
        /// ファイルを圧縮します。
        /// </summary>
        /// <param name="archiveFileName">出力ファイル名</param>
        /// <param name="target">圧縮するファイル（もしくはフォルダ）名（フルパス）</param>
        protected override void ArchiveCore(string archiveFileName, string target)
        {
            using (var zip = new ZipFile(archiveFileName, Encoding.UTF8))
            {
                zip.TempFileFolder = Path.GetTempPath();
                // The folder is added under its own name, e.g. C:\data\Backup gives entries under
                // Backup/.
                zip.AddDirectory(target, Path.GetFileName(target));
                zip.ParallelDeflateThreshold = -1;
                zip.Save();
            }
        }
    }
}
