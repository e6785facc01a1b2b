/*
 * Ties the shared general-input storage behavior of CommonStorageDaoGeneralInputBase to
 * StorageID.Abstract and adds nothing of its own.
 */
using System.Data.SQLite;

namespace Obtato.Seikyu.BizLogic.Data.DataSource.DaoImpl
{
    public class AbstractDao : CommonStorageDaoGeneralInputBase, IAbstractDao
    {
        public AbstractDao(SQLiteConnection con, SQLiteTransaction tran, bool supressError)
            : base(con, tran, supressError, StorageID.Abstract)
        { }
    }
}
