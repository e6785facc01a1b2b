// Stand-in for YmUtil's Logger (outside code): writes each entry as one trace line.
using System;
using System.Diagnostics;
using System.Reflection;

namespace Obtato.YmUtil
{
    public class Logger
    {
        public void Debug(string message)
        {
            Write("DEBUG", null, message, null);
        }

        public void Info(object code, string message)
        {
            Write("INFO", code, message, null);
        }

        public void Warn(object code, string message)
        {
            Write("WARN", code, message, null);
        }

        public void Error(object code, string message)
        {
            Write("ERROR", code, message, null);
        }

        public void Error(object code, string message, Exception ex)
        {
            Write("ERROR", code, message, ex);
        }

        public void Fatal(object code, string message, Exception ex)
        {
            Write("FATAL", code, message, ex);
        }

        /// <summary>
        /// Logs the name and version of the calling assembly.
        /// </summary>
        public void InfoVersionLog()
        {
            AssemblyName name = Assembly.GetCallingAssembly().GetName();
            Write("INFO", null, string.Format("{0} {1}", name.Name, name.Version), null);
        }

        private static void Write(string level, object code, string message, Exception ex)
        {
            Trace.WriteLine(string.Format("{0:yyyy/MM/dd HH:mm:ss} {1} [{2}] {3}{4}",
                DateTime.Now, level, code, message, ex == null ? string.Empty : " " + ex));
        }
    }
}
