namespace Obtato.Seikyu.Model
{
    /// <summary>
    /// 年号を設定します。
    /// </summary>
    public enum Era
    {
        /// <summary>
        /// 西暦を設定したい時に使います。
        /// </summary>
        Western,

        /// <summary>
        /// 和暦を設定したい時に使います。
        /// </summary>
        Japanease,
    }
}
