// Stand-in for YmCommon's SystemDateErrorRestore (outside code): clears a system date error once the
// date is no longer earlier than the minimum the last check found.
using System;
using Obtato.YmCommon.BizLogic.Activation;

namespace Obtato.YmCommon.BizLogic.Client
{
    public static class SystemDateErrorRestore
    {
        public static bool TryRestore(ClientInfo clientInfo)
        {
            DateTime? minimumDate = MinimumSystemDateChecker.MinimumDate;
            if (minimumDate.HasValue && DateTime.Today < minimumDate.Value)
            {
                return false;
            }
            clientInfo.HasSystemDateError = false;
            return true;
        }
    }
}
