namespace Obtato.Seikyu.BizLogic.Data.ServiceAgent
{
    /// <summary>
    /// ユーザー認証のサービス
    /// 「税務申告」「給与計算」と共有
    /// </summary>
    public interface IUserAuthWrapper
    {
        /// <summary>
        /// 製品情報を表示させます。
        /// 給与には無し
        /// </summary>
        /// <param name="helpPath">ヘルプファイルのパス</param>
        /// <param name="contextID">ヘルプコンテキストID</param>
        void PrefUI(string helpPath, uint contextID);

        /// <summary>
        /// ユーザー認証のGetIsShowInfo()の値を取得
        /// </summary>
        /// <returns>ユーザー認証のGetIsShowInfo()の値</returns>
        bool GetIsShowInfo();

        /// <summary>
        /// ユーザー認証のGetIsShowAllInfo()の値を取得
        /// </summary>
        /// <returns>ユーザー認証のGetIsShowAllInfo()の値</returns>
        bool GetIsShowAllInfo();

        /// <summary>
        /// ユーザー認証のGetIsShowFAQ()の値を取得
        /// </summary>
        /// <returns>ユーザー認証のGetIsShowFAQ()の値</returns>
        bool GetIsShowFAQ();
    }
}
