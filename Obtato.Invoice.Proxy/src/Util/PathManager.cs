/*
 * Stores the running executable's path once, in the static constructor, from
 * Application.ExecutablePath; ShowWebHelpWrapper loads its library beside it.
 */
using System.Windows.Forms;

namespace Obtato.Invoice.Proxy.Util
{
    class PathManager
    {
        static PathManager()
        {
            ExecutableProductPath = Application.ExecutablePath;
        }

        /// <summary>
        /// 実行プロセスのパス
        /// </summary>
        public static string ExecutableProductPath
        {
            get; private set;
        }
    }
}
