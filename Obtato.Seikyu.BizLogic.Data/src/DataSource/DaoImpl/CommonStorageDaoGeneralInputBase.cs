/*
 * Keeps every GeneralInput entry for one storage key as a single list. Create, update and delete
 * each read the whole list through GetQuery, change it in memory and write it back as one Storage
 * under the same id. Entries are matched by their Text.
 */
using System;
using System.Linq;
using Obtato.Seikyu.Model;

namespace Obtato.Seikyu.BizLogic.Data.DataSource.DaoImpl
{
    public abstract class CommonStorageDaoGeneralInputBase : CommonStorageDaoBase<GeneralInput>
    {
        private Guid _id;

        public CommonStorageDaoGeneralInputBase(System.Data.SQLite.SQLiteConnection con, System.Data.SQLite.SQLiteTransaction tran, bool supressError, Guid id)
            : base(con, tran, supressError, id)
        {
            _id = id;
        }

        protected override Models.Storage GetCreatingStorage(GeneralInput model)
        {
            // The new entry is appended with no duplicate-Text check; later updates and deletes
            // then act only on the first entry with that Text.
            var l = GetQuery().ToList();
            l.Add(model);
            return Models.Storage.CreateStorage(_id, l);
        }

        protected override Models.Storage GetUpdatingStorage(GeneralInput model)
        {
            var l = GetQuery().ToList();

            // When no entry has the same Text, the list is written back as it was.
            var index = l.FindIndex(item => item.Text == model.Text);
            if(index != -1)
            {
                l.RemoveAt(index);
                // Putting the model back at the same index keeps the order of the list.
                l.Insert(index, model);
            }

            return Models.Storage.CreateStorage(_id, l);
        }

        public override void Delete(GeneralInput model)
        {
            // Delete is an update of the list row with one entry removed; the row itself stays,
            // even when the list becomes empty.
            CudCommands.ExecuteUpdate(GetDeletingStorage(model), Connection, Transaction);
        }

        private Models.Storage GetDeletingStorage(GeneralInput model)
        {
            var l = GetQuery().ToList();

            var index = l.FindIndex(item => item.Text == model.Text);
            if(index != -1)
            {
                l.RemoveAt(index);
            }

            return Models.Storage.CreateStorage(_id, l);
        }

        protected override bool IsMultiEntity
        {
            get { return true; }
        }
    }
}
