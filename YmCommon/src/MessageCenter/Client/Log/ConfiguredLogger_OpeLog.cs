using System;
using System.IO;
using System.Text;
using log4net;
using log4net.Appender;
using log4net.Core;
using log4net.Layout;
using log4net.Repository.Hierarchy;
using Obtato.OperationLog.Log.Operation;

namespace Obtato.MessageCenter.Client.Log
{
    /// <summary>
    /// Base of the operation-log writer: gives the log4net logger "Obtato.OperationLogger" a file
    /// under %APPDATA%\Obtato\MessageCenter\OpeLog that holds the records as written, and starts a
    /// new file on ReCreateLogFile. Nothing is set up while the operation log is suppressed.
    /// </summary>
    internal abstract class ConfiguredLogger_OpeLog
    {
        private const string OpeLogLoggerName = "Obtato.OperationLogger";

        private readonly FileAppender appender;

        protected ConfiguredLogger_OpeLog()
        {
            if (Suppressor.Instance.IsSuppress)
            {
                return;
            }

            appender = new FileAppender
            {
                AppendToFile = true,
                Encoding = new UTF8Encoding(false),
                Layout = new PatternLayout("%message"),
                LockingModel = new FileAppender.MinimalLock(),
                File = NewLogFilePath(),
            };
            appender.ActivateOptions();

            Hierarchy hierarchy = (Hierarchy)LogManager.GetRepository(GetType().Assembly);
            log4net.Repository.Hierarchy.Logger logger = (log4net.Repository.Hierarchy.Logger)hierarchy.GetLogger(OpeLogLoggerName);
            logger.Additivity = false;
            logger.Level = Level.All;
            logger.AddAppender(appender);
            hierarchy.Configured = true;
        }

        /// <summary>
        /// Closes the current log file and goes on in a new one.
        /// </summary>
        public void ReCreateLogFile()
        {
            if (appender == null)
            {
                return;
            }

            appender.File = NewLogFilePath();
            appender.ActivateOptions();
        }

        private static string NewLogFilePath()
        {
            string folder = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData), "Obtato", "MessageCenter", "OpeLog");
            Directory.CreateDirectory(folder);

            string name = "OpeLog_" + DateTime.Now.ToString("yyyyMMdd_HHmmssfff");
            string path = Path.Combine(folder, name + ".log");
            for (int i = 1; File.Exists(path); i++)
            {
                path = Path.Combine(folder, name + "_" + i + ".log");
            }
            return path;
        }
    }
}
