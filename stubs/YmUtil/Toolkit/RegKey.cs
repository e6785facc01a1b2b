// Stand-in for YmUtil's RegKey (outside code): reads a string value given as "<hive>\<key>\<value name>".
using Microsoft.Win32;

namespace Obtato.YmUtil.Toolkit
{
    public static class RegKey
    {
        /// <summary>
        /// Returns null when the key or value is missing.
        /// </summary>
        public static string ReadString(string path)
        {
            path = path.Replace('/', '\\');
            int last = path.LastIndexOf('\\');
            if (last < 0)
            {
                return null;
            }
            return Registry.GetValue(path.Substring(0, last), path.Substring(last + 1), null) as string;
        }
    }
}
