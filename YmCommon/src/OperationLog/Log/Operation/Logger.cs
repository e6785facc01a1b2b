/*
 * Writes finished operation-log text through one lazily created log4net logger. The first read of
 * Instance builds the object, and its Initialize looks up the logger named by LoggerName unless
 * Suppressor reports that logging is turned off. In that case loggerInstance stays null and every
 * later Log call does nothing. A failure while writing is reported to the MessageCenter logger
 * instead of being thrown.
 */
using System;
using System.Reflection;

using log4net;
using log4net.Repository;
using log4net.Core;

using Obtato.MessageCenter.Client.Log;

namespace Obtato.OperationLog.Log.Operation
{
    /// <summary>
    /// 製品操作ログ出力用クラス。
    /// </summary>
	internal class Logger : ConfiguredLogger_OpeLog
	{
        /// <summary>
        /// ロガー名。
        /// </summary>
        private const string LoggerName = "Obtato.OperationLogger";

        /// <summary>
        /// インスタンス。
        /// </summary>
        private static Logger instance;

        /// <summary>
        /// ロガーインスタンス。
        /// </summary>
        private ILogger loggerInstance;

        /// <summary>
        /// コンストラクタ。
        /// </summary>
		private Logger()
		{
			Initialize();
		}

        /// <summary>
        /// インスタンスを返します。
        /// </summary>
		public static Logger Instance
		{
			get
			{
				if (instance == null)
				{
					instance = new Logger();
				}
				return instance;
			}
		}

        /// <summary>
        /// 各種初期化処理を行います。
        /// </summary>
		private void Initialize()
		{
			// Initialize only runs from the private constructor, so the suppression decision and
			// the logger lookup are fixed for the life of the singleton.
			if (loggerInstance != null || Suppressor.Instance.IsSuppress)
			{
				return;
			}

			//呼び出し元のアセンブリ名を取得
			loggerInstance = LoggerManager.GetLogger(Assembly.GetCallingAssembly(), LoggerName);
		}

        /// <summary>
        /// ログ出力処理
        /// </summary>
        /// <param name="message">ログメッセージ</param>
        public void Log(string message)
		{
			if (loggerInstance != null)
			{
				try
				{
                    //引数message書き出し処理
                    {
						// The message is passed at Level.All without changes, so callers such as
						// OpeLogProxy.WriteFlush append their own line break.
						loggerInstance.Log(this.GetType(), Level.All, message, null);
					}
				}
				catch (Exception ex)
				{
					// The exception is reported with a maintenance code and not rethrown, so a
					// failed write never reaches the caller.
					Obtato.MessageCenter.Client.Log.Logger.Instance.Error(
						new Obtato.MessageCenter.Client.Log.MaintenanceCode(70001, 1000),
						"製品操作ログの出力に失敗しました。",
						ex);
				}
			}
		}
	}
}
