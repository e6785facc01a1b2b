/*
 * Binds the shared general-input storage behavior to StorageID.QuoteDeliveryPlace for quote
 * delivery-place entries, with no extra logic.
 */
using System.Data.SQLite;
using Obtato.Seikyu.Model;

namespace Obtato.Seikyu.BizLogic.Data.DataSource.DaoImpl
{
    public class QuoteDeliveryPlaceDao : CommonStorageDaoGeneralInputBase, IQuoteDeliveryPlaceDao
    {
        public QuoteDeliveryPlaceDao(SQLiteConnection con, SQLiteTransaction tran, bool supressError)
            : base(con, tran, supressError, StorageID.QuoteDeliveryPlace)
        { }
    }
}
