using Microsoft.Win32;
using Obtato.Elvevio.Data.ServiceAgent;
using Obtato.Elvevio.Domain;
using Obtato.Elvevio.Domain.Logic;
using Obtato.Elvevio.Presentation.Utility;
using Obtato.Seikyu.BizLogic.DI;
using Unity;
using Xunit;

namespace Obtato.Elvevio.Presentation.Tests
{
    /// <summary>
    /// Registry defaults are written only on the first start, when the layouter's root key is
    /// missing. Writing them goes through RegistoryKey, whose window-state key needs
    /// PresentationFramework (absent under Mono), so here only the "already set up" branch runs.
    /// </summary>
    public class RegistryTests
    {
        [Fact]
        public void ExistingSettings_AreKept()
        {
            var container = UnitySingleton.Container;
            container.RegisterType<Slf.ILogger, ElvevioLogger>();
            container.RegisterType<IEnvironmentImpl, EnvironmentImpl>();
            container.RegisterType<IEnvironmentLoader, EnvironmentLoader>();
            container.RegisterType<IRegistoryService, RegistoryService>();
            ElvevioEnvironment.Initialize(container);

            var path = string.Format(@"Software\Obtato\{0}\{1}\WPFLayouter", ElvevioEnvironment.Product, ElvevioEnvironment.VersionForReg);
            using (var key = Registry.CurrentUser.CreateSubKey(path))
            {
                key.SetValue("Marker", "kept");
            }
            try
            {
                Assert.False(RegistryInitializeUtility.Initalize());

                using (var key = Registry.CurrentUser.OpenSubKey(path))
                {
                    Assert.Equal(new[] { "Marker" }, key.GetValueNames());
                    Assert.Empty(key.GetSubKeyNames());
                }
            }
            finally
            {
                Registry.CurrentUser.DeleteSubKeyTree(path, false);
            }
        }
    }
}
