namespace Obtato.Elvevio.Domain.Model
{
    /// <summary>
    /// Result codes: zero means success and minus one means failure.
    /// </summary>
    public enum HanbaiSDKException
    {
        /// <summary>
        ///  正常
        /// </summary>
        None = 0,
        /// <summary>
        /// 異常
        /// </summary>
        Error = -1,
    }
}
