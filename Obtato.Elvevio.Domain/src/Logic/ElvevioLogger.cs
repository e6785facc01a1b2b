using log4net;
using log4net.Core;
using System;

namespace Obtato.Elvevio.Domain.Logic
{
    /// <summary>
    /// ログ出力クラス
    /// </summary>
    public class ElvevioLogger : Slf.ILogger 
    {
        /// <summary>
        /// log4netのロガーインスタンス
        /// </summary>
        private ILog _logger = LogManager.GetLogger("HanbaiLayouterLogger");

        /// <summary>
        /// メッセージの中に含まれる改行文字を除去する
        /// </summary>
        /// <param name="args">メッセージの引数</param>
        /// <returns>除去後の引数</returns>
        private static object[] RemoveReturn(object[] args)
        {
            // The caller's array is not changed; a new one is filled.
            var ret = new object[args.Length];
            // A null args array throws here.
            for (int i = 0; i < args.Length; i++)
            {
                // Only string arguments are cleaned. Other objects are passed through as they are,
                // so line breaks in their ToString output still reach the log.
                if (args[i] is string)
                {
                    ret[i] = RemoveReturn((string)args[i]);
                }
                else
                {
                    ret[i] = args[i];
                }
            }
            return ret;
        }

        /// <summary>
        /// 文字列に含まれる改行文字を除去する
        /// </summary>
        /// <param name="arg">文字列</param>
        /// <returns>改行文字を除去した文字列</returns>
        private static string RemoveReturn(string arg)
        {
            // 改行文字を除去
            return arg?.Replace("\r", "").Replace("\n", "");
        }

        /// <summary>
        /// 文字列へ改行文字を除去したオブジェクトを返す
        /// </summary>
        /// <param name="arg">オブジェクト</param>
        private static object RemoveReturn(Object arg)
        {
            // 文字列の場合だけ改行文字を除去
            string argString = arg as string;
            // A null or non-string argument is returned unchanged.
            if (argString == null)
            {
                return arg;
            }
            // Calls the string overload because argString is typed as string.
            return RemoveReturn(argString);
        }

        #region "出力処理"
        /// <summary>
        /// 例外情報、書式指定された文字列と、書式情報を指定して DEBUG レベルのログを出力します
        /// </summary>
        /// <param name="exception">例外情報</param>
        /// <param name="format">書式</param>
        /// <param name="provider">書式情報</param>
        /// <param name="args">パラメータ配列</param>
        public void Debug(System.Exception exception, string format, IFormatProvider provider, params Object[] args)
        {
            // 文字列の中の改行文字を除去する
            format = RemoveReturn(format);
            // Arguments are cleaned separately from the format, because line breaks could also
            // come in through the substituted values.
            args = RemoveReturn(args);

            // string.Format throws on a null format or on placeholders without matching arguments,
            // before anything is logged.
            string output = string.Format(provider, format, args);
            // Only the message text is cleaned; the exception's message and stack trace are
            // written with their line breaks.
            _logger.Debug(output, exception);
        }

        /// <summary>
        /// 例外情報、書式指定された文字列と、ログ情報を指定して DEBUG レベルのログを出力します
        /// </summary>
        /// <param name="exception">例外情報</param>
        /// <param name="format">書式</param>
        /// <param name="args">パラメータ配列</param>
        public void Debug(System.Exception exception, string format, params Object[] args)
        {
            // 文字列の中の改行文字を除去する
            format = RemoveReturn(format);
            // Arguments are cleaned separately from the format, because line breaks could also
            // come in through the substituted values.
            args = RemoveReturn(args);

            // Formatting happens here, not in log4net, because log4net's format methods take no
            // exception.
            string output = string.Format(format, args);
            _logger.Debug(output, exception);
        }

        /// <summary>
        /// 指定された文字列を書式指定して DEBUG レベルのログを出力します
        /// </summary>
        /// <param name="provider">書式情報</param>
        /// <param name="format">書式</param>
        /// <param name="args">パラメータ配列</param>
        public void Debug(IFormatProvider provider, string format, params Object[] args)
        {
            // 文字列の中の改行文字を除去する
            format = RemoveReturn(format);
            // Arguments are cleaned separately from the format, because line breaks could also
            // come in through the substituted values.
            args = RemoveReturn(args);

            // Formatting is left to log4net, which formats only when DEBUG is enabled.
            _logger.DebugFormat(provider, format, args);
        }

