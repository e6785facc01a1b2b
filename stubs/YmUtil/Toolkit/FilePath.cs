// Stand-in for YmUtil's FilePath toolkit: the shared support folder of the products
// (under the local application data folder) and the sub-folders that hold encrypted files.
using System;
using System.IO;

namespace Obtato.YmUtil.Toolkit
{
    public static class FilePath
    {
        /// <summary>Returns the support folder, creating it when absent.</summary>
        public static string GetObtatoSupportDirectory()
        {
            string path = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData), "Obtato", "Support");
            Directory.CreateDirectory(path);
            return path;
        }

        /// <summary>Returns the folder <paramref name="name"/> under <paramref name="directory"/>, created hidden when absent.</summary>
        public static string CreateCryptDir(string directory, string name)
        {
            string path = Path.Combine(directory, name);
            if (!Directory.Exists(path))
            {
                DirectoryInfo info = Directory.CreateDirectory(path);
                info.Attributes |= FileAttributes.Hidden;
            }
            return path;
        }
    }
}
