namespace Obtato.Seikyu.Model
{
    /// <summary>
    /// 入金済みの措置
    /// </summary>
    public enum PaidState
    {
        /// <summary>
        /// 入金済
        /// </summary>
        Paid,

        /// <summary>
        /// 未入金
        /// </summary>
        UnPaid,

        /// <summary>
        /// 対象外
        /// </summary>
        NotIntended,
    }
}
