/*
 * Log entries are written through one shared instance. Info, Error and Fatal each prefix the
 * message with its maintenance code through Format and hand the exception to the log4net level of
 * the same name. MaintenanceCode prints as its main code and sub code joined by a hyphen.
 */
using System;
using log4net;

namespace Obtato.MessageCenter.Client.Log
{
    /// <summary>
    /// Message-center application log: each entry carries its maintenance code and goes to the
    /// log4net logger "Obtato.MessageCenter.Client".
    /// </summary>
    internal sealed class Logger
    {
        /// <summary>
        /// Created once, when the type is first used; the private constructor keeps it the only
        /// instance.
        /// </summary>
        private static readonly Logger instance = new Logger();

        private readonly ILog log = LogManager.GetLogger(typeof(Logger).Assembly, "Obtato.MessageCenter.Client");

        private Logger()
        {
        }

        public static Logger Instance
        {
            get { return instance; }
        }

        public void Info(MaintenanceCode code, string message, Exception ex)
        {
            log.Info(Format(code, message), ex);
        }

        public void Error(MaintenanceCode code, string message, Exception ex)
        {
            log.Error(Format(code, message), ex);
        }

        public void Fatal(MaintenanceCode code, string message, Exception ex)
        {
            log.Fatal(Format(code, message), ex);
        }

        private static string Format(MaintenanceCode code, string message)
        {
            // For example, MaintenanceCode(61405, 2001) with message "X" gives "[61405-2001] X".
            return string.Format("[{0}] {1}", code, message);
        }
    }

    /// <summary>
    /// Maintenance code of a log entry: main code and sub code.
    /// </summary>
    internal sealed class MaintenanceCode
    {
        public MaintenanceCode(int mainCode, int subCode)
        {
            MainCode = mainCode;
            SubCode = subCode;
        }

        public int MainCode { get; private set; }

        public int SubCode { get; private set; }

        public override string ToString()
        {
            return string.Format("{0}-{1}", MainCode, SubCode);
        }
    }
}
