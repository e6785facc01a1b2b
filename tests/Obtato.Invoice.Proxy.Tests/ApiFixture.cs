/*
 * Sets up what the proxy under test reads at run time. Registry values point each service name at
 * the local InvoiceWebApiServer, a named memory-mapped block holds the login token, and a logger
 * collects lines. The constructor writes the registry values and sets the product path before any
 * test runs. Tests then call WriteToken or RemoveToken to change the login state between calls.
 * Dispose removes the block, stops the server and deletes the registry subkey. This state is
 * shared by the whole process and machine, so test parallelization is off for the assembly.
 */
using System;
using System.IO;
using System.IO.MemoryMappedFiles;
using System.Collections.Generic;
using System.Runtime.InteropServices;
using Microsoft.Win32;
using Obtato.CommonApp.CCProxy;
using Obtato.Invoice.Proxy.DataDef.Classes;
using Obtato.Invoice.Proxy.Impl;
using Obtato.Invoice.Proxy.Interface;
using Obtato.Invoice.Proxy.Properties;
using Obtato.Invoice.Proxy.Util;
using Obtato.Invoice.WebApi.StandIn;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace Obtato.Invoice.Proxy.Tests
{
    public sealed class ListLogger : ILogger
    {
        public readonly List<string> Lines = new List<string>();
        public void WriteInfo(string message) { Lines.Add("I " + message); }
        public void WriteError(string message) { Lines.Add("E " + message); }
    }

    /// <summary>
    /// The host's side: the stand-in server, the URL settings pointed at it, the login token block
    /// and the logger. The host executable's folder is this test's folder (CCProxy lies beside it).
    /// </summary>
    public sealed class ApiFixture : IDisposable
    {
        /// <summary>
        /// Maps each registry value name to a server path. The constructor prefixes each path with
        /// Server.BaseUrl, so a DeliveryURL upload arrives at /upload/delivery, the path the tests
        /// later find in Server.Uploads.
        /// </summary>
        private static readonly Dictionary<string, string> Paths = new Dictionary<string, string>
        {
            { "UinfoAccessRightURL", "/uinfo/access-right" }, { "CheckLinkingURL", "/link/check" },
            { "LinkingURL", "/link" }, { "RelinkingURL", "/link/relink" },
            { "DeliveryURL", "/upload/delivery" }, { "CopyURL", "/upload/copy" },
            { "DeliveryVoucherWithoutTaxURL", "/upload/delivery-without-tax" },
            { "CopyVoucherWithoutTaxURL", "/upload/copy-without-tax" }, { "PeppolInvoiceURL", "/peppol/invoice" },
            { "IDRegistrationStatusURL", "/peppol/participant/status" },
            { "IDExistenceWithDocumentTypesURL", "/peppol/participant/exists" },
            { "VouchersMNGURL", "/vouchers" }, { "PeppolSentDataListURL", "/peppol/sent" },
            { "PeppolIDREGURL", "/peppol/registration" },
        };

        public readonly InvoiceWebApiServer Server = new InvoiceWebApiServer();
        public readonly ListLogger Log = new ListLogger();
        public readonly InvoiceProxy Proxy = new InvoiceProxy();
        private MemoryMappedFile block;

        public ApiFixture()
        {
            using (var key = Registry.LocalMachine.CreateSubKey(Resources.SeviceURL_RegistrySubkey))
            {
                foreach (var p in Paths) key.SetValue(p.Key, Server.BaseUrl + p.Value);
            }

            // GetSetMethod(true) returns the non-public setter, so the static property can be set
            // from outside its class.
            typeof(PathManager).GetProperty("ExecutableProductPath").GetSetMethod(true)
                .Invoke(null, new object[] { Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "host.exe") });
            // Clears the shown-pages record left by an earlier run, so LastShown reads only this
            // run's entries.
            File.Delete(ShownPages.RecordPath);
            Proxy.SetLogger(Log);
        }

        /// <summary>Writes the login block as the login process does.</summary>
        public void WriteToken(string token, bool loggedIn = true)
        {
            // Any earlier block is disposed first, because CreateNew fails while a mapping with
            // the same name still exists.
            RemoveToken();
            var info = new UniIDAuthInfo { Status = loggedIn ? StatusType.Loggedin : StatusType.NotYet, AccessToken = token };
            var size = Marshal.SizeOf(typeof(UniIDAuthInfo));
            var bytes = new byte[size];
            // The array is pinned so StructureToPtr can write the struct's marshalled layout into
            // it, and it is unpinned once the bytes are filled.
            var pinned = GCHandle.Alloc(bytes, GCHandleType.Pinned);
            Marshal.StructureToPtr(info, pinned.AddrOfPinnedObject(), false);
            pinned.Free();
            // The mapping is kept in the field because a named mapping disappears once its last
            // handle closes. Readers see the token only while it is held.
            block = MemoryMappedFile.CreateNew(Resources.MMFName, size);
            using (var view = block.CreateViewStream()) view.Write(bytes, 0, size);
        }

        public void RemoveToken()
        {
            block?.Dispose();
            block = null;
        }

        public void Dispose()
        {
            RemoveToken();
            Server.Dispose();
            // Passing false means no exception is thrown if the subkey is already gone.
            Registry.LocalMachine.DeleteSubKeyTree(Resources.SeviceURL_RegistrySubkey, false);
        }
    }
}
