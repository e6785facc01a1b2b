/*
 * Hands out DAOs in two ways. GetDao resolves a DAO on a new, unopened connection from the engine
 * for each call. Transaction opens one connection, starts a transaction, hands the action a
 * factory bound to that pair, commits when the action returns and rolls back and rethrows when it
 * throws.
 */
using System;
using System.Data.SQLite;
using Unity;
using Obtato.Seikyu.BizLogic.Data.DataSource.Core;

namespace Obtato.Seikyu.BizLogic.Data.DataSource
{
    public class DaoManager : IDaoManager
    {
        private IUnityContainer _container;
        private DataBaseEngine _dbEngine;
        private readonly object _lockObject = new object();

        public DaoManager(IUnityContainer container, DataBaseEngine dbEngine)
        {
            _container = container;
            _dbEngine = dbEngine;
        }

        public T GetDao<T>() where T : IDao
        {
            // Each call creates a separate connection, so DAOs obtained this way do not share a
            // transaction.
            return _container.ResolveDao<T>(_dbEngine.CreateConnection());
        }

        public T GetDao<T>(bool supressError) where T : IDao
        {
            return _container.ResolveDao<T>(_dbEngine.CreateConnection(), supressError);
        }

        public void Transaction(Action<IDaoFactory> action)
        {
            // The lock serialises Transaction calls on this DaoManager instance; GetDao calls are
            // not locked.
            lock (_lockObject)
            {
                using (var con = _dbEngine.CreateConnection())
                {
                    con.Open();
                    using (var tran = con.BeginTransaction())
                    {
                        try
                        {
                            action(_container.ResolveDaoFactory(con, tran));
                            tran.Commit();
                        }
                        catch
                        {
                            if (tran != null)
                            {
                                tran.Rollback();
                            }
                            // The rethrow keeps the original exception and stack trace after the
                            // rollback.
                            throw;
                        }
                    }
                }
            }
        }
    }
}
