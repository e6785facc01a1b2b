namespace Obtato.Invoice.Proxy.DataDef.Enums
{
    /// <summary>
    /// ライセンス確認結果状態
    /// </summary>
    enum CustomActivateStatus
    {
        /// <summary>
        /// 異常
        /// </summary>
        ErrorStatus = -1,

        /// <summary>
        /// 「製品認証済み」
        /// </summary>
        Activated = 0,

        /// <summary>
        /// 「体験制限中」
        /// </summary>
        Trial = 1,

        /// <summary>
        /// 「未認証・体験制限期間終了」
        /// </summary>
        NoActivatedAndNoTrial = 2
    }
}
