namespace Obtato.Seikyu.Model
{
    /// <summary>
    /// 小数点以下の端数処理方法を表す列挙型
    /// </summary>
    public enum FractionHandling
    {
        /// <summary>
        /// 切り捨て
        /// </summary>
        RoundDown,

        /// <summary>
        /// 切り上げ
        /// </summary>
        RoundUp,

        /// <summary>
        /// 四捨五入
        /// </summary>
        RoundOff,

        /// <summary>
        /// 未設定
        /// </summary>
        Undefined = 999,
    }
}
