namespace Obtato.Seikyu.BizLogic.Data.ServiceAgent
{
    /// <summary>
    /// センタを操作するためのサービスです。
    /// 主に認証関連のダイアログを操作します。
    /// </summary>
    public interface ICenterService
    {
        /// <summary>
        /// 製品情報を表示させます。
        /// </summary>
        /// <param name="helpPath">ヘルプファイルのパス</param>
        /// <param name="contextID">ヘルプコンテキストID</param>
        void LaunchPrefUI(string helpPath, uint contextID);
    }
}
