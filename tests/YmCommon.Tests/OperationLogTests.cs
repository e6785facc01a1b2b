/*
 * Tests the operation log in three areas: the JSON lines OperationLogger18 writes and when it
 * starts a new file, the registry value that suppresses logging, and the terminal GUID kept in
 * OpeLog.xml. The tests share one redirected config and data folder through the AppData
 * collection, so they run one after another against that folder. The logger test supplies the user
 * name through a named memory-mapped file and supplies a saved ComID. The logger puts both into
 * every record.
 */
using System;
using System.IO;
using System.IO.MemoryMappedFiles;
using System.Linq;
using System.Reflection;
using System.Runtime.InteropServices;
using Microsoft.Win32;
using Obtato.CommonApp.CCProxy.Communication.DataDef;
using Obtato.CommonApp.CCProxy.Communication.Properties;
using Obtato.OperationLog.Log.Operation;
using Obtato.YmCommon.BizLogic.Client;
using Obtato.YmCommon.OpeLog;
using Obtato.YmUtil.Toolkit;
using Xunit;

namespace YmCommon.Tests
{
    /// <summary>Tests that share %APPDATA% (pointed at a temp folder), the registry and the op-log logger.</summary>
    [CollectionDefinition("AppData")]
    public class AppDataCollection
    {
        /// <summary>
        /// Set once, on first use of the class, so every test in the collection sees the same
        /// folder and the environment variables are already in place.
        /// </summary>
        internal static readonly string AppData = Redirect();

        private static string Redirect()
        {
            string path = Path.Combine(Path.GetTempPath(), "YmCommon.Tests", Guid.NewGuid().ToString("N"));
            Directory.CreateDirectory(path);
            // Both variables point at the folder, so any path built from the config or data
            // location lands inside it.
            Environment.SetEnvironmentVariable("XDG_CONFIG_HOME", path);
            Environment.SetEnvironmentVariable("XDG_DATA_HOME", path);
            return path;
        }
    }

    [Collection("AppData")]
    public class OperationLogTests
    {
        private static readonly string AppData = AppDataCollection.AppData;

        private static void SetUser(MemoryMappedFile mmf, string user)
        {
            // The struct is marshalled to unmanaged memory and copied out, so the view receives
            // its native layout byte for byte.
            int size = Marshal.SizeOf(typeof(UserIDInfo));
            IntPtr p = Marshal.AllocHGlobal(size);
            try
            {
                Marshal.StructureToPtr(new UserIDInfo(user), p, false);
                byte[] bytes = new byte[size];
                Marshal.Copy(p, bytes, 0, size);
                // Each call writes from offset 0, replacing the previous user name.
                using (var view = mmf.CreateViewStream())
                {
                    view.Write(bytes, 0, size);
                }
            }
            finally
            {
                // Freed in finally, so a marshalling failure does not leak the block.
                Marshal.FreeHGlobal(p);
            }
        }

        private static void Write(OperationLogger18 logger, string id)
        {
            // One record is built from the strings written so far and is ended by the flush, so
            // each Write call produces one log line.
            logger.WriteOpeLogString("OPERATION_ID", id);
            logger.FlushOpeLog();
        }

