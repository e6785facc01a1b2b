/*
 * A log record with level, time, title, message, logger name, optional exception and optional
 * event id. The constructor fills the text fields with empty strings, the level with Info and the
 * time with the moment of creation.
 */
using System;
using System.Xml.Serialization;

namespace Slf
{
    /// <summary>ログに必要なデータ</summary> 
    public class LogItem
    {
        #region プロパティ
        /// <summary>ログレベルメソッド(Debug,Info,Warning,Error,Exception(Fatal))を取得または設定する。</summary>
        public LogLevel LogLevel { get; set; }

        /// <summary>ログが発生した年月日時秒等を取得または設定する。</summary>
        public DateTimeOffset Timestamp { get; set; }

        /// <summary>ログに表示したい件名を取得または設定する。</summary>
        public String Title { get; set; }

        /// <summary>ログに表示したいメッセージを取得または設定する。</summary>
        public String Message { get; set; }

        /// <summary>ロガー名を取得または設定する。</summary>
        public string LoggerName { get; set; }

        /// <summary>ログに表示したい例外を取得または設定する。</summary>
        [XmlIgnore]
        public Exception Exception { get; set; }

        /// <summary>
        /// <c>null</c> 可能とするログイベント ID
        /// </summary>
        public int? EventId { get; set; }
        #endregion

        #region コンストラクタ
        public LogItem()
        {
            Title = string.Empty;
            Message = string.Empty;
            LogLevel = LogLevel.Info;
            LoggerName = string.Empty;
            // Local time with its offset; callers may overwrite it.
            Timestamp = DateTimeOffset.Now;
        }
        #endregion

        public LogItem Clone()
        {
            // Shallow copy: the Exception object is shared, and Timestamp is copied from the
            // source, overriding the creation time the constructor sets.
            return new LogItem
            {
                Title = Title,
                Message = Message,
                Exception = Exception,
                EventId = EventId,
                LogLevel = LogLevel,
                Timestamp = Timestamp,
                LoggerName = LoggerName,
            };
        }
    }
}
