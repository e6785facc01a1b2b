/*
 * Abstract DAO base that writes each model as a Storage record through the subclass's CudCommands
 * and then mirrors the write into an info table through subclass hooks. Queries go through an
 * injected key-value provider that is rewired with this DAO's connection, commands, cache and
 * error flag on every GetQuery call. Create and Update recompute the frecency score of IFrecency
 * models before serializing. Update and Delete evict the model from the cache before writing.
 * Subclasses supply CreateStorage, the three info-table hooks, CudCommands and Cache.
 */
using System.Collections.Generic;
using System.Linq;
using System.Linq.Expressions;
using System.Data.SQLite;
using Obtato.Seikyu.BizLogic.Data.DataSource.Core;
using Obtato.Seikyu.BizLogic.Data.DataSource.DaoImpl.DbCommands;
using Obtato.Seikyu.BizLogic.Data.DataSource.DaoImpl.Linq;
using Obtato.Seikyu.BizLogic.Data.DataSource.Cache;
using Obtato.Seikyu.BizLogic.Data.DataSource.DaoImpl.Models;
using Obtato.Seikyu.Model.Logic;
using Obtato.Seikyu.Model;

namespace Obtato.Seikyu.BizLogic.Data.DataSource.DaoImpl
{
	public abstract class EntityStorageDaoBase<T> : IDao<T>, IConnectionInfo
	{
		public SQLiteConnection Connection { get; set; }
		public SQLiteTransaction Transaction { get; set; }

		/// <summary>
		/// Set by Unity property injection after construction, not by the constructor, so GetQuery
		/// needs the container to have built this object.
		/// </summary>
		[Unity.Dependency]
		public IKeyValueQueryProvider<T> Provider { get; set; }

		public abstract IStorageCrudCommands CudCommands { get; set; }
		public abstract IKeyValueDataCache Cache { get; set; }

		public bool SupressError { get; set; }

		public EntityStorageDaoBase(SQLiteConnection con, SQLiteTransaction tran, bool supressError)
		{
			Connection = con;
			Transaction = tran;
			SupressError = supressError;
		}

		/// <summary>
		/// The provider's settings are overwritten on each call, so the returned query runs on this
		/// DAO's current connection, transaction and cache.
		/// </summary>
		public IQueryable<T> GetQuery()
		{
			Provider.ConnectionInfo = this;
			Provider.Commands = this.CudCommands;
			Provider.Cache = this.Cache;
			Provider.SupressError = this.SupressError;
			return new Query<T>(this.Provider);
		}

		public void Create(T model)
		{
			// The score is set on the model first so the serialized blob carries the fresh value.
			if (model is IFrecency frModel)
			{
				frModel.FrecencyScore = FrecencyManager.GetFrecencyScore(frModel);
			}

			CudCommands.ExecuteInsert(CreateStorage(model), Connection, Transaction);
			ExecuteInsertInfoTable(Connection, Transaction, model);
		}

		public void Update(T model)
		{
			if (model is IFrecency frModel)
			{
				frModel.FrecencyScore = FrecencyManager.GetFrecencyScore(frModel);
			}

			// The cached copy is dropped before the write so later queries do not return the old
			// model.
			Cache.Remove(model);
			CudCommands.ExecuteUpdate(CreateStorage(model), Connection, Transaction);
			ExecuteUpdateInfoTable(Connection, Transaction, model);
		}

		public void Delete(T model)
		{
			Cache.Remove(model);
			CudCommands.ExecuteDelete(CreateStorage(model), Connection, Transaction);
			ExecuteDeleteInfoTable(Connection, Transaction, model);
		}

		protected abstract Storage CreateStorage(T model);
		protected abstract void ExecuteInsertInfoTable(SQLiteConnection con, SQLiteTransaction tran, T model);
		protected abstract void ExecuteUpdateInfoTable(SQLiteConnection con, SQLiteTransaction tran, T model);
		protected abstract void ExecuteDeleteInfoTable(SQLiteConnection con, SQLiteTransaction tran, T model);
	}
}
