// Stand-in for YmCommon's NetworkSettingRegistry (outside code): the network settings of a product under
// HKCU\Software\Obtato\NetworkSetting\<module id>, with defaults for values not set.
using Microsoft.Win32;

namespace Obtato.YmCommon.BizLogic.NetworkSettingDialog
{
    public class NetworkSettingRegistry
    {
        private const string SettingKey = "Software\\Obtato\\NetworkSetting";

        private const int DefaultTimeOutSec = 30;

        public bool IsCenterAutoReload { get; private set; }

        public bool IsUpdateAutoMode { get; private set; }

        public bool IsOnlineModuleExec { get; private set; }

        public bool IsShiwakeAdvisorMode { get; private set; }

        public int TimeOutSec { get; private set; }

        public bool IsShowObtatoInfo { get; private set; }

        public bool IsShowAllInfo { get; private set; }

        public bool IsShowFAQ { get; private set; }

        public bool IsQuickNavigatorClassicalMode { get; private set; }

        /// <summary>
        /// Time-out shared by all products.
        /// </summary>
        public static int GetTimeoutSec()
        {
            using (RegistryKey key = Registry.CurrentUser.OpenSubKey(SettingKey))
            {
                return key == null ? DefaultTimeOutSec : (int)key.GetValue("TimeOutSec", DefaultTimeOutSec);
            }
        }

        public void Load(long moduleID)
        {
            using (RegistryKey key = Registry.CurrentUser.OpenSubKey(SettingKey + "\\" + moduleID))
            {
                IsCenterAutoReload = ReadFlag(key, "CenterAutoReload", true);
                IsUpdateAutoMode = ReadFlag(key, "UpdateAutoMode", true);
                IsOnlineModuleExec = ReadFlag(key, "OnlineModuleExec", true);
                IsShiwakeAdvisorMode = ReadFlag(key, "ShiwakeAdvisorMode", false);
                IsShowObtatoInfo = ReadFlag(key, "ShowObtatoInfo", true);
                IsShowAllInfo = ReadFlag(key, "ShowAllInfo", true);
                IsShowFAQ = ReadFlag(key, "ShowFAQ", true);
                IsQuickNavigatorClassicalMode = ReadFlag(key, "QuickNavigatorClassicalMode", false);
                TimeOutSec = key == null ? GetTimeoutSec() : (int)key.GetValue("TimeOutSec", GetTimeoutSec());
            }
        }

        private static bool ReadFlag(RegistryKey key, string name, bool defaultValue)
        {
            return key == null ? defaultValue : (int)key.GetValue(name, defaultValue ? 1 : 0) != 0;
        }
    }
}