        /// <summary>
        /// 例外情報、ログメッセージを指定して DEBUG レベルのログを出力します
        /// </summary>
        /// <param name="exception">例外情報</param>
        /// <param name="message">ログメッセージ</param>
        public void Debug(System.Exception exception, string message)
        {
            // 文字列の中の改行文字を除去する
            message = RemoveReturn(message);

            // The exception text is written with its line breaks.
            _logger.Debug(message, exception);
        }

        /// <summary>
        /// 指定された文字列を書式指定して DEBUG レベルのログを出力します
        /// </summary>
        /// <param name="format">書式</param>
        /// <param name="args">パラメータ配列</param>
        public void Debug(string format, params Object[] args)
        {
            // 文字列の中の改行文字を除去する
            format = RemoveReturn(format);
            // Arguments are cleaned separately from the format, because line breaks could also
            // come in through the substituted values.
            args = RemoveReturn(args);

            _logger.DebugFormat(format, args);
        }

        /// <summary>
        /// 例外情報を指定して DEBUG レベルのログを出力します
        /// </summary>
        /// <param name="exception">例外情報</param>
        public void Debug(Exception exception)
        {
            // The exception goes to log4net uncleaned, as a message object.
            _logger.Debug(exception);
        }

        /// <summary>
        /// ログメッセージを指定して DEBUG レベルのログを出力します
        /// </summary>
        /// <param name="message">ログメッセージ</param>
        public void Debug(string message)
        {
            // 文字列の中の改行文字を除去する
            message = RemoveReturn(message);

            // A null message stays null after cleaning.
            _logger.Debug(message);
        }

        /// <summary>
        /// ログメッセージを指定して DEBUG レベルのログを出力します
        /// </summary>
        /// <param name="obj">ログメッセージ</param>
        public void Debug(Object obj)
        {
            // 文字列の中の改行文字を除去する
            obj = RemoveReturn(obj);

            _logger.Debug(obj);
        }

        /// <summary>
        /// 例外情報、書式指定された文字列と、書式情報を指定して ERROR レベルのログを出力します
        /// </summary>
        /// <param name="exception">例外情報</param>
        /// <param name="format">書式</param>
        /// <param name="provider">書式情報</param>
        /// <param name="args">パラメータ配列</param>
        public void Error(System.Exception exception, string format, IFormatProvider provider, params Object[] args)
        {
            // 文字列の中の改行文字を除去する
            format = RemoveReturn(format);
            // Arguments are cleaned separately from the format, because line breaks could also
            // come in through the substituted values.
            args = RemoveReturn(args);

            // Formatted here because log4net's ErrorFormat takes no exception.
            string output = string.Format(provider, format, args);
            // Only the message text is cleaned; the exception is written with its line breaks.
            _logger.Error(output, exception);
        }

        /// <summary>
        /// 例外情報、書式指定された文字列と、ログ情報を指定して ERROR レベルのログを出力します
        /// </summary>
        /// <param name="exception">例外情報</param>
        /// <param name="format">書式</param>
        /// <param name="args">パラメータ配列</param>
        public void Error(System.Exception exception, string format, params Object[] args)
        {
            // 文字列の中の改行文字を除去する
            format = RemoveReturn(format);
            // Arguments are cleaned separately from the format, because line breaks could also
            // come in through the substituted values.
            args = RemoveReturn(args);

            // Formatted here because log4net's ErrorFormat takes no exception.
            string output = string.Format(format, args);
            _logger.Error(output, exception);
        }

        /// <summary>
        /// 指定された文字列を書式指定して ERROR レベルのログを出力します
        /// </summary>
        /// <param name="provider">書式情報</param>
        /// <param name="format">書式</param>
        /// <param name="args">パラメータ配列</param>
        public void Error(IFormatProvider provider, string format, params Object[] args)
        {
            // 文字列の中の改行文字を除去する
            format = RemoveReturn(format);
            args = RemoveReturn(args);

            // Formatting is left to log4net, which formats only when ERROR is enabled.
            _logger.ErrorFormat(provider, format, args);
        }   

        /// <summary>
        /// 例外情報、ログメッセージを指定して ERROR レベルのログを出力します
        /// </summary>
        /// <param name="exception">例外情報</param>
        /// <param name="message">ログメッセージ</param>
        public void Error(System.Exception exception, string message)
        {
            // 文字列の中の改行文字を除去する
            message = RemoveReturn(message);

            // The exception text is written with its line breaks.
            _logger.Error(message, exception);
        }

        /// <summary>
        /// 指定された文字列を書式指定して ERROR レベルのログを出力します
        /// </summary>
        /// <param name="format">書式</param>
        /// <param name="args">パラメータ配列</param>
        public void Error(string format, params Object[] args)
        {
            // 文字列の中の改行文字を除去する
            format = RemoveReturn(format);
            args = RemoveReturn(args);

            // Formatting is left to log4net, which formats only when ERROR is enabled.
            _logger.ErrorFormat(format, args);
        }

