/*
 * Holds one log entry as settable properties. The constructor fills empty strings, the Info level
 * and the current local time with its UTC offset. Clone copies every property into a new item.
 */
using System;
using System.Xml.Serialization;

namespace Slf
{
	public class LogItem
	{
		#region プロパティ

		/// <summary>重要度
		/// </summary>
		public LogLevel LogLevel
		{
			get;
			set;
		}

		public DateTimeOffset Timestamp
		{
			get;
			set;
		}
		
		/// <summary>題名
		/// </summary>
		public string Title
		{
			get;
			set;
		}

		/// <summary>メッセージ (要約)
		/// </summary>
		public string Message
		{
			get;
			set;
		}

		public string LoggerName
		{
			get;
			set;
		}

		/// <summary>
		/// Excluded from XML serialization, unlike the other properties.
		/// </summary>
		[XmlIgnore]
		public Exception Exception
		{
			get;
			set;
		}

		/// <summary>
		/// Not set by the constructor, so it stays null unless assigned.
		/// </summary>
		public int? EventId
		{
			get;
			set;
		}

		#endregion

		#region コンストラクタ

		public LogItem()
		{
			this.Title = string.Empty;
			this.Message = string.Empty;
			this.LogLevel = LogLevel.Info;
			this.LoggerName = string.Empty;
			this.Timestamp = DateTimeOffset.Now;
		}

		#endregion

		/// <summary>
		/// This is a shallow copy: the clone refers to the same Exception object.
		/// </summary>
		public LogItem Clone()
		{
			return new LogItem
			{
				Title = this.Title,
				Message = this.Message,
				Exception = this.Exception,
				EventId = this.EventId,
				LogLevel = this.LogLevel,
				Timestamp = this.Timestamp,
				LoggerName = this.LoggerName
			};
		}
	}

}
