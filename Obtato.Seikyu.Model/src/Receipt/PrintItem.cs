/*
 * Items that each get their own font and check-box setting on the receipt.
 */
namespace Obtato.Seikyu.Model
{
    /// <summary>
    /// 領収書出力のフォント設定対象項目
    /// </summary>
    public enum PrintItem
    {
        TorihikisakiName,
        Textbiko,
        KounyuBiko,
        NyukinBiko,
        kigen,
        EigyoTantouMemo,
        NyukinMemo,
        Hyomenbiko,
    }
}
