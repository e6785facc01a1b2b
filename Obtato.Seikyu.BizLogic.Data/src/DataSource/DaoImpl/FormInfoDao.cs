/*
 * DAO for the form summary table; all its behaviour comes from InfoTableDaoBase with FormInfo as
 * the row type.
 */
using System.Data.SQLite;
using Obtato.Seikyu.Model;

namespace Obtato.Seikyu.BizLogic.Data.DataSource.DaoImpl
{
    public class FormInfoDao : InfoTableDaoBase<FormInfo>, IFormInfoDao
    {
        public FormInfoDao(SQLiteConnection con, SQLiteTransaction tran, bool supressError)
            : base(con, tran, supressError)
        {
        }
    }
}
