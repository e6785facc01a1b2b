/*
 * These tests drive ProxyEntryPoint and DeauthStatusProvider against a per-run registry and a
 * loopback HTTP server. The static constructor redirects the registry and config folders to a
 * fresh temp folder and suspends message boxes before any test runs. RegisterProduct writes a
 * product key under the modules key, and CreateEntryPoint builds an entry point around that
 * product without running its constructor. The download tests start a center on a free port and
 * block until the callback reports a status other than Executing.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Reflection;
using System.Runtime.Serialization;
using System.Text;
using System.Threading;
using Microsoft.Win32;
using Obtato.YmActivate;
using Obtato.YmActivate.Center;
using Obtato.YmActivate.Installer;
using Obtato.YmCommon;
using Obtato.YmCommon.BizLogic;
using Obtato.YmCommon.BizLogic.ProductApp;
using Obtato.YmCommon.Properties;
using Xunit;

namespace YmStartupUI.Tests
{
    /// <summary>
    /// Products are registered in a machine registry of this test run; no message box is shown.
    /// </summary>
    public class ProxyEntryPointTests
    {
        /// <summary>
        /// Each product gets a subkey of this path under the local machine hive, named by its id.
        /// </summary>
        private const string ModulesKey = "Software\\Obtato\\Modules";
        /// <summary>
        /// Shared root of this run: product exe paths and downloaded files are placed here.
        /// </summary>
        private static readonly string Temp;

        // Runs before the first test touches the registry.
        static ProxyEntryPointTests()
        {
            Temp = Redirect();
        }

        private static string Redirect()
        {
            // The "N" GUID gives each run its own folder, so registry keys left by one run are not
            // seen by the next.
            string path = Directory.CreateDirectory(Path.Combine(Path.GetTempPath(), "YmStartupUI.Tests", Guid.NewGuid().ToString("N"))).FullName;
            // These variables must be set before the first Registry access, so the registry and
            // config stores live inside the run folder.
            Environment.SetEnvironmentVariable("MONO_REGISTRY_PATH", Path.Combine(path, "registry"));
            Environment.SetEnvironmentVariable("XDG_CONFIG_HOME", path);
            Environment.SetEnvironmentVariable("XDG_DATA_HOME", path);
            // Suspending message boxes keeps a test from blocking on a dialog.
            SuspendableMessageBox.IsSuspending = true;
            return path;
        }

        /// <summary>
        /// The exe file itself is never created; ProductID 42 is what later appears as product=42
        /// in the center request URL.
        /// </summary>
        private static string RegisterProduct(string id, string centerUrl)
        {
            string exePath = Path.Combine(Temp, "product" + id + ".exe");
            using (RegistryKey key = Registry.LocalMachine.CreateSubKey(ModulesKey + "\\" + id))
            {
                key.SetValue("Name", "product" + id);
                key.SetValue("ExePath", exePath);
                key.SetValue("ProductID", 42);
                // With a null centerUrl the value is left out entirely rather than stored empty.
                if (centerUrl != null)
                {
                    key.SetValue("CenterUrl", centerUrl);
                }
            }
            return exePath;
        }

        /// <summary>
        /// The constructor shows a WPF message box on a system date error and cannot be compiled under
        /// Mono: the entry point gets the product record its constructor would build.
        /// </summary>
        private static ProxyEntryPoint CreateEntryPoint(string productExePath)
        {
            // GetUninitializedObject skips every constructor, so all fields keep their defaults
            // except the one set below.
            var entryPoint = (ProxyEntryPoint)FormatterServices.GetUninitializedObject(typeof(ProxyEntryPoint));
            // The field is found by its name; if it were renamed, GetField would return null and
            // the SetValue call would throw.
            typeof(ProxyEntryPoint).GetField("productInfo", BindingFlags.NonPublic | BindingFlags.Instance)
                .SetValue(entryPoint, new ProductInfo(productExePath));
            return entryPoint;
        }

        [Fact]
        public void LicenseAuthOfAProductWithoutLicenceEndsNotActivated()
        {
            ProxyEntryPoint entryPoint = CreateEntryPoint(RegisterProduct("10", null));

            // With empty arguments, product 10 has no CenterUrl and no licence, and the call
            // returns 2 with the refusal message.
            Assert.Equal(2, entryPoint.DoLicenseAuth(string.Empty));
            Assert.Equal(Resources.M_ActivationRefused, DialogService.LastMessage);

            // Deauthorisation needs a licence to give back.
            Assert.Equal(2, entryPoint.DoLicenseAuth("/x /deauth"));
            Assert.Equal(Resources.M017, DialogService.LastMessage);
        }

        [Fact]
        public void NoRegisteredProductIsDeauthable()
        {
            string product = RegisterProduct("11", null);
            RegisterProduct("12", null);

            // Neither registered product holds a licence, so the list is empty and both the
            // product path and a null path report false.
            Assert.Equal(string.Empty, DeauthStatusProvider.GetDeauthableProductList());
            Assert.False(DeauthStatusProvider.GetDeauthableStateByProduct(product));
            Assert.False(DeauthStatusProvider.GetDeauthableStateByProduct(null));
        }

        private static int FreePort()
        {
            // Port 0 lets the system pick a free port, which is released again so HttpListener can
            // bind it.
            var listener = new TcpListener(IPAddress.Loopback, 0);
            listener.Start();
            int port = ((IPEndPoint)listener.LocalEndpoint).Port;
            listener.Stop();
            return port;
        }

        /// <summary>
        /// Information center on this machine: answers /faq and /news, and /customer when customerNumber is set.
        /// </summary>
        private static HttpListener StartCenter(int port, string customerNumber)
        {
            var listener = new HttpListener();
            // HttpListener requires the prefix to end with a slash.
            listener.Prefixes.Add(string.Format("http://127.0.0.1:{0}/", port));
            listener.Start();
            new Thread(() =>
            {
                while (listener.IsListening)
                {
                    HttpListenerContext context;
                    // GetContext throws once the listener is stopped or disposed, which ends the
                    // background thread.
                    try { context = listener.GetContext(); } catch (Exception) { return; }
                    string path = context.Request.Url.AbsolutePath;
                    // Routing example: "/faq" gives "/faq list", while "/customer" gives
                    // customerNumber. A null number, or any other path, gives a 404 with an empty
                    // body.
                    string body = path == "/customer" ? customerNumber : path == "/faq" || path == "/news" ? path + " list" : null;
                    context.Response.StatusCode = body == null ? 404 : 200;
                    byte[] bytes = Encoding.UTF8.GetBytes(body ?? string.Empty);
                    context.Response.OutputStream.Write(bytes, 0, bytes.Length);
                    context.Response.Close();
                }
            }) { IsBackground = true }.Start();
            return listener;
        }

        private static List<CenterDownloadStatus> Download(ProxyEntryPoint entryPoint, string faq, string news)
        {
            var statuses = new List<CenterDownloadStatus>();
            var done = new ManualResetEvent(false);
            // 999 is the value the refusal test expects back as the customer number when the
            // center gives none.
            Assert.True(entryPoint.StartCenterDownloadWithCallback(null, null, faq, news, true, 999, status =>
            {
                statuses.Add((CenterDownloadStatus)status);
                // Executing is the intermediate report, so any other status ends the wait.
                if (status != (int)CenterDownloadStatus.Executing)
                {
                    done.Set();
                }
            }));
            // The wait is capped at 30 seconds, so a callback that never arrives fails the test
            // instead of hanging it.
            Assert.True(done.WaitOne(30000));
            Assert.False(entryPoint.IsCenterDownloadExecuting());
            return statuses;
        }

        [Fact]
        public void CenterDownloadReportsItsStatusToTheCallback()
        {
            int port = FreePort();
            using (HttpListener center = StartCenter(port, "12345\n"))
            {
                ProxyEntryPoint entryPoint = CreateEntryPoint(RegisterProduct("20", "http://127.0.0.1:" + port + "/"));
                string faq = Path.Combine(Temp, "faq.txt");

                // An empty news path means only the FAQ is fetched, so no news file appears.
                Assert.Equal(new[] { CenterDownloadStatus.Executing, CenterDownloadStatus.Completed }, Download(entryPoint, faq, string.Empty).ToArray());
                Assert.Equal(CenterDownloadStatus.Completed, entryPoint.GetLastStatusOnCenterDownload());
                Assert.Equal("/faq list", File.ReadAllText(faq));
                Assert.False(File.Exists(Path.Combine(Temp, "news.txt")));
                // The trailing newline sent by the center is not part of the stored number.
                Assert.Equal("12345", entryPoint.LastCustomerNumber);
                Assert.Null(entryPoint.GetLastErrorUrl());
            }
        }

        [Fact]
        public void CenterRefusalAndFailure()
        {
            int port = FreePort();
            using (HttpListener center = StartCenter(port, null))
            {
                // A refused customer number gives the alternative one; the download goes on.
                ProxyEntryPoint entryPoint = CreateEntryPoint(RegisterProduct("21", "http://127.0.0.1:" + port));
                // The CenterUrl has no trailing slash here; index 1 is the final status, after
                // Executing.
                Assert.Equal(CenterDownloadStatus.Completed, Download(entryPoint, string.Empty, Path.Combine(Temp, "news21.txt"))[1]);
                Assert.Equal("999", entryPoint.LastCustomerNumber);
            }

            // No center answering: the download fails at its first address.
            ProxyEntryPoint failed = CreateEntryPoint(RegisterProduct("22", "http://127.0.0.1:" + port));
            // The using block has disposed the listener, so nothing answers on the port and the
            // first request fails.
            Assert.Equal(CenterDownloadStatus.Failed, Download(failed, string.Empty, string.Empty)[1]);
            // The first request asks for /customer with the product id 42 from the registry.
            Assert.StartsWith("http://127.0.0.1:" + port + "/customer?product=42", failed.GetLastErrorUrl());
        }
    }
}
