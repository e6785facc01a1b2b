/*
 * Binds the shared general-input storage behavior to StorageID.QuoteDealProcesse for quote
 * deal-process entries.
 */
using System.Data.SQLite;

namespace Obtato.Seikyu.BizLogic.Data.DataSource.DaoImpl
{
    public class QuoteDealProcessDao : CommonStorageDaoGeneralInputBase, IQuoteDealProcessDao
    {
        public QuoteDealProcessDao(SQLiteConnection con, SQLiteTransaction tran, bool supressError)
            : base(con, tran, supressError, StorageID.QuoteDealProcesse)
        { }
    }
}
