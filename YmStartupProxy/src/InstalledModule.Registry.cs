/*
 * Builds InstalledModule entries from registry subkeys of the local machine hive, filling each one
 * from its Version, Category, Name and StartupPath values.
 */
using System;
using System.Collections.Generic;
using Microsoft.Win32;

namespace Obtato.YmActivateProxy
{
    internal partial class InstalledModule
    {
        /// <summary>
        /// Reads one module per subkey of key in the local machine hive (subkey name = module id)
        /// and returns those that match predicate; a missing key gives an empty array.
        /// </summary>
        public static InstalledModule[] LoadFromRegistry(string key, Predicate<InstalledModule> predicate)
        {
            List<InstalledModule> modules = new List<InstalledModule>();
            // Each key is opened inside a using block, so it is closed even when reading throws.
            using (RegistryKey modulesKey = Registry.LocalMachine.OpenSubKey(key))
            {
                if (modulesKey == null)
                {
                    return modules.ToArray();
                }
                foreach (string name in modulesKey.GetSubKeyNames())
                {
                    using (RegistryKey moduleKey = modulesKey.OpenSubKey(name))
                    {
                        long id;
                        InstalledModule module = new InstalledModule();
                        // A non-numeric subkey name gives ModuleID 0; "1203" gives 1203 but "abc"
                        // gives 0, so several modules can share the id 0.
                        module.ModuleID = long.TryParse(name, out id) ? id : 0;
                        // Missing values, or values that are not strings, become null through the
                        // "as" cast.
                        module.Version = moduleKey.GetValue("Version") as string;
                        module.Category = moduleKey.GetValue("Category") as string;
                        module.Name = moduleKey.GetValue("Name") as string;
                        module.StartupPath = moduleKey.GetValue("StartupPath") as string;
                        // A null predicate keeps every module.
                        if (predicate == null || predicate(module))
                        {
                            modules.Add(module);
                        }
                    }
                }
            }
            return modules.ToArray();
        }
    }
}
