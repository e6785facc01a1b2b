/*
 * Reads one value from HKEY_LOCAL_MACHINE, returning defaultValue when the key or value is missing
 * or anything throws.
 */
using Microsoft.Win32;

namespace Obtato.Invoice.Proxy.Util
{
    class RegistryManager
    {
        public static T GetFromHKLM<T>(string key, string valueName, T defaultValue)
        {
            try
            {
                using (RegistryKey registryKey = Registry.LocalMachine.OpenSubKey(key))
                {
                    if (registryKey == null)
                    {
                        return defaultValue;
                    }

                    object value = registryKey.GetValue(valueName);

                    // A type mismatch, e.g. a DWORD value read as string, throws
                    // InvalidCastException and lands in the catch.
                    return value == null ? defaultValue : (T)value;
                }
            }
            catch
            {
                return defaultValue;
            }
        }
    }
}
