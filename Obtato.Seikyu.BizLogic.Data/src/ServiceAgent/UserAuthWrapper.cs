/*
 * Passes calls straight to StartupProxy. One method opens the network settings dialog with a help
 * path and a context ID, and three return single flags from the quick-navigator setting.
 */
using Obtato.Common.Core;
using Obtato.YmActivateProxy.Managed;

namespace Obtato.Seikyu.BizLogic.Data.ServiceAgent
{
    /// <summary>
    /// ライセンス認証モジュールのラッパークラス
    /// </summary>
    [CoverageExclusive("ライセンス認証モジュールのラッパークラスのため")]
    public class UserAuthWrapper : IUserAuthWrapper
    {
        /// <summary>
        /// ネットワーク設定
        /// </summary>
        /// <param name="helpPath"></param>
        /// <param name="contextID"></param>
        public void PrefUI(string helpPath, uint contextID)
        {
            StartupProxy.ViewNetworkSettingDialog(helpPath, contextID);
        }

        /// <summary>
        /// Each getter fetches the setting again, so nothing is cached here and every call makes
        /// its own fetch.
        /// </summary>
        public bool GetIsShowInfo()
        {
            return StartupProxy.GetQuickNavigatorSetting().IsShowObtatoInfo;
        }

        public bool GetIsShowAllInfo()
        {
            return StartupProxy.GetQuickNavigatorSetting().IsShowAllInfo;
        }

        public bool GetIsShowFAQ()
        {
            return StartupProxy.GetQuickNavigatorSetting().IsShowFAQ;
        }
    }
}
