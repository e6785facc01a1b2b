/*
 * Writes the product code and a tab chosen from the startup reason to an XML file in the user's
 * temp folder, then sets a named local event so that whatever waits on that event can read the
 * file. SignalSelectTabEvent always writes the file before it signals, so the file is in place
 * when the event fires. If writing fails, it returns quietly without signalling. If the event
 * cannot be opened or set, an error is logged instead. IsRequireSelectTab returns true for every
 * startup state.
 */
using System;
using System.IO;
using System.Collections.Generic;
using System.Security.AccessControl;
using System.Threading;
using System.Runtime.Serialization;
using Obtato.MessageCenter.Client.Log;
using Obtato.MessageCenter.Client.Properties;
using ccdd = Obtato.CommonApp.CCProxy.Communication.DataDef;

namespace Obtato.MessageCenter.Client
{
	/// <summary>
	/// OutProcess用タブ選択情報クラス
	/// </summary>
	[DataContract(Name = "TabSelect", Namespace = "")]
	internal class OutPorcessTabSelector
	{
		#region 定数定義
		/// <summary>
		/// 排他ファイル名
		/// </summary>
		private const string FileName = "Obtato.MessageCenter.TabSelect.xml";
		#endregion

		#region コンストラクタ
		/// <summary>
		/// 初期化
		/// </summary>
		private OutPorcessTabSelector()
		{
		}
		#endregion

		#region メソッド
		/// <summary>
		/// OutPorcess復帰時に、タブ選択機能が必要か判定します
		/// </summary>
		/// <param name="statupState">システム起動状態</param>
		/// <returns></returns>
		public static bool IsRequireSelectTab(StartupState statupState)
		{
			return true;
		}

		/// <summary>
		/// OutPorcess上で、起動するメインスレッドにタブ選択機能を呼び出すイベントを送信する
		/// </summary>
		public static void SignalSelectTabEvent(int? productCode, StartupReason reason)
		{
			try
			{
                CreateTabSelectFile(productCode, reason);
			}
			catch
			{
				// A failed write returns here, so the event is never set for a file that was not
				// written.
				return;
			}

			try
			{
				// OpenExisting throws when no event of this name exists in the session's Local
				// namespace, which sends control to the error log below; Modify rights are enough
				// to call Set.
				EventWaitHandle eventWatiHandle = EventWaitHandle.OpenExisting("Local\\Obtato.MessageCenter.TabSelect", EventWaitHandleRights.Modify);
				eventWatiHandle.Set();

				// A null product code formats as an empty string in the message.
				string message = string.Format(Resources.L61400_10, productCode);

				Logger.Instance.Info(new MaintenanceCode(61400, 10), message, null);
			}
			catch
			{
				Logger.Instance.Error(new MaintenanceCode(61400, 2004), Resources.L61400_2004, null);
			}
		}

		/// <summary>
		/// 起動理由をタブ区分値に変換する。
		/// </summary>
		/// <param name="reason">起動理由</param>
		/// <returns></returns>
		private static ccdd.TabTypeEnums StartupReasonToTabTypeEnums(StartupReason reason)
		{
			// The table is rebuilt on each call, and the indexer throws KeyNotFoundException for a
			// reason not listed here; that exception escapes CreateTabSelectFile and is swallowed
			// by SignalSelectTabEvent's first catch.
			Dictionary<StartupReason, ccdd.TabTypeEnums> dic = new Dictionary<StartupReason, ccdd.TabTypeEnums>()
			{
				{ StartupReason.None, ccdd.TabTypeEnums.HomeTab},
				{ StartupReason.Service, ccdd.TabTypeEnums.HomeTab},
				{ StartupReason.Logon, ccdd.TabTypeEnums.HomeTab},
				{ StartupReason.Product, ccdd.TabTypeEnums.ProductListTab},
				{ StartupReason.DataOpen, ccdd.TabTypeEnums.DataOpenTab},
				{ StartupReason.SupportService, ccdd.TabTypeEnums.SupportPuffTab},
				{ StartupReason.DataOpen_OLRenkei, ccdd.TabTypeEnums.NewOnline},
				{ StartupReason.Hidden, ccdd.TabTypeEnums.MinTab},
				{ StartupReason.DataOpen_Local, ccdd.TabTypeEnums.LocalData }
			};

			return dic[reason];
		}

		/// <summary>
		/// メインスレッド側で設定を復帰させるための情報ファイルを生成。
		/// </summary>
		/// <param name="productCode">プロダクトコード</param>
        private static void CreateTabSelectFile(int? productCode, StartupReason reason)
		{
			OutPorcessTabSelector select = new OutPorcessTabSelector();
			select.ProductID = productCode;
            select.TabID = StartupReasonToTabTypeEnums(reason);

			// 一時フォルダのパスを取得
			String path = string.Empty;
			try
			{
				path = Environment.GetEnvironmentVariable("TEMP", EnvironmentVariableTarget.User);
			}
			catch
			{
				// If reading the user-level TEMP variable throws, the process's temp path is used
				// instead.
				path = System.IO.Path.GetTempPath();
			}

			path = System.IO.Path.Combine(path, FileName);

			// FileMode.Create overwrites any earlier file, so only the latest selection is kept;
			// FileShare.ReadWrite lets a reader open the file while it is being written.
			using (FileStream stream = new FileStream(path, FileMode.Create, FileAccess.Write, FileShare.ReadWrite))
			{
				DataContractSerializer serializer = new DataContractSerializer(typeof(OutPorcessTabSelector));
				serializer.WriteObject(stream, select);
				
				stream.Flush();
				stream.Close();
			}
		}
		#endregion

		#region プロパティ
		/// <summary>
		/// プロダクトID
		/// </summary>
		[DataMember(Order = 0, Name = "ProductID")]
		public int? ProductID { get; set; }

        /// <summary>
        /// Order and Name fix the XML element sequence and names, so renaming the properties does
        /// not change the file format.
        /// </summary>
        [DataMember(Order = 1, Name = "TabID")]
        public ccdd.TabTypeEnums TabID { get; set; }

		#endregion
	}
}
