namespace Obtato.Seikyu.Model
{
    /// <summary>
    /// マイナス金額のフォーマットを表す列挙型
    /// </summary>
    public enum NegateFormat
    {
        /// <summary>
        /// マイナス
        /// </summary>
        Minus,

        /// <summary>
        /// 括弧
        /// </summary>
        Bracket,
    }
}
