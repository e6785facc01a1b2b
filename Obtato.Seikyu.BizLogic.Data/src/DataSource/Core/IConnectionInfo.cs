/*
 * Declares a settable pair made up of a SQLite connection and its current transaction, which is
 * handed to providers and commands.
 */
using System.Data.SQLite;

namespace Obtato.Seikyu.BizLogic.Data.DataSource.Core
{
    public interface IConnectionInfo
    {
        /// <summary>
        /// SQLiteConnection
        /// </summary>
        SQLiteConnection Connection { get; set; }

        /// <summary>
        /// SQLiteのTransaction
        /// </summary>
        SQLiteTransaction Transaction { get; set; }
    }
}
