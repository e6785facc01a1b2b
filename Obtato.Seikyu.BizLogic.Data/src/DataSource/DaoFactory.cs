/*
 * Gives out DAOs that all share the one connection and transaction passed in at construction, by
 * resolving each requested type from the Unity container together with that pair.
 */
using System.Data.SQLite;
using Unity;
using Obtato.Seikyu.BizLogic.Data.DataSource.Core;

namespace Obtato.Seikyu.BizLogic.Data.DataSource
{
    /// <summary>
    ///     Unityコンテナを経由せずに使用するDaoファクトリクラス
    /// </summary>
    public class DaoFactory : IDaoFactory
    {
        private IUnityContainer _container;
        private SQLiteConnection _con;
        private SQLiteTransaction _tran;

        public DaoFactory(IUnityContainer container, SQLiteConnection con, SQLiteTransaction tran)
        {
            _container = container;
            _con = con;
            _tran = tran;
        }

        public T GetDao<T>()
        {
            // Every DAO from this factory writes inside the same transaction, so they commit or
            // roll back together.
            return _container.ResolveDao<T>(_con, _tran);
        }
    }
}
