/*
 * A process-wide logging facade: a lazily created singleton that forwards info and error text to
 * an ILogger supplied through SetNativeLogger. The error overloads build multi-line text and pass
 * it to the single-string WriteError. That text is the message plus whichever parts are present: a
 * formatted exception chain, an HTTP status, and a response body. SetNativeLogger must be called
 * before any Write method, because they call the logger directly; IsSetLogger lets callers test
 * for this.
 */
using System;
using System.Text;
using Obtato.Invoice.Proxy.DataDef.Classes;
using Obtato.Invoice.Proxy.Interface;
using Obtato.Invoice.Proxy.Util;

namespace Obtato.Invoice.Proxy.Log
{
    public class LoggerModel
    {
        private static LoggerModel _instance;

        /// <summary>
        /// Null until SetNativeLogger is called, and every Write method dereferences it.
        /// </summary>
        private ILogger Logger;

        /// <summary>
        /// シングルトンのインスタンスを取得
        /// </summary>
        public static LoggerModel Instance
        {
            get
            {
                // The instance is created on first access rather than at type load.
                if (_instance == null)
                {
                    _instance = new LoggerModel();
                }
                return _instance;
            }
        }

        /// <summary>
        /// The constructor is private, so Instance is the only way to get the object.
        /// </summary>
        private LoggerModel() { }

        /// <summary>
        /// Loggerが設定されているかどうか
        /// </summary>
        /// <returns></returns>
        public bool IsSetLogger()
        {
            return Logger != null;
        }

        /// <summary>
        /// Loggerの設定
        /// </summary>
        /// <param name="_logger"></param>
        public void SetNativeLogger(ILogger _logger)
        {
            // Replaces any logger set earlier; passing null returns the facade to the unset state
            // that IsSetLogger reports.
            Logger = _logger;
        }

        /// <summary>
        /// 情報ログの出力
        /// </summary>
        /// <param name="message"></param>
        public void WriteInfo(string message)
        {
            Logger.WriteInfo(message);
        }

        /// <summary>
        /// エラーログの出力
        /// </summary>
        /// <param name="message"></param>
        public void WriteError(string message)
        {
            Logger.WriteError(message);
        }

        /// <summary>
        /// エラーログの出力
        /// </summary>
        /// <param name="message"></param>
        /// <param name="exception"></param>
        public void WriteError(string message, Exception exception)
        {
            var sb = new StringBuilder();
            // The message always gets its own line, so a null exception leaves just the message
            // and a trailing newline.
            sb.AppendLine(message);
            if (exception != null)
            {
                sb.Append(FormatException(exception));
            }

            string format = sb.ToString();
            WriteError(format);
        }

        /// <summary>
        /// エラーログの出力
        /// </summary>
        /// <param name="message"></param>
        /// <param name="res"></param>
        /// <param name="resBody"></param>
        public void WriteError(string message, ResponseBase res, string resBody = null)
        {
            // res must not be null, since its Exception and StatusCode are read without a check.
            var sb = new StringBuilder();
            sb.AppendLine(message);

            if (res.Exception != null)
            {
                sb.Append(FormatException(res.Exception));
            }
            if (res.StatusCode != null)
            {
                sb.AppendLine("【HTTPステータス】");
                // For example, a 404 status is written as the name returned by
                // GetHTTPStatusCodeName followed by "(404)".
                sb.AppendFormat("   {0} ({1})", ObtatoWebUtility.GetHTTPStatusCodeName(res.StatusCode.Value), (int)res.StatusCode.Value);
                sb.AppendLine();
            }
            // An empty body adds no section, the same as null.
            if (!string.IsNullOrEmpty(resBody))
            {
                sb.AppendLine("【ボディ情報】");
                sb.AppendFormat("   {0}", resBody);
                sb.AppendLine();
            }

            string format = sb.ToString();
            WriteError(format);
        }

        /// <summary>
        /// 例外をログ用に整形
        /// </summary>
        /// <param name="ex"></param>
        /// <returns></returns>
        private static string FormatException(Exception ex)
        {
            // The layout is the outer exception first, then every inner exception from outermost
            // to innermost under one shared heading, then only the outer exception's stack trace.
            // For example, A wrapping B wrapping C yields A under the first heading, B then C
            // under the inner heading, and A's trace.
            var sb = new StringBuilder();

            sb.AppendLine("【例外メッセージ】");
            FormatException(ref sb, ex);

            var inner = ex.InnerException;
            if (inner != null)
            {
                sb.AppendLine("【内部例外メッセージ】");

                while (inner != null)
                {
                    FormatException(ref sb, inner);
                    inner = inner.InnerException;
                }
            }

            sb.AppendLine("【スタックトレース】");
            // An exception that was never thrown has a null StackTrace, which AppendLine writes as
            // an empty line.
            sb.AppendLine(ex.StackTrace);


            return sb.ToString();
        }

        /// <summary>
        /// 例外をログ用に整形
        /// </summary>
        /// <param name="str"></param>
        /// <param name="ex"></param>
        private static void FormatException(ref StringBuilder str, Exception ex)
        {
            // A null TargetSite is formatted as empty text.
            str.AppendFormat("   場所 {0}", ex.TargetSite);
            str.AppendLine();
            str.AppendFormat("   {0} :", ex.GetType().FullName);
            str.AppendLine();
            str.AppendFormat("       {0}", ex.Message);
            str.AppendLine();
        }
    }
}
