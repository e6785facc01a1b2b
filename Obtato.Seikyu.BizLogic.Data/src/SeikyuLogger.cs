/*
 * Implements Slf's ILogger on top of a single log4net logger named SeikyuLogger. Every overload
 * ends in Write with a log4net level, an optional exception and a finished message. Format
 * overloads run string.Format first, object overloads use ToString, and exception-only overloads
 * use the exception's Message. Write removes carriage returns and line feeds before passing the
 * entry to log4net, so the message text carries no line breaks. Log dispatches a whole LogItem by
 * its level.
 */
using System;
using log4net;
using log4net.Core;

namespace Obtato.Seikyu.BizLogic.Data
{
    /// <summary>
    /// The Slf.ILogger the data layer's [Dependency] users get: writes to log4net, as the layouter's
    /// ElvevioLogger does, with line breaks taken out of messages.
    /// </summary>
    public class SeikyuLogger : Slf.ILogger
    {
        /// <summary>
        /// log4net returns the same logger for the same name, so every instance of this class
        /// writes through one shared, centrally configured logger.
        /// </summary>
        private readonly ILog _logger = LogManager.GetLogger("SeikyuLogger");

        public string Name => _logger.Logger.Name;

        private void Write(Level level, Exception exception, string message)
        {
            // Passing typeof(SeikyuLogger) as the boundary type lets log4net's location
            // information skip this wrapper's frames and report the real caller. Line breaks are
            // removed, not replaced, so "a\r\nb" becomes "ab"; a null message stays null.
            _logger.Logger.Log(typeof(SeikyuLogger), level, message?.Replace("\r", "").Replace("\n", ""), exception);
        }

        /// <summary>
        /// A null provider makes string.Format use the current culture. Format(null, "{0}-{1}", new
        /// object[] { 1, 2 }) gives "1-2". A null format throws ArgumentNullException, and a
        /// placeholder beyond the args throws FormatException.
        /// </summary>
        private static string Format(IFormatProvider provider, string format, object[] args) => string.Format(provider, format, args);

        public void Log(Slf.LogItem item)
        {
            if (item == null)
            {
                // A null item is dropped without logging anything.
                return;
            }
            switch (item.LogLevel)
            {
                // The item's message goes through the plain-message overloads, so braces in it are
                // kept as text and never treated as format placeholders.
                case Slf.LogLevel.Debug: Debug(item.Exception, item.Message); break;
                case Slf.LogLevel.Warn: Warn(item.Exception, item.Message); break;
                case Slf.LogLevel.Error: Error(item.Exception, item.Message); break;
                case Slf.LogLevel.Fatal: Fatal(item.Exception, item.Message); break;
                // Any level not matched above is logged as Info.
                default: Info(item.Exception, item.Message); break;
            }
        }

        /// <summary>
        /// Each of the five levels has the same eight overload shapes and differs only in the
        /// log4net level passed. Where an overload takes both an exception and a provider, the
        /// provider follows the format; without an exception, it comes first.
        /// </summary>
        public void Debug(Exception exception, string format, IFormatProvider provider, params object[] args) => Write(Level.Debug, exception, Format(provider, format, args));
        public void Debug(Exception exception, string format, params object[] args) => Write(Level.Debug, exception, Format(null, format, args));
        public void Debug(Exception exception, string message) => Write(Level.Debug, exception, message);
        /// <summary>
        /// A null object yields a null message rather than the text "null".
        /// </summary>
        public void Debug(object obj) => Write(Level.Debug, null, obj?.ToString());
        public void Debug(IFormatProvider provider, string format, params object[] args) => Write(Level.Debug, null, Format(provider, format, args));
        /// <summary>
        /// A call with a single string binds to the message overload below, not to this one, so
        /// "{x}" with no args is logged as is; only calls with args are formatted.
        /// </summary>
        public void Debug(string format, params object[] args) => Write(Level.Debug, null, Format(null, format, args));
        public void Debug(string message) => Write(Level.Debug, null, message);
        /// <summary>
        /// The exception's Message becomes the log text, and the exception itself is still passed
        /// for log4net to render; a null exception logs a null message.
        /// </summary>
        public void Debug(Exception exception) => Write(Level.Debug, exception, exception?.Message);

