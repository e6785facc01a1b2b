/*
 * Orders log severity from Debug (1) to Fatal (5), with Undefined as 0.
 */
namespace Slf
{
    public enum LogLevel
    {
        Undefined,
        Debug,
        Info,
        Warn,
        Error,
        Fatal,
    }
}
