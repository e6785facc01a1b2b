/*
 * ShowDialog starts the separate program YmSettingUI.exe from the folder of the running assembly.
 * No dialog is built in this process; the start is handed to Launcher.Start.
 */
using Obtato.YmUtil.Toolkit;
using System.IO;
using System.Reflection;

namespace Obtato.YmActivate.NetworkSettingDialog
{
    /// <summary>
    /// 機能選択ダイアログを複数、逐次的に表示するクラスです
    /// </summary>
    public class SelectShowDialog
    {
        /// <summary>
        /// コンストラクタ
        /// </summary>
        public SelectShowDialog()
        {
        }


        /// <summary>
        /// 機能選択ダイアログの表示
        /// </summary>
        public void ShowDialog()
        {
            ShowSettingUI();
        }


        private static string GetStartupDirectory()
        {
            // 実行中のモジュールのディレクトリを返す
            Module firstModule = Assembly.GetExecutingAssembly().GetModules()[0];
            // The path comes from the first module of the executing assembly, so the result is the
            // folder this assembly was loaded from, not the current working directory.
            return Path.GetDirectoryName(firstModule.FullyQualifiedName);
        }

        private static void ShowSettingUI()
        {
            // 起動先はおいておく
            string startupDir = GetStartupDirectory();
            string uiPath = Path.Combine(startupDir, "YmSettingUI.exe");
            Launcher.Start(uiPath);
        }
    }
}
