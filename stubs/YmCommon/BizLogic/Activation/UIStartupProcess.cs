// Stand-in for the licence manager's activation wizard (host): with no licence server it can neither
// activate nor deauthorise; it tells the user so and the product is not started.
using System;
using System.Threading;
using Obtato.YmCommon.BizLogic.ProductApp;
using Obtato.YmCommon.Properties;

namespace Obtato.YmCommon.BizLogic.Activation
{
    public class UIStartupProcess
    {
        private const string StandaloneMutexName = "Obtato.YmActivate.Standalone";

        private readonly IntPtr owner;

        public UIStartupProcess()
            : this(IntPtr.Zero)
        {
        }

        public UIStartupProcess(IntPtr owner)
        {
            this.owner = owner;
        }

        /// <summary>
        /// True while the stand-alone activation tool holds its mutex.
        /// </summary>
        public bool IsExistStandaloneMutex()
        {
            Mutex mutex;
            if (Mutex.TryOpenExisting(StandaloneMutexName, out mutex))
            {
                mutex.Dispose();
                return true;
            }
            return false;
        }

        /// <summary>
        /// Returns true (the wizard ran) with isNotStartProduct set: the licence was refused.
        /// </summary>
        public bool RunByProduct(ActivationMode mode, ProductInfo productInfo, out bool isNotStartProduct)
        {
            DialogService.ShowWarningMessageBox(Resources.M_ActivationRefused);
            isNotStartProduct = true;
            return true;
        }
    }
}