        /// <summary>
        /// 例外情報を指定して ERROR レベルのログを出力します
        /// </summary>
        /// <param name="exception">例外情報</param>
        public void Error(Exception exception)
        {
            // The exception goes to log4net uncleaned.
            _logger.Error(exception);
        }

        /// <summary>
        /// ログメッセージを指定して ERROR レベルのログを出力します
        /// </summary>
        /// <param name="message">ログメッセージ</param>
        public void Error(string message)
        {
            // 文字列の中の改行文字を除去する
            message = RemoveReturn(message);

            _logger.Error(message);
        }

        /// <summary>
        /// ログメッセージを指定して ERROR レベルのログを出力します
        /// </summary>
        /// <param name="obj">ログメッセージ</param>
        public void Error(Object obj)
        {
            // 文字列の中の改行文字を除去する
            obj = RemoveReturn(obj);

            _logger.Error(obj);
        }

        /// <summary>
        /// 例外情報、書式指定された文字列と、書式情報を指定して FATAL レベルのログを出力します
        /// </summary>
        /// <param name="exception">例外情報</param>
        /// <param name="format">書式</param>
        /// <param name="provider">書式情報</param>
        /// <param name="args">パラメータ配列</param>
        public void Fatal(System.Exception exception, string format, IFormatProvider provider, params Object[] args)
        {
            // 文字列の中の改行文字を除去する
            format = RemoveReturn(format);
            // Arguments are cleaned separately from the format, because line breaks could also
            // come in through the substituted values.
            args = RemoveReturn(args);

            // Formatted here because log4net's FatalFormat takes no exception.
            string output = string.Format(provider, format, args);
            _logger.Fatal(output, exception);
        }

        /// <summary>
        /// 例外情報、書式指定された文字列と、ログ情報を指定して FATAL レベルのログを出力します
        /// </summary>
        /// <param name="exception">例外情報</param>
        /// <param name="format">書式</param>
        /// <param name="args">パラメータ配列</param>
        public void Fatal(System.Exception exception, string format, params Object[] args)
        {
            // 文字列の中の改行文字を除去する
            format = RemoveReturn(format);
            args = RemoveReturn(args);

            // Formatted here because log4net's FatalFormat takes no exception.
            string output = string.Format(format, args);
            _logger.Fatal(output, exception);
        }

        /// <summary>
        /// 指定された文字列を書式指定して FATAL レベルのログを出力します
        /// </summary>
        /// <param name="provider">書式情報</param>
        /// <param name="format">書式</param>
        /// <param name="args">パラメータ配列</param>
        public void Fatal(IFormatProvider provider, string format, params Object[] args)
        {
            // 文字列の中の改行文字を除去する
            format = RemoveReturn(format);
            args = RemoveReturn(args);

            // Formatting is left to log4net, which formats only when FATAL is enabled.
            _logger.FatalFormat(provider, format, args);
        }

        /// <summary>
        /// 例外情報、ログメッセージを指定して FATAL レベルのログを出力します
        /// </summary>
        /// <param name="exception">例外情報</param>
        /// <param name="message">ログメッセージ</param>
        public void Fatal(System.Exception exception, string message)
        {
            // 文字列の中の改行文字を除去する
            message = RemoveReturn(message);

            // The exception text is written with its line breaks.
            _logger.Fatal(message, exception);
        }

        /// <summary>
        /// 指定された文字列を書式指定して FATAL レベルのログを出力します
        /// </summary>
        /// <param name="format">書式</param>
        /// <param name="args">パラメータ配列</param>
        public void Fatal(string format, params Object[] args)
        {
            // 文字列の中の改行文字を除去する
            format = RemoveReturn(format);
            args = RemoveReturn(args);

            // Formatting is left to log4net, which formats only when FATAL is enabled.
            _logger.FatalFormat(format, args);
        }
        
        /// <summary>
        /// 例外情報を指定して FATAL レベルのログを出力します
        /// </summary>
        /// <param name="exception">例外情報</param>
        public void Fatal(Exception exception)
        {
            // The exception goes to log4net uncleaned.
            _logger.Fatal(exception);
        }

        /// <summary>
        /// ログメッセージを指定して FATAL レベルのログを出力します
        /// </summary>
        /// <param name="message">ログメッセージ</param>
        public void Fatal(string message)
        {
            // 文字列の中の改行文字を除去する
            message = RemoveReturn(message);

            _logger.Fatal(message);
        }

