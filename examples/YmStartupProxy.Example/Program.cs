// A product's start-up licence check through the activation manager: initialise the proxy for the
// product's own program file, run the licence check and start only when it reports activated (0) or
// trial (1). With no manager installed (HKLM\Software\Obtato\Modules\<id> with a StartupPath), the
// proxy throws NotInstalledStartupException and the product does not start.
using System;
using System.Reflection;
using Obtato.YmActivateProxy;
using Obtato.YmActivateProxy.Managed;

namespace YmStartupProxy.Example
{
    internal static class Program
    {
        private static int Main(string[] args)
        {
            try
            {
                StartupProxy.InitializeStartupProxy(Assembly.GetExecutingAssembly().Location);
                int status = StartupProxy.DoLicenseAuth(string.Join(" ", args)).Status;
                Console.WriteLine("licence status: {0}", status);
                return status == 0 || status == 1 ? 0 : 1;
            }
            catch (NotInstalledStartupException e)
            {
                Console.WriteLine("the product cannot start: {0}", e.Message);
                return 1;
            }
        }
    }
}
