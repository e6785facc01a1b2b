using System;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Runtime.Serialization;
using Microsoft.Win32;
using Obtato.YmActivate;
using Obtato.YmActivateProxy;
using Obtato.YmActivateProxy.Managed;
using Obtato.YmCommon.BizLogic.ProductApp;
using Xunit;

namespace YmStartupProxy.Tests
{
    /// <summary>
    /// The module registrations live in a machine registry of this test run; the op-log folder in a temp folder.
    /// </summary>
    public class StartupProxyTests
    {
        private const string ModulesKey = "Software\\Obtato\\Modules";
        private static readonly string Temp;
        private static readonly string ManagerFolder = AppDomain.CurrentDomain.BaseDirectory;

        // Runs before the first test touches the registry.
        static StartupProxyTests()
        {
            Temp = Redirect();
        }

        private static string Redirect()
        {
            string path = Directory.CreateDirectory(Path.Combine(Path.GetTempPath(), "YmStartupProxy.Tests", Guid.NewGuid().ToString("N"))).FullName;
            Environment.SetEnvironmentVariable("MONO_REGISTRY_PATH", Path.Combine(path, "registry"));
            Environment.SetEnvironmentVariable("XDG_CONFIG_HOME", path);
            Environment.SetEnvironmentVariable("XDG_DATA_HOME", path);
            return path;
        }

        private static void Register(string id, string name, string startupPath, string exePath)
        {
            using (RegistryKey key = Registry.LocalMachine.CreateSubKey(ModulesKey + "\\" + id))
            {
                key.SetValue("Name", name);
                if (startupPath != null)
                {
                    key.SetValue("StartupPath", startupPath);
                }
                if (exePath != null)
                {
                    key.SetValue("ExePath", exePath);
                }
            }
        }

        private static void ClearModules()
        {
            Registry.LocalMachine.DeleteSubKeyTree(ModulesKey, false);
        }

        /// <summary>
        /// Binds the manager's entry point for the product. Its constructor shows a WPF message box on a
        /// system date error, so it cannot be compiled under Mono: the entry point gets the product record
        /// its constructor would build, then ProxyManager binds it as CreateProxyEntryPoint does.
        /// </summary>
        private static void BindEntryPoint(string productExePath)
        {
            Type type = typeof(ProxyEntryPoint);
            object entryPoint = FormatterServices.GetUninitializedObject(type);
            type.GetField("productInfo", BindingFlags.NonPublic | BindingFlags.Instance).SetValue(entryPoint, new ProductInfo(productExePath));
            typeof(ProxyManager).GetMethod("LoadMethodInfo", BindingFlags.NonPublic | BindingFlags.Instance, null, new[] { typeof(object), typeof(Type) }, null)
                .Invoke(ProxyManager.Instance, new[] { entryPoint, type });
        }

        [Fact]
        public void WithoutTheManagerRegisteredInitializeFails()
        {
            ClearModules();
            var e = Assert.Throws<NotInstalledStartupException>(() => StartupProxy.InitializeStartupProxy("p.exe"));
            Assert.Equal("Norvale ライセンス認証管理が取得できません。", e.Message);

            // A module without a startup folder is not the manager.
            Register("1", "product", null, "p.exe");
            e = Assert.Throws<NotInstalledStartupException>(() => StartupProxy.InitializeStartupProxy("p.exe"));
            Assert.Equal("Norvale ライセンス認証管理が取得できません。", e.Message);
        }

        [Fact]
        public void LooksTheManagerUpByItsStartupFolder()
        {
            ClearModules();
            Register("1", "product", null, "p.exe");
            Register("2", "manager", ManagerFolder, null);
            InstalledModule manager = InstalledModule.LoadFromRegistry(m => !string.IsNullOrEmpty(m.StartupPath)).Single();
            Assert.Equal(2, manager.ModuleID);
            Assert.Equal("manager", manager.Name);

            // A registered folder without the manager's assemblies: found, but nothing to bind.
            ClearModules();
            Register("2", "manager", Temp, null);
            var e = Assert.Throws<NotInstalledStartupException>(() => StartupProxy.InitializeStartupProxy("p.exe"));
            Assert.Equal("ProxyEntryPointが作成できません", e.Message);
            Assert.False(e.IsInstanceCreationFailed);
        }

        [Fact]
        public void BindsTheEntryPointAndReadsTheRefusedLicence()
        {
            string product = Path.Combine(Temp, "product.exe");
            ClearModules();
            Register("2", "manager", ManagerFolder, null);
            Register("7", "product", null, product);
            // Under Mono the manager is found and loaded but its entry point cannot be constructed.
            Assert.True(Assert.Throws<NotInstalledStartupException>(() => StartupProxy.InitializeStartupProxy(product)).IsInstanceCreationFailed);
            BindEntryPoint(product);

            Assert.Equal(2, StartupProxy.GetActivateInfo().Status);
            Assert.Equal(-1, StartupProxy.GetCustomerNumber());
            Assert.Equal(CenterDownloadStatus.NotExecuted, StartupProxy.GetLastStatusOnCenterDownload());
            Assert.True(StartupProxy.GetOnlineSetting().IsReloadCenterAuto);
            Assert.True(StartupProxy.GetQuickNavigatorSetting().IsShowFAQ);
            ProxyManager.Instance.Initialize();
            Assert.NotNull(StartupProxy.GetWebProxy(true, false));

            // A product the manager does not know reports an error, never a licence.
            BindEntryPoint(Path.Combine(Temp, "unknown.exe"));
            Assert.Equal(-1, StartupProxy.GetActivateInfo().Status);
        }

        [Fact]
        public void OpeLogRecordsReachTheOperationLogger()
        {
            ClearModules();
            Register("2", "manager", ManagerFolder, null);
            OpeLogProxyManager17.Instance.Initialize();

            StartupProxy.WriteOpeLogString17("Type", "YmStartupProxyTest");
            StartupProxy.WriteOpeLogString17("Target", "OpeLog");
            StartupProxy.WriteOpeLogFlush17();

            string folder = Path.Combine(Temp, "Obtato", "MessageCenter", "OpeLog");
            string log = string.Join("\n", Directory.GetFiles(folder).Select(File.ReadAllText));
            Assert.Contains("\"Operation\":{\"Type\":\"YmStartupProxyTest\",\"Target\":\"OpeLog\"}", log);
        }
    }
}