        /// <summary>
        /// ログメッセージを指定して FATAL レベルのログを出力します
        /// </summary>
        /// <param name="obj">ログメッセージ</param>
        public void Fatal(Object obj)
        {
            // 文字列の中の改行文字を除去する
            obj = RemoveReturn(obj);

            _logger.Fatal(obj);
        }

        /// <summary>
        /// 例外情報、書式指定された文字列と、書式情報を指定して INFO レベルのログを出力します
        /// </summary>
        /// <param name="exception">例外情報</param>
        /// <param name="format">書式</param>
        /// <param name="provider">書式情報</param>
        /// <param name="args">パラメータ配列</param>
        public void Info(System.Exception exception, string format, IFormatProvider provider, params Object[] args)
        {
            // 文字列の中の改行文字を除去する
            format = RemoveReturn(format);
            // Arguments are cleaned separately from the format, because line breaks could also
            // come in through the substituted values.
            args = RemoveReturn(args);

            // Formatted here because log4net's InfoFormat takes no exception.
            string output = string.Format(provider, format, args);
            _logger.Info(output, exception);
        }

        /// <summary>
        /// 例外情報、書式指定された文字列と、ログ情報を指定して INFO レベルのログを出力します
        /// </summary>
        /// <param name="exception">例外情報</param>
        /// <param name="format">書式</param>
        /// <param name="args">パラメータ配列</param>
        public void Info(System.Exception exception, string format, params Object[] args)
        {
            // 文字列の中の改行文字を除去する
            format = RemoveReturn(format);
            args = RemoveReturn(args);

            // Formatted here because log4net's InfoFormat takes no exception.
            string output = string.Format(format, args);
            _logger.Info(output, exception);
        }

        /// <summary>
        /// 指定された文字列を書式指定して INFO レベルのログを出力します
        /// </summary>
        /// <param name="provider">書式情報</param>
        /// <param name="format">書式</param>
        /// <param name="args">パラメータ配列</param>
        public void Info(IFormatProvider provider, string format, params Object[] args)
        {
            // 文字列の中の改行文字を除去する
            format = RemoveReturn(format);
            args = RemoveReturn(args);

            // Formatting is left to log4net, which formats only when INFO is enabled.
            _logger.InfoFormat(provider, format, args);
        }

        /// <summary>
        /// 例外情報、ログメッセージを指定して INFO レベルのログを出力します
        /// </summary>
        /// <param name="exception">例外情報</param>
        /// <param name="message">ログメッセージ</param>
        public void Info(System.Exception exception, string message)
        {
            // 文字列の中の改行文字を除去する
            message = RemoveReturn(message);

            // The exception text is written with its line breaks.
            _logger.Info(message, exception);
        }

        /// <summary>
        /// 指定された文字列を書式指定して INFO レベルのログを出力します
        /// </summary>
        /// <param name="format">書式</param>
        /// <param name="args">パラメータ配列</param>
        public void Info(string format, params Object[] args)
        {
            // 文字列の中の改行文字を除去する
            format = RemoveReturn(format);
            args = RemoveReturn(args);

            // Formatting is left to log4net, which formats only when INFO is enabled.
            _logger.InfoFormat(format, args);
        }

        /// <summary>
        /// 例外情報を指定して INFO レベルのログを出力します
        /// </summary>
        /// <param name="exception">例外情報</param>
        public void Info(Exception exception)
        {
            // The exception goes to log4net uncleaned.
            _logger.Info(exception);
        }

        /// <summary>
        /// ログメッセージを指定して INFO レベルのログを出力します
        /// </summary>
        /// <param name="message">ログメッセージ</param>
        public void Info(string message)
        {
            // 文字列の中の改行文字を除去する
            message = RemoveReturn(message);

            _logger.Info(message);
        }

        /// <summary>
        /// ログメッセージを指定して INFO レベルのログを出力します
        /// </summary>
        /// <param name="obj">ログメッセージ</param>
        public void Info(Object obj)
        {
            // 文字列の中の改行文字を除去する
            obj = RemoveReturn(obj);

            _logger.Info(obj);
        }

