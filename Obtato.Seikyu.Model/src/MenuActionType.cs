namespace Obtato.Seikyu.Model
{
    /// <summary>
    /// メニュー動作種別
    /// </summary>
    public enum MenuActionType
    {
        /// <summary>
        /// 帳票編集
        /// </summary>
        FormEdit,

        /// <summary>
        /// 帳票一覧
        /// </summary>
        FormList,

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
        /// データ作成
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
        /// バージョン情報
        /// </summary>
        VersionInfo,

        /// <summary>
        /// 弥生ドライブを開く
        /// </summary>
        InvokeObtatoDrive,
    }
}
