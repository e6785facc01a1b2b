/*
 * Prepares per-use scratch folders under the user's temp directory, in a root folder named by a
 * resource string. CreateHanbaiAddTempFolder first makes sure the root exists, then hands back an
 * empty subfolder with the given name, deleting and recreating it when it already exists.
 * Filesystem errors are caught and reported as false rather than thrown.
 */
using System;
using System.IO;
using Obtato.Elvevio.Presentation.Properties;

namespace Obtato.Elvevio.Presentation.Helpers
{
    /// <summary>
    /// 工藏伝票が使用する一時ファイル格納領域ディレクトリを作成するヘルパークラスです。
    /// </summary>
    public static class HanbaiTempFolderHelper
    {
        /// <summary>
        /// Computed once when the class is first used, from the temp path and the resource value.
        /// </summary>
        public static string HanbaiTempFolder = Path.Combine(Path.GetTempPath(), Resources.HanbaiLayouterTempFolder);

        /// <summary>
        /// 工藏伝票が使用する一時ファイル格納領域ディレクトリを作成します。
        /// </summary>
        /// <returns>
        /// 工藏伝票が使用する一時ファイル格納領域ディレクトリの作成に成功した場合はTrue<br />
        /// 工藏伝票が使用する一時ファイル格納領域ディレクトリの作成に失敗した場合はをFalse
        /// </returns>
        private static bool CreateHanbaiTempFolder()
        {
            if (!Directory.Exists(HanbaiTempFolder))
            {
                try
                {
                    Directory.CreateDirectory(HanbaiTempFolder);
                }
                catch (Exception)
                {
                    return false;
                }

            }

            return true;
        }

        public static bool CreateHanbaiAddTempFolder(string dirName)
        {

            // The root must exist before the subfolder can be created inside it.
            if (!CreateHanbaiTempFolder())
            {
                return false;
            }

            String targetDir = Path.Combine(HanbaiTempFolder, dirName);
            if (!Directory.Exists(targetDir))
            {
                try
                {
                    Directory.CreateDirectory(targetDir);
                }
                catch (Exception)
                {
                    return false;
                }
            }
            else
            {
                try
                {
                    // An existing subfolder is recreated, so the caller always gets it empty. If
                    // the delete succeeds but the create fails, the result is false and the folder
                    // is left missing.
                    DeleteDirectory(targetDir);
                    Directory.CreateDirectory(targetDir);
                }
                catch (Exception)
                {
                    return false;
                }
            }

            return true;
        }

        private static void DeleteDirectory(string dir)
        {
            var dirInfo = new DirectoryInfo(dir);

            // Recursive Delete fails on read-only entries, so the read-only flags are cleared
            // throughout the tree first.
            RemoveReadonlyAttribute(dirInfo);

            dirInfo.Delete(true);
        }
        private static void RemoveReadonlyAttribute(DirectoryInfo dirInfo)
        {
            //基のフォルダの属性を削除
            if ((dirInfo.Attributes & FileAttributes.ReadOnly) == FileAttributes.ReadOnly)
                dirInfo.Attributes = FileAttributes.Normal;

            //フォルダ内のすべてのファイル、サブフォルダの属性を削除
            foreach (var fi in dirInfo.GetFiles())
                if ((fi.Attributes & FileAttributes.ReadOnly) == FileAttributes.ReadOnly)
                    fi.Attributes = FileAttributes.Normal;

            // Recurses into every subfolder, so files at any depth are cleared of the read-only
            // flag.
            foreach (var di in dirInfo.GetDirectories())
            {
                RemoveReadonlyAttribute(di);
            }
        }
    }
}
