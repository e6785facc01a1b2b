using Obtato.YmCommon.OpeLog;

namespace Obtato.MessageCenter.Client.Ymc.OpeLog
{
    /// <summary>
    /// The message center's operation log: each call writes one record (header and operation ID)
    /// through OperationLogger18.
    /// </summary>
    internal sealed class OpeLogger18
    {
        private static OpeLogger18 instance;

        private readonly OperationLogger18 logger = new OperationLogger18();

        private OpeLogger18()
        {
        }

        public static OpeLogger18 Instance
        {
            get
            {
                if (instance == null)
                {
                    instance = new OpeLogger18();
                }
                return instance;
            }
        }

        /// <summary>
        /// Writes the operation ID, with its detail when one is given.
        /// </summary>
        public void WriteOperationLog(string operationId, string detail)
        {
            logger.WriteOpeLogString("OPERATION_ID", operationId);
            if (detail != null)
            {
                logger.WriteOpeLogString("DETAIL", detail);
            }
            logger.FlushOpeLog();
        }

        /// <summary>
        /// Writes an operation on a product button.
        /// </summary>
        public void WriteProductOperationLog(string operationId)
        {
            WriteOperationLog(operationId, null);
        }
    }
}
