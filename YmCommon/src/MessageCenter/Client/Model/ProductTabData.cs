using System.Collections.Generic;
using System.Linq;
using Obtato.MessageCenter.Client.Model.Launcher;

namespace Obtato.MessageCenter.Client.Model
{
    /// <summary>
    /// The products shown as tabs and the licence each of them runs under.
    /// </summary>
    internal class ProductTabData
    {
        public ProductTabData(IEnumerable<LauncherInfo> items, IEnumerable<ProductLicense> productLicenseInfo)
        {
            Items = (items ?? Enumerable.Empty<LauncherInfo>()).ToArray();
            ProductLicenseInfo = (productLicenseInfo ?? Enumerable.Empty<ProductLicense>()).ToArray();
        }

        public IEnumerable<LauncherInfo> Items { get; private set; }

        public IEnumerable<ProductLicense> ProductLicenseInfo { get; private set; }
    }

    /// <summary>
    /// A product code and the code of the product whose licence it uses.
    /// </summary>
    internal class ProductLicense
    {
        public ProductLicense(int code, int licensedCode)
        {
            Code = code;
            LicensedCode = licensedCode;
        }

        public int Code { get; private set; }

        public int LicensedCode { get; private set; }
    }

    /// <summary>
    /// Modules shared by the products (shown beside the product tabs).
    /// </summary>
    internal class CommonModuleData
    {
    }

    /// <summary>
    /// Notices of the user's My Page.
    /// </summary>
    internal class MyPageMessageModel
    {
    }
}
