namespace Obtato.Seikyu.Model
{
    /// <summary>
    /// カレンダー単位
    /// </summary>
    public enum CalendarUnit
    {
        /// <summary>
        /// 日
        /// </summary>
        Day,
        
        /// <summary>
        /// 月
        /// </summary>
        Month,
        
        /// <summary>
        /// 年
        /// </summary>
        Year,
    }
}
