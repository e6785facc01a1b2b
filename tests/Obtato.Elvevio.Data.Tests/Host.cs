using System;
using System.IO;
using System.Text;
using Obtato.Elvevio.Data;
using Obtato.Elvevio.Domain;
using Obtato.Elvevio.Domain.Logic;
using Slf;
using Unity;
using Unity.Lifetime;

[assembly: Xunit.CollectionBehavior(DisableTestParallelization = true)]

namespace Obtato.Elvevio.Data.Tests
{
    /// <summary>
    /// The container as the program's start builds it, over a host SDK stand-in store in a fresh
    /// temp folder, set up for user "taro" with one layout template and one old form.
    /// </summary>
    internal sealed class Host : IDisposable
    {
        /// <summary>
        /// User and Password must match LoginUserName and LoginUserPwd written into YHCSK.ini
        /// below.
        /// </summary>
        public const string User = "taro";
        public const string Password = "secret";

        public IUnityContainer Container { get; private set; }
        public string Store { get; private set; }

        public Host()
        {
            Store = Path.Combine(Path.GetTempPath(), "YHCSK-" + Guid.NewGuid().ToString("N"));
            Directory.CreateDirectory(Path.Combine(Store, "forms"));
            File.WriteAllText(Path.Combine(Store, "YHCSK.ini"),
                "ServerName=(local)\nDataName=Sample\nLoginUserName=" + User + "\nLoginUserPwd=" + Password + "\nGrade=1\nNenHyoji=2\n");
            // Tab-separated rows: "Invoice template" of kind T and "Old quote" of kind O with
            // comment "old one". LayoutTests show that the last column becomes the SDK's
            // new-layouter flag (0 here).
            File.WriteAllText(Path.Combine(Store, "forms.txt"),
                "1\tT\t12\tInvoice template\t\t\t1\n2\tO\t1\tOld quote\told one\t\t0\n", Encoding.UTF8);
            Environment.SetEnvironmentVariable("YHCSK_STORE", Store);

            Container = new UnityContainer();
            // One logger is shared for the container's lifetime.
            Container.RegisterType<ILogger, ElvevioLogger>(new ContainerControlledLifetimeManager());
            Container.RegisterType<IEnvironmentImpl, EnvironmentImpl>();
            // SettingWorkDirectory points the program's work directory at the temp store.
            Container.RegisterInstance<IEnvironmentLoader>(new Loader { SettingWorkDirectory = Store });
            DataLayerDIInitalizer.Initialize(Container);
            ElvevioEnvironment.Initialize(Container);
        }

        /// <summary>Local data folder under the temp store.</summary>
        private class Loader : IEnvironmentLoader
        {
            /// <summary>
            /// A relative folder name; local data files go under the store.
            /// </summary>
            public string CurrentRootDirectory { get { return "Data"; } }
            public string SettingWorkDirectory { get; set; }
        }

        public void Dispose()
        {
            Container.Dispose();
            Environment.SetEnvironmentVariable("YHCSK_STORE", null);
            // A file still held open must not fail disposal; the folder is then left behind.
            try { Directory.Delete(Store, true); } catch (IOException) { }
        }
    }
}
