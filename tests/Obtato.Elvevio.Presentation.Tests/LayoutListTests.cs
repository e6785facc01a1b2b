/*
 * Loads the layout-template list after a simulated start-up. The constructor writes three form
 * rows into a temporary store and points an environment variable at it. Start writes a settings
 * file for a grade, initializes the shared container and environment, and signs in, then LoadList
 * runs the loaded command. Dispose signs out, clears the variable and deletes the store. Parallel
 * runs are disabled because tests share the container, variable and static environment.
 */
using System;
using System.IO;
using System.Linq;
using System.Text;
using Obtato.Elvevio.Data;
using Obtato.Elvevio.Data.DataManagement;
using Obtato.Elvevio.Domain;
using Obtato.Elvevio.Domain.Logic;
using Obtato.Elvevio.Domain.Model;
using Obtato.Elvevio.Presentation.Dialog;
using Obtato.Elvevio.Presentation.ViewModels.Menu.LayoutTemplate;
using Obtato.Seikyu.BizLogic.DI;
using Unity;
using Unity.Lifetime;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace Obtato.Elvevio.Presentation.Tests
{
    /// <summary>
    /// The layout list as the menu loads it: new templates, user layouts and, when the grade
    /// allows and the box is ticked, old layouts, from 008's repositories over the host SDK
    /// stand-in (user "taro", one layout of each kind).
    /// </summary>
    public class LayoutListTests : IDisposable
    {
        /// <summary>
        /// Static, so every test in the class uses the same directory, which is recreated by each
        /// constructor and deleted by each Dispose.
        /// </summary>
        private static readonly string Store = Path.Combine(Path.GetTempPath(), "YHCSK-012-" + Guid.NewGuid().ToString("N"));

        public LayoutListTests()
        {
            Directory.CreateDirectory(Path.Combine(Store, "forms"));
            // Rows are written in serial order 3, 1, 2, so a sorted result shows the list orders
            // by serial.
            File.WriteAllText(Path.Combine(Store, "forms.txt"),
                "3\tU\t12\tMy invoice\t\t\t1\n1\tT\t12\tInvoice template\t\t\t1\n2\tO\t1\tOld quote\t\t\t0\n", Encoding.UTF8);
            Environment.SetEnvironmentVariable("YHCSK_STORE", Store);
        }

        /// <summary>As App.InitializeUnity and the sign-in at start, on a host of the given grade.</summary>
        private static void Start(HanbaiGrade grade)
        {
            // The grade is written as its number, and the file is rewritten on each Start so one
            // test can switch grades.
            File.WriteAllText(Path.Combine(Store, "YHCSK.ini"),
                "ServerName=(local)\nDataName=Sample\nLoginUserName=taro\nLoginUserPwd=secret\nGrade=" + (int)grade + "\nNenHyoji=2\n");
            var container = UnitySingleton.Container;
            container.RegisterType<Slf.ILogger, ElvevioLogger>(new ContainerControlledLifetimeManager());
            container.RegisterType<IUIVisualizerService, WPFUIVisualizerService>(new ContainerControlledLifetimeManager());
            container.RegisterType<IEnvironmentImpl, EnvironmentImpl>();
            container.RegisterType<IEnvironmentLoader, EnvironmentLoader>(new ContainerControlledLifetimeManager());
            DataLayerDIInitalizer.Initialize(container);
            ElvevioEnvironment.Initialize(container);
            // Sign-in comes last, after the data layer and the environment are set up.
            container.Resolve<IHanbaiSDKManager>().Initialize("taro", "secret");
        }

        private static LayoutTemplateListViewModel LoadList()
        {
            var list = UnitySingleton.Container.Resolve<LayoutTemplateListViewModel>();
            list.LoadedCommand.Execute(null);
            return list;
        }

        [Fact]
        public void Loaded_ListsAllKindsBySerial()
        {
            Start(HanbaiGrade.Standard);
            var list = LoadList();

            // Serials come back as 1, 2, 3 with matching names, so all three kinds load and are
            // sorted by serial.
            Assert.Equal(new[] { 1, 2, 3 }, list.LayoutList.Select(x => x.Model.SerialID));
            Assert.Equal(new[] { "Invoice template", "Old quote", "My invoice" }, list.LayoutList.Select(x => x.Model.LayoutName));
        }

        [Fact]
        public void OldLayouts_OnlyWhenTickedAndTheGradeAllows()
        {
            Start(HanbaiGrade.Standard);
            var list = LoadList();
            list.IsChecked = false;
            list.RefleshListCommand.Execute(null);
            Assert.Equal(new[] { 1, 3 }, list.LayoutList.Select(x => x.Model.SerialID));

            // At this grade the box stays ticked after loading, yet the old layout with serial 2
            // is still left out.
            Start(HanbaiGrade.Connect00);
            list = LoadList();
            Assert.True(list.IsChecked);
            Assert.Equal(new[] { 1, 3 }, list.LayoutList.Select(x => x.Model.SerialID));
        }

        public void Dispose()
        {
            // Resolved from the shared container to release the sign-in made in Start.
            UnitySingleton.Container.Resolve<IHanbaiSDKManager>().Dispose();
            Environment.SetEnvironmentVariable("YHCSK_STORE", null);
            Directory.Delete(Store, true);
        }
    }
}
