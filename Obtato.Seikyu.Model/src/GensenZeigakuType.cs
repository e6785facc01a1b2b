namespace Obtato.Seikyu.Model
{
    /// <summary>
    /// 源泉徴収額の分類
    /// </summary>
    public enum GensenZeigakuType
    {
        /// <summary>
        /// 無し
        /// </summary>
        None,

        /// <summary>
        /// 算出
        /// </summary>
        Calc,

        /// <summary>
        /// 入力
        /// </summary>
        Input,
    }
}
