namespace Obtato.Seikyu.Model
{
    /// <summary>
    /// メニュー項目種別
    /// </summary>
    public enum MenuItemType
    {
        /// <summary>
        /// 見積書の作成
        /// </summary>
        CreateQuote,

        /// <summary>
        /// 納品書・請求書の作成
        /// </summary>
        CreateDeliveryInvoice,

        /// <summary>
        /// 領収証の作成
        /// </summary>
        CreateReciept,

        /// <summary>
        /// 見積書の一覧
        /// </summary>
        ViewQuote,

        /// <summary>
        /// 納品書・請求書の一覧
        /// </summary>
        ViewDeliveryInvoice,

        /// <summary>
        /// 領収証の一覧
        /// </summary>
        ViewReciept,

        /// <summary>
        /// 得意先台帳
        /// </summary>
        Customers,

        /// <summary>
        /// 商品台帳
        /// </summary>
        Products,

        /// <summary>
        /// 設定
        /// </summary>
        Setting,

        /// <summary>
        /// CSVインポート
        /// </summary>
        CSVImport,

        /// <summary>
        /// 新規作成
        /// </summary>
        DataManagementCreate,

        /// <summary>
        /// データバックアップ
        /// </summary>
        DataManagementBackup,

        /// <summary>
        /// データの選択
        /// </summary>
        DataManagementSelect,

        /// <summary>
        /// データ復元
        /// </summary>
        DataManagementRestore,

        /// <summary>
        /// 帳票テンプレート
        /// </summary>
        FormTemplateList,

        /// <summary>
        /// お気に入り検索
        /// </summary>
        FavoriteSearchList,

        /// <summary>
        /// カスタム
        /// </summary>
        Custom,

        /// <summary>
        /// バージョン情報
        /// </summary>
        VersionInfo,

        /// <summary>
        /// 弥生ドライブを開く
        /// </summary>
        InvokeObtatoDrive,
    }
}
