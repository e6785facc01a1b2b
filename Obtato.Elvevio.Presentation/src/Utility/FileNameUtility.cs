/*
 * Builds the full path of the file named by HanbaiSDKManager.HANBAI_FILENAME inside the folder of
 * the currently executing assembly.
 */
using System;
using System.Reflection;
using Obtato.Elvevio.Data.DataManagement.Internal;


namespace Obtato.Elvevio.Presentation.Utility
{
	/// <summary>
	/// 販売DLLのパスを取得する
	/// </summary>
	public static class FileNameUtility
	{
		/// <summary>
		/// 販売DLLのパスを取得する
		/// </summary>
		/// <returns>パス</returns>
		public static string GetHanbaiFilePath()
		{

			string updatePath = Assembly.GetExecutingAssembly().Location;
			// Only a backslash counts as separator; if none exists lastIndex is -1, Remove(0)
			// gives an empty string and just the file name is returned.
			int lastIndex = updatePath.LastIndexOf('\\');

			//指定した文字位置まで文字列を削除し、ファイル名を結合する
			return updatePath.Remove(lastIndex + 1) + HanbaiSDKManager.HANBAI_FILENAME;
		}
	}
}