        public void Error(Exception exception, string format, IFormatProvider provider, params object[] args) => Write(Level.Error, exception, Format(provider, format, args));
        public void Error(Exception exception, string format, params object[] args) => Write(Level.Error, exception, Format(null, format, args));
        public void Error(Exception exception, string message) => Write(Level.Error, exception, message);
        public void Error(Exception exception) => Write(Level.Error, exception, exception?.Message);
        public void Error(IFormatProvider provider, string format, params object[] args) => Write(Level.Error, null, Format(provider, format, args));
        public void Error(string format, params object[] args) => Write(Level.Error, null, Format(null, format, args));
        public void Error(string message) => Write(Level.Error, null, message);
        public void Error(object obj) => Write(Level.Error, null, obj?.ToString());

        /// <summary>
        /// Fatal lists the same eight shapes in a different order; each maps to Level.Fatal just as
        /// the other groups map to their levels.
        /// </summary>
        public void Fatal(string format, params object[] args) => Write(Level.Fatal, null, Format(null, format, args));
        public void Fatal(IFormatProvider provider, string format, params object[] args) => Write(Level.Fatal, null, Format(provider, format, args));
        public void Fatal(Exception exception) => Write(Level.Fatal, exception, exception?.Message);
        public void Fatal(Exception exception, string message) => Write(Level.Fatal, exception, message);
        public void Fatal(Exception exception, string format, params object[] args) => Write(Level.Fatal, exception, Format(null, format, args));
        public void Fatal(Exception exception, string format, IFormatProvider provider, params object[] args) => Write(Level.Fatal, exception, Format(provider, format, args));
        public void Fatal(object obj) => Write(Level.Fatal, null, obj?.ToString());
        public void Fatal(string message) => Write(Level.Fatal, null, message);

        public void Info(Exception exception, string format, IFormatProvider provider, params object[] args) => Write(Level.Info, exception, Format(provider, format, args));
        public void Info(Exception exception, string format, params object[] args) => Write(Level.Info, exception, Format(null, format, args));
        public void Info(Exception exception, string message) => Write(Level.Info, exception, message);
        public void Info(Exception exception) => Write(Level.Info, exception, exception?.Message);
        public void Info(IFormatProvider provider, string format, params object[] args) => Write(Level.Info, null, Format(provider, format, args));
        public void Info(string format, params object[] args) => Write(Level.Info, null, Format(null, format, args));
        public void Info(string message) => Write(Level.Info, null, message);
        /// <summary>
        /// The object is logged through ToString, so its text is whatever its type chooses to
        /// print.
        /// </summary>
        public void Info(object obj) => Write(Level.Info, null, obj?.ToString());

        public void Warn(Exception exception, string format, IFormatProvider provider, params object[] args) => Write(Level.Warn, exception, Format(provider, format, args));
        public void Warn(Exception exception, string message) => Write(Level.Warn, exception, message);
        public void Warn(IFormatProvider provider, string format, params object[] args) => Write(Level.Warn, null, Format(provider, format, args));
        public void Warn(string format, params object[] args) => Write(Level.Warn, null, Format(null, format, args));
        public void Warn(string message) => Write(Level.Warn, null, message);
        public void Warn(object obj) => Write(Level.Warn, null, obj?.ToString());
        /// <summary>
        /// With an exception and format args, the formatted text is the message and the exception
        /// goes along separately.
        /// </summary>
        public void Warn(Exception exception, string format, params object[] args) => Write(Level.Warn, exception, Format(null, format, args));
        public void Warn(Exception exception) => Write(Level.Warn, exception, exception?.Message);
    }
}
