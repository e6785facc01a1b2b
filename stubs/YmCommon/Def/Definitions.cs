// Stand-in for YmCommon's definitions (outside code).
namespace Obtato.YmCommon.Def
{
    /// <summary>
    /// Product kind, as the module registration numbers it.
    /// </summary>
    public enum Products
    {
    }

    /// <summary>
    /// Level of a message from the licence server.
    /// </summary>
    public enum MessageBoxLevel
    {
        Information,
        Warning,
        Error,
    }
}