        /// <summary>
        /// ログ項目を指定して、そのログレベルのログを出力します
        /// </summary>
        /// <param name="item">ログ項目</param>
        public void Log(Slf.LogItem item)
        {
            // A null item is ignored instead of throwing.
            if (item == null)
            {
                return;
            }

            // Every level goes through the exception-and-message overloads, so the message is
            // cleaned even when Exception is null.
            switch (item.LogLevel)
            {
                case Slf.LogLevel.Debug:
                    Debug(item.Exception, item.Message);
                    break;

                case Slf.LogLevel.Warn:
                    Warn(item.Exception, item.Message);
                    break;

                case Slf.LogLevel.Error:
                    Error(item.Exception, item.Message);
                    break;

                case Slf.LogLevel.Fatal:
                    Fatal(item.Exception, item.Message);
                    break;

                // Info and any other level not listed are written at INFO.
                default:
                    Info(item.Exception, item.Message);
                    break;
            }
        }

        /// <summary>
        /// Logger の名称を取得します
        /// </summary>
        public string Name
        {
            get
            {
                // This is the log4net logger's name, fixed when the field is initialized.
                return _logger.Logger.Name;
            }
        }

        /// <summary>
        /// 例外情報、書式指定された文字列と、書式情報を指定して WARN レベルのログを出力します
        /// </summary>
        /// <param name="exception">例外情報</param>
        /// <param name="format">書式</param>
        /// <param name="provider">書式情報</param>
        /// <param name="args">パラメータ配列</param>
        public void Warn(System.Exception exception, string format, IFormatProvider provider, params Object[] args)
        {
            // 文字列の中の改行文字を除去する
            format = RemoveReturn(format);
            // Arguments are cleaned separately from the format, because line breaks could also
            // come in through the substituted values.
            args = RemoveReturn(args);

            // Formatted here because log4net's WarnFormat takes no exception.
            string output = string.Format(provider, format, args);
            _logger.Warn(output, exception);
        }

        /// <summary>
        /// 例外情報、書式指定された文字列と、ログ情報を指定して WARN レベルのログを出力します
        /// </summary>
        /// <param name="exception">例外情報</param>
        /// <param name="format">書式</param>
        /// <param name="args">パラメータ配列</param>
        public void Warn(System.Exception exception, string format, params Object[] args)
        {
            // 文字列の中の改行文字を除去する
            format = RemoveReturn(format);
            args = RemoveReturn(args);

            // Formatted here because log4net's WarnFormat takes no exception.
            string output = string.Format(format, args);
            _logger.Warn(output, exception);
        }

        /// <summary>
        /// 指定された文字列を書式指定して WARN レベルのログを出力します
        /// </summary>
        /// <param name="provider">書式情報</param>
        /// <param name="format">書式</param>
        /// <param name="args">パラメータ配列</param>
        public void Warn(IFormatProvider provider, string format, params Object[] args)
        {
            // 文字列の中の改行文字を除去する
            format = RemoveReturn(format);
            args = RemoveReturn(args);

            // Formatting is left to log4net, which formats only when WARN is enabled.
            _logger.WarnFormat(provider, format, args);
        }

        /// <summary>
        /// 例外情報、ログメッセージを指定して WARN レベルのログを出力します
        /// </summary>
        /// <param name="exception">例外情報</param>
        /// <param name="message">ログメッセージ</param>
        public void Warn(System.Exception exception, string message)
        {
            // 文字列の中の改行文字を除去する
            message = RemoveReturn(message);

            // The exception text is written with its line breaks.
            _logger.Warn(message, exception);
        }

        /// <summary>
        /// 指定された文字列を書式指定して WARN レベルのログを出力します
        /// </summary>
        /// <param name="format">書式</param>
        /// <param name="args">パラメータ配列</param>
        public void Warn(string format, params Object[] args)
        {
            // 文字列の中の改行文字を除去する
            format = RemoveReturn(format);
            args = RemoveReturn(args);

            // Formatting is left to log4net, which formats only when WARN is enabled.
            _logger.WarnFormat(format, args);
        }

        /// <summary>
        /// 例外情報を指定して WARN レベルのログを出力します
        /// </summary>
        /// <param name="exception">例外情報</param>
        public void Warn(Exception exception)
        {
            // The exception goes to log4net uncleaned.
            _logger.Warn(exception);
        }

        /// <summary>
        /// ログメッセージを指定して WARN レベルのログを出力します
        /// </summary>
        /// <param name="message">ログメッセージ</param>
        public void Warn(string message)
        {
            // 文字列の中の改行文字を除去する
            message = RemoveReturn(message);

            _logger.Warn(message);
        }

        /// <summary>
        /// ログメッセージを指定して WARN レベルのログを出力します
        /// </summary>
        /// <param name="obj">ログメッセージ</param>
        public void Warn(Object obj)
        {
            // 文字列の中の改行文字を除去する
            obj = RemoveReturn(obj);

            _logger.Warn(obj);
        }

        #endregion      
    }
}
