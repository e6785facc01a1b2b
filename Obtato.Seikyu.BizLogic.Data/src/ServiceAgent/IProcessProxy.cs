using System.Diagnostics;

namespace Obtato.Seikyu.BizLogic.Data.ServiceAgent
{
    /// <summary>
    /// プロセスを起動するインタフェース
    /// </summary>
    public interface IProcessProxy
    {
        /// <summary>
        /// 指定したプロセスを起動する
        /// </summary>
        /// <param name="proc">起動するDiagnosticsプロセスクラスオブジェクト</param>
        /// <returns>起動に成功した場合はTrue</returns>
        bool Start(Process proc);

        /// <summary>
        /// 指定したパスからプロセスを起動する
        /// </summary>
        /// <param name="target">起動するプロセスのパス</param>
        void Start(string target);
    }
}
