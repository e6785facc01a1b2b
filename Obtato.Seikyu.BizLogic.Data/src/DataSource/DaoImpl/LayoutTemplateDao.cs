/*
 * Persists layout templates through EntityStorageDaoBase, one Storage per layout keyed by its ID.
 * Each insert, update and delete is mirrored into a LayoutTemplateInfo row through
 * InfoCudCommands. Unlike the other entity DAOs, the cache is resolved from the Unity registration
 * named "LayoutTemplateCache" rather than the default IKeyValueDataCache. Layout entries therefore
 * sit in their own cache instance. The remaining members follow the shared pattern: Unity injects
 * them after construction, and the base class drives when each Execute override runs.
 */
using System.Data.SQLite;
using Unity;
using Obtato.Seikyu.BizLogic.Data.DataSource.Cache;
using Obtato.Seikyu.BizLogic.Data.DataSource.DaoImpl.DbCommands;
using Obtato.Seikyu.BizLogic.Data.DataSource.DaoImpl.Models;
using Obtato.Seikyu.Model;

namespace Obtato.Seikyu.BizLogic.Data.DataSource.DaoImpl
{
    public class LayoutTemplateDao : EntityStorageDaoBase<LayoutBase>, ILayoutTemplateDao
    {
        #region dependencies
        /// <summary>
        /// The named registration must exist in the container, or resolving this DAO fails.
        /// </summary>
        [Dependency("LayoutTemplateCache")]
        public override IKeyValueDataCache Cache { get; set; }

        [Dependency]
        public ICudCommands<LayoutTemplateInfo> InfoCudCommands { get; set; }
        #endregion

        public LayoutTemplateDao(SQLiteConnection con, SQLiteTransaction tran, bool supressError)
            : base(con, tran, supressError)
        { }

        protected override Storage CreateStorage(LayoutBase model)
        {
            return Storage.CreateStorage(model.ID, model);
        }

        /// <summary>
        /// Cudコマンド NameSpace名 & ClassNameを記載下さい
        /// </summary>
        [Dependency("Obtato.Seikyu.BizLogic.Data.DataSource.DaoImpl.LayoutTemplateDao")]
        public override IStorageCrudCommands CudCommands { get; set; }

        protected override void ExecuteInsertInfoTable(SQLiteConnection con, SQLiteTransaction tran, LayoutBase model)
        {
            InfoCudCommands.ExecuteInsert(CreateInfoModel(model), con, tran);
        }

        protected override void ExecuteUpdateInfoTable(SQLiteConnection con, SQLiteTransaction tran, LayoutBase model)
        {
            InfoCudCommands.ExecuteUpdate(CreateInfoModel(model), con, tran);
        }

        protected override void ExecuteDeleteInfoTable(SQLiteConnection con, SQLiteTransaction tran, LayoutBase model)
        {
            InfoCudCommands.ExecuteDelete(CreateInfoModel(model), con, tran);
        }

        /// <summary>
        /// Copies the layout's flags alongside its descriptive fields: CanChange, UsuallyUse,
        /// Visibility and Deleted. Deleted is stored as a column value, so updating a layout marked
        /// deleted keeps its info row and sets the flag. ExecuteDeleteInfoTable is what actually
        /// removes the row.
        /// </summary>
        private static LayoutTemplateInfo CreateInfoModel(LayoutBase model)
        {
            return new LayoutTemplateInfo
            {
                CanChange = model.CanChange,
                FormType = model.FormType,
                ID = model.ID,
                ImageID = model.ImageID,
                LayoutModifiedDate = model.LayoutModifiedDate,
                LayoutName = model.LayoutName,
                UsuallyUse = model.UsuallyUse,
                Visibility = model.Visibility,
                Deleted = model.Deleted,
            };
        }
    }
}
