/*
 * Deletes files, lists files or subdirectories, and creates or reads shell shortcuts, treating a
 * missing directory as an empty listing. No state is kept between calls, so each method stands on
 * its own.
 */
namespace Obtato.Elvevio.Data.DataAccess
{
    using System.Collections.Generic;
    using System.IO;
    using Obtato.Elvevio.Data.DataAccess.Linq;

    /// <summary>
    /// ファイルのCRUD
    /// </summary>
    internal class FileService : IFileService
    {
        public void Delete(string file)
        {
            var directory = Path.GetDirectoryName(file);

            // File.Delete does nothing for a missing file but throws when the directory is
            // missing, so the directory check avoids that case. A bare file name has an empty
            // directory part, for which Directory.Exists is false, so such a file is left alone.
            if (Directory.Exists(directory))
            {
                File.Delete(file);
            }
        }

        public void DeleteAll(IEnumerable<string> files)
        {
            foreach (var file in files)
            {
                // Stops at the first deletion that throws; files already deleted stay deleted.
                this.Delete(file);
            }
        }

        /// <summary>
        /// Only DirectoryNotFoundException is turned into an empty array; other failures, such as
        /// denied access, still throw.
        /// </summary>
        public string[] GetFilesWithoutThrown(string path, string searchPattern)
        {
            try
            {
                return Directory.GetFiles(path, searchPattern);
            }
            catch (DirectoryNotFoundException)
            {
                return new string[0];
            }
        }

        /// <summary>
        /// Gives the same empty-on-missing result as GetFilesWithoutThrown, for subdirectories.
        /// </summary>
        public string[] GetDirectoriesWithoutThrown(string path, string searchPattern)
        {
            try
            {
                return Directory.GetDirectories(path, searchPattern);
            }
            catch (DirectoryNotFoundException)
            {
                return new string[0];
            }
        }

        public void CreateLink(string link, string target)
        {
            // The shortcut's folder is created first, so saving does not fail for a missing
            // folder; CreateDirectory does nothing when the folder already exists.
            Directory.CreateDirectory(Path.GetDirectoryName(link));
            using (ShellLink shellLink = new ShellLink())
            {
                shellLink.ShortCutFile = link;
                shellLink.Target = target;
                shellLink.Save();
            }
        }

        public string GetTargetPathFromLinkPath(string linkPath)
        {
            using (ShellLink shellLink = new ShellLink())
            {
                shellLink.OpenWithoutUI(linkPath);
                return shellLink.Target;
            }
        }

        /// <summary>
        /// Unlike Delete, this ignores every exception, including a missing directory or a locked
        /// file.
        /// </summary>
        public void DeleteWithoutThrown(string target)
        {
            try
            {
                File.Delete(target);
            }
            catch
            {
                //例外を発生させない
            }
        }
    }
}
