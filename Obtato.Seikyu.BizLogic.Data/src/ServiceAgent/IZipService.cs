namespace Obtato.Seikyu.BizLogic.Data.ServiceAgent
{
    /// <summary>
    /// 郵便番号サービスのインターフェース
    /// </summary>
    public interface IZipService
    {
        /// <summary>
        /// 郵便番号検索の実行
        /// </summary>
        IZipSearchControllerClassWrapper ZipSearchControllerClassWrapper { get; set; }

        /// <summary>
        /// 郵便番号辞書の設定を読み取るレジストリサービス
        /// </summary>
        IRegistoryService ZipRegistoryService { get; set; }

        /// <summary>
        /// 郵便番号から住所を取得
        /// </summary>
        /// <param name="zipCode">郵便番号</param>
        /// <param name="address">住所</param>
        /// <returns>郵便番号の結果</returns>
        bool TryGetAddress(string zipCode, out string address);

        /// <summary>
        /// 初期化処理
        /// </summary>
        void Initialize();
    }
}
