/*
 * Contract for named loggers: Log takes a prepared LogItem, and each of the five levels Debug,
 * Info, Warn, Error and Fatal has the same eight overloads. They take a plain message, a format
 * string with arguments and an optional IFormatProvider, an exception alone or with text, or any
 * object. Every implementation must supply all forty level methods plus Name and Log.
 */
using System;

namespace Slf
{
    /// <summary>
    /// ロガーのインターフェースです。
    /// </summary>
    public interface ILogger
    {
        /// <summary>
        /// ロガー名を取得します。
        /// </summary>
        string Name { get; }

        /// <summary>
        /// ログを保存します。
        /// </summary>
        void Log(LogItem item);

        /// <summary>
        /// デバッグログを保存します。
        /// </summary>
        void Debug(Exception exception, string format, IFormatProvider provider, params object[] args);
        void Debug(Exception exception, string format, params object[] args);
        /// <summary>
        /// Debug(ex, "text") binds here rather than to the params overload above.
        /// </summary>
        void Debug(Exception exception, string message);
        /// <summary>
        /// A lone Exception binds to Debug(Exception) and a lone string to Debug(string); a bare
        /// null literal is ambiguous between those two and does not compile.
        /// </summary>
        void Debug(object obj);
        /// <summary>
        /// Here the provider comes first, unlike the exception overload, where it follows the
        /// format string.
        /// </summary>
        void Debug(IFormatProvider provider, string format, params object[] args);
        /// <summary>
        /// A call with a single string binds to Debug(string message) below, not this params form,
        /// because C# prefers the non-expanded match.
        /// </summary>
        void Debug(string format, params object[] args);
        void Debug(string message);
        void Debug(Exception exception);
        /// <summary>
        /// エラーログを保存します。
        /// </summary>
        void Error(Exception exception, string format, IFormatProvider provider, params object[] args);
        void Error(Exception exception, string format, params object[] args);
        void Error(Exception exception, string message);
        void Error(Exception exception);
        void Error(IFormatProvider provider, string format, params object[] args);
        void Error(string format, params object[] args);
        void Error(string message);
        void Error(object obj);

        /// <summary>
        /// 致命的エラーログを保存します。
        /// </summary>
        void Fatal(string format, params object[] args);
        void Fatal(IFormatProvider provider, string format, params object[] args);
        void Fatal(Exception exception);
        void Fatal(Exception exception, string message);
        void Fatal(Exception exception, string format, params object[] args);
        void Fatal(Exception exception, string format, IFormatProvider provider, params object[] args);
        void Fatal(object obj);
        void Fatal(string message);

        /// <summary>
        /// 情報ログを保存します。
        /// </summary>
        void Info(Exception exception, string format, IFormatProvider provider, params object[] args);
        void Info(Exception exception, string format, params object[] args);
        void Info(Exception exception, string message);
        void Info(Exception exception);
        void Info(IFormatProvider provider, string format, params object[] args);
        void Info(string format, params object[] args);
        void Info(string message);
        void Info(object obj);

        /// <summary>
        /// 警告ログを保存します。
        /// </summary>
        void Warn(Exception exception, string format, IFormatProvider provider, params object[] args);
        /// <summary>
        /// Warn declares the same eight overloads as the other levels, only in a different order.
        /// </summary>
        void Warn(Exception exception, string message);
        void Warn(IFormatProvider provider, string format, params object[] args);
        void Warn(string format, params object[] args);
        void Warn(string message);
        void Warn(object obj);
        void Warn(Exception exception, string format, params object[] args);
        void Warn(Exception exception);
    }
}
