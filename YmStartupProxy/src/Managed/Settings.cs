namespace Obtato.YmActivateProxy.Managed
{
    /// <summary>
    /// Quick navigator settings read from the manager.
    /// </summary>
    public class QuickNavigatorSetting
    {
        internal QuickNavigatorSetting(bool isShowObtatoInfo, bool isShowAllInfo, bool isShowFAQ)
        {
            IsShowObtatoInfo = isShowObtatoInfo;
            IsShowAllInfo = isShowAllInfo;
            IsShowFAQ = isShowFAQ;
        }

        public bool IsShowObtatoInfo { get; private set; }

        public bool IsShowAllInfo { get; private set; }

        public bool IsShowFAQ { get; private set; }
    }

    /// <summary>
    /// Online settings read from the manager.
    /// </summary>
    public class OnlineSetting
    {
        internal OnlineSetting(bool isReloadCenterAuto)
        {
            IsReloadCenterAuto = isReloadCenterAuto;
        }

        public bool IsReloadCenterAuto { get; private set; }
    }
}
