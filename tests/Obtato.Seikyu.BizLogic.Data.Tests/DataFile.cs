using System;
using System.Data.SQLite;
using System.IO;
using Obtato.Seikyu.BizLogic.Data;
using Obtato.Seikyu.BizLogic.Data.DataSource;
using Obtato.Seikyu.BizLogic.DI;
using Obtato.Seikyu.Model;
using Unity;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace Obtato.Seikyu.BizLogic.Data.Tests
{
    /// <summary>Starts the data layer once and makes data files from the shipped schema.</summary>
    internal static class DataFile
    {
        private static readonly object Lock = new object();
        private static bool _started;

        public static IUnityContainer Container => UnitySingleton.Container;

        public static void StartLayer()
        {
            lock (Lock)
            {
                if (_started) return;
                // The user folders (registry, recent-file history) go to a temp home.
                var home = Path.Combine(Path.GetTempPath(), "seikyu-home-" + Guid.NewGuid().ToString("N"));
                Directory.CreateDirectory(home);
                Environment.SetEnvironmentVariable("HOME", home);
                new BizLogicDataDIInitializer().Initialize();
                ElvevioEnvironment.Initialize(UnitySingleton.Container);
                _started = true;
            }
        }

        /// <summary>A new data file from Schema/Seikyu.sql, made the current one.</summary>
        public static string Open()
        {
            StartLayer();
            var path = Path.Combine(Path.GetTempPath(), "seikyu-" + Guid.NewGuid().ToString("N") + ".db");
            var schema = File.ReadAllText(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "Schema", "Seikyu.sql"));
            using (var con = new SQLiteConnection(DataBaseEngine.CreateConnectionStringBuilder(path).ConnectionString, true))
            {
                con.Open();
                using (var cmd = con.CreateCommand())
                {
                    cmd.CommandText = schema;
                    cmd.ExecuteNonQuery();
                }
            }
            DataBaseEngine.ChangeCurrentDataSource(path);
            return path;
        }

        /// <summary>Opens a new data file and saves the settings a usable file holds.</summary>
        public static string OpenWithSetting()
        {
            var path = Open();
            Dao.GetDao<ISettingDao>().Create(new Setting());
            return path;
        }

        public static IDaoManager Dao => Container.Resolve<IDaoManager>();
    }
}
