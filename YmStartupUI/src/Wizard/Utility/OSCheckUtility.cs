/*
 * Builds an OSVersionInfo from three values under the CurrentVersion registry key, and
 * OSVersionInfo then decides whether the system is a non-LTSB Windows 10. Missing values become 0
 * or null.
 */
using System;
using Microsoft.Win32;

namespace Obtato.YmActivate.Wizard.Utility
{
    /// <summary>
    /// OS version checks.
    /// </summary>
    public static class OSCheckUtility
    {
        private const string CurrentVersionKey = "HKEY_LOCAL_MACHINE\\SOFTWARE\\Microsoft\\Windows NT\\CurrentVersion";

        public static OSVersionInfo GetOSVersion()
        {
            if (Environment.OSVersion.Platform != PlatformID.Win32NT)
            {
                // On a platform other than NT, the values 0, 0 and null make IsWindows10NotLTSB
                // return false.
                return new OSVersionInfo(0, 0, null);
            }
            int build;
            // TryParse leaves build at 0 when the value is missing or not numeric.
            int.TryParse(Registry.GetValue(CurrentVersionKey, "CurrentBuildNumber", null) as string, out build);
            // This DWORD arrives as a boxed int; it is absent before Windows 10, which leaves the
            // major version at 0.
            object major = Registry.GetValue(CurrentVersionKey, "CurrentMajorVersionNumber", null);
            return new OSVersionInfo(major is int ? (int)major : 0, build,
                Registry.GetValue(CurrentVersionKey, "EditionID", null) as string);
        }
    }

    public class OSVersionInfo
    {
        public OSVersionInfo(int majorVersion, int build, string editionID)
        {
            MajorVersion = majorVersion;
            Build = build;
            EditionID = editionID;
        }

        public int MajorVersion { get; private set; }

        public int Build { get; private set; }

        public string EditionID { get; private set; }

        /// <summary>
        /// Windows 10 (builds before Windows 11's 22000) other than the long-term servicing editions.
        /// </summary>
        public bool IsWindows10NotLTSB()
        {
            // Major 10 with build 19045 and edition "Professional" gives true. The same with
            // "EnterpriseS" gives false, and build 22631 gives false. A missing edition counts as
            // non-LTSB.
            return MajorVersion == 10 && Build < 22000
                && (EditionID == null || !EditionID.StartsWith("EnterpriseS", StringComparison.OrdinalIgnoreCase));
        }
    }
}
