/*
 * Declares the logging contract in the Slf namespace: a named logger with one Log(LogItem) entry
 * point and, for each level from Debug to Fatal, eight overloads. These take an exception, a plain
 * message, a composite format string with arguments, an optional IFormatProvider, or any object.
 * Only the signatures are fixed here; formatting and output belong to the implementing types.
 */
using System;

namespace Slf
{
    public interface ILogger
    {
        string Name { get; }

        void Log(LogItem item);

        /// <summary>
        /// When an exception, a format and a provider are all given, the format comes before the
        /// provider, while the provider-first overloads take no exception.
        /// </summary>
        void Debug(Exception exception, string format, IFormatProvider provider, params object[] args);
        /// <summary>
        /// A call such as Debug(ex, "msg") binds to the (Exception, string) overload below, not to
        /// this params overload, because C# prefers a match that needs no params expansion.
        /// </summary>
        void Debug(Exception exception, string format, params object[] args);
        void Debug(Exception exception, string message);
        void Debug(object obj);
        void Debug(IFormatProvider provider, string format, params object[] args);
        /// <summary>
        /// For the same reason, a lone string goes to Debug(string message); any other single
        /// argument that is not an Exception binds to Debug(object).
        /// </summary>
        void Debug(string format, params object[] args);
        void Debug(string message);
        void Debug(Exception exception);

        void Error(Exception exception, string format, IFormatProvider provider, params object[] args);
        void Error(Exception exception, string format, params object[] args);
        void Error(Exception exception, string message);
        void Error(Exception exception);
        void Error(IFormatProvider provider, string format, params object[] args);
        void Error(string format, params object[] args);
        void Error(string message);
        void Error(object obj);

        /// <summary>
        /// Fatal declares the same eight shapes as the other levels in a different order; the order
        /// of declaration has no effect on overload resolution.
        /// </summary>
        void Fatal(string format, params object[] args);
        void Fatal(IFormatProvider provider, string format, params object[] args);
        void Fatal(Exception exception);
        void Fatal(Exception exception, string message);
        void Fatal(Exception exception, string format, params object[] args);
        void Fatal(Exception exception, string format, IFormatProvider provider, params object[] args);
        void Fatal(object obj);
        void Fatal(string message);

        void Info(Exception exception, string format, IFormatProvider provider, params object[] args);
        void Info(Exception exception, string format, params object[] args);
        void Info(Exception exception, string message);
        void Info(Exception exception);
        void Info(IFormatProvider provider, string format, params object[] args);
        void Info(string format, params object[] args);
        void Info(string message);
        void Info(object obj);

        void Warn(Exception exception, string format, IFormatProvider provider, params object[] args);
        void Warn(Exception exception, string message);
        void Warn(IFormatProvider provider, string format, params object[] args);
        void Warn(string format, params object[] args);
        void Warn(string message);
        void Warn(object obj);
        void Warn(Exception exception, string format, params object[] args);
        void Warn(Exception exception);
    }
}
