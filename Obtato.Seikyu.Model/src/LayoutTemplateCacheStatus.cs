namespace Obtato.Seikyu.Model
{
    /// <summary>
    /// 帳票レイアウトテンプレートのキャッシュの種類を表す列挙型
    /// </summary>
    public enum LayoutTemplateCacheStatus
    {
        /// <summary>
        /// 未実行
        /// </summary>
        Unexecuted,

        /// <summary>
        /// 実行済
        /// </summary>
        Executed,
    }
}
