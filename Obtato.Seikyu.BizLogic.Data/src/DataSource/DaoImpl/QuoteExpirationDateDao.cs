/*
 * Binds the shared general-input storage behavior to StorageID.QuoteExpirationDate, adding no
 * logic of its own.
 */
using System.Data.SQLite;

namespace Obtato.Seikyu.BizLogic.Data.DataSource.DaoImpl
{
    public class QuoteExpirationDateDao : CommonStorageDaoGeneralInputBase, IQuoteExpirationDateDao
    {
        public QuoteExpirationDateDao(SQLiteConnection con, SQLiteTransaction tran, bool supressError)
            : base(con, tran, supressError, StorageID.QuoteExpirationDate)
        { }
    }
}
