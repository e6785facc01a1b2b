/*
 * Non-generic repository base whose only member registers it with an IElvevioContext.
 */
using Unity;
using Obtato.Elvevio.Data.ServiceAgent;

namespace Obtato.Elvevio.Data.DataManagement
{
    public interface IElvevioRepository
    {
        void RegisterToContext(IElvevioContext context);
    }
}
