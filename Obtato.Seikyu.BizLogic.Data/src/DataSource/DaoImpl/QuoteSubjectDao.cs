/*
 * Binds the shared general-input storage behavior to StorageID.QuoteSubject for quote subject
 * entries.
 */
using System.Data.SQLite;

namespace Obtato.Seikyu.BizLogic.Data.DataSource.DaoImpl
{
    public class QuoteSubjectDao : CommonStorageDaoGeneralInputBase, IQuoteSubjectDao
    {
        public QuoteSubjectDao(SQLiteConnection con, SQLiteTransaction tran, bool supressError)
            : base(con, tran, supressError, StorageID.QuoteSubject)
        { }
    }
}
