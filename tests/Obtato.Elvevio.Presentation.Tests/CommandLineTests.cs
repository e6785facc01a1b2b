/*
 * Feeds fixed argument arrays through a fake environment and checks what the resolved command-line
 * manager makes of them. Each parse registers a new environment instance in the shared container
 * before resolving the manager.
 */
using Obtato.Seikyu.BizLogic.DI;
using Unity;
using Xunit;

namespace Obtato.Elvevio.Presentation.Tests
{
    /// <summary>
    /// The start-up command line: only "/lu user /lp password" starts the layouter.
    /// </summary>
    public class CommandLineTests
    {
        private class FakeEnvironment : IEnvironmentManager
        {
            private readonly string[] _args;
            public FakeEnvironment(params string[] args) { _args = args; }
            public string[] GetCommandLineArgs() { return _args; }
        }

        private static CommandLineManager Parse(params string[] args)
        {
            UnitySingleton.Container.RegisterInstance<IEnvironmentManager>(new FakeEnvironment(args));
            return UnitySingleton.Container.Resolve<CommandLineManager>();
        }

        [Fact]
        public void LoginArguments_StartTheLayouter()
        {
            // The first element is the program name, which CommandLine leaves out; a password
            // containing a space stays one argument.
            var cmd = Parse("Layouter.exe", "/lu", "user1", "/lp", "pass 1");

            Assert.True(cmd.IsBootLayouter);
            Assert.Equal("user1", cmd.HanbaiLoginName);
            Assert.Equal("pass 1", cmd.HanbaiLoginPassword);
            Assert.Equal("/lu user1 /lp pass 1", cmd.CommandLine);
            Assert.Null(cmd.FormID);
            Assert.Null(cmd.YHLFileName);
        }

        [Theory]
        [InlineData(new object[] { new[] { "Layouter.exe" } })]
        [InlineData(new object[] { new[] { "Layouter.exe", "/lp", "p", "/lu", "u" } })]
        [InlineData(new object[] { new[] { "Layouter.exe", "/lu", "u", "/lp" } })]
        [InlineData(new object[] { new[] { "Layouter.exe", "/lu", "u", "/lp", "p", "extra" } })]
        public void AnyOtherCommandLine_DoesNotStart(string[] args)
        {
            var cmd = Parse(args);

            Assert.False(cmd.IsBootLayouter);
            Assert.Null(cmd.HanbaiLoginName);
            Assert.Null(cmd.HanbaiLoginPassword);
        }
    }
}
