namespace Obtato.Elvevio.Domain.Model
{
    /// <summary>
    /// Groups used to arrange menu entries; values follow declaration order.
    /// </summary>
    public enum MenuCategoryType
    {
        /// <summary>
        /// 普通のメニュー
        /// </summary>
        Normal,
        /// <summary>
        /// 管理系メニュー
        /// </summary>
        Control,
        /// <summary>
        /// 帳票テンプレート
        /// </summary>
        FormTemplate,
        /// <summary>
        /// お気に入り検索
        /// </summary>
        FavoriteSearch,
        /// <summary>
        /// 管理系メニュー
        /// </summary>
        DataManagement,
        /// <summary>
        /// サポートサービス
        /// サポート、サービス、バックオフィス、商品、設定
        /// </summary>
        SupportAndService,
        /// <summary>
        /// Custom and LayoutTemplate have no description and sit after the described groups.
        /// </summary>
        Custom,
        LayoutTemplate,
    }
}
