// Stand-in for YmCommon's InstalledModule (outside code): the modules registered under
// HKLM\Software\Obtato\Modules\<id>.
using System;
using System.Collections.Generic;
using Microsoft.Win32;
using Obtato.YmCommon.BizLogic.ModuleDef;

namespace Obtato.YmCommon.BizLogic.OnlineUpdate
{
    public class InstalledModule
    {
        public string Name { get; private set; }

        public string ExePath { get; private set; }

        public static InstalledModule[] LoadFromRegistry(Predicate<InstalledModule> predicate)
        {
            List<InstalledModule> modules = new List<InstalledModule>();
            using (RegistryKey key = Registry.LocalMachine.OpenSubKey(ModuleDefInfo.ModulesKey))
            {
                if (key != null)
                {
                    foreach (string name in key.GetSubKeyNames())
                    {
                        using (RegistryKey moduleKey = key.OpenSubKey(name))
                        {
                            InstalledModule module = new InstalledModule
                            {
                                Name = moduleKey.GetValue("Name") as string,
                                ExePath = moduleKey.GetValue("ExePath") as string,
                            };
                            if (predicate(module))
                            {
                                modules.Add(module);
                            }
                        }
                    }
                }
            }
            return modules.ToArray();
        }
    }
}
