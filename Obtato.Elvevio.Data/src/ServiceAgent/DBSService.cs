/*
 * Launches the DBS module executable that sits beside the entry assembly: plain, with the settings
 * option, or with the send option for a backup file. RunBackup hands the send to a delegate
 * started with BeginInvoke, so the caller returns at once. That background call waits for the
 * module to exit and then deletes the sent file, whether or not the run succeeded. IsDbsRunning
 * reports whether a named global mutex is already held elsewhere.
 */
using System.Diagnostics;
using System.IO;
using System.Reflection;
using System.Threading;

namespace Obtato.Elvevio.Data.ServiceAgent
{
	public class DBSService : IDBSService
	{
		private static readonly string _DBSModuleName = "Sedatarel.exe";
		private static readonly string _SettingOption = "-option";
		private static readonly string _SendOption    = "-send";

		private string _executePath = string.Empty;
		private delegate void AsyncDelegate();
		private readonly string _mutexName = @"Global\DBS_Client";

		public DBSService()
		{
			// The module is looked up in the entry assembly's folder, not in this library's
			// folder.
			_executePath  = System.IO.Path.GetDirectoryName(System.Reflection.Assembly.GetEntryAssembly().Location);
		}

		public void RunComSetting()
		{
			var startInfo = new System.Diagnostics.ProcessStartInfo(System.IO.Path.Combine(_executePath, _DBSModuleName), _SettingOption );
			System.Diagnostics.Process.Start(startInfo);
		}

		public void RunBackup(string fileName)
		{
			// UI スレッドをブロックするので非同期で実行
			var task = new AsyncDelegate(() => _Run(fileName));
			// No callback or EndInvoke is used, so the caller never sees when the send finishes.
			task.BeginInvoke(null, null);
		}

		/// <summary>
		/// DBSにファイルを送信する。
		/// 処理中UIブロックするので、非同期にて送信を行う
		/// </summary>
		private void _Run(string fileName)
		{
			try
			{
				// Quotes the path so a file name containing spaces reaches the module as one
				// argument.
				var tmpFileName = "\"" + fileName + "\"";
				var toOption = _SendOption + " " + tmpFileName;

				using (var withBlockVariable = new System.Diagnostics.Process())
				{
					withBlockVariable.StartInfo = new System.Diagnostics.ProcessStartInfo(System.IO.Path.Combine(_executePath, _DBSModuleName), toOption);
					withBlockVariable.Start();
					// ファイルの送信が終わるまで待機する
					withBlockVariable.WaitForExit();
				}

			}
			catch
			{
				// 通信エラー
				throw;
			}
			finally
			{
				// 送信対象のファイルを削除
				System.IO.File.Delete(fileName);
			}
		}

		public void ShowBrowser()
		{
			System.Diagnostics.Process.Start(System.IO.Path.Combine(_executePath,_DBSModuleName));
		}

		/// <summary>
		/// Mutexを使ってDBSが起動中かどうかを判定する
		/// </summary>
		public bool IsDbsRunning()
		{
			// WaitOne(0) tries to take the mutex without waiting, and failure means another holder
			// owns it.
			var mt = new Mutex(false,_mutexName);
			try
			{
				if (!mt.WaitOne(0, false))
				{
					// Mutex取得出来ず
					return true;
				}
				// Mutex取得出来たらfalse
				return false;
			}
			finally
			{
				// Mutex開放
				mt.Close();
				mt = null;
			}

		}
	}
}
