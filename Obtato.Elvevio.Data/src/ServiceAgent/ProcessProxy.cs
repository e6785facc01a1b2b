/*
 * Thin wrappers over Process.Start. One starts an already configured Process and returns whether a
 * new process began; the other starts a target given by name.
 */
using System.Diagnostics;
using System.Security.Permissions;

namespace Obtato.Elvevio.Data.ServiceAgent
{
	/// <summary>
	/// プロセス操作を行うためのProxyクラス。
	/// </summary>
	public class ProcessProxy : IProcessProxy
	{
        public bool Start(Process proc)
        {
            return proc.Start();
        }

        /// <summary>
        /// 指定したファイルをシステムの規定でオープンを試みる。
        /// </summary>
        /// <param name="target">オープンする対象ファイル名</param>
        public void Start(string target)
        {
            Process.Start(target);
        }
    }
}
