/*
 * Checks that an IHanbaiSDKManager resolved from a Host container opens the host's data. A correct
 * login should give the expected grade and era. A wrong password should throw SdkException and
 * still allow a later correct login on the same instance. Each test makes its own Host inside a
 * using block.
 */
using Obtato.Elvevio.Data.DataManagement;
using Obtato.Elvevio.Domain.Model;
using Unity;
using Xunit;

namespace Obtato.Elvevio.Data.Tests
{
    public class SessionTests
    {
        [Fact]
        public void Initialize_OpensTheHostData_AndReadsGradeAndEra()
        {
            using (var host = new Host())
            {
                var sdk = host.Container.Resolve<IHanbaiSDKManager>();
                sdk.Initialize(Host.User, Host.Password);

                Assert.Equal(HanbaiGrade.Professional, sdk.SDKGetGrade());
                Assert.Equal(2, sdk.SDKGetEra());
                // The manager is disposed here, before the using block disposes the host.
                sdk.Dispose();
            }
        }

        [Fact]
        public void Initialize_WithWrongPassword_ThrowsSdkException()
        {
            using (var host = new Host())
            {
                var sdk = host.Container.Resolve<IHanbaiSDKManager>();
                // Initialize reports a bad password by throwing, not by returning a result, so the
                // same manager instance can be reused below.
                Assert.Throws<SdkException>(() => sdk.Initialize(Host.User, "wrong"));

                // A later call with the right password opens the data.
                sdk.Initialize(Host.User, Host.Password);
                Assert.Equal(HanbaiGrade.Professional, sdk.SDKGetGrade());
            }
        }
    }
}
