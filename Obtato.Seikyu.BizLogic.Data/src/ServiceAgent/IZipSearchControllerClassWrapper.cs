namespace Obtato.Seikyu.BizLogic.Data.ServiceAgent
{
    /// <summary>
    /// 郵便番号検索サービス
    /// </summary>
    public interface IZipSearchControllerClassWrapper
    {
        /// <summary>
        /// 検索結果の件数取得
        /// </summary>
        int ResultsetCount { get; }

        /// <summary>
        /// 都道府県の情報取得
        /// </summary>
        string State { get; }

        /// <summary>
        /// 市区町村の情報取得
        /// </summary>
        string City { get; }

        /// <summary>
        /// 町域の情報取得
        /// </summary>
        string Town { get; }

        /// <summary>
        /// 郵便番号の情報取得
        /// </summary>
        string ZipCode { get; }

        /// <summary>
        /// 辞書初期化
        /// </summary>
        /// <param name="zipDicPath">郵便番号辞書ファイルパス</param>
        void Initialize(string zipDicPath);

        /// <summary>
        /// 郵便番号検索の実行
        /// </summary>
        /// <param name="zipCode">検索する郵便番号</param>
        void Execute(string zipCode);

        /// <summary>
        /// 検索結果インデックスの設定
        /// 検索結果取得インデックスが検索結果件数を超えないようにする
        /// </summary>
        /// <param name="index">検索結果取得インデックス</param>
        void MoveResultset(int index);
    }
}
