/*
 * Supplies the web API URLs. Each property looks up its name in WebAPISettingResources and uses
 * that as the default for a same-named value under the HKLM subkey
 * Resources.SeviceURL_RegistrySubkey. A registry value therefore overrides the built-in URL. The
 * two introduction-page URLs come from the resources only.
 */
using Obtato.Invoice.Proxy.Properties;

namespace Obtato.Invoice.Proxy.Util
{
    class URLManager
    {
        static string GetUrl(string valueName)
        {
            // Null when the resources have no entry of this name; a missing registry value then
            // also yields null.
            var productURL = WebAPISettingResources.ResourceManager.GetString(valueName);
            return GetUrlFromHKLM(Resources.SeviceURL_RegistrySubkey, valueName, productURL);
        }
        static string GetUrlFromHKLM(string key, string valueName, string productURL)
        {
            // Any registry error, including a value that is not a string, also returns productURL
            // through RegistryManager's catch.
            return RegistryManager.GetFromHKLM<string>(key, valueName, productURL);
        }

        #region API URL定義

        public static string UinfoAccessRightURL
        {
            // Nothing is cached: every read goes to the resources and the registry again, so a
            // registry change takes effect on the next read.
            get { return GetUrl("UinfoAccessRightURL"); }
        }

        public static string CheckLinkingURL
        {
            get { return GetUrl("CheckLinkingURL"); }
        }

        public static string LinkingURL
        {
            get { return GetUrl("LinkingURL"); }
        }

        public static string RelinkingURL
        {
            get { return GetUrl("RelinkingURL"); }
        }

        public static string DeliveryURL
        {
            get { return GetUrl("DeliveryURL"); }
        }

        public static string CopyURL
        {
            get { return GetUrl("CopyURL"); }
        }

        public static string PeppolInvoiceURL
        {
            get { return GetUrl("PeppolInvoiceURL"); }
        }

        public static string DeliveryVoucherWithoutTaxURL
        {
            get { return GetUrl("DeliveryVoucherWithoutTaxURL"); }
        }

        public static string CopyVoucherWithoutTaxURL
        {
            get { return GetUrl("CopyVoucherWithoutTaxURL"); }
        }

        public static string VouchersMNGURL
        {
            get { return GetUrl("VouchersMNGURL"); }
        }

        public static string PeppolSentDataListURL
        {
            get { return GetUrl("PeppolSentDataListURL"); }
        }

        public static string PeppolIDREGURL
        {
            get { return GetUrl("PeppolIDREGURL"); }
        }

        public static string IDRegistrationStatusURL
        {
            get { return GetUrl("IDRegistrationStatusURL"); }
        }

        public static string IDExistenceWithDocumentTypesURL
        {
            get { return GetUrl("IDExistenceWithDocumentTypesURL"); }
        }

        /// <summary>
        /// 証憑保存管理URL
        /// </summary>
        public static string VouchersMNGIntroductPageURL
        {
            // Not routed through GetUrl, so no registry value can override it.
            get { return        WebAPISettingResources.VouchersMNGIntroductPageURL; }
        }

        public static string PeppolIntroductPageURL
        {
            // Also read from the resources only, with no registry override.
            get { return WebAPISettingResources.PeppolIntroductPageURL; }
        }

        #endregion
    }
}
