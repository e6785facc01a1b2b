/*
 * Declares the settings a LINQ provider over key-value Storage rows is given: a builder for the
 * Storage SQL, the connection and transaction, a cache of loaded models, and a flag that swallows
 * errors. All of them are settable after construction.
 */
using System.Linq;
using System.Linq.Expressions;
using Obtato.Seikyu.BizLogic.Data.DataSource.Cache;
using Obtato.Seikyu.BizLogic.Data.DataSource.Core;
using Obtato.Seikyu.BizLogic.Data.DataSource.DaoImpl.DbCommands;

namespace Obtato.Seikyu.BizLogic.Data.DataSource.DaoImpl.Linq
{
    public interface IKeyValueQueryProvider<T> : IQueryProvider
    {
        /// <summary>
        /// Storageテーブルを操作するためのSQLのSelect文、CUD文
        /// </summary>
        IStorageCrudCommands Commands { get; set; }

        /// <summary>
        /// SQLiteコネクションとトランザクション情報
        /// </summary>
        IConnectionInfo ConnectionInfo { get; set; }

        /// <summary>
        /// 複数テーブルのデータをキャッシュする
        /// </summary>
        IKeyValueDataCache Cache { get; set; }

        /// <summary>
        /// 例外をすべてキャッチする場合はtrue
        /// </summary>
        bool SupressError { get; set; }
    }
}
