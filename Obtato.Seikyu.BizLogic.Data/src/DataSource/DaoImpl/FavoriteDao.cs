/*
 * Keeps every Favorite in one list inside a single Storage under StorageID.Favorite. Create,
 * update and delete each read the current list through GetQuery, edit it in memory and write the
 * whole list back. For that reason Delete issues an update carrying the shortened list rather than
 * a delete command. IsMultiEntity returning true marks this storage as holding a collection.
 */
using System.Data.SQLite;
using System.Linq;
using Obtato.Seikyu.BizLogic.Data.DataSource.DaoImpl.Models;
using Obtato.Seikyu.Model;

namespace Obtato.Seikyu.BizLogic.Data.DataSource.DaoImpl
{
    public class FavoriteDao : CommonStorageDaoBase<Favorite>, IFavoriteDao
    {
        public FavoriteDao(SQLiteConnection con, SQLiteTransaction tran, bool supressError)
            : base(con, tran, supressError, StorageID.Favorite)
        { }

        /// <summary>
        /// 作成中のエンティティからストレージを生成
        /// </summary>
        /// <param name="model"></param>
        /// <returns></returns>
        protected override Models.Storage GetCreatingStorage(Favorite model)
        {
            // Appends to the end without checking IDs. Creating a favorite whose ID already exists
            // stores two entries with that ID.
            var queried = GetQuery().ToList();
            queried.Add(model);

            return Storage.CreateStorage(StorageID.Favorite, queried);
        }

        /// <summary>
        /// 更新中のエンティティからストレージを生成
        /// </summary>
        /// <param name="model"></param>
        /// <returns></returns>
        protected override Models.Storage GetUpdatingStorage(Favorite model)
        {
            var queried = GetQuery().ToList();

            // Replaces in place so the favorite keeps its position. For example, [A, B, C] updated
            // with B' gives [A, B', C]. If no entry has the ID, the list is written back
            // unchanged.
            var idx = queried.FindIndex(item => item.ID == model.ID);
            if (idx != -1)
            {
                queried.RemoveAt(idx);
                queried.Insert(idx, model);
            }

            return Storage.CreateStorage(StorageID.Favorite, queried);
        }

        public override void Delete(Favorite model)
        {
            CudCommands.ExecuteUpdate(
                GetDeletingStorage(model),
                Connection,
                Transaction
                );
        }

        private Storage GetDeletingStorage(Favorite model)
        {
            var queried = GetQuery().ToList();

            // FindIndex returns the first match, so if IDs repeat only one entry is removed. A
            // missing ID rewrites the list as it was.
            var idx = queried.FindIndex(item => item.ID == model.ID);
            if (idx != -1)
                queried.RemoveAt(idx);

            return Storage.CreateStorage(StorageID.Favorite, queried);
        }

        /// <summary>
        /// お気に入りは複数レコード
        /// </summary>
        protected override bool IsMultiEntity
        {
            get { return true; }
        }
    }
}
