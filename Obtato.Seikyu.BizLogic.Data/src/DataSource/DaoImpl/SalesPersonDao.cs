/*
 * Binds the shared general-input storage behavior to StorageID.SalesPerson, adding no logic of its
 * own.
 */
using System.Data.SQLite;

namespace Obtato.Seikyu.BizLogic.Data.DataSource.DaoImpl
{
    public class SalesPersonDao : CommonStorageDaoGeneralInputBase, ISalesPersonDao
    {
        public SalesPersonDao(SQLiteConnection con, SQLiteTransaction tran, bool supressError)
            : base(con, tran, supressError, StorageID.SalesPerson)
        { }
    }
}
