/*
 * Working operation logger that writes entries into the OpeLogProxy inherited from
 * OperationLoggerAPI, putting a header of product, user, terminal and process details in front of
 * each record. The first WriteOpeLogString of a record writes the header and opens the Operation
 * element, so later entries land inside it. FlushOpeLog emits the JSON and clears isHeaderExists,
 * so the next write starts a new record. Between writes it tracks the logged-in user ID, read from
 * shared memory, and the last write date, and calls ReCreateLogFile on the shared Logger when
 * either changes.
 */
using System;
using System.Management;
using System.Diagnostics;
using System.Globalization;
using Obtato.CommonApp.CCProxy.Communication.DataDef;
using Obtato.CommonApp.CCProxy.Communication.Communicate.SharedMemory;
using Obtato.CommonApp.CCProxy.Communication.Properties;
using Obtato.YmCommon.BizLogic.Client;
using Obtato.YmUtil.Toolkit;
using Obtato.MessageCenter.Client.Log;
using Obtato.YmCommon.OpeLog;

namespace Obtato.YmCommon.OpeLog
{
	/// <summary>
	/// 製品操作ログを出力するロガー。
	/// </summary>
	public class OperationLogger18 : OperationLogger
	{
		/// <summary>
		/// Cached after the first successful open; stays null and is tried again on the next header
		/// when opening fails or no file exists.
		/// </summary>
		private ComIDFile comIDFile;

		/// <summary>
		/// キーとnullable intの値を書き込むラッパー。
		/// </summary>
		/// <param name="key"></param>
		/// <param name="value"></param>
		protected override void WriteKeyNullableInt32(string key, int? value)
		{
			// Any exception from the write is swallowed, so one failing field does not stop the
			// rest of the header.
			try
			{
				if (value.HasValue)
				{
					//keyを使って、valueの値を書き込む
					WriteKeyDoubleDelegate(key, value.Value);
				}
				else
				{
					//keyを使って、nullを書き込む
					WriteKeyStringDelegate(key, null);
				}
			}
			catch
			{
			}
		}

		/// <summary>
		/// プロダクトタイプを設定。
		/// </summary>
		/// <param name="productType"></param>
		/// <param name="productType2"></param>
		public override	void SetProductType(uint? productType, uint productType2)
		{
			ProductType = productType;
			ProductType2 = productType2;
		}

		/// <summary>
		/// 付加情報を取得する関数ポインタを外部から設定する。
		/// </summary>
		/// <param name="getProductGrade"></param>
		/// <param name="getActivateStatus"></param>
		/// <param name="getCustomerNumber"></param>
		public override void AttachProxyManagerFunctions(Delegate getProductGrade, Delegate getActivateStatus, Delegate getCustomerNumber)
		{
			GetProductGradeDelegate = getProductGrade;
			GetActivateStatusDelegate = getActivateStatus;
			GetCustomerNumberDelegate = getCustomerNumber;
		}

		/// <summary>
		/// 文字列を書き込む。
		/// </summary>
		/// <param name="key"></param>
		/// <param name="value"></param>
		public override void WriteOpeLogString(string key, string value)
		{
            //初回のみロガーを初期化する
            if (isFirstFlg)
            {
                // Reading Instance forces the Logger singleton, with its suppression check and
                // log4net lookup, to be created before the first entry.
                _ = Obtato.OperationLog.Log.Operation.Logger.Instance;
                isFirstFlg = false;
            }

            //ログインしているユーザーIDを取得する
            string a = GetUserID();

            //ユーザーIDが変わった場合はログファイルを作り直す
            if (userID != a)
            {
                // The first call compares against the initial empty ID, so a logged-in user
                // triggers a recreate on the first write. With no user logged in, GetUserID also
                // returns empty and nothing is recreated.
                userID = a;

                Obtato.OperationLog.Log.Operation.Logger.Instance.ReCreateLogFile();
            }
            else if (DateTime.Today != lastLoggingDate)
            {
                //日付が変わった場合もログファイルを作り直す
                Obtato.OperationLog.Log.Operation.Logger.Instance.ReCreateLogFile();
            }

            try
            {
                // Nested calls from WriteHeaderInfo come back through this method; isHeaderExists
                // is already true by then, so they skip this branch.
                if (!isHeaderExists)
                {
                    WriteHeader();
                }
                WriteKeyStringDelegate(key, value);
                // Updated only after a successful write. lastLoggingDate starts as the day of
                // construction, so the first write on a later day also triggers a recreate.
                lastLoggingDate = DateTime.Today;
            }
            catch
            {
            }
        }

        /// <summary>
        /// JSONの先頭にヘッダを書き込む
        /// </summary>
        protected override void WriteHeader()
		{
			// isHeaderExists is set first because WriteHeaderInfo writes LOG_TYPE, LOGIN_USER and
			// UNIQUE_USER_ID through WriteOpeLogString, which would otherwise start a header
			// again. Header fields go to the root before the Operation element opens, so they sit
			// beside it. If the header fails partway, the flag stays true.
			try
			{
				// ヘッダ情報が書き込まれていることを示す
				isHeaderExists = true;

				// ヘッダ情報（製品情報・環境情報）の書き込み
				WriteHeaderInfo();

				// ヘッダ情報の後にOperation要素を作る
				WriteStartOperationLogDelegate();

			}

			catch
			{
			}
		}

