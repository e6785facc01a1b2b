/*
 * Generic base for DAOs that keep entities as Storage rows. GetQuery sets up the injected query
 * provider with this DAO's connection, transaction, storage key and flags, then wraps it in a LINQ
 * Query. Create and Update first refresh FrecencyScore when the model implements IFrecency, then
 * ask the subclass for a Storage and run it through CudCommands. Subclasses decide how a model
 * maps to a Storage and whether one key holds many entities.
 */
using System;
using System.Data;
using System.Data.SQLite;
using System.Linq;
using Unity;
using Obtato.Seikyu.BizLogic.Data.DataSource.Core;
using Obtato.Seikyu.BizLogic.Data.DataSource.DaoImpl.DbCommands;
using Obtato.Seikyu.BizLogic.Data.DataSource.DaoImpl.Linq;
using Obtato.Seikyu.BizLogic.Data.DataSource.DaoImpl.Models;
using Obtato.Seikyu.Model;
using Obtato.Seikyu.Model.Logic;

namespace Obtato.Seikyu.BizLogic.Data.DataSource.DaoImpl
{
    public abstract class CommonStorageDaoBase<T> : IDao<T>, IConnectionInfo
    {
        private readonly Guid _id;
        [Dependency]
        public IStorageQueryProvider<T> Provider { get; set; }
        [Dependency]
        public IStorageCrudCommands CudCommands { get; set; }
        /// <summary>
        /// Passed to the query provider in GetQuery; this class does not read it anywhere else.
        /// </summary>
        public bool SupressError { get; set; }

        public CommonStorageDaoBase(SQLiteConnection con, SQLiteTransaction tran, bool supressError, Guid id)
        {
            _id = id;
            Connection = con;
            Transaction = tran;
            SupressError = supressError;
        }

        #region IDao<T>メンバ

        public IQueryable<T> GetQuery()
        {
            // The provider is set up again on every call, so queries always use the current
            // Connection and Transaction, even if those properties changed after construction.
            Provider.ConnectionInfo = this;
            Provider.Commands = CudCommands;
            Provider.Key = _id;
            Provider.IsMutiEntity = IsMultiEntity;
            Provider.SupressError = SupressError;

            return new Query<T>(Provider);
        }
        public void Create(T model)
        {
            var frecency = model as IFrecency;
            if(frecency != null)
            {
                frecency.FrecencyScore = FrecencyManager.GetFrecencyScore(frecency);
            }

            var storage = GetCreatingStorage(model);

            // When the subclass packs a whole list under one key, the old row for that key is
            // removed so the insert that follows replaces it.
            if(IsMultiEntity)
            {
                // 万が一に備えて削除しておく
                CudCommands.ExecuteDelete(storage, Connection, Transaction);
            }
            CudCommands.ExecuteInsert(storage, Connection, Transaction);
        }

        public void Update(T model)
        {
            var frecency = model as IFrecency;
            if(frecency != null)
            {
                frecency.FrecencyScore = FrecencyManager.GetFrecencyScore(frecency);
            }

            // Zero affected rows means no row matched the storage key; this surfaces as a
            // DataException instead of a silent no-op.
            if(CudCommands.ExecuteUpdate(GetUpdatingStorage(model), Connection, Transaction) == 0)
            {
                throw new DataException("指定されたストレージキーのデータが見つかりませんでした。");
            }
        }

        public abstract void Delete(T model);

        #endregion

        #region IConnectionInfo メンバ

        public SQLiteConnection Connection
        {
            get;
            set;
        }

        public SQLiteTransaction Transaction
        {
            get;
            set;
        }

        #endregion

        protected abstract Storage GetCreatingStorage(T model);

        protected abstract Storage GetUpdatingStorage(T model);

        /// <summary>
        /// True when all entities share one storage key as a list; it selects delete-before-insert
        /// in Create and is handed to the provider.
        /// </summary>
        protected abstract bool IsMultiEntity { get; }
    }
}
