// The host's part, against the stand-in of the e-invoice web API on 127.0.0.1: the login process's
// token block, the URL settings, the logger, then linking and an upload.
using System;
using System.IO;
using System.IO.MemoryMappedFiles;
using System.Text;
using Microsoft.Win32;
using Obtato.Invoice.Proxy.Impl;
using Obtato.Invoice.Proxy.Interface;
using Obtato.Invoice.WebApi.StandIn;

namespace Obtato.Invoice.Proxy.Example
{
    /// <summary>
    /// Passed to SetLogger; TrimEnd drops trailing newlines so each message prints as one line.
    /// </summary>
    internal class ConsoleLogger : ILogger
    {
        public void WriteInfo(string message) { Console.WriteLine("  [info] " + message.TrimEnd()); }
        public void WriteError(string message) { Console.WriteLine("  [error] " + message.TrimEnd()); }
    }

    internal static class Program
    {
        /// <summary>
        /// Relative to LocalMachine, so creating and deleting it needs write access to that hive.
        /// </summary>
        private const string SettingsKey = @"SOFTWARE\Obtato\Invoice\ServiceURL";

        private static int Main()
        {
            using (var server = new InvoiceWebApiServer())
            {
                // The same token is written into the login block below, so requests from the proxy
                // match this user.
                var user = server.AddUser("example-token", "example-user");
                user.ServiceLicences.Add(1000000093);
                user.VoucherLicences.Add(1000000092);

                using (var key = Registry.LocalMachine.CreateSubKey(SettingsKey))
                {
                    key.SetValue("UinfoAccessRightURL", server.BaseUrl + "/uinfo/access-right");
                    key.SetValue("CheckLinkingURL", server.BaseUrl + "/link/check");
                    key.SetValue("LinkingURL", server.BaseUrl + "/link");
                    key.SetValue("RelinkingURL", server.BaseUrl + "/link/relink");
                    key.SetValue("DeliveryURL", server.BaseUrl + "/upload/delivery");
                    key.SetValue("VouchersMNGURL", server.BaseUrl + "/vouchers");
                }

                try
                {
                    // The mapping must stay open while the proxy runs; disposing it removes the
                    // named block.
                    using (WriteTokenBlock("example-token"))
                    {
                        var proxy = new InvoiceProxy();
                        Console.WriteLine("SetLogger: " + proxy.SetLogger(new ConsoleLogger()).Result);

                        try
                        {
                            var linked = proxy.Linking(IntPtr.Zero, "Example office", null);
                            Console.WriteLine("Linking: " + linked.Result + " " + linked.ErrorCode);
                        }
                        catch (TypeLoadException)
                        {
                            // Linking runs behind its WPF waiting window, which Mono cannot load.
                            Console.WriteLine("Linking: its waiting window needs WPF, which this runtime lacks");
                        }

                        var file = Path.Combine(Path.GetTempPath(), "example-delivery.pdf");
                        File.WriteAllText(file, "delivery note");
                        var uploaded = proxy.UploadDeliveryFile(IntPtr.Zero, file);
                        Console.WriteLine("UploadDeliveryFile: " + uploaded.ErrorCode + " " + uploaded.ErrorMessage);
                        Console.WriteLine("Uploads stored by the stand-in: " + server.Uploads.Count);

                        Console.WriteLine("ShowVouchersService: " + proxy.ShowVouchersService(IntPtr.Zero).Result);
                    }
                }
                finally
                {
                    // The false argument means no exception if the key is already gone, and the
                    // finally removes it even when a call throws.
                    Registry.LocalMachine.DeleteSubKeyTree(SettingsKey, false);
                }
            }

            return 0;
        }

        /// <summary>
        /// The login block (UniIDAuthInfo, packed): status Loggedin = 2, then the ANSI token (257 bytes),
        /// the error type, the error text (2049 bytes) and a bool.
        /// </summary>
        private static MemoryMappedFile WriteTokenBlock(string token)
        {
            // The packed sizes add up to 2318 bytes. CreateNew throws if a block with this name
            // already exists. The new mapping is zero-filled, so the fields not written here stay
            // zero.
            var block = MemoryMappedFile.CreateNew("UniIDAuthInfo", 4 + 257 + 4 + 2049 + 4);
            using (var view = block.CreateViewAccessor())
            {
                // The literal is an int, so four bytes hold the status Loggedin (2) at offset 0.
                view.Write(0, 2);
                var bytes = Encoding.ASCII.GetBytes(token);
                // The token starts right after the 4-byte status; the zero fill ends it when it is
                // shorter than 257 bytes.
                view.WriteArray(4, bytes, 0, bytes.Length);
            }

            // Ownership passes to the caller, whose using statement keeps the block alive.
            return block;
        }
    }
}
