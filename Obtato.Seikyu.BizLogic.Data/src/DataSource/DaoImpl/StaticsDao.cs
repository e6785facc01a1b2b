/*
 * Stores the single Statics record as one Storage under StorageID.Statics, following the same
 * pattern as SettingDao. Create and update wrap the model under the fixed ID. Delete passes the
 * same storage to ExecuteDelete, removing the whole record. IsMultiEntity returning false marks it
 * as a single entity rather than a list.
 */
using System.Data.SQLite;
using Obtato.Seikyu.BizLogic.Data.DataSource.DaoImpl.Models;
using Obtato.Seikyu.Model;

namespace Obtato.Seikyu.BizLogic.Data.DataSource.DaoImpl
{
    public class StaticsDao : CommonStorageDaoBase<Statics>, IStaticsDao
    {
        public StaticsDao(SQLiteConnection con, SQLiteTransaction tran, bool supressError)
            : base(con, tran, supressError, StorageID.Statics)
        { }

        /// <summary>
        /// 作成中のエンティティからストレージを生成
        /// </summary>
        /// <param name="model"></param>
        /// <returns></returns>
        protected override Storage GetCreatingStorage(Statics model)
        {
            // The fixed ID means every call targets the one statistics record regardless of the
            // model's contents.
            return Storage.CreateStorage(StorageID.Statics, model);
        }

        /// <summary>
        /// 更新中のエンティティからストレージを生成
        /// </summary>
        /// <param name="model"></param>
        /// <returns></returns>
        protected override Storage GetUpdatingStorage(Statics model)
        {
            return Storage.CreateStorage(StorageID.Statics, model);
        }

        public override void Delete(Statics model)
        {
            CudCommands.ExecuteDelete(
                Storage.CreateStorage(StorageID.Statics, model),
                Connection,
                Transaction
                );
        }

        /// <summary>
        /// 統計情報は単一レコード
        /// </summary>
        protected override bool IsMultiEntity
        {
            get { return false; }
        }
    }
}
