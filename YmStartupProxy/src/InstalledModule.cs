using System;

namespace Obtato.YmActivateProxy
{
    internal partial class InstalledModule
    {
        /// <summary>
        /// Record of one module registered under the Obtato modules registry key.
        /// </summary>
        public long ModuleID { get; set; }

        public string Version { get; set; }

        public string Category { get; set; }

        public string Name { get; set; }

        public string StartupPath { get; set; }

        public static InstalledModule[] LoadFromRegistry(Predicate<InstalledModule> predicate)
        {
            // Reads the current user or machine hive in whatever LoadFromRegistry(string,
            // predicate) does; only modules matching predicate are returned.
            return LoadFromRegistry("Software\\Obtato\\Modules", predicate);
        }

        private InstalledModule()
        {
        }
    }
}
