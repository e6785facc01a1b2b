/*
 * DAO for a LINQ to SQL mapped table. Queries run through an injected provider over one
 * DataContext per DAO, while writes go straight to injected ICudCommands with the connection and
 * transaction.
 */
using System.Linq.Expressions;
using System.Data.SQLite;
using System.Linq;
using System.Data.Linq;
using Obtato.Seikyu.BizLogic.Data.DataSource.Core;
using Obtato.Seikyu.BizLogic.Data.DataSource.DaoImpl.DbCommands;
using Obtato.Seikyu.BizLogic.Data.DataSource.DaoImpl.Linq;

namespace Obtato.Seikyu.BizLogic.Data.DataSource.DaoImpl
{
	public class InfoTableDaoBase<T> : IDao<T>, IConnectionInfo where T : class
	{
		public SQLiteConnection Connection { get; set; }
		public SQLiteTransaction Transaction { get; set; }
		readonly DataContext _context;

		[Unity.Dependency]
		public ILinqTableQueryProviderInterceptor<T> Provider { get; set; }

		[Unity.Dependency]
		public ICudCommands<T> CudCommands { get; set; }

		public bool SupressError { get; set; }

		public InfoTableDaoBase(SQLiteConnection con, SQLiteTransaction tran, bool supressError)
		{
			Connection = con;
			Transaction = tran;
			SupressError = supressError;
			// The context is bound to con and tran here, once; reassigning Connection or
			// Transaction later changes writes but not queries.
			_context = DataContextHelper.CreateDataContext(con, tran);
		}

		public IQueryable<T> GetQuery()
		{
			// The provider gets this DAO's context on each call before the query is built.
			Provider.Context = _context;
			Provider.SupressError = SupressError;
			return new Query<T>(this.Provider);
		}

		public void Create(T model)
		{
			CudCommands.ExecuteInsert(model, Connection, Transaction);
		}

		public void Update(T model)
		{
			CudCommands.ExecuteUpdate(model, Connection, Transaction);
		}

		public void Delete(T model)
		{
			CudCommands.ExecuteDelete(model, Connection, Transaction);
		}
	}
}
