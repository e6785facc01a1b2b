namespace Obtato.Invoice.Proxy.DataDef.Enums
{
    /// <summary>
    /// 紐づけ結果を扱う要素を定義する
    /// </summary>
    public enum LinkingResultEnum
    {
        /// <summary>
        /// 何れでもない状態
        /// </summary>
        None,
        /// <summary>
        /// 正常終了した
        /// </summary>
        Success,
        /// <summary>
        /// 再紐づけを行う必要がある
        /// </summary>
        NeedRelinking,
        /// <summary>
        /// 第一回目の紐づけを行う必要がある
        /// </summary>
        NeedLinking,
    }
}
