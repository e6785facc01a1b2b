namespace Obtato.Invoice.Proxy.DataDef.Enums
{
    /// <summary>
    /// 再紐づけ確認結果を扱う要素を定義する
    /// </summary>
    public enum ConfirmRelinkingResultEnum
    {
        /// <summary>
        /// 何も確認しなかった
        /// </summary>
        None,
        /// <summary>
        /// 再紐づけ確認を続行した
        /// </summary>
        Continue,
        /// <summary>
        /// 再紐づけ確認をキャンセルした
        /// </summary>
        Abort
    }
}
