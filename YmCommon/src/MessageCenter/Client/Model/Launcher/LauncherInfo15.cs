/*
 * Builds launch information for installed desktop products. LoadFromRegistry walks every product
 * GUID in GuidTable and asks GetInstallLocation for its install folder. It wraps each one that is
 * found together with its ProductInfoItem. The folder becomes ProductPath; this class's
 * constructor leaves ManualPath unset.
 */
using System;
using System.Collections.Generic;
using Microsoft.Win32;

namespace Obtato.MessageCenter.Client.Model.Launcher
{
    /// <summary>
    /// Launch information of a desktop product of edition 15 or later, found through its installer
    /// entry (GuidTable) under the machine's Uninstall key.
    /// </summary>
    internal class LauncherInfo15 : LauncherInfo
    {
        /// <summary>
        /// Both keys are tried in this order, and the first one that holds the GUID's subkey wins.
        /// </summary>
        private static readonly string[] UninstallKeys =
        {
            @"SOFTWARE\Microsoft\Windows\CurrentVersion\Uninstall",
            @"SOFTWARE\WOW6432Node\Microsoft\Windows\CurrentVersion\Uninstall",
        };

        private LauncherInfo15(ProductInfoItem productInfoItem, string installLocation)
            : base(productInfoItem)
        {
            ProductPath = installLocation;
        }

        public override string ProductPath { get; protected set; }

        public override string ManualPath { get; protected set; }

        /// <summary>
        /// True for editions 16 and later.
        /// </summary>
        public bool IsAfter16Product
        {
            // Online comes after every numbered edition in the enum, so without the second test it
            // would count as 16 or later.
            get { return Generation >= ObtatoGeneration.Obtato16 && Generation != ObtatoGeneration.Online; }
        }

        /// <summary>
        /// Installed products of the table, or null when none is installed.
        /// </summary>
        public static IEnumerable<LauncherInfo15> LoadFromRegistry()
        {
            List<LauncherInfo15> list = new List<LauncherInfo15>();
            foreach (KeyValuePair<Guid, ProductInfoItem> entry in GuidTable.Instance.Table)
            {
                string location = GetInstallLocation(entry.Key);
                if (location != null)
                {
                    list.Add(new LauncherInfo15(entry.Value, location));
                }
            }
            // Returns null rather than an empty list when nothing is installed, so callers must
            // check for null.
            return list.Count > 0 ? list : null;
        }

        private static string GetInstallLocation(Guid guid)
        {
            // Format "B" puts the GUID in braces with hyphens; it is upper-cased before it is used
            // as the subkey name.
            string name = guid.ToString("B").ToUpperInvariant();
            foreach (string uninstall in UninstallKeys)
            {
                using (RegistryKey key = Registry.LocalMachine.OpenSubKey(uninstall + @"\" + name))
                {
                    if (key != null)
                    {
                        // A subkey without a string InstallLocation yields an empty string, not
                        // null, so the product still counts as installed, with an empty
                        // ProductPath.
                        return key.GetValue("InstallLocation") as string ?? string.Empty;
                    }
                }
            }
            // Null means neither Uninstall key has the GUID's subkey, which is taken as not
            // installed.
            return null;
        }
    }
}