        /// <summary>
        /// ヘッダ情報を書き込む
        /// </summary>
        private void WriteHeaderInfo()
        {
            //製品情報

            //製品ID
            WriteKeyNullableUInt32("Product", ProductType);

            //グレード、nullを入れる
            WriteKeyStringDelegate("Grade", null);

            //アクティベート、nullを入れる
            WriteKeyStringDelegate("Activation", null);

            //アカウント、nullを入れる
            WriteKeyStringDelegate("Account", null);


            //環境情報

            //ログの種類
            WriteOpeLogString("LOG_TYPE", "DT_OPELOG");

            //ログイン状態を初期化
            int eachLoginStatus = 0;

            // Refreshing userID here means the nested LOGIN_USER write compares against the same
            // value and normally does not recreate the log file.
            userID = GetUserID();

            //ユーザーIDが取得できた場合はログイン状態とする
            if (!string.IsNullOrEmpty(userID.ToString()))
            {
                // 1 when shared memory gave a user ID, otherwise 0.
                eachLoginStatus = 1;
            }

            //ログイン状態
            WriteKeyNullableInt32("LOGIN_STATUS", eachLoginStatus);

            //ログインユーザー
            WriteOpeLogString("LOGIN_USER", userID);

            //端末のUUID
            string eachUuid = string.Empty;
            try
            {
                // ReadGuid may create the GUID file; it yields an empty string when it cannot read
                // it back, and any exception also leaves eachUuid empty.
                eachUuid = OpeLogFile.ReadGuid();
            }
            catch 
            {
            }

            WriteOpeLogString("UNIQUE_USER_ID", eachUuid);

            //現在日時
            WriteKeyStringDelegate("DateTime", DateTimeOffset.Now.ToString("o"));

            //プロセスID
            WriteKeyNullableInt32("ProcessID", Process.GetCurrentProcess().Id);

            //メインモジュールのファイルバージョン情報
            FileVersionInfo versionInfo = FileVersionInfo.GetVersionInfo(Process.GetCurrentProcess().MainModule.FileName);

            //メジャーバージョン
            WriteKeyNullableInt32("Version", versionInfo.FileMajorPart);

            // COM番号とCOM日付

            if (comIDFile == null)
            {
                try
                {
                    //サポートディレクトリを取得
                    string eachDirectoryPath = FilePath.GetObtatoSupportDirectory();

                    //コンピュータIDファイルを開く
                    comIDFile = ClientInfo.OpenComIDFile(eachDirectoryPath);
                }

                //エラーの場合はnull
                catch
                {
                    // OpenComIDFile logs a fatal entry before rethrowing; the error is absorbed
                    // here and both ComID fields are written as null. When present, ComID-Date is
                    // written as yyyy-MM-dd, not in the slash form kept in the file.
                    comIDFile = null;
                }
            }

            //コンピュータIDが取得できた場合
            if (comIDFile != null && comIDFile.ComID != null)
            {
                //ComIDの日付をComID-Dateに渡す
                WriteKeyStringDelegate("ComID-Date", comIDFile.ComID.Date.ToString("yyyy-MM-dd", CultureInfo.InvariantCulture));

                //ComIDの区別子をComID-Numに渡す
                WriteKeyStringDelegate("ComID-Num", comIDFile.ComID.NumberToString());
            }

            //取得できなかった場合
            else
            {
                //nullを格納
                WriteKeyStringDelegate("ComID-Date", null);

                //nullを格納
                WriteKeyStringDelegate("ComID-Num", null);
            }

            //ログレベル
            WriteKeyStringDelegate("Level", "INFO");
        }

		/// <summary>
		/// JSONを直列化してオペログに掃き出す
		/// </summary>
		public override	void FlushOpeLog()
		{
			try
			{
				WriteFlushDelegate();

				// Cleared only after a successful flush; if the flush throws, the flag stays set
				// and the next write adds to the same record without a new header.
				isHeaderExists = false;
			}
			catch
			{
			}
		}

        /// <summary>
        /// 最後に取得したログインユーザーID
        /// </summary>
        private string userID = string.Empty;

        /// <summary>
        /// 初回の書き込みかどうか
        /// </summary>
        private bool isFirstFlg = true;

        /// <summary>
        /// 最後にログを書き込んだ日付
        /// </summary>
        private DateTime lastLoggingDate = DateTime.Today;

		/// <summary>
        /// ログインユーザーのIDを取得する
        /// </summary>
        /// <returns></returns>
		private string GetUserID()
		{

			// Any failure to open or read the shared-memory block yields an empty ID, which
			// WriteHeaderInfo treats as not logged in.
			try
			{
				//共有メモリからログイン情報を取得する
				MMFManager mmfManager = new MMFManager(Resources.MMFNameUserID);

				mmfManager.Setup<UserIDInfo>();
				mmfManager.Open();

                return mmfManager.Read<UserIDInfo>().UserId;
			}
			catch
			{
                return string.Empty;
			}
		}
	}
}
