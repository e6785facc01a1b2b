/*
 * Tests how StartupState turns command-line arguments into a startup reason and an optional
 * product code.
 */
using Obtato.MessageCenter.Client;
using Xunit;

namespace YmCommon.Tests
{
    public class StartupStateTests
    {
        [Fact]
        public void ProductArgumentGivesTheProductCodeOfTheTable()
        {
            // The number in the argument is mapped through a table, so 1205 gives product code
            // 1206.
            var state = new StartupState(new[] { "--product-1205" });
            Assert.Equal(StartupReason.Product, state.Reason);
            Assert.Equal(1206, state.ProductCode);
            Assert.True(state.HasProductCode());

            // The prefix matches regardless of case, and 2172 maps to 2175.
            Assert.Equal(2175, new StartupState(new[] { "--Product-2172" }).ProductCode);
            // A number missing from the table, or text that is not a number, still gives reason
            // Product but no product code.
            var unknown = new StartupState(new[] { "--product-9990" });
            Assert.Equal(StartupReason.Product, unknown.Reason);
            Assert.False(unknown.HasProductCode());
            Assert.False(new StartupState(new[] { "--product-abc" }).HasProductCode());
        }

        [Fact]
        public void DataOpenComesFirstThenOtherReasonsInTheirOrder()
        {
            // --dataopen outranks --product, and with --dataopen present, --olrenkei outranks
            // --local.
            Assert.Equal(StartupReason.DataOpen, new StartupState(new[] { "--product-1336", "--dataopen" }).Reason);
            Assert.Equal(StartupReason.DataOpen_OLRenkei, new StartupState(new[] { "--dataopen", "--local", "--olrenkei" }).Reason);
            Assert.Equal(StartupReason.DataOpen_Local, new StartupState(new[] { "--local", "--DATAOPEN" }).Reason);
            // Without --dataopen, --logon outranks --silent, and --silent alone means Hidden;
            // --local alone or a null array gives None.
            Assert.Equal(StartupReason.Logon, new StartupState(new[] { "--silent", "--logon" }).Reason);
            Assert.Equal(StartupReason.Hidden, new StartupState(new[] { "--silent" }).Reason);
            Assert.Equal(StartupReason.None, new StartupState(new[] { "--local" }).Reason);
            Assert.Equal(StartupReason.None, new StartupState(null).Reason);
        }
    }
}
