/*
 * Stores the single Setting record as one Storage under StorageID.Setting. Create and update build
 * the identical storage from the model; they differ only in which base command runs them. Delete
 * builds the same storage and passes it to ExecuteDelete. Unlike the list-based DAOs, it drops the
 * whole record rather than rewriting a list. IsMultiEntity returning false marks the storage as
 * holding one entity.
 */
using System.Data.SQLite;
using Unity;
using Obtato.Seikyu.BizLogic.Data.DataSource.DaoImpl.Models;
using Obtato.Seikyu.Model;

namespace Obtato.Seikyu.BizLogic.Data.DataSource.DaoImpl
{
    public class SettingDao : CommonStorageDaoBase<Setting>, ISettingDao
    {
        public SettingDao(SQLiteConnection con, SQLiteTransaction tran, bool supressError)
            : base(con, tran, supressError, StorageID.Setting)
        { }

        /// <summary>
        /// 作成中のエンティティからストレージを生成
        /// </summary>
        /// <param name="model"></param>
        /// <returns></returns>
        protected override Storage GetCreatingStorage(Setting model)
        {
            // Wraps the model as-is under the fixed ID, so there is only ever one settings record
            // to create.
            return Storage.CreateStorage(StorageID.Setting, model);
        }

        /// <summary>
        /// 更新中のエンティティからストレージを生成
        /// </summary>
        /// <param name="model"></param>
        /// <returns></returns>
        protected override Storage GetUpdatingStorage(Setting model)
        {
            return Storage.CreateStorage(StorageID.Setting, model);
        }

        public override void Delete(Setting model)
        {
            CudCommands.ExecuteDelete(
                Storage.CreateStorage(StorageID.Setting, model),
                Connection,
                Transaction
                );
        }

        /// <summary>
        /// 設定情報は単一レコード
        /// </summary>
        protected override bool IsMultiEntity
        {
            get { return false; }
        }
    }
}
