// Stand-in for YmWorkflow's update/licence-check context (outside code; the update and licence servers
// are hosts): no server answers, so no urgent update is offered and no check result is set by it.
using System;
using Microsoft.Win32;
using Obtato.YmCommon.BizLogic.Client;
using Obtato.YmCommon.BizLogic.ProductApp;
using Obtato.YmCommon.Def;

namespace Obtato.YmWorkflow.Transaction
{
    public enum FireworkMode
    {
        UrgencyUpdate,
        ExpiredProductLicenseCheck,
    }

    /// <summary>
    /// A message the licence server sent with its answer.
    /// </summary>
    public class CheckResult
    {
        public CheckResult(MessageBoxLevel level, string message)
        {
            Level = level;
            Message = message;
        }

        public MessageBoxLevel Level { get; private set; }

        public string Message { get; private set; }

        public bool HasMessage
        {
            get { return !string.IsNullOrEmpty(Message); }
        }
    }

    public class FireworkContext
    {
        private const string ActivationKey = "Software\\Obtato\\Activation";

        public FireworkContext(FireworkMode mode, ClientInfo clientInfo, ProductInfo productInfo)
        {
            Mode = mode;
            ProductInfo = productInfo;
            OnlineVersion = ReadOnlineVersion();
        }

        public FireworkMode Mode { get; private set; }

        public ProductInfo ProductInfo { get; private set; }

        public CheckResult CheckResult { get; set; }

        public bool IsUrgencyUpdate { get; private set; }

        public string UrgencyMessage { get; private set; }

        /// <summary>
        /// Version of the installed online update, null when none is recorded.
        /// </summary>
        public Version OnlineVersion { get; private set; }

        /// <summary>
        /// Records when the licence was last checked for this product.
        /// </summary>
        public void SaveCheckLicenseTimestamp()
        {
            using (RegistryKey key = Registry.CurrentUser.CreateSubKey(ActivationKey + "\\" + ProductInfo.ModuleDefInfo.ID))
            {
                key.SetValue("LastLicenseCheck", DateTime.Now.ToString("o"));
            }
        }

        private static Version ReadOnlineVersion()
        {
            Version version;
            string value = Registry.GetValue("HKEY_LOCAL_MACHINE\\Software\\Obtato\\OnlineUpdate", "Version", null) as string;
            return Version.TryParse(value, out version) ? version : null;
        }
    }

    public class SharedFireworkContext
    {
        /// <summary>
        /// Latest self-update version the update server offers; null as none is reachable.
        /// </summary>
        public Version GetSelfupdateLatestVersion()
        {
            return null;
        }
    }
}
