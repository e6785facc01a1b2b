/*
 * Thin wrapper over System.Diagnostics.Process that lets callers start processes or open files and
 * URLs through an injectable interface.
 */
using System.Diagnostics;
using System.Diagnostics.CodeAnalysis;

namespace Obtato.Seikyu.BizLogic.Data.ServiceAgent
{
    /// <summary>
    /// Processのプロキシクラス
    /// </summary>
    [Obtato.Common.Core.CoverageExclusive("OS機能のラッパークラスのため")]
    public class ProcessProxy : IProcessProxy
    {
        /// <summary>
        /// Processを開始するプロキシ
        /// </summary>
        /// <param name="proc">Process</param>
        /// <returns>Processを開始したらtrue</returns>
        public bool Start(Process proc)
        {
            return proc.Start();
        }

        /// <summary>
        /// ファイルリソースのプロセスを開始するプロキシ
        /// </summary>
        /// <param name="target">ファイルリソース</param>
        public void Start(string target)
        {
            // Null or empty targets do nothing, and the catch below discards every failure, so
            // callers cannot tell whether the target opened.
            if (string.IsNullOrEmpty(target))
            {
                return;
            }

            try
            {
                Process.Start(target);
            }
            catch
            {
            }
        }
    }
}
