// Stand-in for YmCommon's module definition (outside code): read from the product's registration under
// HKLM\Software\Obtato\Modules\<id> (values Name, ExePath, ApplicationRegkey, Product, GradeID, ProductID, CenterUrl).
using Microsoft.Win32;
using Obtato.YmCommon.Def;

namespace Obtato.YmCommon.BizLogic.ModuleDef
{
    public class ModuleDefInfo
    {
        public const string ModulesKey = "Software\\Obtato\\Modules";

        public long ID { get; private set; }

        public string Name { get; private set; }

        public string ExePath { get; private set; }

        public string ApplicationRegkey { get; private set; }

        public Products Product { get; private set; }

        public int GradeID { get; private set; }

        public int ProductID { get; private set; }

        /// <summary>
        /// Base address of the information center the product downloads from.
        /// </summary>
        public string CenterUrl { get; private set; }

        /// <summary>
        /// Finds the registration whose ExePath is exePath; null when there is none.
        /// </summary>
        public static ModuleDefInfo Find(string exePath)
        {
            using (RegistryKey modules = Registry.LocalMachine.OpenSubKey(ModulesKey))
            {
                if (modules == null || string.IsNullOrEmpty(exePath))
                {
                    return null;
                }
                foreach (string name in modules.GetSubKeyNames())
                {
                    using (RegistryKey key = modules.OpenSubKey(name))
                    {
                        string path = key.GetValue("ExePath") as string;
                        long id;
                        if (string.Equals(path, exePath, System.StringComparison.OrdinalIgnoreCase) && long.TryParse(name, out id))
                        {
                            return new ModuleDefInfo
                            {
                                ID = id,
                                Name = key.GetValue("Name") as string,
                                ExePath = path,
                                ApplicationRegkey = key.GetValue("ApplicationRegkey") as string,
                                Product = (Products)(int)key.GetValue("Product", 0),
                                GradeID = (int)key.GetValue("GradeID", 0),
                                ProductID = (int)key.GetValue("ProductID", 0),
                                CenterUrl = key.GetValue("CenterUrl") as string,
                            };
                        }
                    }
                }
            }
            return null;
        }
    }
}
