namespace Slf
{
    /// <summary>
    /// ログのレベルを表します。
    /// </summary>
    public enum LogLevel
    {
        /// <summary>
        /// Undefined is the default value zero, so an unset level reads as Undefined rather than
        /// Debug.
        /// </summary>
        Undefined,

        /// <summary>
        /// デバッグレベルを表します。
        /// </summary>
        Debug,

        /// <summary>
        /// 情報レベルを表します。
        /// </summary>
        Info,

        /// <summary>
        /// 警告レベルを表します。
        /// </summary>
        Warn,

        /// <summary>
        /// エラーレベルを表します。
        /// </summary>
        Error,

        /// <summary>
        /// 回復不能な致命的エラーを表します。
        /// </summary>
        Fatal,
    }
}
