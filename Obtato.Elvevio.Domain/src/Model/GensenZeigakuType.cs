namespace Obtato.Elvevio.Domain.Model
{
    /// <summary>
    /// None means the amount is neither calculated nor entered.
    /// </summary>
    public enum GensenZeigakuType
    {
        None,

        /// <summary>
        /// 自動計算する
        /// </summary>
        Calc,

        /// <summary>
        /// 値を入力する
        /// </summary>
        Input,
    }
}
