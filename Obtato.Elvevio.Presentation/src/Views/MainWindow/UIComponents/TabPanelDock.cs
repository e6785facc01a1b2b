namespace Obtato.Elvevio.Presentation.Views.MainWindow.UIComponents
{
    /// <summary>
    /// タブの表示位置
    /// </summary>
    public enum TabPanelDock
    {
        /// <summary>
        /// 通常タブ
        /// </summary>
        Tab,

        /// <summary>
        /// 新規タブ
        /// </summary>
        NewTab,

        /// <summary>
        /// ヘルプ
        /// </summary>
        Help,

        /// <summary>
        /// 個人設定
        /// </summary>
        Remnant,
    }
}
