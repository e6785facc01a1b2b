// Stand-in for YmUtil's ProductVersionInfo (outside code): name and version of each listed program file.
using System.Diagnostics;
using System.IO;
using System.Linq;

namespace Obtato.YmUtil.AppInfo
{
    public class ProductVersionInfo
    {
        public string Name { get; private set; }

        public string Version { get; private set; }

        /// <summary>
        /// One entry per existing file in the separated list; missing files are skipped.
        /// </summary>
        public static ProductVersionInfo[] GetProductVersionInfoList(string list, char[] separators)
        {
            return (list ?? string.Empty)
                .Split(separators, System.StringSplitOptions.RemoveEmptyEntries)
                .Where(File.Exists)
                .Select(path =>
                {
                    FileVersionInfo info = FileVersionInfo.GetVersionInfo(path);
                    return new ProductVersionInfo
                    {
                        Name = string.IsNullOrEmpty(info.ProductName) ? Path.GetFileNameWithoutExtension(path) : info.ProductName,
                        Version = string.Format("Ver. {0}", info.ProductVersion),
                    };
                })
                .ToArray();
        }
    }
}
