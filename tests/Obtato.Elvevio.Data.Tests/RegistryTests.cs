/*
 * Checks that the registry service's root-key probe follows the layouter key under the current
 * user. The key is deleted and the probe must report false. The key is then created and the probe
 * must report true, and a finally block removes the key again.
 */
using Microsoft.Win32;
using Obtato.Elvevio.Data.ServiceAgent;
using Obtato.Elvevio.Domain;
using Unity;
using Xunit;

namespace Obtato.Elvevio.Data.Tests
{
    /// <summary>
    /// RegistoryKey's static keys need PresentationFramework (WindowState), which Mono lacks, so
    /// only the start-up root key check runs here.
    /// </summary>
    public class RegistryTests
    {
        [Fact]
        public void IsRootKeyFound_FollowsTheLayouterRootKey()
        {
            using (var host = new Host())
            {
                var path = string.Format(@"Software\Obtato\{0}\{1}\WPFLayouter", ElvevioEnvironment.Product, ElvevioEnvironment.VersionForReg);
                // Passing false lets the delete pass quietly when the key is not there yet.
                Registry.CurrentUser.DeleteSubKeyTree(path, false);
                var service = host.Container.Resolve<IRegistoryService>();
                Assert.False(service.IsRootKeyFound());

                Registry.CurrentUser.CreateSubKey(path).Close();
                try
                {
                    Assert.True(service.IsRootKeyFound());
                }
                finally
                {
                    Registry.CurrentUser.DeleteSubKeyTree(path, false);
                }
            }
        }
    }
}
