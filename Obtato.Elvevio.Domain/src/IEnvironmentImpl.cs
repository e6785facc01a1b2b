namespace Obtato.Elvevio.Domain
{
    /// <summary>
    /// Supplies environment-specific values to the domain without tying it to a concrete
    /// implementation.
    /// </summary>
    public interface IEnvironmentImpl
    {
        /// <summary>
        /// 外部環境ローダー
        /// </summary>
        IEnvironmentLoader Loader { get; set; }

        /// <summary>
        /// 現在のルートパス
        /// </summary>
        string CurrentRootPath { get; }

        /// <summary>
        /// データディレクトリ
        /// </summary>
        string Data { get; }

        /// <summary>
        /// 索引ディレクトリ
        /// </summary>
        string Index { get; }

        /// <summary>
        /// 帳票レイアウトディレクトリ
        /// </summary>
        string LayoutTemplate { get; }

        /// <summary>
        /// 商品ディレクトリ（DBS日付管理用）
        /// </summary>
        string ProductPathForDBS { get; }

        string Image { get; }

        string Product { get; }

        /// <summary>
        /// A version string kept separately from the product name.
        /// </summary>
        string VersionForReg { get; }
    }
}
