using System;
using System.Diagnostics;
using System.IO;
using Obtato.Seikyu.BizLogic.Data.ServiceAgent;

namespace Obtato.Seikyu.BizLogic.Data
{
    public static class FileCheck
    {
        private static readonly string _seikyuFileName = "YSeikyu27.exe";
        private static readonly Version _ymStartupProxyVersion = new Version(7, 0, 0, 0);

        public static bool Verify(string path)
        {
            if (!FileVersionCheck(path))
            {
                return false;
            }

            string directoryName = Path.GetDirectoryName(path);

            string targetFilePath = Path.Combine(directoryName, _seikyuFileName);

            return DigitalSign.Verify(targetFilePath);
        }

        private static bool FileVersionCheck(string path)
        {
            string version = FileVersionInfo.GetVersionInfo(path).FileVersion;
            if (string.IsNullOrEmpty(version))
            {
                return false;
            }

            // If FileVersion is not dotted numbers, new Version throws instead of returning false.
            return new Version(version) >= _ymStartupProxyVersion;
        }
    }
}
