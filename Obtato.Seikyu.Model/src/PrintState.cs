namespace Obtato.Seikyu.Model
{
    /// <summary>
    /// 印刷措置
    /// </summary>
    public enum PrintState
    {
        /// <summary>
        /// 印刷済
        /// </summary>
        Printed,

        /// <summary>
        /// 未印刷
        /// </summary>
        UnPrinted,
    }
}
