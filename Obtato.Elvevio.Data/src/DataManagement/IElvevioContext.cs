/*
 * Pairs SaveChanges and ClearCache with methods that take extra Actions to register for each of
 * them.
 */
using Slf;
using System;
using Unity;
using Obtato.Elvevio.Data.DataAccess.Linq;
using Obtato.Elvevio.Data.ServiceAgent;

namespace Obtato.Elvevio.Data.DataManagement
{
    public interface IElvevioContext
    {
        void SaveChanges();
        void ClearCache();

        void AddSaveChangesAction(Action action);
        void AddClearCacheAction(Action action);
    }
}
