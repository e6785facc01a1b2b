// Stand-in for YmCommon's MinimumSystemDateChecker (outside code): a system date earlier than the
// product's own program file is marked as a system date error on the client info.
using System;
using System.IO;
using Obtato.YmCommon.BizLogic.Client;
using Obtato.YmCommon.BizLogic.ModuleDef;

namespace Obtato.YmCommon.BizLogic.Activation
{
    public static class MinimumSystemDateChecker
    {
        /// <summary>
        /// The earliest valid date found by the last check.
        /// </summary>
        internal static DateTime? MinimumDate { get; private set; }

        public static void CheckSystemDate(ModuleDefInfo moduleDefInfo)
        {
            if (moduleDefInfo == null || !File.Exists(moduleDefInfo.ExePath))
            {
                return;
            }
            MinimumDate = File.GetLastWriteTime(moduleDefInfo.ExePath).Date;
            if (DateTime.Today < MinimumDate.Value)
            {
                ClientInfo.Instance.HasSystemDateError = true;
            }
        }
    }
}
