/*
 * Checks that setting a placed control's model to null keeps the values already loaded from the
 * previous model. It uses a subclass that adds nothing to the base layout-control view model.
 */
using Obtato.Elvevio.Domain.Logic;
using Obtato.Elvevio.Domain.Model;
using Obtato.Elvevio.Presentation.ViewModels.FormEdit.Common.UIComponents;
using Obtato.Seikyu.BizLogic.DI;
using Unity;
using Unity.Lifetime;
using Xunit;

namespace Obtato.Elvevio.Presentation.FormEdit.Tests
{
    // A placed control with only the shared model handling of every layout control.
    public class PlainControlViewModel : LayoutControlViewModel
    {
    }

    public class LayoutControlTests
    {
        [Fact]
        public void ClearingTheModelKeepsWhatWasLoaded()
        {
            // Registered as one shared logger in the global container before the control is
            // created.
            UnitySingleton.Container.RegisterType<Slf.ILogger, ElvevioLogger>(new ContainerControlledLifetimeManager());
            var control = new PlainControlViewModel { Model = new TextBox { IsSupplyForm = true } };

            control.Model = null;

            Assert.Null(control.Model);
            Assert.True(control.IsSupplyForm);
        }
    }
}
