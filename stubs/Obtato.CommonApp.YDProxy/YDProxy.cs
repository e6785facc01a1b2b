// Stand-in for the online-drive service proxy (Obtato.CommonApp.YDProxy, a host service not
// available here). No drive service is installed: nobody is logged in, no folder is its cache, and
// starting it or sending a file to it fails.
using System;
using System.Diagnostics;

namespace Obtato.CommonApp.YDProxy
{
    public enum ProductKind
    {
        PayrollKanzen,
        Seikyu,
    }

    public class YDProxy
    {
        public void StartObtatoDrive()
        {
            throw new InvalidOperationException("The drive service is not installed.");
        }

        public bool CheckLoginSetting() => false;

        public void SendBackupFile(ProductKind kind, string fileName)
        {
            throw new InvalidOperationException("The drive service is not installed.");
        }

        public void SendAutoBackupFile(ProductKind kind, string fileName)
        {
            throw new InvalidOperationException("The drive service is not installed.");
        }

        /// <summary>The service would show its read-only warning; here it is traced.</summary>
        public void ShowReadOnlyWarning(IntPtr ownerHandle, string dialogTitle)
        {
            Trace.WriteLine("Read-only data file: " + dialogTitle);
        }

        public bool IsCacheFolder(string path) => false;
    }
}
