// Writes one operation-log record the way a product does: set the product, write the
// operation's keys, flush. The record (header + operation) lands as one JSON line in
// %APPDATA%\Obtato\MessageCenter\OpeLog. Under Mono run with MONO_IOMAP=all.
using System;
using System.IO;
using System.Linq;
using Obtato.YmCommon.OpeLog;

namespace YmCommon.Example
{
    internal static class Program
    {
        private static void Main()
        {
            var logger = new OperationLogger18();
            logger.SetProductType(1336, 1336);
            logger.WriteOpeLogString("OPERATION_ID", "DMP010-011");
            logger.WriteOpeLogString("SCREEN", "Home");
            logger.FlushOpeLog();

            string folder = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData), "Obtato", "MessageCenter", "OpeLog");
            string latest = new DirectoryInfo(folder).GetFiles("*.log").Where(f => f.Length > 0)
                .OrderBy(f => f.LastWriteTimeUtc).Select(f => f.FullName).LastOrDefault();
            Console.WriteLine(latest);
            Console.WriteLine(latest == null ? "(no record: the operation log is switched off)" : File.ReadLines(latest).Last());
        }
    }
}
