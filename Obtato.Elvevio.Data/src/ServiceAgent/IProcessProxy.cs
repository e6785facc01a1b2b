/*
 * Starts either a prepared Process, returning a bool, or a target given as a string.
 */
using Slf;
using System.Diagnostics;
using Unity;

namespace Obtato.Elvevio.Data.ServiceAgent
{
    /// <summary>
    /// ProcessをProxyする役割を負う。
    /// </summary>
    public interface IProcessProxy
    {
        bool Start(Process proc);
        void Start(string target);
    }
}