        [Fact]
        public void WritesHeaderAndRecordsAndStartsANewFileWhenUserOrDayChanges()
        {
            string folder = Path.Combine(AppData, "Obtato", "MessageCenter", "OpeLog");
            // The ComID saved here is what shows up as ComID-Date and ComID-Num in each record.
            string comIdDir = Directory.CreateDirectory(Path.Combine(FilePath.GetObtatoSupportDirectory(), "ComID")).FullName;
            new ComIDFile(comIdDir) { ComID = new ComID(new DateTime(2026, 4, 1), 0x2a) }.Save();
            using (var mmf = MemoryMappedFile.CreateNew(Resources.MMFNameUserID, Marshal.SizeOf(typeof(UserIDInfo))))
            {
                SetUser(mmf, "user-a");
                var logger = new OperationLogger18();
                logger.SetProductType(1336, 1336);
                // Both strings go into the same record, because only the flush ends it.
                logger.WriteOpeLogString("OPERATION_ID", "DMP010-011");
                logger.WriteOpeLogString("NOTE", "a \"b\"");
                logger.FlushOpeLog();
                Write(logger, "DMP010-015");

                // A different user makes the next record start a new file.
                SetUser(mmf, "user-b");
                Write(logger, "DMP040-010");

                // Moving the private last-logging date to yesterday makes the next write act as if
                // the day had changed, which also starts a new file.
                typeof(OperationLogger18).GetField("lastLoggingDate", BindingFlags.NonPublic | BindingFlags.Instance)
                    .SetValue(logger, DateTime.Today.AddDays(-1));
                Write(logger, "DMP060-010");
            }

            // Files are sorted by name with an ordinal comparison, and empty files are dropped;
            // the assertions expect this order to match the order of writing.
            var files = Directory.GetFiles(folder).OrderBy(f => f, StringComparer.Ordinal)
                .Select(File.ReadAllLines).Where(l => l.Length > 0).ToList();
            // The first file holds two records, then one file for the user change and one for the
            // day change.
            Assert.Equal(new[] { 2, 1, 1 }, files.Select(l => l.Length));

            string first = files[0][0];
            Assert.StartsWith("{\"Product\":1336,\"Grade\":null,\"Activation\":null,\"Account\":null,\"LOG_TYPE\":\"DT_OPELOG\",\"LOGIN_STATUS\":1,\"LOGIN_USER\":\"user-a\",\"UNIQUE_USER_ID\":\"", first);
            // Quotes inside a value are escaped with a backslash.
            Assert.EndsWith("\"Level\":\"INFO\",\"Operation\":{\"OPERATION_ID\":\"DMP010-011\",\"NOTE\":\"a \\\"b\\\"\"}}", first);
            // The ComID number appears as five hexadecimal digits, so 0x2a is written "0002a".
            Assert.Contains("\"ComID-Date\":\"2026-04-01\",\"ComID-Num\":\"0002a\",", first);
            Assert.EndsWith("\"Operation\":{\"OPERATION_ID\":\"DMP010-015\"}}", files[0][1]);
            Assert.Contains("\"LOGIN_USER\":\"user-b\"", files[1][0]);
            Assert.EndsWith("{\"OPERATION_ID\":\"DMP040-010\"}}", files[1][0]);
            Assert.EndsWith("{\"OPERATION_ID\":\"DMP060-010\"}}", files[2][0]);
        }

        [Fact]
        public void ModeNoInTheRegistrySuppressesTheOperationLog()
        {
            const string keyPath = @"SOFTWARE\Obtato\OperationLog";
            // Suppressor's constructor is not public, so Activator is allowed to call it, and each
            // call makes a fresh instance that reads the registry again.
            Func<bool> isSuppress = () => ((Suppressor)Activator.CreateInstance(typeof(Suppressor), true)).IsSuppress;
            try
            {
                Registry.CurrentUser.DeleteSubKeyTree(keyPath, false);
                Assert.False(isSuppress());
                using (var key = Registry.CurrentUser.CreateSubKey(keyPath))
                {
                    // Mode "No" suppresses the log; "no" below does not, so the comparison is
                    // case-sensitive.
                    key.SetValue("Mode", "No");
                }
                Assert.True(isSuppress());
                using (var key = Registry.CurrentUser.CreateSubKey(keyPath))
                {
                    key.SetValue("Mode", "no");
                }
                Assert.False(isSuppress());
            }
            finally
            {
                Registry.CurrentUser.DeleteSubKeyTree(keyPath, false);
            }
        }

        [Fact]
        public void OpeLogGuidIsCreatedOnceReadBackAndRenewedWhenBroken()
        {
            string file = Path.Combine(Path.Combine(AppData, @"Obtato\MessageCenter"), "OpeLog.xml");
            if (File.Exists(file))
            {
                File.Delete(file);
            }

            // The first read creates the file with a new GUID, and later reads return that same
            // value.
            string guid = OpeLogFile.ReadGuid();
            Assert.True(File.Exists(file));
            Guid.Parse(guid);
            Assert.Equal(guid, OpeLogFile.ReadGuid());

            // An unparsable GUID is replaced by a new one, which is then kept on later reads.
            File.WriteAllText(file, "<OpeLog><TerminalInfo><UUID><Guid>not-a-guid</Guid></UUID></TerminalInfo></OpeLog>");
            string renewed = OpeLogFile.ReadGuid();
            Assert.NotEqual(guid, renewed);
            Guid.Parse(renewed);
            Assert.Equal(renewed, OpeLogFile.ReadGuid());
        }
    }
}
