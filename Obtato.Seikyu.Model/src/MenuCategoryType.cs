using System;

namespace Obtato.Seikyu.Model
{
    /// <summary>
    /// メニューカテゴリータイプ
    /// </summary>
    public enum MenuCategoryType
    {
        /// <summary>
        /// 標準
        /// </summary>
        Normal,

        /// <summary>
        /// コントロール
        /// </summary>
        Control,

        /// <summary>
        /// 帳票テンプレート
        /// </summary>
        [Obsolete("削除予定")]
        FormTemplate,

        /// <summary>
        /// お気に入り検索
        /// </summary>
        [Obsolete("削除予定")]
        FavoriteSearch,

        /// <summary>
        /// データ管理
        /// </summary>
        DataManagement,

        /// <summary>
        /// サポートとサービス
        /// </summary>
        SupportAndService,

        /// <summary>
        /// カスタム
        /// </summary>
        Custom,
    }
}
