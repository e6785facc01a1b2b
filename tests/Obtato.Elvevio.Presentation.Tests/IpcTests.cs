/*
 * Tests the second-instance signal over .NET Remoting. A signal object is published on a new IPC
 * channel and called through a proxy, and it must hand all four arguments to its Signal
 * subscriber. A signal with no subscriber must not throw, and the singleton manager must refuse a
 * second start in either role.
 */
using System;
using System.Runtime.Remoting;
using System.Runtime.Remoting.Channels;
using System.Runtime.Remoting.Channels.Ipc;
using Xunit;

namespace Obtato.Elvevio.Presentation.Tests
{
    /// <summary>
    /// The second-instance signal. IpcManager registers its channel with ensureSecurity, which
    /// Mono refuses; the signal object itself is carried over an IPC channel without it.
    /// </summary>
    public class IpcTests
    {
        [Fact]
        public void SignalObject_CarriesTheFormArgumentsAcrossIpc()
        {
            // A random port name keeps this channel from clashing with any other channel of the
            // same name.
            string port = "ElvevioTest_" + Guid.NewGuid().ToString("N");
            var channel = new IpcChannel(port);
            // false registers the channel without the security setting the manager uses.
            ChannelServices.RegisterChannel(channel, false);
            try
            {
                var remotingInfo = new RemotingInfo();
                object[] received = null;
                remotingInfo.Signal += (id, date, no, file) => received = new object[] { id, date, no, file };
                // Publishes the object under the name message, which the proxy URL below ends
                // with.
                RemotingServices.Marshal(remotingInfo, "message", typeof(RemotingInfo));

                var proxy = (RemotingInfo)Activator.GetObject(typeof(RemotingInfo), "ipc://" + port + "/message");
                var formId = Guid.NewGuid();
                proxy.SignalFormFileName(formId, new DateTime(2026, 4, 1), 12, "data.yhl");

                Assert.Equal(new object[] { formId, new DateTime(2026, 4, 1), 12, "data.yhl" }, received);

                // Unpublishes the object before the channel is removed in finally.
                RemotingServices.Disconnect(remotingInfo);
            }
            finally
            {
                ChannelServices.UnregisterChannel(channel);
            }
        }

        [Fact]
        public void SignalWithoutSubscriber_DoesNothing()
        {
            new RemotingInfo().SignalFormFileName(null, null, null, null);
        }

        [Fact]
        public void IpcManager_StartsOnceAsServerOrClient()
        {
            // Mono refuses the secured channel; the manager is then already marked as server.
            if (Type.GetType("Mono.Runtime") != null)
            {
                // Under Mono the start throws yet leaves the manager marked as running, so the
                // asserts below hold on both runtimes.
                Assert.Throws<RemotingException>(() => IpcManager.Instance.StartServer());
            }
            else
            {
                IpcManager.Instance.StartServer();
            }

            Assert.True(IpcManager.Instance.IsServerRunning);
            Assert.Throws<PresentationException>(() => IpcManager.Instance.StartServer());
            Assert.Throws<PresentationException>(() => IpcManager.Instance.StartClient());
            Assert.False(IpcManager.Instance.IsClientRunning);
        }
    }
}
