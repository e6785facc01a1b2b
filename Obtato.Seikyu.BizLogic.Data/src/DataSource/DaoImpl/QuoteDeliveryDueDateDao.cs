/*
 * Binds the shared general-input storage behavior to StorageID.QuoteDeliveryDueDate, adding no
 * logic of its own.
 */
using System.Data.SQLite;

namespace Obtato.Seikyu.BizLogic.Data.DataSource.DaoImpl
{
    public class QuoteDeliveryDueDateDao : CommonStorageDaoGeneralInputBase, IQuoteDeliveryDueDateDao
    {
        public QuoteDeliveryDueDateDao(SQLiteConnection con, SQLiteTransaction tran, bool supressError)
            : base(con, tran, supressError, StorageID.QuoteDeliveryDueDate)
        { }
    }
}
