/*
 * Launches SupportHelper.exe through an injected IProcessProxy with the Windows error dialog
 * turned off. Any failure is rethrown as DataServiceException carrying the original message and
 * exception.
 */
using System;
using System.Diagnostics;
using Unity;
using Obtato.Elvevio.Domain;

namespace Obtato.Elvevio.Data.ServiceAgent
{
    public class SupportHelperService : ISupportHelperService
    {
        [Dependency]
        public IProcessProxy ProcessProxy { get; set; }

        public void Start()
        {
            try
            {
                var startInfo = new ProcessStartInfo("SupportHelper.exe");
                startInfo.ErrorDialog = false;

                using (var process = new Process())
                {
                    process.StartInfo = startInfo;
                    // The Process object is disposed when the using block ends, after
                    // ProcessProxy.Start returns.
                    this.ProcessProxy.Start(process);
                }
            }
            catch (Exception ex)
            {
                throw new DataServiceException(ex.Message, ex);
            }
        }
    }
}
