/*
 * Keeps every RecentlyCreatedForm in one list inside a single Storage under
 * StorageID.RecentlyCreatedForm. Each write reads the list through GetQuery, edits it in memory
 * and writes the whole list back. Entries are matched by FormID, not by their own ID, so at most
 * one update or removal applies per form. Delete issues an update carrying the shortened list
 * instead of a delete command. IsMultiEntity returning true marks the storage as a collection.
 */
using System.Data.SQLite;
using System.Linq;
using Obtato.Seikyu.BizLogic.Data.DataSource.DaoImpl.Models;
using Obtato.Seikyu.Model;

namespace Obtato.Seikyu.BizLogic.Data.DataSource.DaoImpl
{
    public class RecentlyCreatedFormDao : CommonStorageDaoBase<RecentlyCreatedForm>, IRecentlyCreatedFormDao
    {
        public RecentlyCreatedFormDao(SQLiteConnection con, SQLiteTransaction tran, bool supressError)
            : base(con, tran, supressError, StorageID.RecentlyCreatedForm)
        { }

        /// <summary>
        /// 作成中のエンティティからストレージを生成
        /// </summary>
        /// <param name="model"></param>
        /// <returns></returns>
        protected override Models.Storage GetCreatingStorage(RecentlyCreatedForm model)
        {
            // Appends without checking FormID. Creating an entry for a form already in the list
            // leaves two entries for it.
            var queried = GetQuery().ToList();
            queried.Add(model);

            return Storage.CreateStorage(StorageID.RecentlyCreatedForm, queried);
        }

        /// <summary>
        /// 更新中のエンティティからストレージを生成
        /// </summary>
        /// <param name="model"></param>
        /// <returns></returns>
        protected override Models.Storage GetUpdatingStorage(RecentlyCreatedForm model)
        {
            var queried = GetQuery().ToList();

            // Matching on FormID replaces the entry for the same form while keeping its position.
            // For example, [F1, F2, F3] updated for F2 gives [F1, F2', F3]. If the form is absent,
            // the list is written back unchanged.
            var idx = queried.FindIndex(item => item.FormID == model.FormID);
            if (idx != -1)
            {
                queried.RemoveAt(idx);
                queried.Insert(idx, model);
            }

            return Storage.CreateStorage(StorageID.RecentlyCreatedForm, queried);
        }

        public override void Delete(RecentlyCreatedForm model)
        {
            CudCommands.ExecuteUpdate(
                GetDeletingStorage(model),
                Connection,
                Transaction
                );
        }

        private Storage GetDeletingStorage(RecentlyCreatedForm model)
        {
            var queried = GetQuery().ToList();

            // Removes only the first entry with that FormID. If none matches, the unchanged list
            // is rewritten.
            var idx = queried.FindIndex(item => item.FormID == model.FormID);
            if (idx != -1)
                queried.RemoveAt(idx);

            return Storage.CreateStorage(StorageID.RecentlyCreatedForm, queried);
        }

        /// <summary>
        /// 最近作成した帳票は複数レコード
        /// </summary>
        protected override bool IsMultiEntity
        {
            get { return true; }
        }
    }
}
