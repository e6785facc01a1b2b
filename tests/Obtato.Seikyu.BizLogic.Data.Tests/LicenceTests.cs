/*
 * Starts the data layer with no activation manager available and checks that each of the three
 * licence calls on the resolved online service fails with InvalidLicenseAuthException.
 */
using Obtato.Seikyu.BizLogic.Data.ServiceAgent;
using Unity;
using Xunit;

namespace Obtato.Seikyu.BizLogic.Data.Tests
{
    public class LicenceTests
    {
        [Fact]
        public void WithoutTheActivationManagerNothingIsLicensed()
        {
            DataFile.StartLayer();
            var online = DataFile.Container.Resolve<IOnlineService>();
            Assert.Throws<InvalidLicenseAuthException>(() => online.InitializeStartupProxy("product.exe"));
            Assert.Throws<InvalidLicenseAuthException>(() => online.StartAuthProcess(""));
            Assert.Throws<InvalidLicenseAuthException>(() => online.IsLicenceAuth());
        }
    }
}
