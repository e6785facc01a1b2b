using System;
using System.IO;

namespace Obtato.Elvevio.Data.ServiceAgent
{
    /// <summary>
    /// ファイル操作系API。<br/>
    /// DIを用いる事を前提で、サービスにてファイル操作を行う箇所から定義しています。<br/>
    /// 今後、ファイル系の処理が修正がある問題、
    /// 更にファイル系の特殊処理を加える可能性を考慮したクラス（NUnit用メイン）で、
    /// 純粋にファイル系を扱っている箇所から下記本クラスを使用してください。
    /// </summary>    
	public class FileSystemService : IFileSystemService
	{
		public void Copy(string sourceFileName, string destFileName)
		{
			Copy(sourceFileName, destFileName, false);
		}

		public void Copy(string sourceFileName, string destFileName, bool overwrite)
		{
			// Copyメソッドのリファレンス→http://msdn.microsoft.com/ja-jp/library/system.io.file.copy.aspx

			// 日付等のプロパティをコピーする

			// 日付退避
			DateTime ctime = File.GetCreationTime(sourceFileName);
			// Timestamps are read before the copy, so the source must exist or this throws before
			// anything is copied.
			DateTime wtime = File.GetLastWriteTime(sourceFileName);

			// コピー
			File.Copy(sourceFileName, destFileName, overwrite);

			// 日付復元
			File.SetCreationTime(destFileName, ctime);
			// Creation and last-write times are copied across; last-access time is not.
			File.SetLastWriteTime(destFileName, wtime);
		}

		public void WriteAllText(string path, string contents)
		{
			// 日付退避
			bool existed = File.Exists(path);
			DateTime ctime = File.GetCreationTime(path);
			// A missing file gives placeholder times; they are not restored, so a new file keeps the
			// times it is created with.
			DateTime wtime = File.GetLastWriteTime(path);

			// 書き込み
			File.WriteAllText(path, contents);

			// 日付復元
			if (existed)
			{
				File.SetCreationTime(path, ctime);
				// The file keeps its old timestamps even though its contents changed.
				File.SetLastWriteTime(path, wtime);
			}
		}
	}
}
