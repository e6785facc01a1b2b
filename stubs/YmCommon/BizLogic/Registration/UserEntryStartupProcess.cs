// Stand-in for the user registration process (registration server, host): only one runs at a time;
// with no registration server it tells the user that registration is not possible.
using System;
using System.Threading;
using Obtato.YmCommon.Properties;

namespace Obtato.YmCommon.BizLogic.Registration
{
    public sealed class UserEntryStartupProcess : IDisposable
    {
        private const string MutexName = "Obtato.YmActivate.UserEntry";

        private Mutex mutex;

        /// <summary>
        /// True when a registration is already running.
        /// </summary>
        public static bool Activate()
        {
            Mutex running;
            if (Mutex.TryOpenExisting(MutexName, out running))
            {
                running.Dispose();
                return true;
            }
            return false;
        }

        public void Run(string modulePath, bool isCalledDirectly)
        {
            mutex = new Mutex(true, MutexName);
            DialogService.ShowWarningMessageBox(Resources.M_RegistrationUnavailable);
        }

        public void Dispose()
        {
            if (mutex != null)
            {
                mutex.ReleaseMutex();
                mutex.Dispose();
                mutex = null;
            }
        }
    }
}
