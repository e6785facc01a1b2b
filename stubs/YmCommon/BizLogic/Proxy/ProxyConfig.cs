// Stand-in for YmCommon's ProxyConfig (outside code): the web proxy the manager's network settings name
// (HKCU\Software\Obtato\NetworkSetting, value ProxyAddress), else the system's when asked for, else none.
using System.Net;
using Microsoft.Win32;

namespace Obtato.YmCommon.BizLogic.Proxy
{
    public static class ProxyConfig
    {
        private static IWebProxy cached;

        /// <summary>
        /// isNoCache reads the settings again instead of returning the proxy found before.
        /// </summary>
        public static IWebProxy GetProxy(bool useSystemSetting, bool isNoCache)
        {
            if (cached != null && !isNoCache)
            {
                return cached;
            }
            string address = Registry.GetValue("HKEY_CURRENT_USER\\Software\\Obtato\\NetworkSetting", "ProxyAddress", null) as string;
            if (!string.IsNullOrEmpty(address))
            {
                cached = new WebProxy(address, true);
            }
            else
            {
                cached = useSystemSetting ? WebRequest.GetSystemWebProxy() : null;
            }
            return cached;
        }
    }
}
