namespace Obtato.Seikyu.Model
{
    /// <summary>
    /// デフォルトの日付
    /// </summary>
    public enum DefaultFormDate
    {
        /// <summary>
        /// 前回の日付
        /// </summary>
        PrevDate,

        /// <summary>
        /// システムの日付
        /// </summary>
        SysDate,
    }
}
